/*
 * Drives a NavMeshAgent creature that wanders among waypoint groups, one group per zone in WPzone,
 * and moves to other zones as it completes waypoint quotas. Each frame while time runs, Update
 * first calls seen() to publish observation state into the shared Seenbot and Activebot statics,
 * then either steers the agent or stops it depending on isActive. Camera and light triggers flip
 * isActive or push the creature back a zone and clear its Activebot flag, so the statics tie every
 * creature together. replay() resets the shared flags and reruns Start for a new round.
 */
using UnityEngine;



public class botcontroller : MonoBehaviour {
    private ControlCam cc;
    /// <summary>
    /// Matched against BotType constants; only ghost and knight get a destination in Update, other
    /// codes leave the agent resumed without one.
    /// </summary>
    public int type;
    /// <summary>
    /// Cleared when a Camera-tagged trigger is entered, set on exit or by visible(); Update stops
    /// the agent while it is false.
    /// </summary>
    public bool isActive;
    private NavMeshAgent agent;
    /// <summary>
    /// Transforms of the current zone's group, including the group root itself as returned by
    /// GetComponentsInChildren.
    /// </summary>
    public Transform[] waypoints;
    public Transform CurrWP;
   
    public Transform Player;
    public Transform[] transitWaypoints;
     public GameObject[] PlayerWP;
    public GameObject[] transitWaypointsConst;
    public Transform CurrWPT;
    public bool translate;
    /// <summary>
    /// Counts waypoint picks in the current zone; reaching countWPNeed moves the creature to
    /// another zone and resets the count.
    /// </summary>
    public int countWp;
    public int countWPNeed;
    public int transcount;
    public bool choose;
    public float botspeed;
    /// <summary>
    /// Set by a light trigger for spotcount frames (500); while set, seen() raises no Activebot
    /// flags.
    /// </summary>
    private bool spot;
    private int spotcount;
    public GameObject[] WPzone;
    public int CurZone;


    // Use this for initialization
    void Start()
    {
        cc = FindObjectOfType<ControlCam>();
        agent = GetComponent<NavMeshAgent>();
        // The zone root is among these transforms, so it can be chosen as a destination.
        waypoints = WPzone[CurZone].GetComponentsInChildren<Transform>();
        CurrWP = waypoints[Random.Range(0, waypoints.Length)];
    }

