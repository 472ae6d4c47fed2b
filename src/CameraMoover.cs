/*
 * Moves a camera along its z axis with vertical drags. Start picks a starting depth from the
 * current tile index in LevelsText. Each frame InputUpdate turns the drag into a target depth
 * clamped to -22..-2, eases pos.z toward it, and Update then writes pos to the camera.
 */
using UnityEngine;

public class CameraMoover : MonoBehaviour
{
    bool oldControls = false;

    public Transform cam;
    public Vector3 pos;
    Vector3 startPos;
    public float lastY;
    public float yRotate;
    Vector3 currentPos;

    private void Start()
    {
        int index = FindObjectOfType<LevelsText>().index;

        pos = cam.position;

        if (index == 0)
        {
            lastY = pos.z;
            yRotate = lastY;
        }
        else if (index == 1)
        {
            pos.z = -18f;
        }
        else if (index == 3 || index == 2)
        {
            pos.z = -15;
        }
        else if (index == 4)
        {
            pos.z = -10;
        }
        else if (index == 5)
        {
            pos.z = -8.6f;
        }
        else if (index >= 6)
        {
            pos.z = -8f;
        }

        lastY = pos.z;
        yRotate = lastY;

        VoodooSauce.ShowCrossPromo(null,null);
    }
    void Update()
    {
        InputUpdate();
        cam.position = pos;
    }

    void InputUpdate()
    {
        // Maps pointer height to a range of 15 to -15: the bottom edge gives -(0 - 0.5) * 30 = 15,
        // the middle 0, the top -15.
        currentPos.y = -(Input.mousePosition.y / Screen.height - 0.5f) * 30f;     
        
        if (Input.GetMouseButtonDown(0))
        {
            startPos.y = currentPos.y;
            lastY = yRotate;
        }

        if (Input.GetMouseButton(0))
        {
            // The drag offset is added to the depth held at press time. For example, a press at 0
            // with lastY -15, dragged up to -5, gives -(0 - (-5)) + (-15) = -20.
            yRotate = -(startPos.y - currentPos.y) + lastY;
        }

        yRotate = Mathf.Clamp(yRotate, -22, -2);
        // Moving a fraction of the gap each frame, scaled by deltaTime * 9, smooths the depth
        // change instead of jumping.
        pos.z = Mathf.Lerp(pos.z, yRotate, Time.deltaTime * 9f);
    }

}
