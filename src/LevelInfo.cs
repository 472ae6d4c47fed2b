/*
 * Per-level settings placed on the level prefab root: materials, the bonus flag, floor rotation
 * and movement, the detonator's body and waypoint parent, and bomb options. LevelBased and
 * DetonatorControl read them. Its Start initializes analytics and reports a game start for each
 * instance that starts, the preloaded next level included.
 */
using UnityEngine;
using GameAnalyticsSDK;
using UnityEngine.SceneManagement;

public class LevelInfo : MonoBehaviour
{
    
    public bool bigLevel;

    public Material cubesColor;
    public Material ringColor;

    public bool bonus;
    [Header("Movement")]
    public Move move;
    [Header("Hole Type")]
    public Hole hole;
    [Header("Rotation")]
    public Rotation rotation = Rotation.no;
    /// <summary>
    /// The Range attributes limit only the inspector sliders to 0 through 3; code could still set
    /// other values.
    /// </summary>
    [Range(0f,3f)]
    public float speed =0.3f;
    [Range(0f,3f)]
    public float moveSpeed =0.3f;
    [Range(0f,3f)]
    public float range =0.3f;
    [Header("Detonator")]
    public Detonator detonate = Detonator.no;
    /// <summary>
    /// Body and waypoint parent used only when detonate is yes; LevelBased passes this component to
    /// DetonatorControl.
    /// </summary>
    public Rigidbody rb;
    public GameObject pointsParent;
    [Header("Other")]
    public bool bombPulse = true;
    public float radiusOfBoom;
    private void Start() {
        GameAnalytics.Initialize();
        VoodooSauce.OnGameStarted();
    }
}
