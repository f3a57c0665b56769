/*
 * Keeps one Queue of inactive, pre-made GameObjects per effect or projectile prefab, reached
 * through the static instance set in Awake. Each kind has three methods: FillPool instantiates
 * Count copies under this transform and passes each to ReturnPool, ReturnPool deactivates an
 * object and enqueues it, and GetFormPool dequeues one, refilling first if the queue is empty,
 * then activates and places it. Objects come back only when a caller hands them to the matching
 * ReturnPool. A Count of zero makes GetFormPool throw, since Dequeue on an empty Queue raises
 * InvalidOperationException. Some getters also copy rotation from Player or Boos_FirePoint, or
 * scale from the caller.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Prefab_Pool : MonoBehaviour
{
    public static Prefab_Pool instance;
    [Header("物体旋转角度")]
    public Transform Player;
    //波动飞弹
    [Header("攻击VFX对象池")]
    public GameObject Riot1_Prefab;
    [Header("攻击VFX对象池")]
    public GameObject Riot2_Prefab;
    [Header("攻击VFX对象池")]
    public GameObject Riot3_Prefab;
    public GameObject Sword1_Prefab;
    public GameObject Sword2_Prefab;
    public GameObject Sword3_Prefab;
    /// <summary>
    /// Each Count is both the first batch and the growth step: an empty queue gains Count more
    /// objects, so a pool of 5 with all 5 in use grows to 10 on the next request.
    /// </summary>
    public int Riot1_VFXCount;
    public int Riot2_VFXCount;
    public int Riot3_VFXCount;
    public int Sword1_VFXCount;
    public int Sword2_VFXCount;
    public int Sword3_VFXCount;
    
    //翻滚残影
    [Header("翻滚残影对象池")]
    public GameObject ShadowPrefab;
    public int ShadowCount;
    //标枪
    [Header("红色标枪对象池")]
    public GameObject JavelinPrefab;
    public int JavelinCount;
    //-----------------------------BOOS技能------------------------
    //镰刀
    [Header("BOOS残影对象池")]
    public GameObject SicklePrefab;
    public int SickleCount;
    //射击
    [Header("BOOS射击主角残影对象池")]
    public GameObject Player_shoot_Prefab;
    public int Player_shoot_Count;
    /// <summary>
    /// Boos_FirePoint supplies both position and rotation for every Player_shoot object handed out.
    /// </summary>
    public Transform Boos_FirePoint;
    //--------------------------通用技能-----------------------------
    //起跳灰尘
    [Header("起跳灰尘对象池")]
    public GameObject Jump_DustPrefab;
    public int Jump_DustCount;
    //暗黑BOOS雷云
    [Header("暗黑雷云对象池")]
    public GameObject Dark_ThunderPrefab;
    public int Dark_ThunderCount;
    //怪物被击打Fx
    [Header("怪物击打对象出血VFX对象池")]
    public GameObject ToPlayer_BloodPrefab;
    public int ToPlayer_BloodCount;
    //-----------------------------对象池队列--------------------------
    private Queue<GameObject> AxeBlood_VFX_Object = new Queue<GameObject>();
    [Header("斧头出血VFX对象池")]
    public GameObject AxeBlood_VFXPrefab;
    public int AxeBlood_VFXCount;

    private Queue<GameObject> ToPlayer_Blood_Object = new Queue<GameObject>();
    private Queue<GameObject> Dark_Thunder_Object = new Queue<GameObject>();
    private Queue<GameObject> Jump_Dust_Object = new Queue<GameObject>();
    private Queue<GameObject> Player_shoot_Object = new Queue<GameObject>();
    private Queue<GameObject> SickleObject = new Queue<GameObject>();
    private Queue<GameObject> JavelinObject = new Queue<GameObject>();
    private Queue<GameObject> ShadowObject = new Queue<GameObject>();
    private Queue<GameObject> Riot1_Prefab_Object = new Queue<GameObject>();
    private Queue<GameObject> Riot2_Prefab_Object = new Queue<GameObject>();
    private Queue<GameObject> Riot3_Prefab_Object = new Queue<GameObject>();
    private Queue<GameObject> Sword1_Prefab_Object = new Queue<GameObject>();
    private Queue<GameObject> Sword2_Prefab_Object = new Queue<GameObject>();
    private Queue<GameObject> Sword3_Prefab_Object = new Queue<GameObject>();
    private void Awake()
    {
        instance = this;
    }
    /// <summary>
    /// 填充跳跃灰尘对象池
    /// </summary>
    public void FillPool_JumpDust()
    {
        // Parenting keeps pooled copies grouped under the pool, and routing through ReturnPool
        // makes fresh copies start inactive and queued, the same state as recycled ones.
        for (int i = 0; i < Jump_DustCount; i++)
        {
            var gameobj = Instantiate(Jump_DustPrefab);
            gameobj.transform.SetParent(transform);
            ReturnPool_JumpDust(gameobj);
        }
    }
    public void FillPool_AxeBlood_VFX()
    {
        // Each call adds AxeBlood_VFXCount more copies, so calling it while objects remain queued
        // enlarges the pool rather than resetting it.
        for (int i = 0; i < AxeBlood_VFXCount; i++)
        {
            var gameobj = Instantiate(AxeBlood_VFXPrefab);
            gameobj.transform.SetParent(transform);
            ReturnPool_AxeBlood_VFX(gameobj);
        }
    }

    public void FillPool_ToPlayer_Blood()
    {
        // A count of zero or less adds nothing, and GetFormPool_ToPlayer_Blood then throws on
        // Dequeue.
        for (int i = 0; i < ToPlayer_BloodCount; i++)
        {
            var gameobj = Instantiate(ToPlayer_BloodPrefab);
            gameobj.transform.SetParent(transform);
            ReturnPool_ToPlayer_Blood(gameobj);
        }
    }

    /// <summary>
    /// 填充暗黑雷云对象池
    /// </summary>
    public void FillPool_Dark_ThunderDust()
    {
        // GetFormPool_Dark_Thunder calls this only when its queue is empty.
        for (int i=0; i< Dark_ThunderCount; i++)
        {
            var gameobj = Instantiate(Dark_ThunderPrefab);
            gameobj.transform.SetParent(transform);
            ReturnPool_Dark_Thunder(gameobj);
        }
    }
    /// <summary>
    /// 填充镰刀
    /// </summary>
    public void FillPool_Sickle()
    {
        // New sickles keep the prefab's tag until GetFormPool_Sickle overwrites it on each use.
        for (int i = 0; i < SickleCount; i++)
        {
            var gameobj = Instantiate(SicklePrefab);
            gameobj.transform.SetParent(transform);
            ReturnPool_Sickle(gameobj);
        }
    }
    /// <summary>填充射击对象池</summary>
    public void FillPool_Player_shoot()
    {
        // Fresh copies sit at the prefab's default transform; only GetFormPool_Player_shoot moves
        // them to Boos_FirePoint.
        for (int i = 0; i < Player_shoot_Count; i++)
        {
            var gameobj = Instantiate(Player_shoot_Prefab);
            gameobj.transform.SetParent(transform);
            ReturnPool_Player_shoot(gameobj);
        }
    }
    /// <summary>
    /// 填充主角翻滚残影/染色
    /// </summary>
    public void FillPool_Shadow()
    {
        // The pool never positions shadows, so they keep the transform Instantiate gives them
        // until a caller moves them.
        for (int i = 0; i < ShadowCount; i++)
        {
            var gameobj = Instantiate(ShadowPrefab);
            gameobj.transform.SetParent(transform);
            ReturnPool_Shadow(gameobj);
        }
    }
    /// <summary>
    /// 填充红色站姿怪物VFX特效
    /// </summary>
    public void FillPool_Javelin()
    {
        // Fills the queue that FSM's Throw_attack draws from.
        for (int i = 0; i < JavelinCount; i++)
        {
            var gameobj = Instantiate(JavelinPrefab);
            gameobj.transform.SetParent(transform);
            ReturnPool_Javelin(gameobj);
        }
    }
    /// <summary>
    /// 填充冰刺法球1
    /// </summary>
    public void FillPool_Riot1VFX()
    {
        // Riot1 copies are rotated toward the Player only when taken out, not here.
        for (int i = 0; i < Riot1_VFXCount; i++)
        {
            var gameobj = Instantiate(Riot1_Prefab);
            gameobj.transform.SetParent(transform);
            ReturnPool_Riot1VFX(gameobj);
        }
    }
    /// <summary>
    /// 填充冰刺1
    /// </summary>
    public void FillPool_Sword1VFX()
    {
        // Sword1, Sword2, Sword3, Riot3 and Riot2 below repeat this loop, each with its own
        // prefab, count and queue.
        for (int i = 0; i < Sword1_VFXCount; i++)
        {
            var gameobj = Instantiate(Sword1_Prefab);
            gameobj.transform.SetParent(transform);
            ReturnPool_Sword1VFX(gameobj);
        }
    }
    /// <summary>
    /// 填充冰刺2
    /// </summary>
    public void FillPool_Sword2VFX()
    {
        for (int i = 0; i < Sword2_VFXCount; i++)
        {
            var gameobj = Instantiate(Sword2_Prefab);
            gameobj.transform.SetParent(transform);
            ReturnPool_Sword2VFX(gameobj);
        }
    }
    /// <summary>
    /// 填充冰刺3
    /// </summary>
    public void FillPool_Sword3VFX()
    {
        for (int i = 0; i < Sword3_VFXCount; i++)
        {
            var gameobj = Instantiate(Sword3_Prefab);
            gameobj.transform.SetParent(transform);
            ReturnPool_Sword3VFX(gameobj);
        }
    }
    /// <summary>
    /// 填充冰刺法球3
    /// </summary>
    public void FillPool_Riot3VFX()
    {
        for (int i = 0; i < Riot3_VFXCount; i++)
        {
            var gameobj = Instantiate(Riot3_Prefab);
            gameobj.transform.SetParent(transform);
            ReturnPool_Riot3VFX(gameobj);
        }
    }
    /// <summary>
    /// 填充火焰法球2
    /// </summary>
    public void FillPool_Riot2VFX()
    {
        for (int i = 0; i < Riot2_VFXCount; i++)
        {
            var gameobj = Instantiate(Riot2_Prefab);
            gameobj.transform.SetParent(transform);
            ReturnPool_Riot2VFX(gameobj);
        }
    }

    /// <summary>
    /// 回收对象
    /// </summary>
    public void ReturnPool_AxeBlood_VFX(GameObject gameObject)
    {
        // Deactivating before enqueueing keeps queued objects from rendering or running Update;
        // the object keeps whatever parent the caller left it with, since only FillPool sets the
        // parent.
        gameObject.SetActive(false);
        AxeBlood_VFX_Object.Enqueue(gameObject);
    }

    public void ReturnPool_ToPlayer_Blood(GameObject gameObject)
    {
        // Any GameObject passed here is accepted and later handed out as a ToPlayer_Blood effect,
        // whether or not it came from this pool.
        gameObject.SetActive(false);
        ToPlayer_Blood_Object.Enqueue(gameObject);
    }
    /// <summary>
    /// 回收对象
    /// </summary>
    public void ReturnPool_Riot1VFX(GameObject gameObject)
    {
        gameObject.SetActive(false);
        Riot1_Prefab_Object.Enqueue(gameObject);
    }
    /// <summary>
    /// 回收对象
    /// </summary>
    public void ReturnPool_Dark_Thunder(GameObject gameObject)
    {
        // The pool never times objects out; whatever spawns the thunder decides when it comes back
        // here.
        gameObject.SetActive(false);
        Dark_Thunder_Object.Enqueue(gameObject);
    }
    /// <summary>
    /// 回收对象
    /// </summary>
    public void ReturnPool_JumpDust(GameObject gameObject)
    {
        gameObject.SetActive(false);
        Jump_Dust_Object.Enqueue(gameObject);
    }
    /// <summary>
    /// 回收对象
    /// </summary>
    public void ReturnPool_Javelin(GameObject gameObject)
    {
        // Only javelins given back here can be reused, so each one not returned leaves the pool
        // one short and leads to earlier refills.
        gameObject.SetActive(false);
        JavelinObject.Enqueue(gameObject);
    }
    /// <summary>
    /// 回收对象
    /// </summary>
    public void ReturnPool_Shadow(GameObject gameObject)
    {
        gameObject.SetActive(false);
        ShadowObject.Enqueue(gameObject);
    }
    /// <summary>
    /// 回收对象
    /// </summary>
    public void ReturnPool_Sword1VFX(GameObject gameObject)
    {
        gameObject.SetActive(false);
        Sword1_Prefab_Object.Enqueue(gameObject);
    }
    /// <summary>
    /// 回收对象
    /// </summary>
    public void ReturnPool_Sword2VFX(GameObject gameObject)
    {
        gameObject.SetActive(false);
        Sword2_Prefab_Object.Enqueue(gameObject);
    }
    /// <summary>
    /// 回收对象
    /// </summary>
    public void ReturnPool_Player_shoot(GameObject gameObject)
    {
        gameObject.SetActive(false);
        Player_shoot_Object.Enqueue(gameObject);
    }
    /// <summary>
    /// 回收对象
    /// </summary>
    public void ReturnPool_Sickle(GameObject gameObject)
    {
        // The tag set by GetFormPool_Sickle stays on the returned sickle and is replaced on its
        // next use.
        gameObject.SetActive(false);
        SickleObject.Enqueue(gameObject);
    }
    /// <summary>
    /// 回收对象
    /// </summary>
    public void ReturnPool_Sword3VFX(GameObject gameObject)
    {
        gameObject.SetActive(false);
        Sword3_Prefab_Object.Enqueue(gameObject);
    }
    /// <summary>
    /// 回收对象
    /// </summary>
    public void ReturnPool_Riot3VFX(GameObject gameObject)
    {
        gameObject.SetActive(false);
        Riot3_Prefab_Object.Enqueue(gameObject);
    }
    /// <summary>
    /// 回收对象
    /// </summary>
    public void ReturnPool_Riot2VFX(GameObject gameObject)
    {
        gameObject.SetActive(false);
        Riot2_Prefab_Object.Enqueue(gameObject);
    }
    /// <summary>
    /// 在指定位置生成灰尘！
    /// </summary>
    /// <param name="Pos"></param>
    public GameObject GetFormPool_JumpDust(Vector2 Pos)
    {
        // A refill happens only when the queue is empty, so one request may instantiate
        // Jump_DustCount objects at once; the object is activated before it is moved, so
        // components reacting in OnEnable see its old position.
        if (Jump_Dust_Object.Count == 0)
        {
            FillPool_JumpDust();
        }
        var gameObject = Jump_Dust_Object.Dequeue();
        gameObject.SetActive(true);
        gameObject.transform.position = Pos;
        return gameObject;
    }
    /// <summary>
    /// 生成暗黑雷云中心在敌方位置上空！
    /// </summary>
    /// <param name="Pos"></param>
    public GameObject GetFormPool_Dark_Thunder(Vector2 Pos)
    {
        // Pos is used as given: FSM's DarkThunder_Attack passes the Player's x and adds
        // Dark_Thunder_Y to y, so a Player at (4, 1) with an offset of 3 gives (4, 4).
        if (Dark_Thunder_Object.Count == 0)
        {
            FillPool_Dark_ThunderDust();
        }
        var gameObject = Dark_Thunder_Object.Dequeue();
        gameObject.SetActive(true);
        gameObject.transform.position = Pos;
        return gameObject;
    }
    /// <summary>
    ///斧头攻击触发怪物VFX位置--重做设定为斧头出血！
    /// </summary>
    /// <param name="Pos"></param>
    public GameObject GetFormPool_AxeBlood_VFX(Vector2 Pos)
    {
        // Assigning a Vector2 to position sets z to 0, so pooled effects placed this way always
        // sit on the z=0 plane.
        if (AxeBlood_VFX_Object.Count == 0)
        {
            FillPool_AxeBlood_VFX();
        }
        var gameObject = AxeBlood_VFX_Object.Dequeue();
        gameObject.SetActive(true);
        gameObject.transform.position = Pos;
        return gameObject;
    }
    /// <summary>
    /// 生成主角翻滚的残影！有颜色特效！
    /// </summary>
    public GameObject GetFormPool_Shadow()
    {
        // Returns the shadow active but unplaced, so the caller must set its position and any
        // other state.
        if (ShadowObject.Count == 0)
        {
            FillPool_Shadow();
        }
        var gameObject = ShadowObject.Dequeue();
        gameObject.SetActive(true);
        return gameObject;
    }
    /// <summary>
    /// 出血VFX触发怪物喷血！
    /// </summary>
    /// <param name="Pos"></param>
    public GameObject GetFormPool_ToPlayer_Blood(Vector2 Pos)
    {
        // Same refill-then-dequeue path as the other positioned getters, for the ToPlayer_Blood
        // pool.
        if (ToPlayer_Blood_Object.Count == 0)
        {
            FillPool_ToPlayer_Blood();
        }
        var gameObject = ToPlayer_Blood_Object.Dequeue();
        gameObject.SetActive(true);
        gameObject.transform.position = Pos;
        return gameObject;
    }
    public GameObject GetFormPool_Player_shoot()
    {
        // Takes no arguments: position and rotation both come from Boos_FirePoint, which must be
        // assigned.
        if (Player_shoot_Object.Count == 0)
        {
            FillPool_Player_shoot();
        }
        var gameObject = Player_shoot_Object.Dequeue();
        gameObject.SetActive(true);
        gameObject.transform.position = Boos_FirePoint.position;
        gameObject.transform.rotation = Boos_FirePoint.rotation;
        return gameObject;
    }

    public GameObject GetFormPool_Javelin(Vector2 Pos, Transform Enemy)
    {
        // The javelin copies the thrower's localScale, so an enemy flipped to x = -1 by FlipTo or
        // TrunAttack sends it mirrored; Enemy must not be null.
        if (JavelinObject.Count == 0)
        {
            FillPool_Javelin();
        }
        var gameObject = JavelinObject.Dequeue();
        gameObject.SetActive(true);
        gameObject.transform.position = Pos;
        gameObject.transform.localScale = Enemy.localScale;
        return gameObject;
    }

    public GameObject GetFormPool_Riot3VFX(Vector2 Pos)
    {
        // Rotation copies Player.rotation at the moment of the call and does not follow it
        // afterward.
        if (Riot3_Prefab_Object.Count == 0)
        {
            FillPool_Riot3VFX();
        }
        var gameObject = Riot3_Prefab_Object.Dequeue();
        gameObject.SetActive(true);
        gameObject.transform.position = Pos;
        gameObject.transform.rotation = Player.rotation;
        return gameObject;
    }
    /// <summary>
    /// true为友方，false为敌方
    /// </summary>
    /// <param name="pos"></param>
    /// <param name="T"></param>
    /// <returns></returns>
    public GameObject GetFormPool_Sickle(Vector2 pos, bool T)
    {
        if (SickleObject.Count == 0)
        {
            FillPool_Sickle();
        }
        var gameObject = SickleObject.Dequeue();
        gameObject.SetActive(true);
        gameObject.transform.position = pos;
        // T true tags the sickle Enemy and false sets it to Untagged, overwriting the tag from its
        // previous use.
        if (T)
        {
            gameObject.tag = "Enemy";
        }
        else
        {
            gameObject.tag = "Untagged";
        }
        return gameObject;
    }
    public GameObject GetFormPool_Sword1VFX(Vector2 Pos)
    {
        if (Sword1_Prefab_Object.Count == 0)
        {
            FillPool_Sword1VFX();
        }
        var gameObject = Sword1_Prefab_Object.Dequeue();
        gameObject.SetActive(true);
        gameObject.transform.position = Pos;
        gameObject.transform.rotation = Player.rotation;
        return gameObject;
    }
    public GameObject GetFormPool_Sword2VFX(Vector2 Pos)
    {
        if (Sword2_Prefab_Object.Count == 0)
        {
            FillPool_Sword2VFX();
        }
        var gameObject = Sword2_Prefab_Object.Dequeue();
        gameObject.SetActive(true);
        gameObject.transform.position = Pos;
        gameObject.transform.rotation = Player.rotation;
        return gameObject;
    }
    public GameObject GetFormPool_Sword3VFX(Vector2 Pos)
    {
        if (Sword3_Prefab_Object.Count == 0)
        {
            FillPool_Sword3VFX();
        }
        var gameObject = Sword3_Prefab_Object.Dequeue();
        gameObject.SetActive(true);
        gameObject.transform.position = Pos;
        gameObject.transform.rotation = Player.rotation;
        return gameObject;
    }
    public GameObject GetFormPool_Riot2VFX(Vector2 Pos)
    {
        if (Riot2_Prefab_Object.Count == 0)
        {
            FillPool_Riot2VFX();
        }
        var gameObject = Riot2_Prefab_Object.Dequeue();
        gameObject.SetActive(true);
        gameObject.transform.position = Pos;
        gameObject.transform.rotation = Player.rotation;
        return gameObject;
    }
    public GameObject GetFormPool_Riot1VFX(Vector2 Pos)
    {
        // Like the Sword getters, this reads Player.rotation, so Player must be assigned before
        // any Riot or Sword object is requested.
        if (Riot1_Prefab_Object.Count == 0)
        {
            FillPool_Riot1VFX();
        }
        var gameObject = Riot1_Prefab_Object.Dequeue();
        gameObject.SetActive(true);
        gameObject.transform.position = Pos;
        gameObject.transform.rotation = Player.rotation;
        return gameObject;
    }
}
