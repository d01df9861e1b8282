// Each test builds the example's game scene afresh and drives it with the frame loop and the calls
// that the example's commands make. The engine stand-in is global, as Unity is: no parallel runs.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// xUnit builds a new instance for each test, so the constructor below gives every test a freshly
/// built scene; statics such as Time.frameCount, Time.timeScale and the Activebot and Seenbot flags
/// still carry over from test to test.
/// </summary>
public class GameTests
{
    readonly ControlCam cc;

    public GameTests()
    {
        // Debug output goes to standard error, so this mutes it; the state test swaps in its own
        // writer to read it.
        System.Console.SetError(TextWriter.Null);
        // This clears only the values in memory; PlayerPrefs.txt is written again only when
        // something calls Save.
        PlayerPrefs.DeleteAll();
        // The fog distances are zeroed so that the fog test can pass only if the scene's
        // FogSettings wrote its 10 and 60 again.
        RenderSettings.fogStartDistance = RenderSettings.fogEndDistance = 0;
        Application.levels["game"] = GameScene.Build;
        Application.OpenLevel("game");
        // This first frame runs Start on every active script before the test body begins.
        Application.RunFrame();
        cc = Find<ControlCam>();
    }

    /// <summary>
    /// This gives null for a component whose object is inactive, since FindObjectOfType checks
    /// activeInHierarchy.
    /// </summary>
    static T Find<T>() where T : Component { return UnityEngine.Object.FindObjectOfType<T>(); }

    static void Frames(int n) { for (int i = 0; i < n; i++) Application.RunFrame(); }

    botcontroller Bot(int i) { return cc.enemy[i].GetComponent<botcontroller>(); }

    /// <summary>
    /// A camera counts by its Camera component's enabled flag, whether or not its object is active.
    /// </summary>
    int[] Viewing() { return Enumerable.Range(0, cc.cam.Length).Where(i => cc.cam[i].GetComponent<Camera>().enabled).ToArray(); }

    static void Place(Component c, float x, float z) { c.transform.position = new Vector3(x, 0, z); }

    [Fact]
    public void NightStartsOnNextAfterWaitingOnNightZero()
    {
        Assert.Equal((0, 0f, true), (cc.gameMode, Time.timeScale, cc.nextBtn.activeSelf));
        // The knight goes into room 2; the last assert expects the new night to bring it back
        // within 1 unit of its recorded start in enemyPos.
        Place(Bot(0), 0, 100);
        cc.energy.fillAmount = 0.5f;
        cc.StartGame();
        Assert.Equal(1f, cc.energy.fillAmount);
        Application.RunFrame();
        Assert.Equal((1, "0am", false), (cc.gameMode, cc.time.text, cc.nextBtn.activeSelf));
        Assert.Equal(new[] { 6 }, Viewing());
        Assert.True((Bot(0).transform.position - cc.enemyPos[0]).magnitude < 1);
    }

    [Fact]
    public void CamLeavesOneCameraOnForItsPriceUnlessEnergyIsGoneOrTheGameIsOver()
    {
        cc.StartGame();
        // Night 4 makes the price visible: with deltaEnergy 0.01 one switch is expected to cost 4
        // × 0.01 / 2 = 0.02, leaving 0.98.
        cc.gameMode = 4;
        cc.Cam(3);
        Assert.Equal(new[] { 3 }, Viewing());
        // Only the viewed camera's sphere grows to radius 40; radius 0 keeps the others out of
        // Physics, whose Live drops colliders of zero reach.
        Assert.Equal(new[] { 0, 0, 0, 40, 0, 0, 0, 0f }, cc.cam.Select(c => c.GetComponent<SphereCollider>().radius));
        Assert.Equal(1 - 4 * 0.01f / 2, cc.energy.fillAmount, 5);
        // Mode 10 is the game-over mode the Enemy test reaches, and it refuses the switch; then an
        // empty meter refuses it too, so camera 3 and zero energy remain.
        cc.gameMode = 10;
        cc.Cam(2);
        cc.gameMode = 4;
        cc.energy.fillAmount = 0;
        cc.Cam(2);
        Assert.Equal((3, 0f), (cc.activCam, cc.energy.fillAmount));
        Assert.Equal(new[] { 3 }, Viewing());
    }

