/*
 * Hides the hidden object once a Camera-tagged collider has stayed inside this trigger for more
 * than seven frames, and on exit may show it again.
 */
using UnityEngine;

public class HidingObject : MonoBehaviour {
    public GameObject hidden;
   private bool hider;
    private int framesInView;
	void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Camera")
        {
            hider = true;
        }
        
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Camera")
        {
            hider = false;
            framesInView = 0;
            // Random.Range on ints excludes the maximum, so only 9 passes, a one-in-ten chance.
            if (Random.Range(0,10) > 8)
            hidden.SetActive(true);
        }
    }
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
         
        if (hider)
        {
            framesInView++;
            if (framesInView > 7)
            {
                hidden.SetActive(false);
            }
        }
	}
}
