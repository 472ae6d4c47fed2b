// Stand-in for the camera-shake asset: moves the camera it sits on by up to the magnitude for the
// fade-in and fade-out time, then puts it back.
using System.Collections;
using UnityEngine;

public class CameraShaker : MonoBehaviour
{
    public static CameraShaker Instance;
    bool shaking;
    Vector3 rest;

    void Awake()
    {
        Instance = this;
    }

    public void ShakeOnce(float magnitude, float roughness, float fadeInTime, float fadeOutTime)
    {
        if (!shaking) rest = transform.localPosition;
        shaking = true;
        StartCoroutine(Shake(magnitude, fadeInTime + fadeOutTime));
    }

    IEnumerator Shake(float magnitude, float duration)
    {
        for (float t = 0; t < duration; t += Time.deltaTime)
        {
            float m = magnitude * (1 - t / duration);
            transform.localPosition = rest + new Vector3(Random.Range(-100, 101), Random.Range(-100, 101), 0) * (m / 100);
            yield return null;
        }
        transform.localPosition = rest;
        shaking = false;
    }
}
