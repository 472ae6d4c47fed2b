/*
 * Holds a GameObject reference; its collision callback is empty.
 */
using UnityEngine;

namespace BB2
{
    public class PlaneDetectCllision : MonoBehaviour
    {
        public GameObject coll;
        
        private void OnCollisionEnter(Collision collision){
        }
    }
}
