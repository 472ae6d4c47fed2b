/*
 * Each frame fades the material's _MidColor toward black and shrinks the object toward zero, both
 * eased by deltaTime. Reading mr.material gives this renderer its own material instance, so other
 * objects using the material are not changed.
 */
using UnityEngine;

public class CubeScaller : MonoBehaviour
{
    MeshRenderer mr;
    void Start()
    {
        mr = GetComponent<MeshRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        mr.material.SetColor("_MidColor",Color.Lerp(mr.material.GetColor("_MidColor"), Color.black, Time.deltaTime));
        transform.localScale = Vector3.Lerp(transform.localScale, Vector3.zero, Time.deltaTime);
    }
}
