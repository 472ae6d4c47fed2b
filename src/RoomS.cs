/*
 * Applies the chosen room's look when a scene starts. Awake maps the "scene2" PlayerPrefs value
 * through roomsIDs to a room index. Start switches that RoomInfo on and sets the fog. Outside the
 * "Maps" scene it also puts the room's materials on both hole, plane and tube renderers, writes
 * its three colour sets and shared lighting values into the three block materials, and tints the
 * particle system.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class RoomS : MonoBehaviour
{
    public int[] roomsIDs;
    public static RoomS inst;
    [Header("Rooms")]
    public int roomID = 0;
    public RoomInfo[] rooms;

    [Header("Scene Edited")]
    public MeshRenderer mrHole;
    public MeshRenderer mrHole1;
    public MeshRenderer mrPlane;
    public MeshRenderer mrPlane1;
    public MeshRenderer mrHoleTube;
    public MeshRenderer mrHoleTube1;
    public ParticleSystem ps;

    [Header("Blocks Material")]
    public Material[] blocksMaterial;

    private void Awake()
    {
        inst = this;
        // "scene2" picks an entry of roomsIDs, so scene2 2 with roomsIDs {0, 0, 1} gives room 1.
        // EditorForMarketing keeps scene2 within 0..8, so roomsIDs needs nine entries to cover
        // that range.
        roomID = roomsIDs[PlayerPrefs.GetInt("scene2")];
    }

    void Start()
    {
        rooms[roomID].InitilizationRoom();
        RenderSettings.fogColor = rooms[roomID].fogColor;

        // The "Maps" scene gets only the room switch and the fog; the renderers and block
        // materials below apply to level scenes.
        if (SceneManager.GetActiveScene().name != "Maps")
        {
            mrHole.material = rooms[roomID].hole;
            mrHole1.material = rooms[roomID].hole;
            mrPlane.material = rooms[roomID].plane;
            mrPlane1.material = rooms[roomID].plane;
            mrHoleTube.material = rooms[roomID].holeTube;
            mrHoleTube1.material = rooms[roomID].holeTube;

            RenderSettings.fogColor = rooms[roomID].fogColor;

            // Each block material gets its own colour set from the room, but all three share the
            // room's shininess, ambient and global intensity values.
            blocksMaterial[0].SetColor("_ColorMain", rooms[roomID].diffuseMaterialColor);
            blocksMaterial[0].SetColor("_MidColor", rooms[roomID].semishadowMaterialColor);
            blocksMaterial[0].SetColor("_SpecColor", rooms[roomID].specularMaterialColor);
            blocksMaterial[0].SetFloat("_Shininess", rooms[roomID].shininess);
            blocksMaterial[0].SetFloat("_AOFactor", rooms[roomID].ambient);
             blocksMaterial[0].SetFloat("_GlobalLightIntensity", rooms[roomID].global);

            blocksMaterial[1].SetColor("_ColorMain", rooms[roomID].diffuseMaterialColor2);
            blocksMaterial[1].SetColor("_MidColor", rooms[roomID].semishadowMaterialColor2);
            blocksMaterial[1].SetColor("_SpecColor", rooms[roomID].specularMaterialColor2);
             blocksMaterial[1].SetFloat("_Shininess", rooms[roomID].shininess);
            blocksMaterial[1].SetFloat("_AOFactor", rooms[roomID].ambient);
            blocksMaterial[1].SetFloat("_GlobalLightIntensity", rooms[roomID].global);

            blocksMaterial[2].SetColor("_ColorMain", rooms[roomID].diffuseMaterialColor3);
            blocksMaterial[2].SetColor("_MidColor", rooms[roomID].semishadowMaterialColor3);
            blocksMaterial[2].SetColor("_SpecColor", rooms[roomID].specularMaterialColor3);
              blocksMaterial[2].SetFloat("_Shininess", rooms[roomID].shininess);
            blocksMaterial[2].SetFloat("_AOFactor", rooms[roomID].ambient);
            blocksMaterial[2].SetFloat("_GlobalLightIntensity", rooms[roomID].global);

            // startColor sets the colour of newly emitted finish particles.
            ps.startColor = rooms[roomID].finPart;
        }

    }

}
