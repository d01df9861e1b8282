/*
 * Every 600 frames, while time runs and visible() finds something between this object and the
 * active camera, shows one random entry of prefab and hides the rest.
 */
using UnityEngine;

public class prefabchanger : MonoBehaviour {
    public bool isActive;
    private ControlCam cc;
    public GameObject[] prefab;
    void Start()
    {
        cc = FindObjectOfType<ControlCam>();
    }
    // Update is called once per frame
    void Update () {

        if (Time.timeScale > 0)
        {
            visible();
            if (isActive)
                if (Time.frameCount % 600 == 1)
                {
                    int f = Random.Range(0, prefab.Length);
                    for (int i = 0; i < prefab.Length; i++)
                    {
                        prefab[i].SetActive(false);
                        if (i == f)
                            prefab[i].SetActive(true);
                    }
                }
        }
    }
    void visible()

    {
        // The object's own name serves as scratch: it stays "Camera" only if every hit along the
        // ray to the active camera is also named "Camera", which leaves isActive false.
        name = "Camera";
       

        if (cc.activCam != cc.activCam - 2)
        {
            RaycastHit[] hit;
            Vector3 direct = cc.cam[cc.activCam].transform.position - transform.position;
            float magnDirect = direct.magnitude;
            hit = Physics.RaycastAll(transform.position, direct, magnDirect);

            for (int i = 0; i < hit.Length; i++)
            {

                if (hit[i].collider.name != "Camera")
                    name = hit[i].collider.name;
            }
            if (name != "Camera")

            {
                isActive = true;
                
            }
            else
                isActive = false;

        }
    }

}
