/*
 * Hides this object's Image at start when the saved int v is 0, which is also the case when the
 * key is missing.
 */
using UnityEngine;
using UnityEngine.UI;
public class SkinsOffer : MonoBehaviour
{
        void Start()
        {
                if (PlayerPrefs.GetInt("v")==0)
                {
                        GetComponent<Image>().enabled = false;
                }
        }

        // Update is called once per frame
        void Update()
        {

        }
}
