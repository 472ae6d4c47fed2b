/*
 * Keeps the sound and vibration toggles in the PlayerPrefs keys sound and vibro, where 1 means on
 * and any other value means off, and shows each one with an on or off sprite on its button. Start
 * writes 1 for a missing key, so a first launch begins with both on. SoundChange and VibroChange
 * each flip one setting.
 */
using UnityEngine;
using UnityEngine.UI;
public class Parameters : MonoBehaviour
{
        public Image soundButton;
        public Image vibroButton;
        public Sprite soundOn;
        public Sprite soundOff;
        public Sprite vibroOn;
        public Sprite vibroOff;

        // Start is called before the first frame update
        void Start()
        {
                // Only missing keys are written, so a saved 0 survives a restart.
                if (!PlayerPrefs.HasKey("sound"))
                        PlayerPrefs.SetInt("sound", 1);

                if (!PlayerPrefs.HasKey("vibro"))
                        PlayerPrefs.SetInt("vibro", 1);

                // Admins.ads flags follow the saved values here and in SoundChange and VibroChange.
                if (PlayerPrefs.GetInt("sound") == 1)
                {
                        soundButton.sprite = soundOn;
                        Admins.ads.sound = true;
                }
                else
                {
                        soundButton.sprite = soundOff;
                        Admins.ads.sound = false;
                }

                if (PlayerPrefs.GetInt("vibro") == 1)
                {
                        vibroButton.sprite = vibroOn;
            Admins.ads.vibro = true;
                }
                else
                {
                        vibroButton.sprite = vibroOff;
            Admins.ads.vibro = false;
                }

                // Resizes each button image to the pixel size of the sprite just assigned.
                soundButton.SetNativeSize();
                vibroButton.SetNativeSize();

        }
        public void SoundChange()
        {
                // Anything other than 1 counts as off, so the else branch writes 1; for example, a
                // stored 2 becomes 1 and the button shows on.
                if (PlayerPrefs.GetInt("sound") == 1)
                {
                        PlayerPrefs.SetInt("sound", 0);
                        soundButton.sprite = soundOff;
                        Admins.ads.sound = false;
                }
                else
                {
                        PlayerPrefs.SetInt("sound", 1);
                        soundButton.sprite = soundOn;
                        Admins.ads.sound = true;
                }
                soundButton.SetNativeSize();
        }
        public void VibroChange()
        {
                // Works the same way as SoundChange, flipping vibro between 1 and 0 and keeping
                // the sprite and the flag in step.
                if (PlayerPrefs.GetInt("vibro") == 1)
                {
                        PlayerPrefs.SetInt("vibro", 0);
                        vibroButton.sprite = vibroOff;
                        Admins.ads.vibro = false;
                }
                else
                {
                        PlayerPrefs.SetInt("vibro", 1);
                        vibroButton.sprite = vibroOn;
                        Admins.ads.vibro = true;
                }
                vibroButton.SetNativeSize();
        }
        void Update()
        {

        }
}
