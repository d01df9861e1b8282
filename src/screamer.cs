/*
 * Aims this object at scremhead, jitters the head every frame and, on frames where frameCount %
 * 300 == 1, shows cc.Lose and freezes time.
 */
using UnityEngine;

public class screamer : MonoBehaviour {

    public GameObject scremhead;
    private int a;
    private int b;
    private ControlCam cc;
	// Use this for initialization
	void Start () {
        cc = FindObjectOfType<ControlCam>();
        Vector3 dir = scremhead.transform.position - transform.position;
        transform.rotation = Quaternion.LookRotation(dir);
        a = 1;
        b = -1;
        scremhead.SetActive(true);
    }
	
	// Update is called once per frame
	void Update () {
        if (Time.frameCount % 5 == 1)
        {
            a = -a;

        }
        if (Time.frameCount % 10 == 1)
        {
            b = -b;
        }
        // a flips every 5 frames and b every 10, so a*b is ±1; the three calls add 0.01, 0.02 and
        // 0.03 units on local x, y and z, negative while a=1, b=-1.
        scremhead.transform.Translate(0.01f * a * b, 0.01f * a * b, 0.01f*a*b);
        scremhead.transform.Translate(0, 0.01f * a * b, 0.01f * a * b);
        scremhead.transform.Translate(0, 0, 0.01f*b*a);
        if (Time.frameCount % 300 == 1)

        {
            cc.Lose.SetActive(true);
            Time.timeScale = 0;
        }
	}
}
