/*
 * Passes any Bomb-tagged collider entering this trigger to the scene's ObjectsCtrl through
 * StartCorBoom.
 */
using UnityEngine;

public class CollForBomb : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Bomb")
        {
            FindObjectOfType<ObjectsCtrl>().StartCorBoom(other);
        }
    }
}
