/*
 * Tracks objects entering and leaving a trigger zone by switching their layers to LayerOnEnter or
 * LayerOnExit according to their tag. In the bb1Closed version, each entering cube (the parent of
 * a change-tagged collider) is counted through LevelBased.CubeAdd, shrunk, retagged and kept in
 * objs, and WinStart runs once no Player-tagged object remains. StartCorBoom hands a bomb to
 * BombBoom, which after one second destroys the bomb, throws the kept cubes upward and sets the
 * lose flag, and after another second calls PMSStarter. Power objects entering or leaving toggle
 * Admins.ads.detonatorRun.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectsCtrl : MonoBehaviour
{
        public int LayerOnEnter;
        public int LayerOnExit;

        LevelBased lb;
        List<GameObject> objs;
        /// <summary>
        /// Set once in Start from the game version; only the closed version counts and collects
        /// cubes.
        /// </summary>
        bool closed;
        /// <summary>
        /// Holds the last bomb passed to StartCorBoom. If a second call comes before the first
        /// BombBoom finishes, both running coroutines destroy the newer bomb.
        /// </summary>
        GameObject bomb;
        Vector3 scaleMinus;
        public LevelInfo li;

        public GameObject boom;
        bool startKinematic;
        void Start()
        {
                if (GameController.gameController.version == Vers.bb1Closed)
                {
                        closed = true;
                }
                else
                {
                        closed = false;
                }
                objs = new List<GameObject>();
                lb = FindObjectOfType<LevelBased>();
                scaleMinus = new Vector3(0.02f, 0.02f, 0.02f);
        }
        void Update()
        {

        }
        System.Collections.IEnumerator BombBoom()
        {
                yield return new WaitForSeconds(1f);
                Destroy(bomb);
                // The upward throw runs only while neither win nor lose is set, so a bomb that
                // goes off after a win or an earlier loss only destroys itself and then calls
                // PMSStarter.
                if (!Admins.ads.win && !Admins.ads.lose)
                {
                        foreach (var obj in objs)
                        {
                                obj.GetComponent<Rigidbody>().AddForce(Vector3.up*25, ForceMode.Impulse);
                                // Lose is set inside the loop, so with an empty objs it stays
                                // unset.
                                Admins.ads.lose = true;
                                obj.layer = 27;
                                // Retagging to Destoyed, with this exact spelling, makes the
                                // checks in OnTriggerEnter and OnTriggerExit skip the cube from
                                // then on.
                                obj.tag = "Destoyed";
                                obj.AddComponent<CubeScaller>();
                        }
                }
                yield return new WaitForSeconds(1f);
                lb.PMSStarter();
        }
        public void StartCorBoom(Collider other)
        {
                other.gameObject.layer = LayerOnEnter;
                bomb = other.gameObject;
                StartCoroutine(BombBoom());
        }
        void OnTriggerEnter(Collider other)
        {
                if (closed)
                {
                        // Parents already tagged PlayerInside or Destoyed are skipped, so each
                        // ordinary cube is counted only once.
                        if (other.tag == "change" && other.transform.parent.tag != "PlayerInside" && other.transform.parent.tag != "Destoyed" && !Admins.ads.lose)
                        {
                                lb.CubeAdd();
                                objs.Add(other.transform.parent.gameObject);
                                // Keeps at most 120 cubes: the 121st addition destroys and drops
                                // the oldest, so objs goes from 121 entries back to 120.
                                if (objs.Count > 120)
                                {
                                        Destroy(objs[0].gameObject);
                                        objs.RemoveAt(0);
                                }
                                // A counted cube shrinks to 88% of its scale; for example, a scale
                                // of 1.0 becomes 0.88.
                                other.transform.parent.localScale *= 0.88f;
                                // Bomb-tagged parents keep their tag, so they pass the
                                // PlayerInside check again and can be counted on a later entry.
                                if (other.transform.parent.tag != "Bomb")
                                {
                                        other.transform.parent.tag = "PlayerInside";
                                }
                                other.transform.parent.gameObject.layer = LayerOnEnter;
                                // FindWithTag returns null once no active Player-tagged object is
                                // left, and then the win starts.
                                if (GameObject.FindWithTag("Player") == null)
                                {
                                        lb.WinStart();
                                }
                        }
                }
                // Power objects call BombBang in every version, in addition to the layer change
                // further down.
                if (other.tag == "power")
                {
                        lb.BombBang();
                }
                // This branch runs in every version after the closed-version handling above, and
                // makes the cube's rigidbody dynamic.
                if (other.gameObject.tag == "change")
                {
                        other.transform.parent.gameObject.layer = LayerOnEnter;
                        if (li.bigLevel)
                        {
                            other.transform.parent.GetComponent<Rigidbody>().isKinematic = false;
                        }
                        other.transform.parent.GetComponent<Rigidbody>().isKinematic = false;
                }
                else if (other.gameObject.tag == "Bomb")
                {
                        if (!closed)
                        {
                            // In these versions the bomb only changes layer. In the other open
                            // versions it is also made dynamic and detached from its parent.
                            if(GameController.gameController.version == Vers.bb1ControldAndLevels || GameController.gameController.version == Vers.defaultGo)
                            {
                                other.gameObject.layer = LayerOnEnter;
                                return;
                            }
                                other.gameObject.layer = LayerOnEnter;
                                other.gameObject.GetComponent<Rigidbody>().isKinematic = false;
                                other.gameObject.transform.SetParent(null);
                        }
                }
                else if (other.gameObject.tag == "Player" && other.transform.childCount == 0)
                {
                        other.gameObject.layer = LayerOnEnter;
                }
                else if (other.gameObject.tag == "coin")
                {
                        other.gameObject.layer = LayerOnEnter;
                }
                else if (other.gameObject.tag == "power")
                {
                        // Power objects use fixed layer numbers instead of LayerOnEnter and
                        // LayerOnExit, and detonatorRun stays false while one is inside.
                        other.gameObject.layer = 19;
                        Admins.ads.detonatorRun = false;
                }
        }
        void OnTriggerExit(Collider other)
        {
                // Cubes already tagged Destoyed keep the layer that BombBoom gave them instead of
                // getting LayerOnExit.
                if (other.gameObject.tag == "change" && other.transform.parent.tag != "Destoyed")
                {
                        other.transform.parent.gameObject.layer = LayerOnExit;
                }
                else if (other.gameObject.tag == "Bomb")
                {
                        other.gameObject.layer = LayerOnExit;
                }
                else if (other.gameObject.tag == "Player" && other.transform.childCount == 0)
                {
                        other.gameObject.layer = LayerOnExit;
                }
                else if (other.gameObject.tag == "coin")
                {
                        other.gameObject.layer = LayerOnExit;
                }
                else if (other.gameObject.tag == "power")
                {
                        other.gameObject.layer = 18;
                        Admins.ads.detonatorRun = true;
                }
        }
}
