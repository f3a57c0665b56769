// Stand-in for the Unity engine: UnityEngine.UI's Image.
using System;

namespace UnityEngine.UI
{
    public class Image : Component
    {
        float fill = 1;

        /// <summary>Kept within 0..1, as Unity keeps it.</summary>
        public float fillAmount
        {
            get => fill;
            set => fill = Math.Clamp(value, 0f, 1f);
        }
    }
}
