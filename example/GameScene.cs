// The game scene, built in code as the editor's scene would hold it: every script of src/ on its
// object with its inspector fields filled. Art and sound are blank placeholders.
// Rooms 1 to 5 lie 50 apart along +z from the office at the origin; each room's camera stands 10
// to its west looking east. The hall (the starting view) lies west of the office.
using UnityEngine;
using UnityEngine.UI;

public static class GameScene
{
    /// <summary>What the player can see shown or hidden: buttons, screens and the scare.</summary>
    public static GameObject[] screens;

    static GameObject Make(string name, float x, float z, GameObject parent = null, bool shown = true)
    {
        var go = new GameObject(name);
        go.transform.position = new Vector3(x, 0, z);
        if (parent != null) go.transform.parent = parent.transform;
        go.SetActive(shown);
        return go;
    }

    static GameObject Sphere(string name, float x, float z, float radius, bool trigger)
    {
        var go = Make(name, x, z);
        var collider = go.AddComponent<SphereCollider>();
        collider.radius = radius;
        collider.isTrigger = trigger;
        return go;
    }

    public static void Build()
    {
        var canvas = Make("Canvas", 0, 0);
        var gm = Make("GameManager", 0, 0).AddComponent<GameManager>();
        gm.screenGame = Make("screenGame", 0, 0, canvas);
        gm.screenPause = Make("screenPause", 0, 0, canvas, false);
        gm.screenWin = Make("screenWin", 0, 0, canvas, false);
        gm.screenLose = Make("screenLose", 0, 0, canvas, false);
        Make("Image", 0, 0, gm.screenWin).AddComponent<Image>();
        gm.star = new Sprite[4];
        for (int i = 0; i < 4; i++) gm.star[i] = new Sprite { name = i + " stars" };

        // cam[0] the office, cam[1..5] the rooms, cam[6] the hall (starting view), cam[7] the scare
        // view, off until a loss switches it on.
        var cam = new GameObject[8];
        float[] camX = { 0, -10, -10, -10, -10, -10, -60, 0 }, camZ = { 0, 50, 100, 150, 200, 250, 0, -1 };
        for (int i = 0; i < cam.Length; i++)
        {
            cam[i] = Sphere("Camera", camX[i], camZ[i], 0, true);
            cam[i].tag = "Camera";
            cam[i].transform.eulerAngles = new Vector3(0, i == 0 || i == 7 ? 0 : 90, 0);
            cam[i].AddComponent<Camera>().enabled = i == 6;
        }
        cam[7].SetActive(false);
        var scare = Make("screamer", 0, 1, cam[7]).AddComponent<screamer>();
        scare.scremhead = Make("scremhead", 0, 3, scare.gameObject, false);

        // spot[i] lights camera i's room; the hall's spot stays on with its light off and scale 0.
        var spot = new GameObject[7];
        for (int i = 0; i < spot.Length; i++)
        {
            spot[i] = Sphere("spot" + i, i == 6 ? -50 : 0, i == 6 ? 0 : 50 * i, 10, true);
            spot[i].tag = "light";
            spot[i].AddComponent<Light>().enabled = i != 6;
            spot[i].SetActive(i == 6);
        }
        spot[6].transform.localScale = new Vector3(0, 0, 0);

        // Zone 0 is room 5, zone 4 room 1, zone 5 the office door.
        var zones = new GameObject[6];
        for (int z = 0; z < zones.Length; z++)
        {
            float at = z == 5 ? 10 : 50 * (5 - z), side = z == 5 ? 1 : 5;
            zones[z] = Make("zone" + z, 0, at);
            Make("WP", -side, at, zones[z]).tag = "WP";
            Make("WP", side, at, zones[z]).tag = "WP";
        }
        int[] types = { BotType.knight, BotType.ghost, BotType.bear, BotType.corpse };
        var bots = new GameObject[types.Length];
        for (int i = 0; i < bots.Length; i++)
        {
            bots[i] = Sphere("bot", 4 * i - 6, 250, 0.5f, false);
            bots[i].tag = "bot";
            bots[i].AddComponent<NavMeshAgent>().speed = 15;
            var bot = bots[i].AddComponent<botcontroller>();
            bot.type = types[i];
            bot.isActive = true;
            bot.countWPNeed = 1;
            bot.WPzone = zones;
        }

        // "room" holds the whole house.
        for (int i = 1; i <= 5; i++) Sphere("room" + i, 0, 50 * i, 15, true);
        Sphere("room", 0, 100, 400, true);
        Sphere("gameover", -5, 5, 3, true);
        Sphere("wall", -45, 10, 8, false);
        var enemyObject = Make("Enemy", -25, 25);
        enemyObject.AddComponent<CharacterController>();
        enemyObject.AddComponent<AudioSource>();
        var enemy = enemyObject.AddComponent<Enemy>();
        enemy.scream = new AudioClip { name = "scream" };
        enemy.speedMove = 20;
        Sphere("door", 0, 10, 2, true).AddComponent<LoseTrigger>();

        var night = Make("Night", 0, 0).AddComponent<Night>();
        night.night = new GameObject[8];
        for (int i = 0; i < 8; i++) night.night[i] = Make("night" + i, 0, 0, canvas);

        var flicker = Make("active", 0, 0).AddComponent<active>();
        flicker.cur = Make("cur", 5, 50);
        flicker.cur.AddComponent<Renderer>();
        var changer = Make("prefabchanger", 5, 200).AddComponent<prefabchanger>();
        changer.prefab = new GameObject[3];
        for (int i = 0; i < 3; i++) changer.prefab[i] = Make("prefab" + i, 5, 200, changer.gameObject, i == 0);
        var sounds = Make("sounds", 0, 0).AddComponent<rndsound>();
        sounds.sound = new GameObject[3];
        for (int i = 0; i < 3; i++) (sounds.sound[i] = Make("sound" + i, 0, 0, sounds.gameObject)).AddComponent<AudioSource>();
        var hiding = Sphere("HidingObject", 5, 100, 1, false).AddComponent<HidingObject>();
        hiding.hidden = Make("prop", 5, 100, hiding.gameObject);
        var fog = Make("Fog", 0, 0).AddComponent<FogSettings>();
        fog.fogStart = 10;
        fog.fogend = 60;

        var controller = Make("Controller", 0, 0);
        controller.AddComponent<AudioSource>();
        var cc = controller.AddComponent<ControlCam>();
        cc.cam_switch = new AudioClip { name = "cam_switch" };
        cc.deltaEnergy = 0.01f;
        cc.energy = Make("energy", 0, 0, canvas).AddComponent<Image>();
        cc.time = Make("time", 0, 0, canvas).AddComponent<Text>();
        cc.nextBtn = Make("nextBtn", 0, 0, canvas, false);
        cc.Win = Make("Win", 0, 0, canvas, false);
        cc.Lose = Make("Lose", 0, 0, canvas, false);
        cc.enemy = bots;
        cc.enemyPos = new Vector3[bots.Length];
        cc.cam = cam;
        cc.spot = spot;
        enemy.controlCam = cc;
        night.controlCam = cc;
        screens = new[] { cc.nextBtn, cc.Win, cc.Lose, gm.screenGame, gm.screenPause, gm.screenWin, gm.screenLose, scare.scremhead };
    }
}
