using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelTests : SceneTest
{
    [Fact]
    public void CameraGlidesToPointAAndStopsOnItsX()
    {
        var camera = Spawn("Camera").AddComponent<CameraMove>();
        camera.transform.position = new Vector3(0, 0, -10);
        camera.A = Point(5);
        camera.Speed = 2;
        // At Speed 2 the camera covers about 2 units in 1 second.
        Engine.Run(1);
        Assert.InRange(camera.transform.position.x, 1.9f, 2.1f);
        // Two more seconds would carry it to 6, so ending exactly at 5 means it stops on A's x,
        // and z stays at -10.
        Engine.Run(2);
        Assert.Equal(5, camera.transform.position.x);
        Assert.Equal(-10, camera.transform.position.z);
    }

    [Theory]
    [InlineData(1, "Sence1")]
    [InlineData(2, "Sence2")]
    [InlineData(3, "")]
    public void DoorOpensOnlyAfterTheBossDiesAndLoadsItsRoom(int room, string scene)
    {
        var door = Spawn("Door").AddComponent<CheckPoint>();
        door.anim = door.gameObject.AddComponent<Animator>();
        door.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
        door.Room = room;
        // At x 0.5 the player's box already overlaps the door's trigger box, which spans -0.5 to
        // 0.5; room 2 expects the tag PlayerRoll instead of Player.
        var player = Spawn("Player", 0.5f);
        player.tag = room == 2 ? "PlayerRoll" : "Player";
        player.AddComponent<BoxCollider2D>();
        // While the boss is alive, touching the door leaves it shut.
        Engine.Run(0.1f);
        Assert.False(door.anim.GetBool("isopen"));

        // Moving to x 5 ends the overlap, so the physics step sends an exit, and moving back to
        // 0.5 sends a fresh enter after BoosDead is set; a pair that stayed touching would get
        // only stay messages.
        player.transform.position = new Vector3(5, 0);
        door.BoosDead = true;
        Engine.Run(0.1f);
        player.transform.position = new Vector3(0.5f, 0);
        Engine.Run(0.1f);
        Assert.True(door.anim.GetBool("isopen"));
        // The scene is still unchanged 0.8 seconds after the door opens.
        Engine.Run(0.8f);
        Assert.Equal("", SceneManager.GetActiveScene().name);
        // By 1 second after opening, the room's scene has loaded.
        Engine.Run(0.2f);
        Assert.Equal(scene, SceneManager.GetActiveScene().name);
        // After the load the door's Next is cleared and isopen is false again.
        Assert.False(door.Next);
        Assert.False(door.anim.GetBool("isopen"));
    }

    [Fact]
    public void FrameRateIsCappedAt90AndShownAsALabel()
    {
        Spawn("Frame_Rate").AddComponent<Frame_Rate>();
        Engine.Step();
        // Frame_Rate replaces the 50 set in the SceneTest constructor with 90 and shows one label
        // with two decimals.
        Assert.Equal(90, Application.targetFrameRate);
        Assert.Equal(new[] { "90.00" }, GUI.labels);
    }

    [Fact]
    public void LoadScreenRunnerGlidesSpeedsUpQuitsAndOpensItch()
    {
        var runner = Spawn("Player").AddComponent<LoadRunPlayer>();
        runner.A = Point(4);
        runner.Speed = 1;
        runner.Button = Spawn("Button");
        Engine.Run(1);
        Assert.InRange(runner.transform.position.x, 0.9f, 1.1f);
        // ChangeSpeed raises Speed from 1 to 12 and hides the button.
        runner.ChangeSpeed();
        Assert.Equal(12, runner.Speed);
        Assert.False(runner.Button.activeSelf);
        // At 12 units a second, 0.3 seconds would carry the runner from about 1 to 4.6, so ending
        // on 4 means it stops on A.
        Engine.Run(0.3f);
        Assert.Equal(4, runner.transform.position.x);
        runner.OnExit();
        Assert.True(Application.quitCalled);
        runner.Itch();
        Assert.Equal("https://itch.io/", Application.openedURL);
    }

    [Fact]
    public void LightSwingsDownToTargetUpToBackLightAndAgain()
    {
        var light = Spawn("Light").AddComponent<MoveingLight>();
        // From Cur 10 the light must reach 0 within 2.1 seconds, which is 0.1 a frame at 50 frames
        // a second.
        light.Cur = 10;
        light.BackLight = 20;
        Assert.True(Until(() => light.Cur == 0, 2.1f));
        // The rise from 0 to BackLight 20 is given 4.1 seconds at the same rate.
        Assert.True(Until(() => light.Cur == 20, 4.1f));
        Assert.True(Until(() => light.Cur < 19, 0.5f));
        Engine.Step();
        // After one more step, the z angle is expected to trail Cur by one step of 0.1.
        Assert.Equal(light.Cur + 0.1f, light.transform.localEulerAngles.z, 3);
    }

    [Fact]
    public void MovingLaserGoesBackAndForthBetweenItsTwoPoints()
    {
        // The laser starts at x 1 and moves 2 units a second between point 0 at x 0 and point 1 at
        // x 2.
        var laser = Spawn("Laser", 1).AddComponent<Pixel_Laser>();
        laser.isMove = true;
        laser.MoveSpeed = 2;
        laser.movePos = new[] { Point(0), Point(2) };
        // Reaching x 0 takes 0.5 seconds, after which i is expected to point at the next index, 1.
        Assert.True(Until(() => laser.i == 1, 0.6f));
        // The 2 units back to x 2 take 1 second, after which i returns to 0, so the laser ends
        // between 1.9 and 2.
        Assert.True(Until(() => laser.i == 0, 1.1f));
        Assert.InRange(laser.transform.position.x, 1.9f, 2);
    }

    [Fact]
    public void TimedLaserTogglesAndHurtsAPlayerInsideEachPhysicsStep()
    {
        var laser = Spawn("Laser").AddComponent<Pixel_Laser>();
        var anim = laser.gameObject.AddComponent<Animator>();
        anim.SetBool("islaser", true);
        laser.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
        // The test expects islaser to turn false after timer, 0.5 seconds, and back to true about
        // timer2, 1 second, later.
        laser.timer = 0.5f;
        laser.timer2 = 1;
        var player = Spawn("Player");
        player.tag = "Player";
        player.AddComponent<BoxCollider2D>();
        var health = player.AddComponent<PlayerHealth>();
        Engine.Run(0.48f);
        Assert.True(anim.GetBool("islaser"));
        Engine.Run(0.06f);
        Assert.False(anim.GetBool("islaser"));
        // This run ends about 1.64 seconds in, roughly 82 frames in all.
        Engine.Run(1.1f);
        Assert.True(anim.GetBool("islaser"));
        // Health is expected to lose 0.003 on 81 steps, including steps with the laser off.
        Assert.Equal(1 - 0.003f * 81, health.health, 3);
    }

    [Fact]
    public void PoolHandsOutPlacedObjectsRefillsWhenEmptyAndTakesThemBack()
    {
        var pool = Spawn("Pool").AddComponent<Prefab_Pool>();
        pool.JavelinPrefab = Spawn("Javelin");
        pool.JavelinCount = 2;
        var thrower = Spawn("Enemy").transform;
        thrower.localScale = new Vector3(-1, 1, 1);
        // Each call places the object at the given point, copies the thrower's x scale of -1 and
        // parents it under the pool.
        var first = pool.GetFormPool_Javelin(new Vector2(1, 2), thrower);
        var second = pool.GetFormPool_Javelin(new Vector2(3, 4), thrower);
        // The first two calls empty the pool of 2, so this third call refills it and still hands
        // out a new, active object.
        var third = pool.GetFormPool_Javelin(new Vector2(5, 6), thrower);
        Assert.Equal(3, new[] { first, second, third }.Distinct().Count());
        Assert.True(third.activeSelf);
        Assert.Equal(new Vector3(5, 6), third.transform.position);
        Assert.Equal(-1, third.transform.localScale.x);
        Assert.Same(pool.transform, third.transform.parent);

        // Returning an object deactivates it.
        pool.ReturnPool_Javelin(first);
        Assert.False(first.activeSelf);
        // This call takes whatever was queued ahead of first, and the assert expects first to come
        // out next.
        pool.GetFormPool_Javelin(new Vector2(0, 0), thrower);
        Assert.Same(first, pool.GetFormPool_Javelin(new Vector2(0, 0), thrower));
    }

    [Fact]
    public void PoolTurnsEffectsLikeThePlayerAndTagsSicklesByTheirSide()
    {
        var pool = Spawn("Pool").AddComponent<Prefab_Pool>();
        pool.Player = Spawn("Player").transform;
        pool.Player.localEulerAngles = new Vector3(0, 0, 90);
        pool.Riot1_Prefab = Spawn("Riot1");
        pool.Riot1_VFXCount = 1;
        pool.SicklePrefab = Spawn("Sickle");
        pool.SickleCount = 1;
        // The effect copies the player's z angle of 90.
        Assert.Equal(90, pool.GetFormPool_Riot1VFX(new Vector2(0, 0)).transform.localEulerAngles.z);
        // Passing true tags the sickle Enemy; passing false for the reused one leaves it Untagged.
        var sickle = pool.GetFormPool_Sickle(new Vector2(0, 0), true);
        Assert.Equal("Enemy", sickle.tag);
        pool.ReturnPool_Sickle(sickle);
        Assert.Equal("Untagged", pool.GetFormPool_Sickle(new Vector2(0, 0), false).tag);
    }

    [Fact]
    public void FirstSaveObjSurvivesASceneLoadAndLaterCopiesDestroyThemselves()
    {
        var first = Spawn("Save").AddComponent<SaveObj>();
        var copy = Spawn("Save").AddComponent<SaveObj>();
        var other = Spawn("Other");
        // On the first frame the second SaveObj destroys its own object, leaving the first one as
        // the instance.
        Engine.Step();
        Assert.True(copy == null);
        Assert.Same(first, SaveObj.GetInstance());
        // The load applies at the end of the next frame: other is destroyed, and first is kept
        // because it is marked to survive loads.
        SceneManager.LoadScene("Sence2");
        Engine.Step();
        Assert.True(other == null);
        Assert.False(first == null);
    }

    [Fact]
    public void UnscaledTimerKeepsCountingWhileTimeIsStopped()
    {
        var manager = Spawn("TimeScale").AddComponent<TimeScaleManager>();
        // With timeScale 0, scaled time stands still, yet the manager's time still reaches 1 after
        // 1 second.
        Time.timeScale = 0;
        Engine.Run(1);
        Assert.Equal(1, manager.time, 3);
    }

    [Fact]
    public void HpBarDrainsToHealthSnapsUpAndMenusPauseRestartAndQuit()
    {
        var ui = Spawn("UI").AddComponent<UI_manage>();
        ui.HP = Spawn("HP").AddComponent<Image>();
        ui.HP_BK = Spawn("HP_BK").AddComponent<Image>();
        // Speed 0.01 drains the back bar 0.01 a frame toward HP's fill.
        ui.Speed = 0.01f;
        ui.PauseMenu = Spawn("PauseMenu");
        ui.Menu1 = Spawn("Menu1");
        ui.UpdateHealth(0.5f);
        Assert.Equal(0.5f, ui.HP.fillAmount);
        // Ten frames drain the back bar from 1 to 0.9.
        Engine.Run(0.2f);
        Assert.Equal(0.9f, ui.HP_BK.fillAmount, 3);
        // Forty frames reach 0.5, and the fill then holds there instead of passing it.
        Engine.Run(1);
        Assert.Equal(0.5f, ui.HP_BK.fillAmount);
        // A rise in health snaps the back bar up at once instead of draining.
        ui.UpdateHealth(0.8f);
        Engine.Step();
        Assert.Equal(0.8f, ui.HP_BK.fillAmount);

        ui.PauseGame();
        Assert.True(ui.PauseMenu.activeSelf);
        Assert.Equal(0, Time.timeScale);
        // RestartGame here only resumes: it hides the pause menu and sets timeScale back to 1.
        ui.RestartGame();
        Assert.False(ui.PauseMenu.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Time.timeScale = 0;
        // Restart_Game also resets timeScale, hides Menu1 and asks for the load scene, which
        // applies on the next frame.
        ui.Restart_Game();
        Assert.Equal(1, Time.timeScale);
        Assert.False(ui.Menu1.activeSelf);
        Engine.Step();
        Assert.Equal("load", SceneManager.GetActiveScene().name);
        ui.OnExit();
        Assert.True(Application.quitCalled);
    }

    [Fact]
    public void TheStartPlaysSence1ThroughToSence2()
    {
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        // Runs the Example assembly's entry point with the console captured; the asserts check its
        // log lines and that it ends in Sence2.
        Assembly.Load("Example").EntryPoint.Invoke(null, new object[] { new string[0] });
        Console.SetOut(console);
        Assert.Contains("enemy: react", output.ToString());
        Assert.Contains("javelin: at", output.ToString());
        Assert.Contains("fragments: (", output.ToString());
        Assert.Contains("door: open", output.ToString());
        Assert.Equal("Sence2", SceneManager.GetActiveScene().name);
    }
}
