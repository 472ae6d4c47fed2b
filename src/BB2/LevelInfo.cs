/*
 * Per-level settings that LevelBased reads from the instantiated prefab: materials, bonus flag,
 * floor motion, detonator, hole type and bomb pulse.
 */
using UnityEngine;

namespace BB2 {
    public class LevelInfo : MonoBehaviour
    {
        public Material cubesColor;
        public Material ringColor;
        public bool bonus;

        [Header("Movement")]
        public Move move = Move.no;

        [Header("Rotation")]
        public Rotation rotation = Rotation.no;
        /// <summary>
        /// Degrees added to the floor's Y rotation each frame, so the spin rate depends on frame
        /// rate.
        /// </summary>
        [Range(0,3)]
        public float speed = 0.3f;

        /// <summary>
        /// moveSpeed and range feed Mathf.PingPong, so the floor sweeps between 0 and range along
        /// one axis.
        /// </summary>
        [Range(0,3)]
        public float moveSpeed = 0.3f;
        
        [Range(0,3)]
        public float range = 0.3f;
        
        [Header("Detonator")]
        public Detonator detonate = Detonator.no;

        [Header("Hole Type")]
        public Hole hole;
        
        public GameObject pointsParent; //with points for detonator
        
        public Rigidbody rb;

        [Header("Other")]
        public bool bombPulse;

        public float radiusOfBoom = 0;
    }
}
