/*
 * Gates a scene change behind an opening animation: with BoosDead set, a Player or PlayerRoll
 * collider entering the trigger sets isopen and Next, then FixedUpdate waits for the clip to
 * nearly finish before loading the scene picked by Room.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CheckPoint : MonoBehaviour
{
    public static CheckPoint instance;
    public Animator anim;
    public bool Next;
    public bool BoosDead;
    public int Room;
    private void Awake()
    {
        instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }
    private void OnTriggerEnter2D(Collider2D co)
    {
        if (BoosDead)
        {
            if (co.CompareTag("Player")||co.CompareTag("PlayerRoll"))
            {
              
                anim.SetBool("isopen",true);
                Next = true;
            }
        }
    }
    private void FixedUpdate()
    {
        if (Next)
        {
            // normalizedTime reaches 1 after one full pass of layer 0's current state; a Room
            // other than 1 or 2 loads nothing but still clears Next and isopen.
            if (anim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.98f)
            {
                switch (Room)
                {
                    case 1:
                        SceneManager.LoadScene("Sence1");
                        break;
                    case 2:
                        SceneManager.LoadScene("Sence2");
                        break;

                }
                Next = false;
                anim.SetBool("isopen", false);

            }
        }
        
    }
}
