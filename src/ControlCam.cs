/*
 * Runs the night loop of a camera-watching game. StartGame begins a night by raising gameMode and
 * resetting timer, energy, cameras and enemies; Update then drains the energy bar from lit spots
 * and camera switches until the clock reaches the end of the night or the energy runs out. The
 * fixed-step counter timer drives both the displayed hour and the night's end. Enemy scripts read
 * activCam and cam, and write gameMode 10 and timer 0 to signal a game over, which Update turns
 * into the Lose screen. Time.timeScale doubles as the running flag, and every branch that ends
 * play sets it to 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class ControlCam : MonoBehaviour
{
    public AudioClip cam_switch;
    public GameObject[] enemy;
    /// <summary>
    /// Spawn positions captured once in Start and restored whenever enemies are reset; it must hold
    /// at least as many entries as enemy.
    /// </summary>
    public Vector3[] enemyPos;
    public GameObject[] cam;
    public GameObject[] spot;
    public Image energy;
    public float deltaEnergy;
    /// <summary>
    /// Index of the camera currently viewed; Enemy raycasts toward cam[activCam] to decide whether
    /// it is seen.
    /// </summary>
    public int activCam;
    /// <summary>
    /// Night number, raised by StartGame, which also scales energy drain and enemy speed; 7 is the
    /// final night and 10 marks game over.
    /// </summary>
    public int gameMode;
    public GameObject nextBtn;
    public GameObject Win;
    public GameObject Lose;

    /// <summary>
    /// Counts FixedUpdate steps while play runs; past 10000 a night ends, and in game over past 200
    /// the Lose screen appears.
    /// </summary>
    public int timer;
    public Text time;
    /// <summary>
    /// Spot lights that are both active and have their Light enabled, recounted every frame.
    /// </summary>
    int countlight;
    int viewed;
    // Start is called before the first frame update
    void Start()
    {
        // Positions are snapshotted before any reset so later resets return enemies to the scene's
        // starting layout.
        for (int i = 0; i < enemy.Length; i++)
        {
            enemyPos[i] = enemy[i].transform.position;
        }
        for (int i = 0; i < enemy.Length; i++)
        {
            enemy[i].transform.position = enemyPos[i];
            enemy[i].GetComponent<botcontroller>().replay();
            // botspeed receives the inspector value of gameMode here, because gameMode is zeroed
            // only afterwards.
            enemy[i].GetComponent<botcontroller>().botspeed = gameMode;
        }
        timer = 0;
        // The game opens paused on the next button; the following StartGame raises gameMode from 0
        // to 1.
        Time.timeScale = 0;
        gameMode = 0;
        nextBtn.SetActive(true);
        // The second-to-last camera is the default view; the last one is used for the energy-out
        // view.
        activCam = cam.Length - 2;
    }
    // Update is called once per frame
    void Update()
    {
        if (Time.timeScale > 0)
        {
            // Energy out freezes play and leaves only the last camera rendering, with the enlarged
            // collider.
            if (energy.fillAmount <= 0)
            {
                Time.timeScale = 0;
                cam[cam.Length - 1].SetActive(true);
                for (int i = 0; i < cam.Length; i++)
                {
                    if (i == cam.Length - 1)
                    {
                        cam[i].GetComponent<Camera>().enabled = true;
                        cam[i].GetComponent<SphereCollider>().radius = 40;
                    }
                    else
                    {
                        cam[i].GetComponent<Camera>().enabled = false;
                        cam[i].GetComponent<SphereCollider>().radius = 0;
                    }

                }
            }

            if (gameMode != 10)
            {
                countlight = 0;
                for (int i = 0; i < spot.Length; i++)
                {
                    if (spot[i].activeSelf && spot[i].GetComponent<Light>().enabled)
                    {
                        countlight++;
                    }
                }
                Debug.Log(countlight);
                // Frame-count gates: with deltaEnergy 0.01, gameMode 2 and 3 lit spots, every 100
                // frames costs 0.06, and every 200 frames a further base 0.005 is taken.
                if ((Time.frameCount % 100) == 1)
                { 
                    energy.fillAmount -= deltaEnergy * countlight * gameMode;
                }
                Debug.Log(countlight);

                if ((Time.frameCount % 200) == 1)
                {
                    energy.fillAmount -= deltaEnergy * gameMode/4;

                }
                // Night over: night 7 shows Win; earlier nights pause, put enemies back and wait
                // for StartGame to advance the night.
                if (timer > 10000)
                {
                    if (gameMode == 7)
                    {
                        Win.SetActive(true);
                        Time.timeScale = 0;
                    }
                    else
                    {
                        Time.timeScale = 0;
                        nextBtn.SetActive(true);
                        for (int i = 0; i < enemy.Length; i++)
                        {
                            enemy[i].transform.position = enemyPos[i];
                            enemy[i].GetComponent<botcontroller>().replay();
                            enemy[i].GetComponent<botcontroller>().botspeed = gameMode;
                        }
                    }
                }

            }
            else
            {
                // In game over Enemy has zeroed timer, so Lose appears 200 fixed steps after the
                // jumpscare.
                if (timer > 200) {
                Lose.SetActive(true); Time.timeScale = 0;
                }
            }
            // The hour is timer times 0.0008, truncated: 3000 steps shows 2am and 10001 shows 8am.
            time.text = (int)(timer * 0.0008f) + "am";
        }

    }
    private void FixedUpdate()
    {
        if (Time.timeScale > 0)
        {
            // The check keeps timer still while paused; counting fixed steps ties the night's
            // length to game time rather than frame rate.
            timer++;
        }
    }
    public void StartGame()
    {
        // Night counter: the first call after Start moves gameMode from 0 to 1.
        gameMode++;
        timer = 0;
        Time.timeScale = 1;
        nextBtn.SetActive(false);
        // Only the default camera renders and only its collider keeps radius 40; all others shrink
        // to 0.
        for (int i = 0; i < cam.Length; i++)
        {
            if (i == cam.Length - 2)
            {
                cam[i].GetComponent<Camera>().enabled = true;
                cam[i].GetComponent<SphereCollider>().radius = 40;
            }
            else
            {
                cam[i].GetComponent<Camera>().enabled = false;
                cam[i].GetComponent<SphereCollider>().radius = 0;
            }

        }
        for (int i = 0; i < enemy.Length; i++)
        {
            enemy[i].transform.position = enemyPos[i];
            enemy[i].GetComponent<botcontroller>().replay();
            enemy[i].GetComponent<botcontroller>().botspeed = gameMode;
        }
        GetComponent<AudioSource>().PlayOneShot(cam_switch);
        activCam = cam.Length - 2;
        // Energy refills to full at the start of each night.
        energy.fillAmount = 1;
    }
    public void Cam(int camer)
    {
        // Switching is refused once energy is gone or during game over.
        if (energy.fillAmount > 0 && gameMode != 10)
        {
            for (int i = 0; i < cam.Length; i++)
            {
                if (i == camer)
                {
                    cam[i].GetComponent<Camera>().enabled = true;
                    cam[i].GetComponent<SphereCollider>().radius = 40;
                }
                else
                {
                    cam[i].GetComponent<Camera>().enabled = false;
                    cam[i].GetComponent<SphereCollider>().radius = 0;
                }
            }
            GetComponent<AudioSource>().PlayOneShot(cam_switch);
            activCam = camer;
            // Each switch costs gameMode times deltaEnergy halved, e.g. night 4 with deltaEnergy
            // 0.01 costs 0.02.
            energy.fillAmount -= gameMode * deltaEnergy / 2;
        }

    }
    public void light()
    {
        // viewed ends as the first enabled camera, or the last index if none is enabled. spot is
        // indexed by camera index.
        for (int i = 0; i < cam.Length; i++)
        {
            viewed = i;
            if (cam[i].GetComponent<Camera>().enabled) break;
        }
        // Ordinary spots toggle by activating their GameObject; the last spot stays active and
        // toggles through its Light and scale instead.
        if (spot[viewed].activeSelf)
        {
            if (viewed != spot.Length - 1)
            {
                spot[viewed].SetActive(false);
            }
        }
        else
        {
            if (viewed != spot.Length - 1)
            {
                spot[viewed].SetActive(true);
            }
        }
        // Scale 0 also hides the last spot's geometry while its light is off.
        if (viewed == spot.Length - 1)
        {
            if (spot[viewed].GetComponent<Light>().enabled)
            {
                spot[viewed].GetComponent<Light>().enabled = false;
                spot[viewed].transform.localScale = new Vector3(0, 0, 0);
            }
            else
            {
                spot[viewed].GetComponent<Light>().enabled = true;
                spot[viewed].transform.localScale = new Vector3(1, 1, 1);
            }
        }
    }
}
