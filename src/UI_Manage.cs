/*
 * Singleton UI controller: its back health bar drains toward the front bar, and it handles the
 * pause, resume, restart and quit buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class UI_manage : MonoBehaviour
{
    public static UI_manage instance;
    [Header("Enemy_HP_MP")]
    public Image HP;
    public Image HP_BK;
    public float  Speed;
    [Header("菜单按钮")]
    public GameObject PauseMenu;
    public GameObject Menu1;
    public void Awake()
    {
        if (instance == null) //Instance是否为空
        {
            instance = this; //然后Instance赋值
            return;
        }
        Destroy(this.gameObject);
    }
    private void Update()
    {
        if(HP_BK.fillAmount > HP.fillAmount)
        {
            // Speed is subtracted once per frame, not per second, so Speed 0.01 at 60 fps drains
            // 0.6 per second; when the back bar falls to or below the front, it snaps to match.
            HP_BK.fillAmount -= Speed;
        }
        else
        {
            HP_BK.fillAmount = HP.fillAmount;
            
        }
        
    }
    public void UpdateHealth(float currentHealth)
    {
        // currentHealth goes straight into fillAmount, which Unity clamps to 0..1, so callers must
        // pass health as a fraction.
        HP.fillAmount = currentHealth;
        
        
    }
    public void PauseGame()
    {
        PauseMenu.SetActive(true);
        Time.timeScale = 0;
    }
    public void RestartGame()
    {
        PauseMenu.SetActive(false);
        Time.timeScale = 1;
    }
    public void Restart_Game()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene("load");
        Menu1.SetActive(false);
    }
    public void OnExit()
    {
        Application.Quit();
    }
}
