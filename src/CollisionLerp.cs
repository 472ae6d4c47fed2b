/*
 * Eases local scale back toward 1,1,1 each frame at rate deltaTime * 5, so any scale set elsewhere
 * settles back.
 */
using UnityEngine;

public class CollisionLerp : MonoBehaviour
{
    Vector3 scale;
    void Start()
    {
        scale = new Vector3(1f, 1f, 1f);

    }

    void Update()
    {
        transform.localScale = Vector3.Lerp(transform.localScale, scale, Time.deltaTime * 5);

    }
}
