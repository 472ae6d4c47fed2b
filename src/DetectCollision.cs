/*
 * Deactivates its own GameObject when it first touches, or keeps touching, any collider whose
 * GameObject is on the layer number held in layerID.
 */
using UnityEngine;

public class DetectCollision : MonoBehaviour
{
        public int layerID;
        void OnCollisionEnter(Collision collision)
        {
                if (collision.gameObject.layer == layerID)
                {
                        gameObject.SetActive(false);
                }
        }
        void OnCollisionStay(Collision collision)
        {
                if (collision.gameObject.layer == layerID)
                {
                        gameObject.SetActive(false);
                }
        }
}