    [Fact]
    public void LightTogglesTheViewedRoomsSpotAndLitSpotsDrainFaster()
    {
        cc.StartGame();
        cc.Cam(2);
        cc.light();
        Assert.True(cc.spot[2].activeSelf);
        cc.light();
        Assert.False(cc.spot[2].activeSelf);
        // The hall's spot starts active with its Light disabled and scale 0, so this first run
        // over 200 frames measures the unlit drain.
        cc.Cam(6);
        float before = cc.energy.fillAmount;
        Frames(200);
        float unlit = before - cc.energy.fillAmount;
        cc.light();
        Assert.True(cc.spot[6].activeSelf && cc.spot[6].GetComponent<Light>().enabled);
        // Lighting the hall restores scale 1, giving its sphere a reach of 10 again; turning it
        // off below sets 0, which drops it from Physics.
        Assert.Equal(1f, cc.spot[6].transform.localScale.x);
        before = cc.energy.fillAmount;
        Frames(200);
        Assert.Equal(unlit + 2 * 0.01f, before - cc.energy.fillAmount, 4);
        cc.light();
        Assert.False(cc.spot[6].GetComponent<Light>().enabled);
        Assert.Equal(0f, cc.spot[6].transform.localScale.x);
    }

    [Fact]
    public void ClockShowsHoursAndEmptyEnergyFreezesTimeOnTheLastCamera()
    {
        cc.StartGame();
        cc.timer = 2499;
        Application.RunFrame();
        Assert.Equal("2am", cc.time.text);
        cc.energy.fillAmount = 0;
        Application.RunFrame();
        Assert.Equal(0f, Time.timeScale);
        Assert.True(cc.cam[7].activeSelf);
        Assert.Equal(new[] { 7 }, Viewing());
    }

    [Fact]
    public void NightEndsPastTenThousandTicksAndNightSevenWins()
    {
        cc.StartGame();
        Place(Bot(1), 0, 100);
        cc.timer = 10001;
        Application.RunFrame();
        Assert.Equal((0f, true, false), (Time.timeScale, cc.nextBtn.activeSelf, cc.Win.activeSelf));
        // Ending a night is expected to put the creatures back at their recorded starts, as
        // starting one does.
        Assert.True((Bot(1).transform.position - cc.enemyPos[1]).magnitude < 1);
        cc.StartGame();
        // Night 7 is the last: the same timer then shows Win instead of the next-night button.
        cc.gameMode = 7;
        cc.timer = 10001;
        Application.RunFrame();
        Assert.Equal((0f, true, false), (Time.timeScale, cc.Win.activeSelf, cc.nextBtn.activeSelf));
    }

    [Fact]
    public void CreaturesWalkFreezeOnCameraFallBackFromLightAndReplay()
    {
        cc.StartGame();
        var knight = Bot(0);
        // Time.frameCount is static and counts on across tests, so the loop aligns by remainder:
        // from remainder 2 the five frames below end at 7 and cannot reach the next multiple of
        // 300.
        Frames(300);
        while (Time.frameCount % 300 != 2) Application.RunFrame();
        float far = (knight.transform.position - knight.CurrWP.position).magnitude;
        Frames(5);
        // At speed 15 and 0.02 s per frame at full time scale the agent walks 0.3 per frame, 1.5
        // in five frames, hence the margin of 1.
        Assert.True((knight.transform.position - knight.CurrWP.position).magnitude < far - 1);

        // (0, 250) is room 5; camera 5 stands at (-10, 250), only 10 away, so once viewed its
        // radius-40 sphere touches the knight's.
        Place(knight, 0, 250);
        cc.Cam(5);
        Frames(2);
        Vector3 held = knight.transform.position;
        Frames(20);
        Assert.False(knight.isActive);
        Assert.Equal(held, knight.transform.position);
        cc.Cam(6);
        Application.RunFrame();
        Assert.True(knight.isActive);

        var ghost = Bot(1);
        // Zone 2 is room 3 at z 150 in GameScene's numbering; the lit camera 3 is expected to push
        // the ghost back to zone 1, room 4 at z 200, farther from the office.
        ghost.CurZone = 2;
        Activebot.ghost = true;
        Place(ghost, 0, 150);
        cc.Cam(3);
        cc.light();
        Application.RunFrame();
        Assert.Equal((1, false), (ghost.CurZone, Activebot.ghost));

        // Activebot and Seenbot are static flags shared by all bots and all tests; replay is
        // expected to clear them along with the zone.
        Activebot.knight = Seenbot.bear = true;
        ghost.replay();
        Assert.Equal((0, false, false), (ghost.CurZone, Activebot.knight, Seenbot.bear));
    }

