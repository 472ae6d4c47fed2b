/*
 * Runs the skin shop. Skin i counts as owned when the PlayerPrefs key "skin" plus i exists, the
 * chosen skin is stored as selectSkinId, and crystals pays for purchases. CheckToBuy marks skin 0
 * as owned, shows the select button for each owned skin and the selected marker for the chosen
 * one, and places two copies of the chosen skin prefab under parent and parent2 unless the active
 * scene has build index 3. SetSkin and BuySkin save a new choice and then refresh in the same way.
 * BuySkin charges whatever SkinPrice last stored.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ShopSystem : MonoBehaviour
{
    public GameObject scinsPage;

    /// <summary>
    /// These are parallel arrays indexed by skin id; select and selected need at least as many
    /// entries as buy, because CheckToBuy indexes all three with the same i.
    /// </summary>
    public GameObject[] buy;
    public GameObject[] select;
    public GameObject[] selected;

    /// <summary>
    /// sr is not used by the shop.
    /// </summary>
    public SpriteRenderer sr;

    /// <summary>
    /// Skin prefabs by id; a null entry means no model is spawned for that skin.
    /// </summary>
    public GameObject[] skins;

    public GameObject skinGO;

    /// <summary>
    /// Stays 0 until SkinPrice is called, so a purchase before that costs nothing.
    /// </summary>
    private int skinPrice = 0;

    public Text crystalsTxt;
    public Transform parent;
    public Transform parent2;
    private GameObject skin;
    private GameObject skin2;
    // Start is called before the first frame update
    void Start()
    {
        CheckToBuy();
    }
    public void SetSkin2()
    {
        // Without a saved choice, nothing is destroyed or spawned.
        if (PlayerPrefs.HasKey("selectSkinId"))
        {
            Destroy(skin);
            Destroy(skin2);
            if (skins[PlayerPrefs.GetInt("selectSkinId")] != null)
            {
                if (SceneManager.GetActiveScene().buildIndex != 3)
                {
                    skin = Instantiate(skins[PlayerPrefs.GetInt("selectSkinId")], parent);
                    skin2 = Instantiate(skins[PlayerPrefs.GetInt("selectSkinId")], parent2);
                }
            }
        }
    }
    public void PageOff()
    {
        scinsPage.SetActive(false);
    }
    public void PageOn()
    {
        scinsPage.SetActive(true);
    }
    public void CheckToBuy()
    {
        // Skin 0 is marked as owned on every call, so the default skin is always available.
        PlayerPrefs.SetInt("skin" + 0.ToString(), 1);
        Destroy(skin);
        Destroy(skin2);
        // GetInt returns 0 when selectSkinId is missing, so a first run shows skin 0.
        if (skins[PlayerPrefs.GetInt("selectSkinId")] != null)
        {
            if (SceneManager.GetActiveScene().buildIndex != 3)
            {
                skin = Instantiate(skins[PlayerPrefs.GetInt("selectSkinId")], parent);
                skin2 = Instantiate(skins[PlayerPrefs.GetInt("selectSkinId")], parent2);
            }
        }
        for (int i = 0; i < buy.Length; i++)
        {
            // Owned skins are all reset to show select, and the chosen one is switched to selected
            // below; unowned skins keep their current state.
            if (PlayerPrefs.HasKey("skin" + i.ToString()) == true)
            {
                buy[i].SetActive(false);
                selected[i].SetActive(false);
                select[i].SetActive(true);
            }
        }
        // If the chosen id is not owned, no skin shows as selected.
        if (PlayerPrefs.HasKey("skin" + PlayerPrefs.GetInt("selectSkinId")) == true)
        {
            selected[PlayerPrefs.GetInt("selectSkinId")].SetActive(true);
            select[PlayerPrefs.GetInt("selectSkinId")].SetActive(false);
        }
    }

    public void SetSkin(int id)
    {
        PlayerPrefs.SetInt("selectSkinId", id);
        CheckToBuy();
        // SetSkin does not check ownership, so the selected marker is set even for a skin that
        // CheckToBuy did not mark as owned.
        selected[id].SetActive(true);
        select[id].SetActive(false);
        Destroy(skin);
        Destroy(skin2);
        if (skins[PlayerPrefs.GetInt("selectSkinId")] != null)
        {
            if (SceneManager.GetActiveScene().buildIndex != 3)
            {
                skin = Instantiate(skins[PlayerPrefs.GetInt("selectSkinId")], parent);
                skin2 = Instantiate(skins[PlayerPrefs.GetInt("selectSkinId")], parent2);
            }
        }
    }
    public void SkinPrice(int price)
    {
        skinPrice = price;
    }
    public void BuySkin(int id)
    {
        // With too few crystals nothing changes. For example, 90 crystals at a price of 100 buys
        // nothing, while 150 at a price of 100 leaves 50.
        if (PlayerPrefs.GetInt("crystals") >= skinPrice)
        {
            PlayerPrefs.SetInt("crystals", PlayerPrefs.GetInt("crystals") - skinPrice);
            crystalsTxt.text = PlayerPrefs.GetInt("crystals").ToString();
            PlayerPrefs.SetInt("selectSkinId", id);
            // Ownership is saved before CheckToBuy so the new skin's buttons switch in the same
            // refresh.
            PlayerPrefs.SetInt("skin" + id.ToString(), 1);
            CheckToBuy();
            buy[id].SetActive(false);
            selected[id].SetActive(true);
            select[id].SetActive(false);
            Destroy(skin);
            Destroy(skin2);
            if (skins[PlayerPrefs.GetInt("selectSkinId")] != null)
            {
                if (SceneManager.GetActiveScene().buildIndex != 3)
                {
                    skin = Instantiate(skins[PlayerPrefs.GetInt("selectSkinId")], parent);
                    skin2 = Instantiate(skins[PlayerPrefs.GetInt("selectSkinId")], parent2);
                }
            }
        }
    }
}
