using System.Collections;
using UnityEngine;

/// <summary>
/// Counts a streak of swallowed pieces; each time it reaches ten, the "Perfect!" object shows for a
/// moment. A pause of more than half a second without a piece ends the streak.
/// </summary>
public class PerfectManager : MonoBehaviour
{
    public static PerfectManager manager;
    public GameObject perfect;
    private int streak;
    private float lastPiece;

    private void Awake()
    {
        manager = this;
    }

    public void AddPerfect()
    {
        if (Time.time - lastPiece > 0.5f)
            streak = 0;
        lastPiece = Time.time;
        streak++;
        if (streak == 10)
        {
            streak = 0;
            StartCoroutine(ShowPerfect());
        }
    }

    IEnumerator ShowPerfect()
    {
        perfect.SetActive(true);
        yield return new WaitForSeconds(1f);
        perfect.SetActive(false);
    }
}