    [Fact]
    public void EnemyWalksUnseenStaysInTheViewedRoomAndEndsTheGameAtGameover()
    {
        cc.StartGame();
        var enemy = Find<Enemy>();
        Place(enemy, -60, 30);
        Frames(5);
        Assert.Equal(new Vector3(-60, 0, 30), enemy.transform.position);
        Place(enemy, -25, 25);
        Frames(5);
        Assert.NotEqual(new Vector3(-25, 0, 25), enemy.transform.position);

        cc.Cam(3);
        cc.light();
        // (12, 150) is inside room 3's sphere, radius 15 at (0, 150), which camera 3 views with
        // its light on.
        Place(enemy, 12, 150);
        Application.RunFrame();
        // The Enemy is placed again because the first frame may already have moved it; from here
        // the next five frames must leave it still.
        Place(enemy, 12, 150);
        Frames(5);
        Assert.Equal(new Vector3(12, 0, 150), enemy.transform.position);
        cc.Cam(2);
        Frames(5);
        Assert.NotEqual(new Vector3(12, 0, 150), enemy.transform.position);

        // (-5, 5) is the centre of GameScene's gameover sphere.
        Place(enemy, -5, 5);
        for (int i = 0; i < 10 && cc.gameMode != 10; i++) Application.RunFrame();
        Assert.Equal(10, cc.gameMode);
        Assert.Equal(new[] { true, false, false, false, false, false, false, false }, cc.cam.Select(c => c.activeSelf));
        // The Lose screen is expected on the 201st frame after game over, not earlier.
        Frames(200);
        Assert.False(cc.Lose.activeSelf);
        Application.RunFrame();
        Assert.True(cc.Lose.activeSelf);
    }

    [Fact]
    public void CreatureAtTheDoorFreezesTimeAndTheScreamerShowsLose()
    {
        cc.StartGame();
        // (0, 10) is the centre of the door sphere that carries LoseTrigger.
        Place(Bot(2), 0, 10);
        Application.RunFrame();
        Assert.Equal((0f, true), (Time.timeScale, cc.cam[7].activeSelf));
        Assert.Equal(new[] { 7 }, Viewing());
        // RunFrame still sends Update while timeScale is 0, skipping only FixedUpdate, agents and
        // triggers, so the scare keeps running until Lose shows.
        Frames(300);
        Assert.True(cc.Lose.activeSelf);
    }

    [Fact]
    public void NightShowsOnlyTheCurrentNightsLabel()
    {
        // The night is set on night 0's frozen scene without StartGame; one frame is enough for
        // the labels to follow gameMode.
        cc.gameMode = 3;
        Application.RunFrame();
        Assert.Equal(new[] { 3 }, Enumerable.Range(0, 8).Where(i => Find<Night>().night[i].activeSelf));
    }

    [Fact]
    public void RndsoundKeepsExactlyOneSoundOn()
    {
        Frames(200);
        Assert.Single(Find<rndsound>().sound, s => s.activeSelf);
    }

    [Fact]
    public void ActiveFlipsEveryThreeHundredFramesAndFlashesWhenSeen()
    {
        var flicker = Find<active>();
        while (Time.frameCount % 300 != 2) Application.RunFrame();
        // From remainder 2, 298 frames end on a multiple of 300 with no change, and the flip comes
        // in the frame after it.
        bool was = flicker.cur.activeSelf;
        Frames(298);
        Assert.Equal(was, flicker.cur.activeSelf);
        Application.RunFrame();
        Assert.NotEqual(was, flicker.cur.activeSelf);

        flicker.activ = true;
        flicker.cur.SetActive(true);
        // Camera 1 at (-10, 50) looks straight east at cur at (5, 50), angle 0, inside the stub's
        // 30-degree half view.
        cc.Cam(1);
        int flips = 0;
        for (int i = 0; i < 20; i++)
        {
            was = flicker.cur.activeSelf;
            Application.RunFrame();
            if (was != flicker.cur.activeSelf) flips++;
        }
        Assert.Equal(3, flips);
    }

