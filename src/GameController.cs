/*
 * Picks the game variant from the saved integer "v" and sets the scene up for it. Awake stores the
 * instance in the static gameController and sets version. Other scripts read that field, so it has
 * to run before their Start. Value 4 maps to the same variant as 2 but also moves the camera and
 * swaps and places two meshes. Values with no branch, such as 3, leave version at its serialized
 * value. Start then switches cameras, meshes, fog and objects for bb2 and hides the bb2 object for
 * every other variant.
 */
using UnityEngine;

public class GameController : MonoBehaviour
{
    
    public Vers version;
    public static GameController gameController;
    public MeshFilter bb1Replace;
    public GameObject meshSize;
    public GameObject camera;
    public GameObject bb1;
    public GameObject bb2;
    public float bb2MeshSize;
    public GameObject goMesh1;
    public GameObject goMesh2;
    public Mesh meshForGo;
    public Mesh bb2Plane;

    /// <summary>
    /// GetInt returns 0 when "v" was never saved, so a fresh install gets bb1.
    /// </summary>
    private void Awake()
    {
        gameController = this;
        if(PlayerPrefs.GetInt("v")==0){
            version = Vers.bb1;
        }
        else if(PlayerPrefs.GetInt("v")==1){
            version = Vers.bb2;
        }
        else if(PlayerPrefs.GetInt("v")==2){
            version = Vers.bb1ControldAndLevels;
        }
        else if(PlayerPrefs.GetInt("v")==4){
            version = Vers.bb1ControldAndLevels;
            // Camera changes are made on the parent of the main camera, which the camera follows.
            Camera.main.fieldOfView = 61;
            var cameraParent = Camera.main.transform.parent;
            cameraParent.localRotation = Quaternion.Euler(8f,0,0);
            cameraParent.localPosition = new Vector3(0,4.66f,-6.3f);
            // The same mesh is assigned to both objects, then they are scaled alike and placed
            // separately.
            goMesh1.GetComponent<MeshFilter>().mesh = goMesh2.GetComponent<MeshFilter>().mesh = meshForGo;
            goMesh2.transform.localScale = goMesh1.transform.localScale = new Vector3(13,17,17);
            goMesh1.transform.localPosition=  new Vector3(0, 0.7f, -1.76f);
            goMesh2.transform.localPosition = new Vector3(-17.28976f, 16.33321f, 16.60848f);
        }
        else if(PlayerPrefs.GetInt("v")==5){
            version = Vers.bb1Closed;
        } 
        else if(PlayerPrefs.GetInt("v")==6){
            version = Vers.bb1Big;
        }
    }
    private void Start()
    {
        // Reads the static instance, which Awake set to this same object.
        if(gameController.version==Vers.bb2){
            // The animator is turned off first; otherwise it could overwrite the position and
            // rotation set below.
            camera.GetComponent<Animator>().enabled = false;
            bb1Replace.mesh = bb2Plane;
            camera.transform.position = new Vector3(0,15.7f,-13.29f);
            camera.transform.rotation = Quaternion.Euler(58,0,0);
            bb1.SetActive(false);
            bb2.SetActive(true);
            RenderSettings.fog = false;
            meshSize.transform.localScale = new Vector3(bb2MeshSize,bb2MeshSize,bb2MeshSize);
        }
        else
        {
            bb2.SetActive(false);
        }
    }
    
}
