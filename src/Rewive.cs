/*
 * Runs the revive offer window. ShowAd opens the window and starts a four-second countdown that,
 * unless stopped, closes it and calls PMSStarter, and Lose does the same at once. Both revive
 * paths stop the countdown, clear Admins.ads.lose and remove the bombs. One path spends a saved
 * premiumRevive charge, and the other shows a video through AdsManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Rewive : MonoBehaviour
{
    public GameObject rewiveWindow;
    public GameObject buyRevive;
    public GameObject useRevive;
    public Text txt;
    private LevelBased lb;
    Coroutine cor;
    // Start is called before the first frame update
    void Start()
    {
        lb = FindObjectOfType<LevelBased>();
        UpdateReviveBttn();
    }

    public void UpdateReviveBttn()
    {
        // A positive saved count shows the use button with the count, while zero or a missing key
        // shows the buy button.
        if (PlayerPrefs.GetInt("premiumRevive") > 0)
        {
            buyRevive.SetActive(false);
            useRevive.SetActive(true);
            txt.text = PlayerPrefs.GetInt("premiumRevive").ToString();
        }
        else
        {
            buyRevive.SetActive(true);
            useRevive.SetActive(false);
        }
    }
    public void ShowAd()
    {
        rewiveWindow.SetActive(true);
        // cor is kept so that Lose and both revive paths can stop the countdown, which means
        // ShowAd must run before any of them.
        cor = StartCoroutine(RewTime());
    }
    public void Lose()
    {
        StopCoroutine(cor);
        rewiveWindow.SetActive(false);
        lb.PMSStarter();
    }
    public void BuyRevive()
    {
        AdsManager.instance.BuyRevives();
    }
    public void UseRevivePremium()
    {
        StopCoroutine(cor);
        rewiveWindow.SetActive(false);
        // The count is decremented without a bound check, and the button text is not updated here.
        PlayerPrefs.SetInt("premiumRevive", (PlayerPrefs.GetInt("premiumRevive") - 1));
        Admins.ads.lose = false;
        // In these versions every BoomBomb explodes through Boom; other versions destroy every
        // Bomb-tagged object outright.
        if (GameController.gameController.version == Vers.bb1ControldAndLevels || GameController.gameController.version == Vers.defaultGo)
        {
            var bombs = FindObjectsOfType<BoomBomb>();
            foreach (var bomb in bombs)
            {
                bomb.Boom();
            }
        }
        else
        {
            var bombs = GameObject.FindGameObjectsWithTag("Bomb");
            foreach (var bomb in bombs)
            {
                Destroy(bomb);
            }
        }
    }
    public void ShowAndRevive()
    {
        StopCoroutine(cor);
        rewiveWindow.SetActive(false);
        AdsManager.instance.ShowVideo(null);
        // Lose is cleared as soon as the ShowVideo call returns, with no callback passed.
        Admins.ads.lose = false;
        if (GameController.gameController.version == Vers.bb1ControldAndLevels || GameController.gameController.version == Vers.defaultGo)
        {
            var bombs = FindObjectsOfType<BoomBomb>();
            foreach (var bomb in bombs)
            {
                bomb.Boom();
            }
        }
        else
        {
            var bombs = GameObject.FindGameObjectsWithTag("Bomb");
            foreach (var bomb in bombs)
            {
                Destroy(bomb);
            }
        }
    }
    IEnumerator RewTime()
    {
        // The Animation on this object plays during the four-second wait.
        GetComponent<Animation>().Play();
        yield return new WaitForSeconds(4);
        rewiveWindow.SetActive(false);
        lb.PMSStarter();
    }
}