    [Fact]
    public void PrefabchangerSwapsOnlyWhileUnseen()
    {
        // Inactive bots take no part in triggers, so only the spheres of cameras, rooms and props
        // act.
        foreach (GameObject bot in cc.enemy) bot.SetActive(false);
        var changer = Find<prefabchanger>();
        cc.StartGame();
        // The changer sits at (5, 200) in room 4; camera 3 at (-10, 150) sees it about 73 degrees
        // off its view, outside the 30-degree half view.
        cc.Cam(3);
        foreach (GameObject p in changer.prefab) p.SetActive(true);
        Frames(600);
        Assert.Single(changer.prefab, p => p.activeSelf);
        // Camera 4 at (-10, 200) faces the changer head-on, and while it is seen all three props
        // are expected to stay as set.
        cc.Cam(4);
        foreach (GameObject p in changer.prefab) p.SetActive(true);
        Frames(600);
        Assert.All(changer.prefab, p => Assert.True(p.activeSelf));
    }

    [Fact]
    public void HidingObjectHidesItsPropAfterEightFramesInView()
    {
        var hiding = Find<HidingObject>();
        cc.StartGame();
        // Camera 2 at (-10, 100) faces the hiding object at (5, 100) head-on.
        cc.Cam(2);
        Frames(7);
        Assert.True(hiding.hidden.activeSelf);
        Application.RunFrame();
        Assert.False(hiding.hidden.activeSelf);
    }

    [Fact]
    public void FogSettingsSetsTheFogDistances()
    {
        Assert.Equal((10f, 60f), (RenderSettings.fogStartDistance, RenderSettings.fogEndDistance));
    }

    [Fact]
    public void GameManagerStatesPauseAndPlayAndKeepsUnknownOnes()
    {
        var gm = Find<GameManager>();
        Time.timeScale = 1;
        gm.ChangeState("Pause");
        Assert.Equal((GameManager.GameState.Pause, 0f), (gm.gameState, Time.timeScale));
        var err = new StringWriter();
        // This replaces the null writer from the constructor so that Debug's standard-error output
        // can be read.
        System.Console.SetError(err);
        gm.ChangeState("Bogus");
        Assert.Equal(GameManager.GameState.Pause, gm.gameState);
        Assert.Contains("STATE NOT FOUND!", err.ToString());
        gm.ChangeState("Play");
        Assert.Equal((GameManager.GameState.Play, 1f), (gm.gameState, Time.timeScale));
    }

    [Fact]
    public void WinShowsClampedStarsAndKeepsTheBestPerLevelLoseShowsLose()
    {
        var gm = Find<GameManager>();
        gm.playerInfo.LevelCurrent = 2;
        // Five stars exceed the four sprites; the assert expects index 3, the highest.
        gm.playerInfo.Star = 5;
        gm.Win();
        Assert.Equal((true, false), (gm.screenWin.activeSelf, gm.screenGame.activeSelf));
        Assert.Same(gm.star[3], gm.screenWin.transform.Find("Image").GetComponent<UnityEngine.UI.Image>().sprite);
        gm.playerInfo.Star = 1;
        // A worse result later keeps the saved 3 for level 2 rather than overwriting it.
        gm.Win();
        Assert.Equal(3, PlayerPrefs.GetInt("lvl2"));
        gm.Lose();
        Assert.True(gm.screenLose.activeSelf);
    }

    [Fact]
    public void RestartAndMenuSaveProgressThatTheRebuiltSceneLoads()
    {
        var gm = Find<GameManager>();
        gm.playerInfo = new GameManager.PlayerData { LevelCurrent = 4, LevelEnded = 3, Score = 50 };
        gm.LevelRestart();
        // LoadLevel takes effect only at the end of a frame: the first frame rebuilds the scene,
        // and the second runs Start on its new scripts, which read the saved progress.
        Frames(2);
        var loaded = Find<GameManager>();
        Assert.NotSame(gm, loaded);
        Assert.Equal((4, 3, 50), (loaded.playerInfo.LevelCurrent, loaded.playerInfo.LevelEnded, loaded.playerInfo.Score));

        bool menu = false;
        // The scene table has no menu entry here, so one is added that only records the load.
        Application.levels["menu"] = () => menu = true;
        loaded.playerInfo.Score = 70;
        PlayerPrefs.SetInt("param_level", 1);
        loaded.LoadMenu();
        Application.RunFrame();
        Assert.True(menu);
        // PlayerPrefs is static, so the values written before the load survive OpenLevel and can
        // be read here.
        Assert.Equal((0, 70), (PlayerPrefs.GetInt("param_level"), PlayerPrefs.GetInt("Score")));
    }
}
