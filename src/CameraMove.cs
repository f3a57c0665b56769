/*
 * Slides this object toward A's x and y at Speed units per second, keeping its own z, in a
 * coroutine started once from Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraMove : MonoBehaviour
{
    public Transform A;
    public float Speed;
    // Start is called before the first frame update
    void Start()
    {
        this.StartCoroutine(MoveToPosition(A.position));
    }
    IEnumerator MoveToPosition(Vector2 target)
    {

        // The loop ends only when x matches and y is not checked, so a starting x equal to A's
        // skips the move entirely.
        while (transform.position.x != target.x)
        {
            transform.position =
                Vector3.MoveTowards(transform.position, new Vector3(target.x, target.y, transform.position.z), Speed * Time.deltaTime);

            yield return 0;
        }

        StopCoroutine("MoveToPosition");
    }
}
