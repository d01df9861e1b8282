/*
 * Freezes the game when a bot-tagged collider enters, activating the last camera in ControlCam's
 * list and passing its index to cc.Cam.
 */
using UnityEngine;

public class LoseTrigger : MonoBehaviour {
    private ControlCam cc;
	// Use this for initialization
	void Start () {
        cc = FindObjectOfType<ControlCam>();
    }

	void OnTriggerEnter (Collider other) {
        if (other.tag == "bot")
        {
            Time.timeScale = 0;
            cc.cam[cc.cam.Length-1].SetActive(true);
            cc.Cam(cc.cam.Length-1);
        }
	}
}
