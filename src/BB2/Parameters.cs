/*
 * Drives the sound and vibration buttons. Start stores 1 for each key when it is missing, then
 * matches each sprite and Admins.ads flag to the stored value. Each toggle writes the opposite
 * value, and any stored value other than 1 counts as off. SetNativeSize follows every sprite
 * change so the image takes the new sprite's pixel size.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BB2
{
    public class Parameters : MonoBehaviour
    {
        public Image soundButton;
        public Image vibroButton;

        public Sprite soundOn;
        public Sprite soundOff;
        
        public Sprite vibroOn;
        public Sprite vibroOff;

        void Start() {
            if (!PlayerPrefs.HasKey("sound")) {
                PlayerPrefs.SetInt("sound", 1);
            }
            
            if (!PlayerPrefs.HasKey("vibro")) {
                PlayerPrefs.SetInt("vibro", 1);
            }

            // The stored values are copied to Admins.ads here at start and on each toggle.
            if (PlayerPrefs.GetInt("sound") == 1) {
                soundButton.sprite = soundOn;
                Admins.ads.sound = true;
            }
            else {
                soundButton.sprite = soundOff;
                Admins.ads.sound = false;
            }

            if (PlayerPrefs.GetInt("vibro") == 1) {
                vibroButton.sprite = vibroOn;
                Admins.ads.vibro = true;
            }
            else {
                vibroButton.sprite = vibroOff;
                Admins.ads.vibro = false;
            }
            
            soundButton.SetNativeSize();
            vibroButton.SetNativeSize();
        }

        /// <summary>
        /// The toggles save the setting, swap the sprite and update Admins.ads.sound and vibro.
        /// </summary>
        public void SoundChange() {
           // Any value other than 1 reads as off, so the toggle then writes 1.
           if (PlayerPrefs.GetInt("sound") == 1) {
               PlayerPrefs.SetInt("sound", 0);
               soundButton.sprite = soundOff;
               Admins.ads.sound = false;
           }
           else {
               PlayerPrefs.SetInt("sound", 1);
               soundButton.sprite = soundOn;
               Admins.ads.sound = true;
           }
           // Resizes the image to the newly assigned sprite's own size.
           soundButton.SetNativeSize();
        }

        public void VibroChange() {
            // Uses the same rule as SoundChange: anything but 1 is off and flips to 1.
            if (PlayerPrefs.GetInt("vibro") == 1) {
                PlayerPrefs.SetInt("vibro", 0);
                vibroButton.sprite = vibroOff;
                Admins.ads.vibro = false;
            }
            else {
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
}
