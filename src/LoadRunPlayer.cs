/*
 * Moves this object to A's position at Speed in a coroutine begun from Start. Public methods raise
 * the speed and hide a button, quit the application, or open a web page.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class LoadRunPlayer : MonoBehaviour
{
    public Transform A;
    public float Speed;
    public GameObject Button;
    // Start is called before the first frame update
    void Start()
    {
        this.StartCoroutine(MoveToRoom(A.position));
    }


    IEnumerator MoveToRoom(Vector3 target)
    {

        while (transform.position.x != target.x)
        {
            transform.position =
                Vector3.MoveTowards(transform.position, target, Speed * Time.deltaTime);

            yield return 0;
        }

        StopCoroutine("MoveToRoom");
    }
    public void ChangeSpeed()
    {

        // The running coroutine reads Speed each frame, so the new value takes effect mid-move.
        Speed = 12;
        Button.SetActive(false);
    }

    public void OnExit()
    {
        Application.Quit();
    }
    public void Itch()
    {
        Application.OpenURL("https://itch.io/");                //打开一个网页
    }
}
