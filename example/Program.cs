// The engine host's part, since the game's scenes are not here: registers the levels "First" (the cookie
// consent screen) and "Start" (a one-lane level made of the game's scripts), loads the first, runs 60 frames
// a second of game time, clicks at the screen's centre once a second and prints what the player would see,
// until "Start" has loaded a second time (the round is over) or after 300 s of game time.
using System;
using UnityEngine;
using UnityEngine.UI;

loadfirst consent = null;
EnemySpawner1 spawner = null;
GameObject panel = null, button = null;
Text score = null, level = null;
var starts = 0;

Engine.Levels["First"] = () =>
{
    Print("level First loaded: the cookie consent screen");
    consent = new GameObject("Consent").AddComponent<loadfirst>();
};
Engine.Levels["Start"] = () =>
{
    starts++;
    Print("level Start loaded");
    var camera = new GameObject("Camera") { tag = "MainCamera" };
    camera.AddComponent<Camera>();
    var flash = Hidden("Muzzle flash");
    flash.AddComponent<Play>();
    var shooter = camera.AddComponent<Rays1>();
    shooter.obj = flash;
    shooter.muzzleTransform = camera.transform;
    shooter.obr = panel = Hidden("Round-over panel");
    new GameObject("Player") { tag = "Player1" };
    var point = new GameObject("Spawn point");
    point.transform.position = new Vector3(0, 0, 20);
    var death = Hidden("Death effect");
    death.AddComponent<NewBehaviourScript1>();
    var enemy = Hidden("Enemy");
    enemy.tag = "Enemy";
    enemy.AddComponent<SphereCollider>();
    var chaser = enemy.AddComponent<EnemyChaserA>();
    chaser.anim = chaser.animi = enemy.AddComponent<Animator>();
    chaser.Spawn = enemy.transform;
    chaser.corpse = enemy;
    chaser.obj = death;
    spawner = new GameObject("Spawner").AddComponent<EnemySpawner1>();
    spawner.spawnPoints = new[] { point.transform };
    spawner.enemyPrefabs = new[] { enemy };
    var lane = new GameObject("Score").AddComponent<Scorelvl1>();
    lane.textField = score = new GameObject("Score text").AddComponent<Text>();
    lane.textField2 = level = new GameObject("Level text").AddComponent<Text>();
    lane.obj = button = Hidden("Next-wave button");
    Print("first wave started");
    spawner.St();
};

Input.mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
Application.LoadLevel("First");
string shownScore = null, shownLevel = null;
var panelShown = false;
for (var frame = 1; starts < 2 && Time.time < 300; frame++)
{
    if (frame % 60 == 0) Input.PressMouseButton(0);
    Engine.Frame(1f / 60);
    if (frame == 60 && Application.loadedLevelName == "First")
    {
        Print("consent given: accept pressed");
        consent.Upda();
    }
    if (starts != 1) continue;
    if (score.text != shownScore) Print("score " + (shownScore = score.text));
    if (level.text != shownLevel) Print(shownLevel = level.text);
    if (panel.activeSelf && !panelShown) Print("round-over panel shown");
    panelShown = panel.activeSelf;
    if (!button.activeSelf) continue;
    Print("next-wave button shown; pressed");
    button.SetActive(false);
    spawner.St();
}

static GameObject Hidden(string name)
{
    var hidden = new GameObject(name);
    hidden.SetActive(false);
    return hidden;
}

static void Print(string what) => Console.WriteLine($"{Time.time,6:F2} s  {what}");
