/*
 * Keeps the first SaveObj alive across scene loads and destroys any later copy's GameObject, so
 * GetInstance returns that first one, or null before any Awake.
 */
using UnityEngine;

public class SaveObj : MonoBehaviour
{
    private static SaveObj Instance;
    public static SaveObj GetInstance()
    {
        return Instance;
    }

    void Awake()
    {
        if (Instance == null) //Instance是否为空
        {
            Instance = this; //然后Instance赋值
            DontDestroyOnLoad(this.gameObject); //不被销毁
        }
        else
        {
            if (Instance != this) //如果Instance不等于this
            {
                Destroy(this.gameObject); //（发生在有两个GameManger类的情况下）
            }
        }
    }
    
}
