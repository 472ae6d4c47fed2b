/*
 * Runs a skin shop on PlayerPrefs: "selectSkinId" holds the chosen skin index, a "skin" plus index
 * key marks that skin as owned, and "crystals" holds the balance. The buy, select and selected
 * arrays hold UI objects indexed by the same skin id as the skins prefabs. Each change destroys
 * the live skin under parent and instantiates the stored id's prefab.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BB2
{
    public class ShopSystem : MonoBehaviour
    {
        public GameObject[] buy;
        public GameObject[] select;
        public GameObject[] selected;
        public SpriteRenderer sr;
        public GameObject[] skins;
        public GameObject skinGO;
        /// <summary>
        /// Read by the next BuySkin call; stays 0 until SkinPrice sets it.
        /// </summary>
        private int skinPrice;

        public Text crystalsTxt;
        public Transform parent;
        /// <summary>
        /// The one live skin instance; each refresh destroys it before making the replacement.
        /// </summary>
        GameObject skin;


        void Start()
        {
        }
        public void SetSkin2()
        {
            if (PlayerPrefs.HasKey("selectSkinId"))
            {
                Destroy(skin);
                if (skins[PlayerPrefs.GetInt("selectSkinId")] != null)
                {
                    skin = Instantiate(skins[PlayerPrefs.GetInt("selectSkinId")], parent);
                }
            }
        }
        /// <summary>
        /// Skin 0 is always marked owned here, and a missing selection reads as 0, so the default
        /// skin works before any purchase.
        /// </summary>
        public void CheckToBuy()
        {
            PlayerPrefs.SetInt("skin" + 0.ToString(), 1);

            Destroy(skin);
            if (skins[PlayerPrefs.GetInt("selectSkinId")] != null)
            {
                skin = Instantiate(skins[PlayerPrefs.GetInt("selectSkinId")], parent);
            }
            // Each owned skin shows its select control; the loop runs to buy.Length, so select and
            // selected need at least that many entries.
            for (int i = 0; i < buy.Length; i++)
            {
                if (PlayerPrefs.HasKey("skin" + i.ToString()))
                {
                    buy[i].SetActive(false);
                    selected[i].SetActive(false);
                    select[i].SetActive(true);
                }
            }

            if (PlayerPrefs.HasKey("skin" + PlayerPrefs.GetInt("selectSkinId").ToString()))
            {
                selected[PlayerPrefs.GetInt("selectSkinId")].SetActive(true);
                select[PlayerPrefs.GetInt("selectSkinId")].SetActive(false);
            }
        }
        public void SetSkin(int id)
        {
            PlayerPrefs.SetInt("selectSkinId", id);
            CheckToBuy();
            selected[id].SetActive(true);
            select[id].SetActive(false);
            Destroy(skin);
            if (skins[PlayerPrefs.GetInt("selectSkinId")] != null)
            {
                skin = Instantiate(skins[PlayerPrefs.GetInt("selectSkinId")], parent);
            }
        }
        public void SkinPrice(int price)
        {
            skinPrice = price;
        }

        public void BuySkin(int id)
        {
            // With 500 crystals and a price of 300, 200 remain and the skin becomes owned and
            // selected; a smaller balance changes nothing.
            if (PlayerPrefs.GetInt("crystals") >= skinPrice)
            {
                PlayerPrefs.SetInt("crystals", PlayerPrefs.GetInt("crystals") - skinPrice);
                crystalsTxt.text = PlayerPrefs.GetInt("crystals").ToString();
                PlayerPrefs.SetInt("selectSkinId", id);
                PlayerPrefs.SetInt("skin" + id.ToString(), 1);

                CheckToBuy();
                buy[id].SetActive(false);
                selected[id].SetActive(true);
                select[id].SetActive(false);
                Destroy(skin);
                if (skins[PlayerPrefs.GetInt("selectSkinId")] != null)
                {
                    skin = Instantiate(skins[PlayerPrefs.GetInt("selectSkinId")], parent);
                }
            }
        }
    }
}
