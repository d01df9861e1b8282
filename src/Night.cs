/*
 * Each frame shows only the night object whose index equals controlCam.gameMode; the game-over
 * value 10 hides all of them unless the array has at least eleven entries.
 */
using UnityEngine;

public class Night : MonoBehaviour
{
    public GameObject[] night;
    public ControlCam controlCam;

    // Update is called once per frame
    void Update()
    {
        for (int i = 0; i < night.Length; i++)
        {
            if (i == controlCam.gameMode)
            {
                night[i].SetActive(true);
            }
            else
            {
                night[i].SetActive(false);
            }
        }
    }
}
