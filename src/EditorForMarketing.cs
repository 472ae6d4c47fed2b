/*
 * A runtime editor for framing shots. Sliders offset the camera's position, rotation and field of
 * view, and the hole's scale, from values captured in Start. A colour panel copies swatch colours
 * into the block, plane, pipe and background materials and the fog every frame once OpenColorist
 * has swapped in fresh materials. Bar switches panels and OffSettings closes them, both setting
 * Admins.ads.lose. The other buttons step levels through Admins.ads or step the "scene2" room
 * counter and reload the scene.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class EditorForMarketing : MonoBehaviour
{
    [Header("CAMERA")]
    public Camera camera;
    public Transform cam;
    public Slider[] sliderCam;
    public Text[] cameraValues;

    /// <summary>
    /// Captured once in Start; every slider is an offset from these, so a slider at 0 means the
    /// original pose.
    /// </summary>
    Vector3 startCamPos;
    Vector3 startCamRot;
    float fov;

    [Header("menu")]
    public GameObject[] menu;
    public GameObject hole;
    public Slider holeSlider;
    public Text holeText;
    float startSize;

    [Header("COLORS")]    
    public GameObject picker;
    public ColorPicker colorPicker;
    public Image[] blocks;
    public Material[] blocksMaterial;

    public MeshRenderer plane;
    public MeshRenderer pipe;
    public MeshRenderer bg;

    Material planeMat;
    Material pipeMat;
    Material bgMat;

    bool paint = false;

    /// <summary>
    /// Index of the swatch in blocks that the picker listener writes to, set by OpenPicker.
    /// </summary>
    int pickID;

    

    void Start()
    {
        PlayerPrefs.SetInt("crystals", 500);
        startCamPos = cam.position;
        startCamRot = cam.eulerAngles;
        fov = camera.fieldOfView;

        // Each material is built from the renderer's shader alone, so it starts with that shader's
        // default property values, not the scene's colours.
        planeMat = new Material(plane.material.shader);
        pipeMat = new Material(pipe.material.shader);
        bgMat = new Material(bg.material.shader);
        startSize = hole.transform.localScale.x;
        // One listener, added once, copies each picked colour onto the chosen swatch.
        colorPicker.onValueChanged.AddListener((Color color) =>
        {
            blocks[pickID].color = color;
        });
    }

    public void OpenColorist()
    {
        plane.material = planeMat;
        pipe.material = pipeMat;
        bg.material = bgMat;
        paint = true;
    }

    public void Bar(int id)
    {
        // Sets the Admins lose flag while an editor panel is open; OffSettings clears it.
        Admins.ads.lose = true;
        for (int i = 0; i < menu.Length; i++)
        {
            menu[i].SetActive(false);
        }

        menu[id].SetActive(true);
        // Panel 3 is the colour panel. It fills swatches 0-2 from the first block material, 3-11
        // from the plane, pipe and background (three each) and 12 from the fog. These are read
        // before OpenColorist swaps in the new materials, so they show the scene's own colours.
        if(id == 3)
        {
            var color = blocksMaterial[0].GetColor("_ColorMain");
            // Forces the swatch to show opaque, whatever alpha the material stores.
            color.a = 255;
            blocks[0].color = color;
            var color2 = blocksMaterial[0].GetColor("_MidColor");
            color2.a = 255;
            blocks[1].color = color2;
            var color3 = blocksMaterial[0].GetColor("_SpecColor");
            color3.a = 255;
            blocks[2].color = color3;
            blocks[3].color = plane.material.GetColor("_ColorMain");
            blocks[4].color = plane.material.GetColor("_MidColor");
            blocks[5].color = plane.material.GetColor("_SpecColor");
            blocks[6].color = pipe.material.GetColor("_ColorMain");
            blocks[7].color = pipe.material.GetColor("_MidColor");
            blocks[8].color = pipe.material.GetColor("_SpecColor");
            blocks[9].color = bg.material.GetColor("_ColorMain");
            blocks[10].color = bg.material.GetColor("_MidColor");
            blocks[11].color = bg.material.GetColor("_SpecColor");

            blocks[12].color = RenderSettings.fogColor;
            OpenColorist();
            picker.gameObject.SetActive(true);
        }

        // The panel id is used as a swatch index, so blocks needs at least as many entries as
        // there are panels.
        colorPicker.CurrentColor = blocks[id].color;
    }

    void Update()
    {
        cameraValues[0].text = cam.position.x.ToString("F1");
        cameraValues[1].text = cam.position.y.ToString("F1");
        cameraValues[2].text = cam.position.z.ToString("F1");

        // Position is rebuilt from the start position each frame, so slider offsets never
        // accumulate; the labels above show the position from the previous frame.
        cam.position = new Vector3(startCamPos.x + sliderCam[0].value, startCamPos.y + sliderCam[1].value, startCamPos.z + sliderCam[2].value);

        cameraValues[3].text = cam.eulerAngles.x.ToString("F1");
        cameraValues[4].text = cam.eulerAngles.y.ToString("F1");
        cameraValues[5].text = cam.eulerAngles.z.ToString("F1");

        cam.eulerAngles = new Vector3(startCamRot.x + sliderCam[3].value, startCamRot.y + sliderCam[4].value, startCamRot.z + sliderCam[5].value);
        cameraValues[6].text = camera.fieldOfView.ToString("F1");
        camera.fieldOfView = fov + sliderCam[6].value;


        // Scales all three axes by the start x size plus the slider, so a start of 1 with the
        // slider at 0.5 gives 1.5.
        hole.transform.localScale = new Vector3(startSize+holeSlider.value, startSize + holeSlider.value, startSize + holeSlider.value);
        holeText.text = holeSlider.value.ToString();

        // While painting, all three block materials get the same three swatch colours, so they no
        // longer differ from one another.
        if (paint)
        {
            blocksMaterial[0].SetColor("_ColorMain", blocks[0].color);
            blocksMaterial[0].SetColor("_MidColor", blocks[1].color);
            blocksMaterial[0].SetColor("_SpecColor", blocks[2].color);
            blocksMaterial[1].SetColor("_ColorMain", blocks[0].color);
            blocksMaterial[1].SetColor("_MidColor", blocks[1].color);
            blocksMaterial[1].SetColor("_SpecColor", blocks[2].color);
            blocksMaterial[2].SetColor("_ColorMain", blocks[0].color);
            blocksMaterial[2].SetColor("_MidColor", blocks[1].color);
            blocksMaterial[2].SetColor("_SpecColor", blocks[2].color);

            plane.material.SetColor("_ColorMain", blocks[3].color);
            plane.material.SetColor("_MidColor", blocks[4].color);
            plane.material.SetColor("_SpecColor", blocks[5].color);

            pipe.material.SetColor("_ColorMain", blocks[6].color);
            pipe.material.SetColor("_MidColor", blocks[7].color);
            pipe.material.SetColor("_SpecColor", blocks[8].color);

            bg.material.SetColor("_ColorMain", blocks[9].color);
            bg.material.SetColor("_MidColor", blocks[10].color);
            bg.material.SetColor("_SpecColor", blocks[11].color);

            RenderSettings.fogColor = blocks[12].color;
        }

    }

    public void CMEditor(bool state)
    {
        menu[0].SetActive(state);
        Admins.ads.lose = state;
    }

    public void OffSettings()
    {
        for (int i = 0; i < menu.Length; i++)
        {
            menu[i].SetActive(false);
        }
        picker.gameObject.SetActive(false);
        Admins.ads.lose = false;
    }

    public void CameraDefault()
    {

        cam.position = startCamPos;
        cam.eulerAngles = startCamRot;
        camera.fieldOfView = fov;
        for (int i = 0; i < sliderCam.Length; i++)
        {
            // Zeroing the sliders stops the next Update from reapplying the old offsets.
            sliderCam[i].value = 0;
        }
    }


    public void OpenPicker(int id)
    {
        pickID = id;
    }

    public void NextLevel()
    {
        Admins.ads.RestartNext();
    }

    public void PrevLevel()
    {
        Admins.ads.RestartPrev();

    }

    public void NextRoom()
    {

        // Keeps "scene2" within 0..8 here; RoomS reads it as an index into roomsIDs when the scene
        // reloads.
        if (PlayerPrefs.GetInt("scene2") < 8)
            PlayerPrefs.SetInt("scene2", PlayerPrefs.GetInt("scene2") + 1);

        // Reloading the active scene makes RoomS.Awake pick up the new room.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void PrevRoom()
    {

        if (PlayerPrefs.GetInt("scene2") > 0)
            PlayerPrefs.SetInt("scene2", PlayerPrefs.GetInt("scene2") - 1);

        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
}
