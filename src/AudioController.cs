/*
 * Mutes or unmutes an AudioSource from a toggle button, swaps the button's sprite to match, and
 * stores the choice in PlayerPrefs under "Audio" so it is restored each time the object is
 * enabled.
 */
using UnityEngine;
using UnityEngine.UI;
public class AudioController : MonoBehaviour
{
    public Sprite On, Off;
    public AudioSource audio;
    bool check;
    private void OnEnable()
    {
        // Any stored value other than exactly "On" starts muted, including a missing key or the
        // "off" written below.
        if (PlayerPrefs.GetString("Audio") != "On")
        {
            transform.GetComponent<Image>().sprite = Off;
            transform.GetComponent<Toggle>().isOn = false;
            audio.mute = true;
        }
        else
        {
            transform.GetComponent<Image>().sprite = On;
            transform.GetComponent<Toggle>().isOn = true;
            audio.mute = false;
        }

        
    }
    public void AudioControl()
    {

            // Reads the toggle's current state rather than flipping it.
            if (transform.GetComponent<Toggle>().isOn)
            {
            transform.GetComponent<Image>().sprite = On;
            audio.mute = false;
            PlayerPrefs.SetString("Audio", "On");
            }
            else
            {
            transform.GetComponent<Image>().sprite = Off;
            audio.mute = true;
            PlayerPrefs.SetString("Audio", "off");
            }
    }
}
