/*
 * ExecuteInEditMode lets this component's callbacks run in the editor as well as in play.
 * Generation clones every child of childrenGeneration under a new PARENT object beside this one,
 * and replaces Bomb-tagged clones with copies of the bomb prefab. It turns Player-tagged clones
 * into Sphere-tagged objects, with optional mesh, material and rigidbody settings plus a
 * VH8_Sphere component. Finally it hides the template and tags the new parent Child.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class VH8_GenerationDefuldLevel : MonoBehaviour
{
        public bool onEnableTransform;
        public Transform childrenGeneration;

        [Header("Cube")]
        public bool onMaterial;
        public Material materialCubeDefault;
        public bool onMesh = true;
        public Mesh meshCubeDefault;
        public bool onRigidbody = true;
        public float massCube = .5f;
        public float dragCube = 0.2f;
        public float angularDrag = 0.2f;
        [Header("Bomb")]
        public bool onEnableBomb = true;
        public GameObject bomb;

        private Transform currentTransform;

        void Awake()
        {
        }
        public void Generation()
        {
                var parent = new GameObject("PARENT").transform;
                // The new parent sits under this object's parent, so this object must itself have
                // a parent.
                parent.parent = transform.parent.transform;
                // Without this, PARENT stays at the world origin with no rotation.
                if (onEnableTransform == true)
                {
                        parent.eulerAngles = childrenGeneration.eulerAngles;
                        parent.position = childrenGeneration.position;
                }

                foreach (Transform child in childrenGeneration)
                {
                        // Each clone takes the child's local pose relative to PARENT, so clones
                        // line up with the originals only when PARENT has the template's pose.
                        Instantiate(child, parent);
                }

                foreach (Transform child in parent)
                {
                        if (child.tag == "Bomb")
                        {
                                // With onEnableBomb off, Bomb clones stay as they are.
                                if (onEnableBomb == true)
                                {
                                        // The prefab copy takes the clone's world position and
                                        // rotation and its local scale, and then the clone is
                                        // destroyed.
                                        var newBomb = Instantiate(bomb, parent);
                                        newBomb.transform.position = child.transform.position;
                                        newBomb.transform.eulerAngles = child.transform.eulerAngles;
                                        newBomb.transform.localScale = child.transform.localScale;
                                        Destroy(child.gameObject);
                                }
                        }
                        else if (child.tag == "Player")
                        {
                                child.gameObject.layer = 22;
                                // After retagging, the clone no longer counts as a Player-tagged
                                // object.
                                child.tag = "Sphere";
                                if (onMaterial == true)
                                        child.GetComponent<MeshRenderer>().material = materialCubeDefault;
                                if (onMesh == true)
                                        child.GetComponent<MeshFilter>().mesh = meshCubeDefault;
                                child.gameObject.AddComponent<VH8_Sphere>();
                                // Mass, drag, angular drag and continuous dynamic collision
                                // detection are applied only together, when onRigidbody is set.
                                if (onRigidbody == true)
                                {
                                        child.GetComponent<Rigidbody>().mass = massCube;
                                        child.GetComponent<Rigidbody>().drag = dragCube;
                                        child.GetComponent<Rigidbody>().angularDrag = angularDrag;
                                        child.GetComponent<Rigidbody>().collisionDetectionMode = CollisionDetectionMode.ContinuousDynamic;
                                }
                                // Every child of a converted clone is deactivated, leaving only
                                // the clone itself active.
                                foreach (Transform child2 in child.transform)
                                {
                                        child2.gameObject.SetActive(false);
                                }
                        }
                }
                Debug.Log("GENERATION!!");
                // Hiding the template leaves only the generated copy active.
                childrenGeneration.gameObject.SetActive(false);
                parent.tag = "Child";
                // Only the last generated parent is kept; another call creates a further PARENT
                // and leaves the earlier one in place.
                currentTransform = parent;
        }
        void Update()
        {
            
        }
}
