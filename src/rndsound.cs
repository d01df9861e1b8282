/*
 * Every 200 frames enables one randomly chosen entry of sound and disables the rest.
 */
using UnityEngine;

public class rndsound : MonoBehaviour {
    public GameObject[] sound;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // Fires on frames 1, 201, 401 and so on.
        if (Time.frameCount % 200 == 1)
        {
            int f = Random.Range(0, sound.Length);
            for (int i = 0; i < sound.Length; i++)
            {
            
                if (i == f)
                    sound[i].SetActive(true);
                else
                    sound[i].SetActive(false);


            }
        }
		
	}
}
