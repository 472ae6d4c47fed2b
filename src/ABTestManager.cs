/*
 * Chooses which game variant a player gets and loads its scene. When beta is off, Awake reads the
 * player's cohort from VoodooSauce into the static activeCohort, with bb1Controls as the default.
 * Start then maps that cohort to a PlayerPrefs "v" value and loads build scene 3. When beta is on,
 * only the public button methods act: each writes "v" and then either loads a scene directly or
 * stores the cohort through ActivateTest.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ABTestManager : MonoBehaviour
{
    public bool beta = true;

    public static Cohort activeCohort;

    private void Awake()
    {
        if (!beta)
        {
            activeCohort = Cohort.bb1Controls;

            if (VoodooSauce.GetPlayerCohort() != null)
            {
                // The stored string is read back as a Cohort member name, so it has to be one of
                // the names SetPlayerCohort writes below.
                activeCohort = (Cohort)System.Enum.Parse(typeof(Cohort), VoodooSauce.GetPlayerCohort());
            }
        }
    }

    void Start()
    {
        if (!beta)
        {
            // Each cohort pairs with a "v" value, and every branch loads the same scene: Default
            // writes 0, bb1Controls writes 2 and bb1ContrCamera writes 4.
            if (activeCohort == Cohort.Default)
            {
                PlayerPrefs.SetInt("v", 0);
                SceneManager.LoadScene(3);
            }
            if (activeCohort == Cohort.bb1Controls)
            {
                PlayerPrefs.SetInt("v", 2);
                SceneManager.LoadScene(3);
            }
            if (activeCohort == Cohort.bb1ContrCamera)
            {
                PlayerPrefs.SetInt("v", 4);
                SceneManager.LoadScene(3);
            }
        }
    }

    public void BB1()
    {
        PlayerPrefs.SetInt("v", 0);
        ActivateTest(Cohort.Default);
    }
    public void BB1Controls()
    {
        PlayerPrefs.SetInt("v", 2);
        ActivateTest(Cohort.bb1Controls);
    }

    public void BB1Camera()
    {
        PlayerPrefs.SetInt("v", 4);
        ActivateTest(Cohort.bb1ContrCamera);
    }

    public void BB1Closed()
    {
        PlayerPrefs.SetInt("v", 5);
        SceneManager.LoadScene(3);
    }
    public void BB1Big()
    {
        PlayerPrefs.SetInt("v", 6);
        SceneManager.LoadScene(3);
    }

    /// <summary>
    /// True loads build scene 4 directly; false goes through BB1Controls, so "v" becomes 2 and the
    /// bb1Controls cohort is stored.
    /// </summary>
    public void LornetraGame(bool bb1)
    {
        if (bb1)
            SceneManager.LoadScene(4);
        else
            BB1Controls();
    }

    public void ActivateTest(int testIndex)
    {
        // Index 0 (Default) is skipped, and the upper bound is the count of VoodooSauce AB tests,
        // so with 3 tests only 1 and 2 pass. Enum.GetName turns 2 into "bb1ContrCamera".
        if (testIndex >= 1 && testIndex < VoodooSauce.GetAbTests().Length)
        {
            VoodooSauce.SetPlayerCohort(System.Enum.GetName(typeof(Cohort), testIndex));

            // The scene depends on the "v" written earlier: 3 loads scene 2, 1 loads scene 1, and
            // anything else loads scene 3.
            if(PlayerPrefs.GetInt("v") == 3)
                SceneManager.LoadScene(2);
            else if (PlayerPrefs.GetInt("v") == 1)
                SceneManager.LoadScene(1);
            else
                SceneManager.LoadScene(3);
        }
    }

    public void ActivateTest(Cohort cohort)
    {
        VoodooSauce.SetPlayerCohort(cohort.ToString());

        if (PlayerPrefs.GetInt("v") == 0)
            SceneManager.LoadScene(3);
        else if (PlayerPrefs.GetInt("v") == 1)
            SceneManager.LoadScene(1);
        else
            SceneManager.LoadScene(3);
    }

}

public enum Cohort
{
    Default = 0,
    bb1Controls = 1,
    bb1ContrCamera= 2
}
