using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Destroyer : MonoBehaviour
{
    /// <summary>
    /// Seconds the object lives after Start before it destroys itself.
    /// </summary>
    public float timeToDestroy;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(Destr());
    }

    IEnumerator Destr()
    {
        yield return new WaitForSeconds(timeToDestroy);
        Destroy(this.gameObject);

    }
}
