/*
 * Swings this object's z rotation back and forth. Two coroutines hand off to each other, lowering
 * Cur to Target and then raising it to BackLight, while FixedUpdate applies Cur as the angle.
 */
using System.Collections;
using UnityEngine;

public class MoveingLight : MonoBehaviour
{
    public float Target;
    public float BackLight;
    public float Cur;
    public float Speed;
    // Start is called before the first frame update

    void Start()
    {
        StartCoroutine(MoveTarget());
    }
    IEnumerator MoveTarget()
    {
        StopCoroutine(MoveBackTarget());
        while (Cur > Target)
        {
            // The step is 0.1 per frame, not per second, so going from 30 to -30 takes 600 frames.
            Cur = Mathf.MoveTowards(Cur, Target, 0.1f);
            yield return 0;
        }
        StartCoroutine(MoveBackTarget());
    }
    IEnumerator MoveBackTarget()
    {
        StopCoroutine(MoveTarget());
        while (Cur < BackLight)
        {
            Cur = Mathf.MoveTowards(Cur, BackLight, 0.1f);
            yield return 0;
        }

        StartCoroutine(MoveTarget());
    }
    void FixedUpdate()
    {

        transform.localEulerAngles = new Vector3(0, 0, Cur);

    }
}
