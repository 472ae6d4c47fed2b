/*
 * Stores a GameObject reference and has an empty collision handler.
 */
using UnityEngine;

public class PlaneDetectCllision : MonoBehaviour
{
    public GameObject coll;
    private void OnCollisionEnter(Collision collision)
    {
    }
}
