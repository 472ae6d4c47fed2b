/*
 * While Admins.ads.pulse is on, gives an object a transparent copy of its own mesh that grows
 * toward a target scale, fades out, and snaps back, over and over. Start chooses the target scale,
 * a sphere size limit and a material from the mesh name. Objects not tagged power also get a copy
 * of bigSphere as a child that starts at zero scale. Once the object has moved more than one unit
 * from its start, objects with big set raise their rigidbody mass to 50 once and make that sphere
 * oscillate between 0 and min.
 */
using UnityEngine;

public class Pulse : MonoBehaviour
{
    private Vector3 startPos;
    private Vector3 vectorOne;
    private Vector3 scale;
    private Vector3 scaleOfMesh;
    public GameObject bigSphere;
    public GameObject bigSphereGo;
    public GameObject transparentGo;
    public GameObject transparent;
    private Mesh meshOfParent;
    private bool ping;
    private float radius;
    private Vector3 radiusVector;
    private Vector3 scaleOfPulse;
    private bool big = true;
    private float min;
    private MeshRenderer mr;
    private Material mat;
    private bool mass;
    // Start is called before the first frame update
    void Start()
    {
        // Update uses the objects created here, so the flag must already be on when Start runs.
        if(Admins.ads.pulse)
        {
            vectorOne = new Vector3(1f, 1f, 1f);
            startPos = transform.position;
            // Power-tagged objects get no sphere and take their mesh from their first child
            // instead of their own MeshFilter.
            if (gameObject.tag != "power")
            {
                scale = bigSphere.transform.localScale;
                bigSphereGo = Instantiate(bigSphere.gameObject, transform);
                bigSphereGo.transform.localScale = Vector3.zero;
            }
            string meshName = null;
            if (gameObject.tag != "power")
            {
                // MeshFilter.mesh returns the object's own mesh instance, whose name carries an "
                // Instance" suffix, and the names compared below include that suffix.
                meshName = GetComponent<MeshFilter>().mesh.name;
            }
            else
            {
                meshName = transform.GetChild(0).GetComponent<MeshFilter>().mesh.name;
            }
            if (meshName == "Объект_Куб Instance")
            {
                scaleOfMesh = vectorOne * 1.55f;
                min = 1.5f;
                mat = Admins.ads.bombTransparent;
            }
            else if (meshName == "1 Instance")
            {
                min = 1.2f;
                scaleOfMesh = vectorOne * 1.54f;
                mat = Admins.ads.bombTransparent;
            }
            else if (meshName == "Объект_Пирамида Instance")
            {
                min = 3f;
                scaleOfMesh = vectorOne * 1.8f;
                mat = Admins.ads.bombTransparent;
            }
            else if (meshName == "Lightning Instance")
            {
                    min = 3f;
                    scaleOfMesh = vectorOne * 1.5f;
                Debug.Log("Detonator");
                // With big false, Update never grows the sphere or changes the mass for this mesh.
                big = false;
                mat = Admins.ads.detorMaterial;
            }
            else
            {
                // Unknown meshes leave scaleOfMesh at zero and mat null, so the visual copy
                // shrinks toward zero scale.
                min = 1f;
            }
            InstantiateTransparent();
        }
    }
    void InstantiateTransparent()
    {
        if (gameObject.tag != "power")
        {
            meshOfParent = transform.GetComponent<MeshFilter>().mesh;
        }
        else
        {
            meshOfParent = transform.GetChild(0).GetComponent<MeshFilter>().mesh;
        }
        transparentGo = new GameObject();
        transparent = Instantiate(transparentGo, transform);
        Destroy(transparentGo);
        transparent.name = "PulseVisual";
        // The copy shares the parent's mesh instance and draws it at its own local scale as a
        // child of this object.
        transparent.AddComponent<MeshFilter>().mesh = meshOfParent;
        mr = transparent.AddComponent<MeshRenderer>();
        mr.material = mat;
            mr.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
    }
    private void Update()
    {
        if (Admins.ads.pulse)
        {
            // ping stays true once set, even if the object returns near startPos.
            if (Vector3.Distance(startPos, transform.position) > 1f)
            {
                ping = true;
            }
            // Lerp at 2×deltaTime covers about 3% of the gap per frame at 60 fps, so the copy
            // never quite reaches scaleOfMesh. Once it is within 0.05 on x, it snaps back to scale
            // 1 and the cycle restarts.
            transparent.transform.localScale = Vector3.Lerp(transparent.transform.localScale, scaleOfMesh, Time.deltaTime * 2);
            if (Mathf.Abs(transparent.transform.localScale.x - scaleOfMesh.x) < 0.05f)
            {
                transparent.transform.localScale = vectorOne;
            }
            // Transparency is the remaining gap minus 0.07. For example, a target of 1.55 at scale
            // 1 gives 0.48, which falls to about -0.02 just before the reset.
            mr.material.SetFloat("_Transparency", Mathf.Abs(transparent.transform.localScale.x - scaleOfMesh.x) - 0.07f);
            if (ping && big)
            {
                if (!mass)
                {
                    gameObject.GetComponent<Rigidbody>().mass = 50f;
                    mass = true;
                }
                // PingPong over Time.time*3 sweeps the radius from 0 to min and back; with min
                // 1.5, one full sweep takes one second.
                radius = Mathf.PingPong(Time.time * 3, min);
                radiusVector.x = radiusVector.y = radiusVector.z = radius;
                bigSphereGo.transform.localScale = radiusVector;
            }
        }
    }
}
