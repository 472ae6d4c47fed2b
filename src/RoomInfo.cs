/*
 * Holds one room's look: the hole, plane and tube materials, the fog and finish-particle colours,
 * and three colour sets plus lighting values for the block materials, all applied by RoomS. On the
 * "Maps" scene, Start also marks the level tiles as passed, current or next from the LevelsText
 * index and moves the marker object onto the current tile.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class RoomInfo : MonoBehaviour
{
    [Header("Settings matterial(hole)")]
    public Material hole;
    public Material plane;
    public Material holeTube;

    [Header("Color fog and finishParticles")]
    public Color fogColor;
    public Color finPart;

    [Header("Blocks settings")]
    public Color  diffuseMaterialColor;
    public Color semishadowMaterialColor;
    public Color specularMaterialColor;

    public Color diffuseMaterialColor2;
    public Color semishadowMaterialColor2;
    public Color specularMaterialColor2;

    public Color diffuseMaterialColor3;
    public Color semishadowMaterialColor3;
    public Color specularMaterialColor3;


    public Material currentLevel;
    public Material nextLevel;
    public Material passedLevel;
    public MeshRenderer[] mrCollider;

    public GameObject animation;

    /// <summary>
    /// RoomS calls this on the selected room to switch its object on.
    /// </summary>
    public void InitilizationRoom()
    {
        gameObject.SetActive(true);
    }
    void Start()
    {
        // On the map, tiles from index up are marked as next, tiles down to 0 as passed, then the
        // current one is set last so it wins.
        if (SceneManager.GetActiveScene().name == "Maps")
        {
            int index = FindObjectOfType<LevelsText>().index;

            // index must be below mrCollider.Length, since every loop and the assignment after
            // them use it as a tile position.
            for (int i = index; i < mrCollider.Length; i++)
            {
                mrCollider[i].material = nextLevel;
            }
            for (int i = index; i >= 0; i--)
            {
                mrCollider[i].material = passedLevel;
            }

            mrCollider[index].material = currentLevel;

            // Parenting the marker and then zeroing its local position puts it at the current
            // tile's origin, and it follows that tile from then on.
            animation.transform.SetParent(mrCollider[index].transform);
            animation.transform.localPosition = Vector3.zero;
        }
    }
     /// <summary>
     /// RoomS writes these into all three block materials as _Shininess, _AOFactor and
     /// _GlobalLightIntensity.
     /// </summary>
     public float shininess = 1f;
     public float ambient = 1f;

     public float global = 1f;
}
