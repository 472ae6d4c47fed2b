/*
 * Holds string arrays for learning and main level lists per game version, filled in the Inspector,
 * and exposes the latest instance through the static async set in Awake.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AsyncArrays : MonoBehaviour
{
    public static AsyncArrays async;
    public string[] learnLevelsBB1;
    public string[] levelsBB1;
    public string[] learnLevelsBB2;

    public string[] levelsBB2;
    public string[] learnLevelsBB3;

    public string[] levelsBB3;
    public string[] learnLevelsBB1Big;

    public string[] levelsBB1Big;
    public string[] BigLevels;

    void Awake()
    {

        async = this;
    }

    void Start()
    {
    }

    void Update()
    {
        
    }
}
