/*
 * Flickers cur: every 300 frames it toggles and rearms; once cur's renderer is visible, it toggles
 * on every fifth frame three times, then stays still until the next 300-frame rearm.
 */
using UnityEngine;

public class active : MonoBehaviour
{
    public bool activ;
    public int count;
    public bool flash;
    public GameObject cur;
    // Update is called once per frame
    void Update()
    {

        if ((Time.frameCount % 300) == 1) { activ = !activ; cur.SetActive(activ); count = 0; }
        if (cur.GetComponent<Renderer>().isVisible) { flash = true; }
        if (flash)
        {
            if (count < 3)
            {
                if ((Time.frameCount % 5) == 1) { activ = !activ; cur.SetActive(activ); count++; }
            }
            else { count = 5; flash = false; }


        }

    }
}
