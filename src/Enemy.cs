/*
 * Walks one enemy forward through the level while no camera sees it and stages the game-over
 * sequence. Each frame it raycasts to the camera ControlCam marks as viewed; a clear line freezes
 * it and mutes its sound, while a blocked line lets it walk forward at a speed scaled by the night
 * number. Trigger contacts decide whether it may move in a room, randomise its heading and flag
 * the game over, which Update then carries out by writing gameMode 10 and timer 0 back into
 * ControlCam.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
    public ControlCam controlCam;
    public AudioClip scream;
    public float speedMove;
    CharacterController controller;
    /// <summary>
    /// Name of the last non-camera collider on the line of sight, or "Camera" if none.
    /// </summary>
    string blocker;
    /// <summary>
    /// Distance to cam[0] on the previous frame, starting at 0.
    /// </summary>
    float distanceP;
    /// <summary>
    /// Cleared by a room trigger whose index matches the viewed camera, and set again otherwise.
    /// </summary>
    bool move;
    bool gOver;

    // Start is called before the first frame update
    void Start()
    {
        gOver = false;
        move = true;
        controller = GetComponent<CharacterController>();
    }

    // Update is called once per frame
    void Update()
    {
        if (controlCam.gameMode != 10)
        {
            blocker = "Camera";
            RaycastHit[] hits;
            Vector3 playerdir = controlCam.cam[controlCam.activCam].transform.position - transform.position;
            float playerDistance = playerdir.magnitude;
            
            // blocker stays "Camera" when no other collider lies on the line to the viewed camera;
            // otherwise it takes the last such hit. Only a blocked line lets it move.
            hits = Physics.RaycastAll(transform.position, playerdir, playerDistance);
            for (int i = 0; i < hits.Length; i++)
            {
                if (hits[i].collider.name != "Camera") blocker = hits[i].collider.name;

            }
            if (blocker != "Camera" && move)
            {
                // Speed scales with the night: gameMode 3 and speedMove 0.5 walk 1.5 units per
                // second.
                controller.Move(transform.forward * controlCam.gameMode * speedMove * Time.deltaTime);
                GetComponent<AudioSource>().volume = 1;
            }
            else
                GetComponent<AudioSource>().volume = 0;
            playerdir = controlCam.cam[0].transform.position - transform.position;
            playerDistance = playerdir.magnitude;
            // Moving more than one unit farther from cam[0] in a frame picks a new random heading;
            // the first frame turns unless the enemy starts within one unit, since distanceP
            // starts at 0.
            if (playerDistance > distanceP + 1)
            {
                transform.eulerAngles = new Vector3(transform.eulerAngles.x, Random.Range(0f, 360), transform.eulerAngles.z);
            }
            distanceP = playerDistance;
            if (gOver)
            {
                // Game over pins the enemy in a fixed pose near camera 0 and screams; setting
                // gameMode 10 below disables this branch, so the block runs once.
                transform.position = new Vector3(-1.4f, 1.5f, 3.7f);
                transform.eulerAngles = new Vector3(20, -90, 335);
                GetComponent<AudioSource>().Stop();
                GetComponent<AudioSource>().volume = 1;
                GetComponent<AudioSource>().PlayOneShot(scream);
                controlCam.activCam = 0;
                for (int i = 0; i < controlCam.cam.Length; i++)
                {
                    if (i == 0) controlCam.cam[i].SetActive(true);
                    else controlCam.cam[i].SetActive(false);
                }
                controlCam.gameMode= 10;
                // Zeroing timer starts ControlCam's 200-step countdown to the Lose screen.
                controlCam.timer = 0;
            }
        }
    }
    private void OnTriggerStay(Collider other)
    {
        if (controlCam.gameMode != 10)
        {
            if (other.name == "gameover")
            {
                // Only flagged here; the next Update carries out the game over.
                gOver = true;
            }
            // Triggers "room1" to "room5" freeze the enemy while that camera index is viewed and
            // free it otherwise; other triggers leave it as it is.
            for (int i = 1; i < 6; i++)
            {
                if (other.name == "room" + i) move = true;
                if (other.name == "room" + i && controlCam.activCam == i)
                {
                    move = false; Debug.Log("" + i + "_" + controlCam.activCam);
                }
            }

            // Sound loops while inside a trigger named Camera and stops on exit.
            if (other.name == "Camera" && !GetComponent<AudioSource>().isPlaying)
            {
                GetComponent<AudioSource>().Play();
            }
            // Inside the generic room trigger, an unseen enemy picks a new random heading on every
            // physics step.
            if (other.name == "room" && blocker != "Camera")
            {
                transform.eulerAngles = new Vector3(transform.eulerAngles.x, Random.Range(0f, 360), transform.eulerAngles.z);
            }
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (controlCam.gameMode != 10)
        if (other.name == "Camera" && GetComponent<AudioSource>().isPlaying)
        {
            GetComponent<AudioSource>().Stop();
        }
    }
}
