/*
 * Added at runtime by LevelBased to bombs, with bigSphere set, and to the power object. Start
 * records the position and, for objects not tagged power, adds a copy of bigSphere as a child at
 * zero scale. It then picks min, scaleOfMesh and a material by mesh name and builds a child
 * "PulseVisual" that shares the parent's mesh with that material and casts no shadows. Power
 * objects keep their mesh on the first child. Update is empty, so nothing animates here.
 */
using UnityEngine;

namespace BB2
{
    public class Pulse : MonoBehaviour
    {
        private Vector3 startPos;
        
        private Vector3 vectorOne;
        private Vector3 scale;
        private Vector3 scaleOfMesh;
        private Vector3 scaleOfPulse;
        
        public GameObject bigSphere;
        public GameObject bigSphereGo;
        public GameObject transparentGo;
        public GameObject transparent;

        private Mesh meshOfParent;

        private bool ping;

        private float radius;

        private Vector3 radiusVector;

        private float min;

        private MeshRenderer mr;
        private Material mat;
        private bool mass;

        private void Start() {
            vectorOne = new Vector3(1, 1, 1);
            startPos = transform.position;
            if (gameObject.tag != "power") {
                scale = bigSphere.transform.localScale;
                bigSphereGo = Instantiate(bigSphere, transform);
                bigSphereGo.transform.localScale = Vector3.zero;
            }

            string meshName = null;
            if (gameObject.tag != "power") {
                // Reading MeshFilter.mesh gives an instanced copy whose name ends in " Instance",
                // which is why the names compared below carry that suffix.
                meshName = GetComponent<MeshFilter>().mesh.name;
            }
            else {
                meshName = transform.GetChild(0).GetComponent<MeshFilter>().mesh.name;
            }

            if (meshName == "Объект_Куб Instance") {
                scaleOfMesh = vectorOne * 1.55f;
                min = 1.5f;
                mat = Admins.ads.bombTransparent;
            }
            else if (meshName == "1 Instance") {
                min = 1.2f;
                scaleOfMesh = vectorOne * 1.54f;
                mat = Admins.ads.bombTransparent;
            }
            else if (meshName == "Объект_Пирамида Instance") {
                min = 3;
                scaleOfMesh = vectorOne * 1.8f;
                mat = Admins.ads.bombTransparent;
            }
            else if (meshName == "Lightning Instance") {
                min = 3;
                scaleOfMesh = vectorOne * 1.5f;
                Debug.Log("Detonator");
                big = false;
                mat = Admins.ads.detorMaterial;
            }
            else {
                // An unmatched mesh sets only min, leaving scaleOfMesh and mat at their defaults.
                min = 1;
            }
            
            InstantiateTransparent();
        }

        private void InstantiateTransparent() {
            if (gameObject.tag != "power") {
                meshOfParent = transform.GetComponent<MeshFilter>().mesh;
            }
            else {
                meshOfParent = transform.GetChild(0).GetComponent<MeshFilter>().mesh;
            }
            // The empty template object is removed once it has been copied.
            transparentGo = new GameObject();
            // The visual is a copy of the empty template, parented under this object.
            transparent = Instantiate(transparentGo, transform);
            Destroy(transparentGo);
            transparent.name = "PulseVisual";
            transparent.AddComponent<MeshFilter>();
            transparent.GetComponent<MeshFilter>().mesh = meshOfParent;
            mr = transparent.AddComponent<MeshRenderer>();
            mr.material = mat;
            mr.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        }

        /// <summary>
        /// Cleared only for the Lightning mesh in Start.
        /// </summary>
        private bool big = true;

        void Update() {
        }
    }
}
