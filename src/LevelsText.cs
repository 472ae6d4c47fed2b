/*
 * Numbers the tiles in pages of nine from the "scene" value and records the tile matching
 * "fakeLevel2". For example, scene 1 with fakeLevel2 12 gives index 2; no match leaves index at 0.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class LevelsText : MonoBehaviour
{
    public TextMeshPro[] tm;

    public int index = 0;

    private void Awake()
    {
        for (int i = 0; i < tm.Length; i++)
        {
            tm[i].text = (i + 1 + 9 * PlayerPrefs.GetInt("scene")).ToString();
            if (tm[i].text == PlayerPrefs.GetInt("fakeLevel2").ToString())
            {
                index = i;
            }
        }
    }
}
