/*
 * Drives the game's scripts through the stub engine with xUnit: each test builds a small scene of
 * plain GameObjects, steps Engine.Frame with chosen lengths and asserts on positions, flags,
 * texts, found tags and console output. Helpers fill the scripts' public fields by name through
 * reflection, and Printed captures the console so that Debug.Log lines can be counted. Tests run
 * one at a time because the engine's scene, clock and input, the scripts' static fields such as
 * Scorelvl.score or Rays.roundOver, and PlayerPrefs.txt are shared by all of them.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A test for each thing the game does, then the rules and branches that those rest on.
public class GameTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test starts from an empty scene at time
    /// 0; Reset leaves the scripts' static fields and PlayerPrefs.txt as they are, which is why
    /// several tests set those first.
    /// </summary>
    public GameTests() => Engine.Reset();

    /// <summary>
    /// Finds only active objects, so a hidden prefab is never counted and only its Instantiate
    /// copies are, which the stub always makes active.
    /// </summary>
    static GameObject[] Find(string tag) => GameObject.FindGameObjectsWithTag(tag);

    /// <summary>
    /// Being inactive, the object's scripts get no Awake, Start or Update and Find skips it, so it
    /// serves as a prefab.
    /// </summary>
    static GameObject Hidden(string name, string tag = "Untagged")
    {
        var prefab = new GameObject(name) { tag = tag };
        prefab.SetActive(false);
        return prefab;
    }

    static void Set(object script, params (string field, object value)[] fields)
    {
        // GetField without flags looks only at public fields, and a name the script lacks is
        // skipped, so one field list can serve scripts whose fields differ.
        foreach (var (field, value) in fields) script.GetType().GetField(field)?.SetValue(script, value);
    }

    static string Printed(Action action)
    {
        var console = Console.Out;
        var printed = new StringWriter();
        Console.SetOut(printed);
        // The finally puts the old writer back even when the action throws, so later tests do not
        // write into this buffer.
        try { action(); }
        finally { Console.SetOut(console); }
        return printed.ToString();
    }

    static GameObject MainCamera()
    {
        var camera = new GameObject("Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        return camera;
    }

    // A shooter whose flash prefab is tagged "Flash" and whose muzzle stands at (1, 2, 3).
    static T Shooter<T>(GameObject camera) where T : MonoBehaviour, new()
    {
        // The muzzle is its own object, while the camera stays at the origin with identity
        // rotation, looking along +z; both panels start active.
        var muzzle = new GameObject("Muzzle");
        muzzle.transform.position = new Vector3(1, 2, 3);
        var shooter = camera.AddComponent<T>();
        Set(shooter, ("obj", Hidden("Flash", "Flash")), ("obr", new GameObject("Panel")), ("obj1", new GameObject("Panel 2")), ("muzzleTransform", muzzle.transform));
        return shooter;
    }

    // An enemy `away` units along z from a target at the origin, its death effect a prefab tagged "Effect".
    static MonoBehaviour Enemy(Type type, string targetTag, float away)
    {
        new GameObject("Target") { tag = targetTag };
        var enemy = new GameObject("Enemy") { tag = "Enemy" };
        enemy.transform.position = new Vector3(0, 0, away);
        enemy.AddComponent<SphereCollider>();
        var anim = enemy.AddComponent<Animator>();
        // The script type is known only at run time, so the generic AddComponent is invoked
        // through reflection; the object is active, so the script's Awake runs here, before Set
        // fills its fields, and its Start runs on the next frame.
        var script = (MonoBehaviour)typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(enemy, null);
        // One Animator serves as both anim and animi, and Spawn and corpse both point back at the
        // enemy itself.
        Set(script, ("anim", anim), ("animi", anim), ("Spawn", enemy.transform), ("corpse", enemy), ("obj", Hidden("Effect", "Effect")));
        return script;
    }

    static T Enemy<T>(string targetTag, float away) where T : MonoBehaviour => (T)Enemy(typeof(T), targetTag, away);

    static T Lane<T>() where T : MonoBehaviour, new()
    {
        var lane = new GameObject("Lane").AddComponent<T>();
        Set(lane, ("textField", new GameObject("Score").AddComponent<Text>()), ("textField2", new GameObject("Level").AddComponent<Text>()), ("obj", Hidden("Next wave")));
        return lane;
    }

    [Fact]
    public void Consent_StaysUntilAcceptedThenLoadsStartOnEveryLaunch()
    {
        // Deleting the prefs makes "cookies" read 0, as on a first launch.
        PlayerPrefs.DeleteAll();
        Engine.Levels["Start"] = () => { };
        var consent = new GameObject("Consent").AddComponent<loadfirst>();
        Engine.Frame(1);
        Engine.Frame(1);
        Assert.Null(Application.loadedLevelName);
        Assert.Contains("OpenURL https://www.google.com/policies/technologies/cookies/", Printed(consent.Qui));
        consent.Upda();
        // The engine swaps in an asked-for level only at the end of a frame, so Start shows as
        // loaded only after this call.
        Engine.Frame(1);
        Assert.Equal(1, PlayerPrefs.GetInt("cookies"));
        Assert.Equal("Start", Application.loadedLevelName);

        // Reset empties the scene and the level table but keeps PlayerPrefs.txt, so this second
        // run acts as a later launch that already has consent and reaches Start after one frame.
        Engine.Reset();
        Engine.Levels["Start"] = () => { };
        new GameObject("Consent").AddComponent<loadfirst>();
        Engine.Frame(1);
        Assert.Equal("Start", Application.loadedLevelName);
    }

    [Fact]
    public void Rays_ClickFlashesAndDamagesTheEnemyAhead()
    {
        var rays = Shooter<Rays>(MainCamera());
        var enemy = Enemy<EnemyChaserB>("Player2", 10);
        // Set before the first frame to check that the shooter's Start clears the flag and hides
        // both panels.
        Rays.roundOver = true;
        Engine.Frame(0.25f);
        Assert.False(Rays.roundOver || rays.obr.activeSelf || rays.obj1.activeSelf);
        // The press moves to the down array at the start of the next Frame, so GetMouseButtonDown
        // reads true during that frame's Update only.
        Input.PressMouseButton(0);
        Engine.Frame(0.25f);
        Assert.Equal(new Vector3(1, 2, 3), Find("Flash").Single().transform.position);
        Assert.Equal(90, enemy.hitPointsdamage);
    }

    [Fact]
    public void Rays1_ClickDamagesTheEnemyUnderTheCursor()
    {
        var rays = Shooter<Rays1>(MainCamera());
        var enemy = Enemy<EnemyChaserA>("Player1", 10);
        // Worked example: with a 60° field of view on 800×600, the ray through pixel (600, 300)
        // leaves the origin along about (0.385, 0, 1), so at z = 10 it passes about 0.11 from the
        // centre (4, 0, 10), inside the 0.5 radius.
        enemy.transform.position = new Vector3(4, 0, 10);
        Input.mousePosition = new Vector3(600, 300, 0);
        Rays1.roundOver = true;
        Engine.Frame(0.25f);
        Assert.False(Rays1.roundOver || rays.obr.activeSelf);
        Input.PressMouseButton(0);
        Engine.Frame(0.25f);
        Assert.Single(Find("Flash"));
        Assert.Equal(90, enemy.hitPointsdamage);
    }

    [Fact]
    public void RoundOver_AnEnemyAtItsTargetShowsThePanelsThenReloadsStart()
    {
        // An empty builder lets LoadLevel accept "Start"; without an entry it would only log that
        // the level can't be loaded.
        Engine.Levels["Start"] = () => { };
        var camera = MainCamera();
        var rays = Shooter<Rays>(camera);
        var rays1 = Shooter<Rays1>(camera);
        Enemy<EnemyChaserA>("Player1", 2);
        // With 1 s frames the test expects both flags at t=1, the obr panels by t=3, obj1 at t=5
        // but not t=4, and Start loaded at t=10 but not t=9.
        Engine.Frame(1);
        Assert.True(Rays.roundOver && Rays1.roundOver);
        Engine.Frame(1);
        Engine.Frame(1);
        Assert.True(rays.obr.activeSelf && rays1.obr.activeSelf);
        Engine.Frame(1);
        Assert.False(rays.obj1.activeSelf);
        Engine.Frame(1);
        Assert.True(rays.obj1.activeSelf);
        Engine.Frame(4);
        Assert.Null(Application.loadedLevelName);
        Engine.Frame(1);
        Assert.Equal("Start", Application.loadedLevelName);
    }

    [Theory]
    [InlineData(typeof(EnemyChaserA), "Player1", 0.04f, true)]
    [InlineData(typeof(EnemyChaserB), "Player2", 0.05f, false)]
    [InlineData(typeof(EnemyChaserC), "Player3", 0.05f, false)]
    [InlineData(typeof(EnemyChaserD), "Player4", 0.05f, false)]
    public void Chaser_WalksAttacksEvery1Point5SecondsAndDiesOnTheTenthHit(Type type, string targetTag, float speed, bool reportsToBoth)
    {
        Scorelvl.score = Scorelvl1.score = 5;
        Rays.roundOver = Rays1.roundOver = false;
        var enemy = Enemy(type, targetTag, 10);
        Engine.Frame(1);
        // From z=10 after one 1 s frame: EnemyChaserA at 9.6, the others at 9.5.
        Assert.Equal(10 - 10 * speed, enemy.transform.position.z, 4);
        enemy.transform.position = new Vector3(0, 0, 2);
        // Twelve quarter-second frames make 3 s next to the target, and the test expects exactly
        // two "enemy" messages, one each 1.5 s, each logged by the stub because nothing on the
        // receiving object takes it.
        var printed = Printed(() => { for (var frame = 0; frame < 12; frame++) Engine.Frame(0.25f); });
        Assert.Equal(2, printed.Split("SendMessage enemy has no receiver!").Length - 1);
        var anim = enemy.GetComponent<Animator>();
        Assert.True(anim.GetBool("Attack") && Rays.roundOver);
        Assert.Equal(reportsToBoth, Rays1.roundOver);
        // Ten hits of 10 take the enemy from 100 to 0, which disables its collider, lowers
        // Scorelvl.score from 5 to 4 and, among these four types, lowers Scorelvl1.score for
        // EnemyChaserA alone.
        for (var hit = 0; hit < 10; hit++) enemy.SendMessage("ApplyDamage", 10);
        Assert.False(enemy.GetComponent<Collider>().enabled);
        Assert.Equal((4, reportsToBoth ? 4 : 5), (Scorelvl.score, Scorelvl1.score));
        Assert.True(anim.GetBool("Die"));
        Assert.Equal(0, anim.speed);
        Assert.Equal(new Vector3(0, 0, 2), Find("Effect").Single().transform.position);
        // Death came at t=4; the enemy sends no further attack messages, is still found at 8.75 s
        // and is gone by 9 s, so it is removed between 4.75 and 5 s after dying.
        Assert.DoesNotContain("SendMessage enemy", Printed(() => Engine.Frame(4.75f)));
        Assert.Single(Find("Enemy"));
        Engine.Frame(0.25f);
        Assert.Empty(Find("Enemy"));
    }

    [Fact]
    public void MenuEnemy_WalksLeavesAtItsTargetAndDiesWithoutScoring()
    {
        Scorelvl.score = Scorelvl1.score = 5;
        var walker = Enemy<AImenu>("Player", 10);
        Engine.Frame(1);
        Assert.Equal(9.5f, walker.transform.position.z, 4);
        // Placed 2 units from its target, the walker sends one "enemy" message that finds no
        // receiver and is no longer found after that frame.
        walker.transform.position = new Vector3(0, 0, 2);
        Assert.Contains("SendMessage enemy has no receiver!", Printed(() => Engine.Frame(1)));
        Assert.Empty(Find("Enemy"));

        var dying = Enemy<AImenu>("Player", 10);
        // Damage is called directly here; after ten hits of 10 it stops moving and animating and
        // leaves one effect copy, yet both scores stay at 5.
        for (var hit = 0; hit < 10; hit++) dying.ApplyDamage(10);
        Assert.True(dying.anim.GetBool("Die"));
        Assert.Equal((0f, 0f), (dying.moveSpeed, dying.animi.speed));
        Assert.Single(Find("Effect"));
        Assert.Equal((5, 5), (Scorelvl.score, Scorelvl1.score));
    }

    [Fact]
    public void Spawner_StSpawnsTheWaveOneEvery2To4Seconds()
    {
        EnemySpawner1.amountEnemies = 2;
        var point = new GameObject("Spawn point");
        point.transform.position = new Vector3(1, 2, 3);
        point.transform.rotation = new Quaternion(0, 1, 0, 0);
        var spawner = new GameObject("Spawner").AddComponent<EnemySpawner1>();
        spawner.spawnPoints = new[] { point.transform };
        spawner.enemyPrefabs = new[] { Hidden("Enemy", "Enemy") };
        spawner.St();
        // No enemy by t=1.75, one by t=4 and both of the wave by t=12, each copied with the
        // point's position and half-turn rotation.
        Engine.Frame(1.75f);
        Assert.Empty(Find("Enemy"));
        Engine.Frame(2.25f);
        Assert.NotEmpty(Find("Enemy"));
        Engine.Frame(4);
        Engine.Frame(4);
        var enemies = Find("Enemy");
        Assert.Equal(2, enemies.Length);
        Assert.All(enemies, enemy => Assert.Equal((point.transform.position, point.transform.rotation), (enemy.transform.position, enemy.transform.rotation)));
    }

    [Fact]
    public void Scorelvl_ShowsFourPointsAnEnemyAndScrollsAtZero()
    {
        EnemySpawner1.amountEnemies = 2;
        var lane = Lane<Scorelvl>();
        // After one frame the text is 4 points × 2 enemies = 8; once the score is set to 0, two
        // frames later the lane has scrolled to level 2, shown the next-wave object and set the
        // wave to 1, so the text reads 4 × 1 = 4.
        Engine.Frame(1);
        Assert.Equal(("8", "LVL : 1", false), (lane.textField.text, lane.textField2.text, lane.obj.activeSelf));
        Scorelvl.score = 0;
        Engine.Frame(1);
        Engine.Frame(1);
        Assert.Equal(("4", "LVL : 2", true, 1), (lane.textField.text, lane.textField2.text, lane.obj.activeSelf, EnemySpawner1.amountEnemies));
    }

    [Fact]
    public void Scorelvl1_ShowsOnePointAnEnemyAndScrollsAtZero()
    {
        EnemySpawner1.amountEnemies = 2;
        var lane = Lane<Scorelvl1>();
        // Here 1 point × 2 enemies gives "2", and after the scroll the wave is 4, so 1 × 4 gives
        // "4".
        Engine.Frame(1);
        Assert.Equal(("2", "LVL : 1", false), (lane.textField.text, lane.textField2.text, lane.obj.activeSelf));
        Scorelvl1.score = 0;
        Engine.Frame(1);
        Engine.Frame(1);
        Assert.Equal(("4", "LVL : 2", true, 4), (lane.textField.text, lane.textField2.text, lane.obj.activeSelf, EnemySpawner1.amountEnemies));
    }

    [Fact]
    public void Rotation_EachQuarterTurnSetsItsBoolAndShowsItsPart()
    {
        var rotation = new GameObject("Rotation").AddComponent<RotationController>();
        var anim = rotation.anim = rotation.gameObject.AddComponent<Animator>();
        // Each part starts active and its name doubles as the script's field name for Set.
        var parts = "Part1 Part2 Part3 Part4 Part1Vertical Part2Vertical Part3Vertical Part4Vertical".Split(' ').Select(name => new GameObject(name)).ToArray();
        foreach (var part in parts) Set(rotation, (part.name, part));
        string Shown() => string.Join(" ", parts.Where(part => part.activeSelf).Select(part => part.name)) + " | "
            + string.Join(" ", new[] { "rot90", "rot180", "rot-90" }.Where(anim.GetBool));
        Engine.Frame(1);
        Assert.Equal("Part1 Part1Vertical | ", Shown());
        // Each turn shows only its own part; the vertical 90 and -90 turns set the opposite bools
        // to the flat ones, rot-90 and rot90.
        var steps = new (Action step, string shown)[]
        {
            (rotation.SetRotation90, "Part2 | rot90"), (rotation.SetRotation180, "Part3 | rot180"),
            (rotation.SetRotationMinus90, "Part4 | rot-90"), (rotation.SetRotation0, "Part1 Part1Vertical | "),
            (rotation.SetRotation90Vertical, "Part2Vertical | rot-90"), (rotation.SetRotation180Vertical, "Part3Vertical | rot180"),
            (rotation.SetRotationMinus90Vertical, "Part4Vertical | rot90"), (rotation.SetRotation0Vertical, "Part1 Part1Vertical | "),
        };
        foreach (var (step, shown) in steps)
        {
            step();
            Assert.Equal(shown, Shown());
        }
    }

    [Fact]
    public void TimedObjects_ShowHideAndFreezeOnTime()
    {
        var delayed = new GameObject("Delayed").AddComponent<DelayedActivator>();
        delayed.delayedObject = new GameObject("Late");
        // A zero-length frame runs Start at t=0, since time advances before Start is called.
        Engine.Frame(0);
        // At t=10 the object is still hidden and by 10.25 it is shown, so the wait is over 10 s
        // and at most 10.25 s.
        Engine.Frame(10);
        Assert.False(delayed.delayedObject.activeSelf);
        Engine.Frame(0.25f);
        Assert.True(delayed.delayedObject.activeSelf);

        Engine.Reset();
        var ads = new GameObject("Ads").AddComponent<newads>();
        ads.intest = new GameObject("Ad");
        new GameObject("Flash") { tag = "Flash" }.AddComponent<Play>();
        new GameObject("Effect") { tag = "Effect" }.AddComponent<NewBehaviourScript1>();
        Engine.Frame(0);
        // The effect is gone after its first frame, while the flash lasts until t=2.
        Assert.Empty(Find("Effect"));
        Assert.Single(Find("Flash"));
        Engine.Frame(2);
        Assert.Empty(Find("Flash"));
        // The intest object is still hidden at 9.75 s and shown at 10 s, when time scale drops to
        // 0, so any later Frame would add no time until a Reset.
        Engine.Frame(7.75f);
        Assert.False(ads.intest.activeSelf);
        Engine.Frame(0.25f);
        Assert.True(ads.intest.activeSelf);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void Floor_HoldsAFallingObjectAtMinus3Point2()
    {
        var body = new GameObject("Body");
        body.transform.position = new Vector3(1, -5, 2);
        var floor = body.AddComponent<NewBehaviourScript>();
        floor.anim = body.AddComponent<Animator>();
        var above = new GameObject("Above").AddComponent<NewBehaviourScript>();
        above.anim = above.gameObject.AddComponent<Animator>();
        above.transform.position = new Vector3(0, -3.1f, 0);
        Engine.Frame(1);
        // The body at y=-5 is lifted to -3.2 with x and z kept and Attack set, while the object at
        // -3.1 is left alone.
        Assert.Equal(new Vector3(1, -3.2f, 2), body.transform.position);
        Assert.True(floor.anim.GetBool("Attack"));
        Assert.Equal(new Vector3(0, -3.1f, 0), above.transform.position);
        Assert.False(above.anim.GetBool("Attack"));
    }

    [Fact]
    public void Crosshair_HidesTheCursorAndFollowsTheMouseInViewportCoordinates()
    {
        Cursor.visible = true;
        MainCamera();
        var crosshair = new GameObject("Crosshair").AddComponent<muzzle>();
        Input.mousePosition = new Vector3(200, 450, 0);
        Engine.Frame(1);
        Assert.False(Cursor.visible);
        // Viewport coordinates divide by the 800×600 screen: 200/800 = 0.25 and 450/600 = 0.75.
        Assert.Equal(new Vector3(0.25f, 0.75f, 0), crosshair.transform.position);
    }

    [Fact]
    public void Rays_NoDamagePast500UnitsOrThroughSomethingNotTaggedEnemy()
    {
        Shooter<Rays>(MainCamera());
        var far = Enemy<EnemyChaserB>("Player2", 501);
        // Zero-length frames run the new scripts' Start and register the click without moving the
        // enemies.
        Engine.Frame(0);
        Input.PressMouseButton(0);
        Engine.Frame(0);
        Assert.Equal(100, far.hitPointsdamage);

        var near = Enemy<EnemyChaserB>("Player2", 10);
        var untagged = Enemy<EnemyChaserB>("Player2", 5);
        // The untagged one stands nearer on the same line and blocks the shot, so neither takes
        // damage.
        untagged.gameObject.tag = "Untagged";
        Engine.Frame(0);
        Input.PressMouseButton(0);
        Engine.Frame(0);
        Assert.Equal((100f, 100f), (near.hitPointsdamage, untagged.hitPointsdamage));
    }

    [Fact]
    public void Chaser_NinthHitLeavesTenAndNoDeath()
    {
        Scorelvl.score = 5;
        var enemy = Enemy<EnemyChaserC>("Player3", 10);
        // 100 - 9 × 10 leaves 10, so no death, the collider stays on and the score stays 5.
        for (var hit = 0; hit < 9; hit++) enemy.ApplyDamage(10);
        Assert.Equal(10, enemy.hitPointsdamage);
        Assert.False(enemy.die);
        Assert.True(enemy.GetComponent<Collider>().enabled);
        Assert.Equal(5, Scorelvl.score);
    }

    [Fact]
    public void Scroll_ASecondTimeKeepsRaisingTheLevelAndTheWave()
    {
        var four = Lane<Scorelvl>();
        var one = Lane<Scorelvl1>();
        Engine.Frame(1);
        four.Scroll();
        four.Scroll();
        Assert.Equal((3, 8, 2), (four.lvl, Scorelvl.score, EnemySpawner1.amountEnemies));
        // Both lanes share EnemySpawner1.amountEnemies, so Scorelvl1's scrolls start from the 2
        // that Scorelvl left and end at 8; each score is points per enemy times that wave, 4 × 2 =
        // 8 and 1 × 8 = 8.
        one.Scroll();
        one.Scroll();
        Assert.Equal((3, 8, 8), (one.lvl, Scorelvl1.score, EnemySpawner1.amountEnemies));
    }
}
