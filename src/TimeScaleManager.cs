/*
 * Adds real elapsed seconds to time, ignoring Time.timeScale.
 */
using UnityEngine;

public class TimeScaleManager : MonoBehaviour
{
    public Animation mAnim;
    public float time = 0;
    private void Update()
    {
        time += Time.unscaledDeltaTime;
    }
}
