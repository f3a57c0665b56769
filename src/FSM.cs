/*
 * Runs an enemy as a state machine. Parameter holds inspector tuning plus runtime data that the
 * state objects share. FSM builds one state per StateType in Start, enters Idle, and then calls
 * the current state's OnUpdate each physics step. States switch by calling TransitionState, which
 * runs OnExit on the old state before OnEnter on the new one. Trigger events set or clear the
 * target, GetHit lowers health and raises getHit for the states to react to, and the private
 * attack methods take projectiles from Prefab_Pool.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
[Serializable]
public class Parameter
{
    public Transform Player;
    [Header("怪物名字")]
    public bool Enemy_Red;
    public bool Enemy_Darkeye;
    public bool Enemy_DarkDevil;
    public bool Enemy_3DSword;
    [Header("怪物攻击方式")]
    public bool CloseAttack;
    public bool FarAttack;
    [Header("技能预制体")]
    public GameObject Throw_prefab;
    public Transform Throw_PosObj;
    public GameObject Dark_Thunder_Cloud;
    public float Dark_Thunder_Y;
    [Header("技能帧")]
    public float A;
    public int B;
    public GameObject Futi;
    public GameObject Enemy_Bar;
    public float health;
    public float moveSpeed;
    public float chaseSpeed;
    public float idleTime;
    /// <summary>
    /// PatrolState walks patrolPoints in order and wraps at the end, while chasePoints needs at
    /// least two entries, read as the left and right x bounds of the react zone.
    /// </summary>
    public Transform[] patrolPoints;
    public Transform[] chasePoints;
    public Transform target;
    public LayerMask targetLayer;
    public Transform attackPoint;
    public Transform attackPoint1;
    public Transform attackPoint2;
    public float attackArea;
    public Animator animator;
    public bool getHit;
}
public class FSM : MonoBehaviour,IDamageable
{
    public static FSM instance;
    [Header("物体破碎组件")]
    private Explodable _explodable;
    public Collider2D coll;
    public ExplosionForce ef;
    public bool isexplosion;
    /// <summary>
    /// TransitionState throws KeyNotFoundException for any StateType not added here in Start.
    /// </summary>
    private Dictionary<StateType,IState> states = new Dictionary<StateType, IState>();
    private IState currentState;
    public Parameter parameter;
    void Start()
    {
        instance = this;
        states.Add(StateType.Idle, new IdleState(this));
        states.Add(StateType.Patrol, new PatrolState(this));
        states.Add(StateType.Chase, new ChaseState(this));
        states.Add(StateType.React, new ReactState(this));
        states.Add(StateType.Attack,new AttackState(this));
        states.Add(StateType.Hit,new HitState(this));
        states.Add(StateType.Death, new DeathState(this));
        parameter.animator = transform.GetComponent<Animator>();
        TransitionState(StateType.Idle);
    }

    private void FixedUpdate()
    {
        // currentState stays null until Start's first TransitionState, so this relies on Start
        // having run; the animator's Health float is refreshed every step.
        currentState.OnUpdate();
        parameter.animator.SetFloat("Health",parameter.health);
    }

    public void TransitionState(StateType type)
    {
        if (currentState!=null)
        {
            currentState.OnExit();
        }
        currentState = states[type];
        currentState.OnEnter();
    }

    /// <summary>
    /// Faces the target through the sign of localScale.x: -1 when the target is to the left, 1 when
    /// it is to the right, and unchanged on equal x or a null target; any other scale is
    /// overwritten to 1.
    /// </summary>
    public void FlipTo(Transform target)
    {
        if (target!=null)
        {
            if (transform.position.x > target.position.x)
            {
                transform.localScale = new Vector3(-1f, 1f, 1f);
            }
            else if (transform.position.x <target.position.x)
            {
                transform.localScale = new Vector3(1f, 1f, 1f);
            }
        }
    }
    /// <summary>
    /// Only the Player tag is tracked, and exiting clears target, which stops the react checks in
    /// Idle and Patrol.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
            parameter.target = other.transform;
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
            parameter.target = null;
    }

    private void OnDrawGizmos()
    {
        if (parameter.Enemy_Red|| parameter.Enemy_Darkeye)
        {
            Gizmos.color = Color.red;
            Gizmos.DrawLine(parameter.attackPoint1.position, parameter.attackPoint2.position);
        }
        Gizmos.DrawWireSphere(parameter.attackPoint.position,parameter.attackArea);
    }
    /// <summary>
    /// Damage of 0 still flags getHit and shows the bar but skips the shared health UI;
    /// UpdateHealth gets the raw health, which UI_manage writes straight into a fill amount, so
    /// health 0.75 fills three quarters.
    /// </summary>
    public void GetHit(float damage)
    {
        parameter.health -= damage;
        parameter.getHit = true;
        if (!parameter.Enemy_Bar.activeSelf)
        {
            parameter.Enemy_Bar.SetActive(true);
        }
        if (damage != 0)
        {
            UI_manage.instance.UpdateHealth(parameter.health);
        }
    }

    private void OnDestroy()
    {
        if (isexplosion)
        {
            _explodable = GetComponent<Explodable>();
            _explodable.explode();
            coll.isTrigger = true;
            Destroy(parameter.Futi, 4f);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    private void FutiDestroy()
    { 
        Destroy(parameter.Futi);
    }

    private void Throw_attack()
    {
        Prefab_Pool.instance.GetFormPool_Javelin(parameter.Throw_PosObj.position,transform);
    }

    private void DarkThunder_Attack()
    {
        Prefab_Pool.instance.GetFormPool_Dark_Thunder(new Vector2(parameter.Player.position.x, parameter.Player.position.y + parameter.Dark_Thunder_Y));
    }

    /// <summary>
    /// Unlike FlipTo, this writes the scale only when the facing must change, and it aims at
    /// parameter.Player rather than target.
    /// </summary>
    private void TrunAttack()
    {
        if (parameter.Player != null)
        {
            if (transform.position.x < parameter.Player.position.x&& transform.localScale.x != 1)
            {
                transform.localScale = new Vector3(1f, 1f, 1f);
            }
            else if (transform.position.x > parameter.Player.position.x && transform.localScale.x == 1)
            {
                transform.localScale = new Vector3(-1f, 1f, 1f);
            }
        }
    }

}
