/*
 * Builds one enemy scene in code and checks the enemy's state machine through its animator. Build
 * puts the player at x 30 on layer 8. It puts the enemy at 0 with a body box and a 30 by 4 trigger
 * box for sight, wires the enemy's parameter to the HP bar images, door and object pool, and then
 * steps one frame. Each test then moves the player or calls into the FSM, and steps frames with
 * Until. It reads the animator's current state through State and checks positions, fills,
 * clip-event results and the gizmos drawn.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EnemyTests : SceneTest
{
    GameObject player, enemy;
    FSM fsm;
    Animator animator;
    UI_manage ui;
    Prefab_Pool pool;

    /// <summary>An enemy as its scene holds it, with the player, the HP bar, the door and the pool it reaches.</summary>
    void Build(bool ranged = false)
    {
        // The player's unit box spans x 29.5 to 30.5, outside the enemy's sight box, which spans x
        // -15 to 15, so the enemy starts without a target.
        player = Spawn("Player", 30);
        player.tag = "Player";
        // Layer 8 is the single bit set in targetLayer, 1 << 8, so queries made with that mask
        // find the player's box and never the enemy's, which stay on layer 0.
        player.layer = 8;
        player.AddComponent<BoxCollider2D>();
        player.AddComponent<PlayerHealth>();
        enemy = Spawn("Enemy");
        animator = enemy.AddComponent<Animator>();
        var coll = enemy.AddComponent<BoxCollider2D>();
        var sight = enemy.AddComponent<BoxCollider2D>();
        sight.size = new Vector2(30, 4);
        sight.isTrigger = true;
        enemy.AddComponent<Explodable>();
        fsm = enemy.AddComponent<FSM>();
        fsm.coll = coll;
        fsm.isexplosion = true;
        var bar = Spawn("Enemy_Bar");
        // The bar starts hidden; the hit test expects the first GetHit to show it.
        bar.SetActive(false);
        fsm.parameter = new Parameter
        {
            Player = player.transform, Enemy_Red = ranged, Throw_PosObj = Point(0.5f, enemy.transform),
            Dark_Thunder_Y = 3, Futi = Spawn("Futi"), Enemy_Bar = bar, health = 1, moveSpeed = 2, chaseSpeed = 4,
            idleTime = 1, patrolPoints = new[] { Point(-3), Point(3) }, chasePoints = new[] { Point(-10), Point(10) },
            targetLayer = 1 << 8, attackPoint = Point(1, enemy.transform), attackPoint1 = Point(0, enemy.transform),
            attackPoint2 = Point(3, enemy.transform), attackArea = 1
        };
        ui = Spawn("UI").AddComponent<UI_manage>();
        ui.HP = Spawn("HP").AddComponent<Image>();
        ui.HP_BK = Spawn("HP_BK").AddComponent<Image>();
        Spawn("Door").AddComponent<CheckPoint>();
        pool = Spawn("Pool").AddComponent<Prefab_Pool>();
        pool.JavelinPrefab = Spawn("Javelin");
        pool.JavelinCount = 2;
        pool.Dark_ThunderPrefab = Spawn("Dark_Thunder");
        pool.Dark_ThunderCount = 1;
        // One frame runs before any test code, so every test starts after the objects' first
        // update.
        Engine.Step();
    }

    /// <summary>
    /// Only layer 0 of the animator is read, so State names the clip playing on the base layer.
    /// </summary>
    bool State(string name) => animator.GetCurrentAnimatorStateInfo(0).IsName(name);

    [Fact]
    public void EnemyIdlesPatrolsThenReactsChasesAttacksAndGivesUpALostTarget()
    {
        Build();
        Assert.True(State("idle"));
        // Until steps at most 55 frames at 50 a second here, which leaves 0.1 seconds over
        // idleTime 1 for frame rounding.
        Assert.True(Until(() => State("walk"), 1.1f));
        Assert.True(Until(() => State("idle"), 2));
        // At moveSpeed 2 the three units to the first patrol point take about 1.5 seconds; the
        // range lets the enemy stop up to 0.31 short of x -3.
        Assert.InRange(enemy.transform.position.x, -3, -2.69f);

        // With the enemy near x -3 its sight box spans about x -18 to 12, so the player's box at
        // 4.5 to 5.5 now lies inside it and the next physics step reports the overlap.
        player.transform.position = new Vector3(5, 0);
        Assert.True(Until(() => State("react"), 0.1f));
        Assert.True(Until(() => State("walk"), 1));
        Assert.True(Until(() => State("attack"), 3));
        // The enemy is expected to face right, toward the player.
        Assert.Equal(1, enemy.transform.localScale.x);
        // With attackPoint 1 unit ahead and attackArea 1, the circle first reaches the player's
        // box edge at 4.5 when the enemy stands at 2.5; chaseSpeed 4 moves 0.08 a frame, hence the
        // 0.1 margin.
        Assert.InRange(enemy.transform.position.x, 2.4f, 2.6f);

        // At x 40 the player's box leaves the sight box, and the enemy is expected to drop its
        // target and go back to idle.
        player.transform.position = new Vector3(40, 0);
        Assert.True(Until(() => State("idle"), 1.1f));
        Assert.Null(fsm.parameter.target);
    }

    [Fact]
    public void RangedEnemyReachesAlongItsSightLine()
    {
        Build(ranged: true);
        player.transform.position = new Vector3(5, 0);
        Assert.True(Until(() => State("attack"), 3));
        // FarAttack marks the attack as the ranged one.
        Assert.True(fsm.parameter.FarAttack);
        // The ranged enemy stops near 1.5, where the segment to attackPoint2, 3 units ahead at
        // 4.5, first meets the player's box edge at 4.5, a unit short of where the melee enemy
        // stops.
        Assert.InRange(enemy.transform.position.x, 1.4f, 1.6f);
    }

    [Fact]
    public void ChaseEndsWhenTheEnemyLeavesTheChaseRange()
    {
        Build();
        // Moving the right chase point to x 6 narrows the chase range while the player is still in
        // sight.
        fsm.parameter.chasePoints[1].position = new Vector3(6, 0);
        player.transform.position = new Vector3(5, 0);
        Assert.True(Until(() => State("walk"), 1.1f));
        // The enemy's sight box, centred near 6, would still cover the player at 9.5, so the stop
        // is expected to come from the chase range, not from losing sight.
        player.transform.position = new Vector3(9.5f, 0);
        Assert.True(Until(() => State("idle"), 2));
        Assert.InRange(enemy.transform.position.x, 6, 6.1f);
    }

    [Fact]
    public void HitsLowerHealthAndTheBarUntilTheEnemyDiesExplodesAndOpensTheDoor()
    {
        Build();
        // A hit of 0 shows the bar while leaving the fill at 1.
        fsm.GetHit(0);
        Assert.True(fsm.parameter.Enemy_Bar.activeSelf);
        Assert.Equal(1, ui.HP.fillAmount);

        fsm.GetHit(0.4f);
        // Health 1 less 0.4 gives the 0.6 expected in the bar's fill.
        Assert.Equal(0.6f, ui.HP.fillAmount);
        Assert.True(Until(() => State("hit"), 0.1f));
        Assert.True(Until(() => State("idle"), 1.1f));
        Assert.False(fsm.parameter.getHit);

        var explodable = enemy.GetComponent<Explodable>();
        // This second hit brings health from 0.6 to 0, which should lead to death and set the
        // door's BoosDead.
        fsm.GetHit(0.6f);
        Assert.True(Until(() => State("dead"), 0.1f));
        Assert.True(CheckPoint.instance.BoosDead);
        Assert.True(Until(() => enemy == null, 1.1f));
        // The expected fragments match a 1 by 1 box at the origin cut into a 2 by 2 grid, and the
        // last of them, of size 0.5, sits at (0.25, 0.25), the upper right quarter.
        Assert.Equal(4, explodable.fragments.Count);
        Assert.Equal(new Vector2(0.5f, 0.5f), explodable.fragments[3].GetComponent<BoxCollider2D>().size);
        Assert.Equal(new Vector3(0.25f, 0.25f), explodable.fragments[3].transform.position);
        // After death the body collider is expected to be a trigger.
        Assert.True(fsm.coll.isTrigger);
        // Futi is expected to be destroyed within about 4 seconds of the death.
        Assert.True(Until(() => fsm.parameter.Futi == null, 4.1f));
    }

    [Fact]
    public void AttackClipEventsThrowAJavelinCallThunderAndTurnTheEnemy()
    {
        Build(ranged: true);
        // A scale of -1 mirrors the child Throw_PosObj from x 0.5 to -0.5, where the javelin is
        // expected to appear, facing the same way as the enemy.
        enemy.transform.localScale = new Vector3(-1, 1, 1);
        player.transform.position = new Vector3(20, 2);
        enemy.SendMessage("Throw_attack");
        var javelin = GameObject.Find("Javelin(Clone)");
        Assert.Equal(new Vector3(-0.5f, 0), javelin.transform.position);
        Assert.Equal(-1, javelin.transform.localScale.x);

        enemy.SendMessage("DarkThunder_Attack");
        // The expected x 20 is the player's, and y 5 equals the player's y of 2 plus
        // Dark_Thunder_Y 3.
        Assert.Equal(new Vector3(20, 5), GameObject.Find("Dark_Thunder(Clone)").transform.position);

        // With the player at x 20, turning toward it flips the scale back to 1.
        enemy.SendMessage("TrunAttack");
        Assert.Equal(1, enemy.transform.localScale.x);
    }

    [Fact]
    public void GizmosDrawTheSightLineForRangedEnemiesAndTheAttackCircle()
    {
        Build(ranged: true);
        Engine.DrawGizmos();
        var attackPoint2 = fsm.parameter.attackPoint2.position;
        // The ranged enemy's sight line runs from its position to attackPoint2, drawn in red.
        Assert.Equal(("line", Color.red, new Vector3(0, 0), attackPoint2, 0f), Gizmos.drawn[0]);
        // The attack circle is drawn at attackPoint with radius attackArea, red for a ranged
        // enemy.
        Assert.Equal(("sphere", Color.red, new Vector3(1, 0), new Vector3(1, 0), 1f), Gizmos.drawn[1]);

        // Clearing Enemy_Red drops the line and draws only the circle, now in white.
        fsm.parameter.Enemy_Red = false;
        Engine.DrawGizmos();
        Assert.Equal(("sphere", Color.white, new Vector3(1, 0), new Vector3(1, 0), 1f), Assert.Single(Gizmos.drawn));
    }
}