    // Update is called once per frame
    void Update()
    {

        // LoseTrigger and screamer set Time.timeScale to 0, which stops the agent here.
        if (Time.timeScale > 0)
        {
            seen();
            // Counts down every running frame, even while inactive, so the 500-frame light penalty
            // keeps elapsing.
            spotcount -= 1;
            if (isActive)
            {
                if (spot && spotcount < 0)
                {
                    spot = false;
                }
                agent.Resume();
                switch (type)
                {
                
                
                    case BotType.ghost:
                        
                        // The interval shrinks with cc.gameMode: gameMode 2 gives 700 - 100 = 600,
                        // so a new waypoint is picked on frames 1, 601, 1201 and so on.
                        if (Time.frameCount % (700 - cc.gameMode * 50) == 1)
                        {
                            CurrWP = changer(waypoints);
                            countWp += 1;
                        }
                        
                        
                            
                        
                        // The destination is reissued every frame, so the agent keeps heading to
                        // CurrWP until the next pick.
                        agent.SetDestination(CurrWP.position);
                        if (countWp >= countWPNeed)
                        {
                            translate = true;
                            // With four zones, starting at zone 0 and the ghost flag raised, 0
                            // becomes 1 and, as 1 is interior, then 2. Without the flag,
                            // Random.Range(-1, 1) on ints yields -1 or 0, so zone 1 stays or falls
                            // back to 0. The last zone is not moved here.
                            if (CurZone == 0)
                                CurZone += 1;
                            if (!Activebot.ghost)
                            {
                                if (CurZone > 0 && CurZone < WPzone.Length - 1)
                                    CurZone += Random.Range(-1, 1);
                            }
                            else
                            {
                                if (CurZone > 0 && CurZone < WPzone.Length - 1)
                                    CurZone += 1;

                            }
                            // CurrWP keeps its old target until the next timed pick draws from the
                            // new zone.
                            waypoints = WPzone[CurZone].GetComponentsInChildren<Transform>();
                            countWp = 0;

                        }
                        break;
                    case BotType.knight:
                        // Knights repick on a fixed 300-frame cycle regardless of gameMode; the
                        // zone logic mirrors the ghost case using Activebot.knight.
                        if (Time.frameCount % 300 == 1)
                        {
                            CurrWP = changer(waypoints);
                            countWp += 1;
                        }
                        
                        
                        agent.SetDestination(CurrWP.position);
                        if (countWp >= countWPNeed)
                        {
                            
                            translate = true;
                            if (CurZone == 0)
                                CurZone += 1;
                            
                            if (!Activebot.knight)
                            {
                                if (CurZone > 0 && CurZone < WPzone.Length - 1)
                                    CurZone += Random.Range(-1, 1);
                            }
                            else
                            {
                                if (CurZone > 0 && CurZone < WPzone.Length - 1)
                                    CurZone += 1;
                            }
                            waypoints = WPzone[CurZone].GetComponentsInChildren<Transform>();
                           
                            countWp = 0;

                        }
                        break;
                }
            }
            else
            {
                agent.Stop();
            }

        }
        else
        {
            agent.Stop();
        }
        }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Camera")
        {
            // Entering the camera's trigger freezes the creature; OnTriggerExit resumes it.
            isActive = false;
        }
        if (other.tag == "light")
           {
            Debug.Log("light");
            // Light pushes the creature back one zone, not below 0, reloads its waypoints there
            // and clears its type's Activebot flag, which seen() cannot raise again until Update
            // clears spot.
            spot = true;
            spotcount = 500;
            Player = null;
            choose = false;
            if (CurZone > 0)
                CurZone -= 1;
            waypoints = WPzone[CurZone].GetComponentsInChildren<Transform>();


            switch (type)
            {
                case BotType.knight:
                    Activebot.knight = false;
                    break;
                case BotType.bear:
                    Debug.Log("bearout");
                    Activebot.bear = false;
                    break;
                case BotType.ghost:
                    Debug.Log("ghostout");
                    Activebot.ghost = false;
                    break;
                case BotType.corpse:
                    Debug.Log("corpseout");
                    Activebot.corpse = false;
                    break;
            }

        }

        }

    Transform changer(Transform[] Ch)
    {
        // Redraws until the pick differs from CurrWP, so Ch needs an entry other than CurrWP for
        // the loop to end.
        Transform next = Ch[Random.Range(0, Ch.Length)];
        while (next == CurrWP)
        {
            next = Ch[Random.Range(0, Ch.Length)];
        }
        return next;

    }
    GameObject closestObject(GameObject[] obj)
    {
        // Squared distances are compared, so 10000 lets only objects within 100 units replace the
        // random starting pick; if none is that close the random element is returned. An empty
        // array returns null.
        float distance = 10000f;

        if (obj.Length > 0)
        {
            GameObject toReturn = obj[Random.Range(0, obj.Length)];
            for (int i = 0; i < obj.Length; i++)
            {
                if ((gameObject.transform.position - obj[i].transform.position).sqrMagnitude < distance)
                {
                    distance = (gameObject.transform.position - obj[i].transform.position).sqrMagnitude;
                    toReturn = obj[i];
                }
            }
            return toReturn;
        }

        else
            return null;

    }
    Transform closestPoint(Transform[] obj)
    {
        // Same search as closestObject, but the threshold 100000 allows about 316 units.
        float distance = 100000f;

        if (obj.Length > 0)
        {
            Transform toReturn = obj[Random.Range(0, obj.Length)];
            for (int i = 0; i < obj.Length; i++)
            {
                if ((gameObject.transform.position - obj[i].position).sqrMagnitude < distance)
                {
                    distance = (gameObject.transform.position - obj[i].position).sqrMagnitude;
                    toReturn = obj[i];
                }
            }
            return toReturn;
        }

        else
            return null;

    }
    void Wpchoose()
    {
        // With no WP-tagged objects closestObject returns null and the parent lookup below throws.
        GameObject[] allWp = GameObject.FindGameObjectsWithTag("WP");
        GameObject closestWp = closestObject(allWp);        
        Transform[] groupWp = closestWp.transform.parent.GetComponentsInChildren<Transform>();
        // Index 0 of groupWp is the parent's own Transform, so it is skipped and the array is one
        // shorter.
        waypoints = new Transform[groupWp.Length - 1];
        for (int i = 0; i < groupWp.Length - 1; i++)
        {
            waypoints[i] = groupWp[i + 1];
        }
       
    }

    /// <summary>
    /// Publishes whether this creature is observed through the static Seenbot flags, then raises
    /// Activebot flags. The statics are shared by all creatures, so the last one of a type to run
    /// decides.
    /// </summary>
    void seen()
    {
        // An inactive creature is one inside the camera's trigger, so it is reported as seen.
        if (!isActive)
        switch (type)
        {
            case BotType.knight:
                Debug.Log("knight");
                Seenbot.knight = true;
                break;
            case BotType.bear:
                    Debug.Log("bear");
                    Seenbot.bear = true;
                    break;
            case BotType.ghost:
                Debug.Log("ghost");
                Seenbot.ghost = true;
                break;
            case BotType.corpse:
                Debug.Log("corpse");
                Seenbot.corpse = true;
                break;
        }
        else
        switch (type)
        {

            case BotType.knight:
                    Seenbot.knight = false;
                    break;
                case BotType.bear:
                    Seenbot.bear = false;
                    break;
                case BotType.ghost:
                    Seenbot.ghost = false;
                    break;
                case BotType.corpse:
                    Seenbot.corpse = false;
                    break;
            }
        // Flags are only raised here; OnTriggerEnter and replay clear them. Once cc.timer passes
        // 7000, knight, ghost and bear are raised but corpse is not.
        if (!spot)
        {
            if (Seenbot.knight)
            {
                Activebot.knight = true;
            }
            if (cc.timer > 7000)
            {
                Activebot.knight = true;
                Activebot.ghost = true;
                Activebot.bear = true;
            }
        }
    }

    /// <summary>
    /// Clears every shared Seenbot and Activebot flag, not just this creature's, so one call resets
    /// them for all creatures.
    /// </summary>
    public void replay()
    {
        CurZone = 0;
        agent.Stop();
        countWp = 0;
        translate = false;
        spot = false;
        Activebot.bear = false;
        Activebot.knight = false;
        Activebot.ghost = false;
        Activebot.corpse = false;
        choose = false;
        Seenbot.bear = false;
        Seenbot.knight = false;
        Seenbot.ghost = false;
        Seenbot.corpse = false;
        // Start re-finds ControlCam and the agent and draws CurrWP from zone 0, which CurZone was
        // just reset to.
        Start();
        this.gameObject.name = "enemy";
    }

    private void OnTriggerStay(Collider other)
    {
       
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Camera")
        {
            Debug.Log("cameraout");
            isActive = true;
        }
    }

    void visible()

    {
        // The object's own name serves as scratch: set to "Camera", then overwritten by any ray
        // hit not named "Camera".
        name = "Camera";



        // The test is skipped while the second-to-last camera is active, leaving isActive
        // unchanged.
        if (cc.activCam != cc.cam.Length - 2)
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
            // Something not named "Camera" lies between creature and active camera, so it may
            // move; otherwise it freezes and keeps the name "Camera".
            if (name != "Camera") 
            {
                gameObject.name = "enemy";
                isActive = true;
            }
        else
                isActive = false;
           

           
        }
    }




    
}
