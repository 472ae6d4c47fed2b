/*
 * Blows up the parent object: Boom hides the parent's mesh, detaches the parent's second child and
 * lets it fall, spawns ps, then grows this trigger toward the parent's scale times radius. While
 * it grows, Player and coin objects it touches are pushed outward and planeOpora objects are
 * destroyed. Near the target size it destroys the parent, and this object with it.
 */
using UnityEngine;

public class BoomBomb : MonoBehaviour
{
 
    Vector3 size;
    bool detonate = false;
    float parentPercentX;
    public float radius = 1;



    public GameObject ps;
    void Start()
    {
        size = transform.localScale;
        // Growth ends within this margin of the target: a parent x scale of 2 gives a margin of
        // 0.2.
        parentPercentX = transform.parent.localScale.x * 0.1f;

 


}

    public void Boom()
    {
         
            detonate = true;
            size = transform.parent.localScale * radius;
            transform.parent.GetComponent<MeshRenderer>().enabled = false;

            Transform letters = transform.parent.GetChild(1);
        
            if (letters  != null)
            {
                letters.transform.SetParent(null);
                letters.gameObject.AddComponent<Rigidbody>();
            }
            Instantiate(ps, transform.parent.position, Quaternion.identity);
        
        
        
    }
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.B))
        {
            Boom();
        }
        if (detonate)
        {
            // The lerp only approaches the target and never reaches it, so the margin check is
            // what ends the growth.
            transform.localScale = Vector3.Lerp(transform.localScale, size, Time.deltaTime * 10);

            if (transform.localScale.x >= size.x  - parentPercentX)
            {
                detonate = false;
                Destroy(transform.parent.gameObject);
            }
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        if(detonate)
        {
            if (other.tag == "Player"||other.tag=="coin")
            {


                Vector3 direction = other.transform.position - transform.position;
                // Unit direction away from the centre; VelocityChange adds 13 units of speed
                // whatever the mass.
                Vector3 normDirection = direction / direction.magnitude;
                other.GetComponent<Rigidbody>().AddForce(normDirection * 13, ForceMode.VelocityChange);
            }
            else  if (other.tag == "planeOpora")
            {
                Destroy(other.gameObject);
            }
        }
    }
}
