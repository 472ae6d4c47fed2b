/*
 * Moves the player's rigidbody by dragging on screen. The pointer is mapped to a centred 830 by
 * 1800 space, and on each physics step the drag since the last step, clamped to ±20 per axis,
 * moves the invGO target; the rigidbody then eases toward the target. The target is kept inside an
 * ellipse in the bb1 versions or inside a box otherwise, and it returns to its last accepted spot
 * when it leaves. Ring triggers send the target back to where the player last entered a ringIn
 * trigger.
 */
using UnityEngine;

public class Control : MonoBehaviour {


    [SerializeField, Range(0f, 3f)] private float sensitivity = 1f;
    [SerializeField, Range(0f, 100f)] private float radius = 1f;
    bool oldControls = false;
    public Rigidbody rb;



    public Transform invGO, borderX, borderZ;

    float x, z;
    float a;
    float b;
    private void Start()
    {
        if (GameController.gameController.version == Vers.bb2)
        {
            sensitivity = 1;
        }

        force = Vector3.zero;


currentMousePos = Vector3.zero;
        previousPos = forcePrepare= Vector3.zero;
        // The pointer at 3/4 of the width maps to (0.75 - 0.5) * 830 = 207.5.
        currentMousePos.x = (Input.mousePosition.x / Screen.width - 0.5f) * 830;
        currentMousePos.y = (Input.mousePosition.y / Screen.height - 0.5f) * 1800;
    }
    Vector3 previousPos;
   
    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            currentMousePos.x = (Input.mousePosition.x / Screen.width - 0.5f) * 830;
            currentMousePos.y = (Input.mousePosition.y / Screen.height - 0.5f) * 1800;
            // FixedUpdate may not run on the frame of the press, so the press position is also
            // recorded here.
            lastMousPos = currentMousePos;
        }
    }
    Vector3 velocity;
    Vector3 lastMousPos, force, forcePrepare;
    Vector3 lastPlanePos;
    Vector3 currentMousePos;
    bool fake;
    private void InputUpdate()
    {
        if (!Admins.ads.lose && !Admins.ads.win)
        {
            if (Admins.ads.move)
            {


                currentMousePos.x = (Input.mousePosition.x / Screen.width - 0.5f) * 830;
                currentMousePos.y = (Input.mousePosition.y / Screen.height - 0.5f) * 1800;
                if (Input.GetMouseButtonDown(0))
                {
                    lastMousPos = currentMousePos;


                }
                if (Input.GetMouseButton(0))
                {


                    forcePrepare = lastMousPos - (currentMousePos);
                  
                    // A drag to the right gives positive x and a drag upward gives positive z; a
                    // 30-unit move to the right is clamped to 20.
                    forcePrepare.x = Mathf.Clamp(-forcePrepare.x, -20, 20);
                    forcePrepare.z = Mathf.Clamp(-forcePrepare.y, -20, 20);
                    forcePrepare.y = 0;

                    force = forcePrepare;



                    lastMousPos = currentMousePos;
                    fake = true;
                }


            }
        }
    }


    private void FixedUpdate()
    {
        if (!Admins.ads.lose && !Admins.ads.win)
        {
            if (Admins.ads.move)
            {
                InputUpdate();

                // Force is zeroed after use, so each drag sample moves the target once.
                invGO.Translate(force * Time.deltaTime * sensitivity);

                rb.MovePosition(Vector3.Lerp(transform.position, invGO.position, Time.deltaTime * 14));
                force = Vector3.zero;
                if (GameController.gameController.version == Vers.bb1Closed || GameController.gameController.version == Vers.bb1ControldAndLevels)
                {
                    x = invGO.transform.position.x * invGO.transform.position.x;
                    z = invGO.transform.position.z * invGO.transform.position.z;
                    a = borderX.transform.position.x * borderX.transform.position.x;
                    b = borderZ.transform.position.z * borderZ.transform.position.z;
                    // Outside the ellipse whose half-axes come from borderX.x and borderZ.z: with
                    // 4 and 6, the point (3, 4) gives 9/16 + 16/36 ≈ 1.01, so the target is sent
                    // back.
                    if (x / a + z / b > 1)
                        invGO.transform.position = previousPos;
                }
                else
                {
                    // Box limits are x from -4 to 4 and z from -10 to 5.
                    if (invGO.transform.position.z < -10)
                        invGO.transform.position = previousPos;
                    if(invGO.transform.position.z > 5)
                        invGO.transform.position = previousPos;
                    if(invGO.transform.position.x > 4)
                        invGO.transform.position = previousPos;
                    if(invGO.transform.position.x < -4)
                        invGO.transform.position = previousPos;
                }
                // Stored after the checks, so it holds the last accepted position.
                previousPos = invGO.transform.position;
            }
        }

    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "ringIn")
        {
            lastPlanePos = transform.position;
        }
    }
    private void OnTriggerStay(Collider other)
    {
        if (other.tag == "ring")
        {
            invGO.position = lastPlanePos;
        }
    }
}
