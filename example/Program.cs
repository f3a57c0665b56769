// The start: does the engine's part for the level Sence1. It builds the scene in code from the
// project's scripts, plays it as input and the engine would, and prints a line at each change.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

SceneManager.LoadScene("Sence1");
// A scene load takes effect only at the end of Engine.Step, which then destroys every object not
// kept with DontDestroyOnLoad, so this Step comes before anything is spawned.
Engine.Step();

var player = Spawn("Player", 16);
player.tag = "Player";
// Layer 8 is the bit set in targetLayer (1 << 8 = 256), so the enemy's attack Linecast finds this
// collider.
player.layer = 8;
player.AddComponent<BoxCollider2D>().size = new Vector2(1, 2);
player.AddComponent<PlayerHealth>();

var enemy = Spawn("Enemy_Red", 0);
var animator = enemy.AddComponent<Animator>();
var coll = enemy.AddComponent<BoxCollider2D>();
coll.size = new Vector2(1, 2);
// Added second, so Explodable's GetComponent still finds the 1-by-2 body collider first and sizes
// the fragments from it.
var sight = enemy.AddComponent<BoxCollider2D>();
sight.size = new Vector2(14, 4);
sight.isTrigger = true;
var explodable = enemy.AddComponent<Explodable>();
var fsm = enemy.AddComponent<FSM>();
fsm.coll = coll;
fsm.isexplosion = true;
var bar = Spawn("Enemy_Bar", 0, enemy.transform);
bar.SetActive(false);
// With Enemy_Red set, ChaseState attacks when the line from attackPoint1 to attackPoint2, spawned
// at x = 0 and x = 4, meets layer 8.
fsm.parameter = new Parameter
{
    Player = player.transform, Enemy_Red = true, Throw_PosObj = Spawn("Throw_Pos", 0.6f, enemy.transform).transform,
    Futi = Spawn("Futi", 0), Enemy_Bar = bar, health = 1, moveSpeed = 1, chaseSpeed = 2, idleTime = 1,
    patrolPoints = new[] { Spawn("Patrol_L", -3).transform, Spawn("Patrol_R", 3).transform },
    chasePoints = new[] { Spawn("Chase_L", -8).transform, Spawn("Chase_R", 8).transform },
    targetLayer = 1 << 8, attackPoint = Spawn("Attack", 1, enemy.transform).transform,
    attackPoint1 = Spawn("Attack1", 0, enemy.transform).transform,
    attackPoint2 = Spawn("Attack2", 4, enemy.transform).transform, attackArea = 1
};

var pool = Spawn("Prefab_Pool", 0).AddComponent<Prefab_Pool>();
pool.Player = player.transform;
pool.JavelinPrefab = new GameObject("Javelin");
pool.JavelinCount = 3;
var ui = Spawn("Canvas", 0).AddComponent<UI_manage>();
ui.HP = Spawn("HP", 0).AddComponent<Image>();
ui.HP_BK = Spawn("HP_BK", 0).AddComponent<Image>();
ui.Speed = 0.01f;
ui.PauseMenu = Spawn("PauseMenu", 0);
ui.PauseMenu.SetActive(false);
ui.Menu1 = Spawn("Menu1", 0);
var door = Spawn("Door", -6).AddComponent<CheckPoint>();
door.anim = door.gameObject.AddComponent<Animator>();
door.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
door.Room = 2;
Spawn("Frame_Rate", 0).AddComponent<Frame_Rate>();

var shown = new Dictionary<string, string>();
string[] clips = { "idle", "walk", "react", "attack", "hit", "dead" };
// Whether the previous frame showed the attack clip, so Throw_attack is sent only on the frame the
// clip begins.
bool attacking = false;

Console.WriteLine("-- the enemy idles and patrols");
Play(4, () => { });
Console.WriteLine("-- the player walks into its sight");
// Walk moves 3 units per second of scaled time, so from x = 16 the player reaches x = 4 after 4 of
// these 5 seconds.
Play(5, () => Walk(4));
Console.WriteLine("-- the player strikes back");
float nextBlow = 0;
Play(3, () =>
{
    // Blows are 0.5 s apart and take 0.25 each, so health goes 1, 0.75, 0.5, 0.25, 0 over four
    // blows in 1.5 s; the health check stops the blows once it is gone.
    if (fsm.parameter.health > 0 && Time.time >= nextBlow)
    {
        fsm.GetHit(0.25f);
        nextBlow = Time.time + 0.5f;
    }
});
Console.WriteLine("-- the player walks through the door");
// Play's loop stops as soon as the active scene is no longer Sence1, so a room change through the
// door ends this phase early.
Play(6, () => Walk(-6));

GameObject Spawn(string name, float x, Transform parent = null)
{
    var gameObject = new GameObject(name);
    // The position is set before SetParent, which keeps the world position, so x is a world
    // coordinate for children too.
    gameObject.transform.position = new Vector3(x, 0);
    gameObject.transform.SetParent(parent);
    return gameObject;
}

void Walk(float x) =>
    player.transform.position = Vector2.MoveTowards(player.transform.position, new Vector2(x, 0), 3 * Time.deltaTime);

void Show(string what, string value)
{
    if (!shown.TryGetValue(what, out var last) || last != value)
    {
        shown[what] = value;
        Console.WriteLine($"{Time.time,6:F2}s  {what}: {value}");
    }
}

// Plays frames while the level is loaded; each frame the host moves the player, and each attack
// fires the attack clip's Throw_attack event, whose javelin goes back to the pool once seen.
void Play(float seconds, Action input)
{
    // t counts unscaled seconds, which the previous Step left in Time.unscaledDeltaTime, so a zero
    // timeScale does not stretch a phase.
    for (float t = 0; t < seconds && SceneManager.GetActiveScene().name == "Sence1"; t += Time.unscaledDeltaTime)
    {
        input();
        Engine.Step();
        var state = animator.GetCurrentAnimatorStateInfo(0);
        Show("enemy", enemy ? clips.FirstOrDefault(state.IsName) : "destroyed");
        Show("enemy health", $"{fsm.parameter.health:F2}, HP bar fill {ui.HP.fillAmount:F2}");
        bool attack = enemy && state.IsName("attack");
        if (attack && !attacking)
        {
            enemy.SendMessage("Throw_attack");
            var javelin = GameObject.Find("Javelin(Clone)");
            Show("javelin", $"at {javelin.transform.position}, facing {(javelin.transform.localScale.x < 0 ? "left" : "right")}");
            pool.ReturnPool_Javelin(javelin);
        }
        attacking = attack;
        Show("fragments", string.Join(" ", explodable.fragments.Select(f => f.transform.position)));
        Show("door", door.anim.GetBool("isopen") ? "open" : "closed");
        Show("scene", SceneManager.GetActiveScene().name);
        // GUI.labels is cleared each Step before OnGUI, so it holds only this frame's labels and
        // is empty when nothing drew one.
        if (GUI.labels.Count > 0)
        {
            Show("frame-rate label", GUI.labels[0]);
        }
    }
}
