/*
 * Drives a level's rigidbody around a loop of waypoints: the waypoints are the transforms under
 * the level's points parent. GetPoints must run before the body moves, because it fills points and
 * rb from li and sets the first heading. Each frame, Update aims at the current waypoint and moves
 * on to the next one within 0.7 units. FixedUpdate then pushes the body along a smoothed heading,
 * with its speed capped.
 */
using UnityEngine;

public class DetonatorControl : MonoBehaviour
{
    private GameObject dotsPar;
    public LevelInfo li;
    public Transform[] points;
    public Rigidbody rb;
    public int pointIndex = 1;
    Vector3 direction;
    Vector3 directionCurr;
    // Start is called before the first frame update
    void Start()
    {
       
    }
    public void GetPoints(){
        dotsPar=li.pointsParent;
        // GetComponentsInChildren also returns the parent's own transform at index 0, which is why
        // pointIndex starts at 1 and wraps back to 1.
        points = dotsPar.transform.GetComponentsInChildren<Transform>();

        rb = li.rb;
        var diretionTemp = (points[pointIndex].transform.position - rb.transform.position);
        direction = diretionTemp / diretionTemp.magnitude;
        direction = direction.normalized;
        directionCurr = direction;
    }
    // Update is called once per frame
    void Update()
    {
        if(rb!=null&&Admins.ads.detonatorRun){
            var diretionTemp = (points[pointIndex].transform.position - rb.transform.position);
            direction = diretionTemp / diretionTemp.magnitude;
            direction = direction.normalized;
            if(Vector3.Distance(rb.transform.position,points[pointIndex].transform.position)<0.7f)
                {
                    pointIndex++;
                    // With a parent and four children, Length is 5, so the index cycles 1, 2, 3,
                    // 4, 1.
                    if(pointIndex>points.Length-1)
                    {
                        pointIndex=1;

                    }
                }
            // Moves only part of the way toward the new heading each frame (about 5% at 60 fps),
            // so turns are smoothed. Mid-turn the vector can be shorter than 1, which weakens the
            // force.
            directionCurr = Vector3.Lerp(directionCurr, direction, Time.deltaTime*3);
            Debug.Log(directionCurr.magnitude - direction.magnitude);
        }
    }
    private void FixedUpdate() {
        if(rb!=null&&Admins.ads.detonatorRun){
        rb.AddForce(directionCurr * 100);
        // The force of 100 per physics step is strong, so speed is held to at most 1 unit per
        // second.
        if (rb.velocity.magnitude > 1f) rb.velocity = Vector3.ClampMagnitude(rb.velocity, 1f);
    }
    }
}
