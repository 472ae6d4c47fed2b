/*
 * Hides its object at start when the "VoodooSauce.Premium" PlayerPrefs flag equals 1.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public class NoadOffer : MonoBehaviour
{
    void Start()
    {
        if (PlayerPrefs.GetInt("VoodooSauce.Premium", 0) == 1)
        {
            gameObject.SetActive(false);
        }
    }

    void Update()
    {
        
    }
}
