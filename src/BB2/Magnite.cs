/*
 * Acts as a trigger volume that pulls Player and Bomb objects toward a point half a unit below its
 * centre. Init, called by LevelBased after the level spawns, caches their rigidbodies. Setting
 * RangeActive re-runs Start, which either widens the volume, shows particles and flashes the fever
 * object, or restores the normal size. In range mode Player pieces get a much stronger pull; after
 * 3.7 s the particles stop looping, and 1.5 s later the mode switches itself off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace BB2
{
    public class Magnite : MonoBehaviour
    {
        private Dictionary<GameObject, Rigidbody> rbDictionary = new Dictionary<GameObject, Rigidbody>();
        
        public GameObject ps;

        public GameObject fever;
        
        private bool rangeActive;

        /// <summary>
        /// The setter re-runs Start to apply the new mode, and setting it true again restarts both
        /// coroutines.
        /// </summary>
        public bool RangeActive {
            get => rangeActive;
            set {
                rangeActive = value;
                Start();
            }
        }

        /// <summary>
        /// Only X and Z grow in range mode, from 1.3 to 1.9, while the height stays at 0.09.
        /// </summary>
        private Vector3 rangeNormal = new Vector3(1.3f, 0.09f, 1.3f);
        private Vector3 rangePower = new Vector3(1.9f, 0.09f, 1.9f);
        
        private void Start() {
            if (rangeActive) {
                transform.localScale = rangePower;
                ps.SetActive(true);
                StartCoroutine(rangeOff());
                StartCoroutine(feverSystem());
            }
            else {
                transform.localScale = rangeNormal;
                ps.SetActive(false);
            }
        }

        private IEnumerator feverSystem() {
            fever.SetActive(true);
            yield return new WaitForSeconds(.1f);
            fever.SetActive(false);
            yield return new WaitForSeconds(.01f);
            fever.SetActive(true);
            yield return new WaitForSeconds(.03f);
            fever.SetActive(false);
            yield return new WaitForSeconds(.1f);
            fever.SetActive(true);
            yield return new WaitForSeconds(1.3f);
            fever.SetActive(false);
        }

        private IEnumerator rangeOff() {
            yield return new WaitForSeconds(3.7f);
            ps.GetComponent<ParticleSystem>().loop = false;
            ps.transform.GetChild(0).GetComponent<ParticleSystem>().loop = false;
            yield return new WaitForSeconds(1.5f);
            RangeActive = false;
        }

        public void Init() {
            var players = GameObject.FindGameObjectsWithTag("Player");

            for (int i = 0; i < players.Length; i++) {
                // Dictionary.Add throws on a key already present, so a second Init call for the
                // same objects fails.
                rbDictionary.Add(players[i], players[i].GetComponent<Rigidbody>());
            }

            var bombs = GameObject.FindGameObjectsWithTag("Bomb");

            for (int i = 0; i < bombs.Length; i++) {
                rbDictionary.Add(bombs[i], bombs[i].GetComponent<Rigidbody>());
            }
        }
        
        private void OnTriggerStay(Collider other) {
            if (other.tag == "Player" || other.tag == "Bomb") {
                Rigidbody rb;
                // Objects that were not cached at Init fall back to GetComponent.
                if (!rbDictionary.TryGetValue(other.gameObject, out rb)) {
                    rb = other.GetComponent<Rigidbody>();
                }
                else {
                    rb = rbDictionary[other.gameObject];
                }

                Vector3 target = transform.position;
                target.y = transform.position.y - 0.5f;
                // Unit vector toward the target, so only the multipliers below set the strength.
                var dir = (target - other.transform.position) / (target - other.transform.position).magnitude;
                if (other.tag == "Bomb") {
                    // Bombs get a weak pull that depends on mass; Player pieces get 70 as a force,
                    // or 170 as a mass-ignoring acceleration in range mode.
                    rb.AddForce(dir * 5, ForceMode.Force);
                }
                else {
                    if (!rangeActive)
                        rb.AddForce(dir * 70, ForceMode.Force);
                    else {
                        rb.AddForce(dir * 170, ForceMode.Acceleration);
                    }
                }
            }
        }
    }
}
