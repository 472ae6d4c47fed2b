/*
 * Shows a smoothed frame time and frame rate as a small dark-blue label in the top-left corner,
 * drawn each GUI pass from a running average kept in Update.
 */
using UnityEngine;
using UnityEngine.UI; 

namespace BB2
{
    public class FPSMeter : MonoBehaviour
    {
        float deltaTime = 0.0f;
        void Update()
        {
            // Exponential moving average that moves the estimate 10% toward the latest frame time
            // each frame, so 0.020 s followed by a 0.030 s frame gives 0.021 s.
            deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
        }
        void OnGUI()
        {
            int w = Screen.width, h = Screen.height;

            GUIStyle style = new GUIStyle();
            // Both the label height and the font size are 2% of the screen height with integer
            // division, so a 1080-pixel screen gives 21 pixels.
            Rect rect = new Rect(0, 0, w, h * 2 / 100);
            style.alignment = TextAnchor.UpperLeft;
            style.fontSize = h * 2 / 100;
            style.normal.textColor = new Color(0.0f, 0.0f, 0.5f, 1.0f);
            float msec = deltaTime * 1000.0f;
            // While deltaTime is still 0, this float division yields infinity rather than
            // throwing.
            float fps = 1.0f / deltaTime;
            string text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
            GUI.Label(rect, text, style);
        }
    }
}
