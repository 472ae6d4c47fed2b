/*
 * Button targets: Reload calls Admins.ads.RestartNext, and DestroyParent destroys this object's
 * parent together with this object.
 */
using UnityEngine;

public class SubAdmins : MonoBehaviour
{
        public void Reload()
        {
                Admins.ads.RestartNext();
        }
        public void DestroyParent()
        {
                Destroy(transform.parent.gameObject);
        }
}
