/*
 * Caps the frame rate at 90 and shows a frames-per-second readout on screen. A looping Start
 * coroutine refreshes the text every 0.2 seconds, and OnGUI draws it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class Frame_Rate : MonoBehaviour
{
    [Header("OnGUI for frame rate---")]
    public Color textColor = Color.white;
    public int guiFontSize = 50;
    string label = string.Empty;
    GUIStyle style = new GUIStyle();
    float count;

    void Awake()
    {
        Application.targetFrameRate = 90;
    }

    IEnumerator Start()
    {
        while (true)
        {
            // This is a one-frame estimate: a deltaTime of 0.0125 gives 80, shown as "80.00".
            count = 1 / Time.deltaTime;
            label = string.Format("{0:N2}", count);
            yield return new WaitForSeconds(0.2f);
        }
    }
    void OnGUI()
    {
        style.fontSize = guiFontSize;
        style.normal.textColor = textColor;
        GUI.Label(new Rect(300, 200, 500, 300), label, style);
    }
}
