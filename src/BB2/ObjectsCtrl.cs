/*
 * Changes the physics layer of objects as they pass through this trigger: entering gives
 * LayerOnEnter and leaving gives LayerOnExit, chosen by tag. A "change" collider relabels its
 * parent, and a Player piece counts only when it has no children. Entering bombs are also made
 * non-kinematic and unparented. Power objects use fixed layers 19 and 18 and switch
 * Admins.ads.detonatorRun off while inside and on after leaving. Each branch returns, so the first
 * matching tag wins.
 */
using UnityEngine;

namespace BB2
{
    public class ObjectsCtrl : MonoBehaviour
    {
        public int LayerOnEnter;
        public int LayerOnExit;

        private LevelBased lb;
        
        public GameObject boom;
        
        private bool startKinematic;

        private void Start() {
            lb = FindObjectOfType<LevelBased>();
        }

        private void Update() {
            
        }

        private void OnTriggerEnter(Collider other) {
            if (other.gameObject.tag == "change") {
                other.transform.parent.gameObject.layer = LayerOnEnter;
                return;
            }
            if (other.gameObject.tag == "Bomb") {
                other.gameObject.layer = LayerOnEnter;
                // The bomb is handed to physics and detached, so it no longer follows its former
                // parent.
                other.gameObject.GetComponent<Rigidbody>().isKinematic = false;
                other.gameObject.transform.SetParent(null);
                return;
            }
            if (other.gameObject.tag == "Player" && other.transform.childCount == 0) {
                other.gameObject.layer = LayerOnEnter;
                return;
            }
            if (other.gameObject.tag == "coin") {
                other.gameObject.layer = LayerOnEnter;
                return;
            }
            if (other.gameObject.tag == "power") {
                other.gameObject.layer = 19;
                Admins.ads.detonatorRun = false;
            }
        }

        private void OnTriggerExit(Collider other) {
            if (other.gameObject.tag == "change") {
                other.transform.parent.gameObject.layer = LayerOnExit;
                return;
            }
            if (other.gameObject.tag == "Bomb") {
                other.gameObject.layer = LayerOnExit;
                return;
            }
            if (other.gameObject.tag == "Player" && other.transform.childCount == 0) {
                other.gameObject.layer = LayerOnExit;
                return;
            }
            if (other.gameObject.tag == "coin") {
                other.gameObject.layer = LayerOnExit;
                return;
            }
            if (other.gameObject.tag == "power") {
                other.gameObject.layer = 18;
                Admins.ads.detonatorRun = true;
            }
        }
    }
}
