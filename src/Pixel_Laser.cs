/*
 * Runs a laser hazard in one of two modes chosen by isMove. It either travels back and forth
 * between two points in FixedUpdate, or toggles the Animator's islaser flag on a timer using two
 * coroutines that restart each other. While a Player-tagged collider stays in its trigger, it
 * deals a small hit each physics step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Pixel_Laser : MonoBehaviour
{
    private Animator anim;
    [Header("移动")]
    public bool isMove;
    public float MoveSpeed;
    public Transform[] movePos;
    public int i;
    [Header("定时")]
    public float timer;
    [Header("定时")]
    public float timer2;
    void Start()
    {
        anim = GetComponent<Animator>();

        if (!isMove)
        {
            StartCoroutine(StartTimer());
        }
    }

    void FixedUpdate()
    {
        if (isMove)
        {
            Move();
        }
    }


    void Move()
    {

        transform.position = Vector2.MoveTowards(transform.position, movePos[i].position, MoveSpeed * Time.deltaTime);

        if (Vector2.Distance(transform.position, movePos[i].position) < 0.1f)
        {
            // Only movePos[0] and movePos[1] are visited. Once within 0.1 units of the current
            // point, i flips to the other.
            if (i == 0)
            {
                i = 1;
            }
            else
            {
                i = 0;
            }
        }
    }
    IEnumerator StartTimer()
    {
        while (timer >= 0)
        {
            timer -= Time.deltaTime;
            yield return 0;
        }

        // The first phase lasts the initial timer value, and every later phase lasts timer2.
        timer = timer2;
        anim.SetBool("islaser", false);
        StartCoroutine(BackTimer());
        StopCoroutine(StartTimer());
    }
    IEnumerator BackTimer()
    {
        while (timer >= 0)
        {
            timer -= Time.deltaTime;
            yield return 0;
        }

        timer = timer2;
        anim.SetBool("islaser", true);
        StartCoroutine(StartTimer());
        StopCoroutine(BackTimer());
    }
    void OnTriggerStay2D(Collider2D co)
    {
        if (co.CompareTag("Player"))
        {
            co.GetComponent<IDamageable>().GetHit(0.003f);
        }
    }
}
