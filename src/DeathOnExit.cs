using UnityEngine;

public class DeathOnExit : MonoBehaviour
{

    public Transform bottomPoint;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerExit(Collider other)
    {
        // In the bb1Closed version, a piece that leaves this trigger is returned to bottomPoint
        // instead of being lost.
        if (GameController.gameController.version == Vers.bb1Closed && other.tag == "PlayerInside")
        {
            other.transform.position = bottomPoint.position;
        }
    }
}
