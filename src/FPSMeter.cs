/*
 * Draws the frame time and the frame rate in the top-left corner. Both come from a smoothed frame
 * delta that Update keeps and OnGUI reads.
 */
using UnityEngine;

public class FPSMeter : MonoBehaviour
{
    float deltaTime = 0.0f;
    void Update()
    {
        // Exponential moving average that gives the newest frame 10% weight, so the readout does
        // not jitter.
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
    }

    void OnGUI()
    {
        int w = Screen.width, h = Screen.height;

        GUIStyle style = new GUIStyle();

        // Label height and font size are 2% of the screen height in integer math, for example 1080
        // * 2 / 100 = 21 pixels.
        Rect rect = new Rect(0, 0, w, h * 2 / 100);
        style.alignment = TextAnchor.UpperLeft;
        style.fontSize = h * 2 / 100;
        style.normal.textColor = new Color(0.0f, 0.0f, 0.5f, 1.0f);
        float msec = deltaTime * 1000.0f;
        float fps = 1.0f / deltaTime;
        string text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
        GUI.Label(rect, text, style);
    }
}
