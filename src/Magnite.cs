/*
 * Pulls Player- and power-tagged rigidbodies inside its trigger toward a point half a unit below
 * its centre, with a larger trigger scale and a stronger pull while the range boost is on. Setting
 * RangeActive reruns Start, which applies either the boosted or the normal scale and particle
 * state. When boosted, Start also runs rangeOff, which stops the particle loops after 2.7 s and
 * clears the boost 1.5 s later, and feverSystem, which blinks the fever object. Init caches the
 * rigidbodies of tagged objects and makes the players kinematic.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Magnite : MonoBehaviour
{
        /// <summary>
        /// Filled by Init; OnTriggerStay uses GetComponent for any object that is not cached here.
        /// </summary>
        Dictionary<GameObject, Rigidbody> rbDictionary = new Dictionary<GameObject, Rigidbody>();
        public GameObject ps;
        public GameObject fever;
        /// <summary>
        /// These are local scales of the trigger object: x and z grow from 1.3 to 1.9 under the
        /// boost, while y stays 0.09.
        /// </summary>
        private Vector3 rangeNormal = new Vector3(1.3f, 0.09f, 1.3f);
        private Vector3 rangePower = new Vector3(1.9f, 0.09f, 1.9f);
        private bool rangeActive;
        public bool RangeActive
        {
                get { return rangeActive; }
                set
                {
                        rangeActive = value;
                        // Start applies the scale and particles for the new value, and setting
                        // true also starts both timed coroutines again.
                        Start();
                }
        }
        private void Start()
        {
                if (rangeActive)
                {
                        transform.localScale = rangePower;
                        ps.SetActive(true);
                        StartCoroutine(rangeOff());
                        StartCoroutine(feverSystem());
                }
                else
                {
                        transform.localScale = rangeNormal;
                        ps.SetActive(false);
                }
        }
        IEnumerator feverSystem()
        {
                fever.SetActive(true);
                yield return new WaitForSeconds(0.1f);
                fever.SetActive(false);
                yield return new WaitForSeconds(0.01f);
                fever.SetActive(true);
                yield return new WaitForSeconds(0.03f);
                fever.SetActive(false);
                yield return new WaitForSeconds(0.1f);
                fever.SetActive(true);
                yield return new WaitForSeconds(1.3f);
                fever.SetActive(false);
        }
        IEnumerator rangeOff()
        {
                yield return new WaitForSeconds(2.7f);
                // With looping off, both particle systems (this one and the one on ps's first
                // child) finish their current cycle and stop emitting before the boost ends 1.5 s
                // later.
                ps.GetComponent<ParticleSystem>().loop = false;
                ps.transform.GetChild(0).GetComponent<ParticleSystem>().loop = false;
                yield return new WaitForSeconds(1.5f);
                // Going through the property reruns Start, which restores the normal scale and
                // hides ps.
                RangeActive = false;
        }
        public void Init()
        {
                foreach (var player in GameObject.FindGameObjectsWithTag("Player"))
                {
                        rbDictionary.Add(player, player.GetComponent<Rigidbody>());
                        // Dictionary.Add throws on a duplicate key, so calling Init twice without
                        // clearing the dictionary fails on the first player.
                        rbDictionary[player].isKinematic = true;
                }
                GameObject power = GameObject.FindWithTag("power");
                if (power != null)
                {
                        rbDictionary.Add(power, power.GetComponent<Rigidbody>());
                }
        }
        void OnTriggerStay(Collider other)
        {
                if (other.tag == "Player" || other.tag == "power")
                {
                        Rigidbody rb;
                        if (!rbDictionary.TryGetValue(other.gameObject, out rb))
                        {
                                rb = other.GetComponent<Rigidbody>();
                        }
                        else
                        {
                                rb = rbDictionary[other.gameObject];
                        }
                        Vector3 target = transform.position;
                        target.y = transform.position.y - 0.5f;
                        // Dividing by the magnitude gives a unit vector, so the pull does not
                        // depend on distance. If the object sits exactly at target, the magnitude
                        // is zero and the components become NaN.
                        var forceDir = (target - other.transform.position) / (target - other.transform.position).magnitude;
                        if (other.tag == "Bomb")
                        {
                                rb.AddForce(forceDir * 5, ForceMode.Force);
                                return;
                        }
                        if (!rangeActive)
                        {
                                // Acceleration mode ignores mass, so every pulled body gains 70
                                // (normal) or 170 (boosted) units per second squared along
                                // forceDir in each physics step it stays inside.
                                rb.AddForce(forceDir * 70, ForceMode.Acceleration);
                        }
                        else
                        {
                                rb.AddForce(forceDir * 170, ForceMode.Acceleration);
                        }
                }
        }
}
