/*
 * Runs the gameplay scene. Start sets the audio mute from the "Audio" preference, picks the ground
 * texture from the "Level" number, finds the "Player"-tagged controls, sets time back to normal
 * speed and refreshes the level buttons. Pause and Resume switch the UI's fourth child, the
 * controls and Time.timeScale together. Level unlocks are PlayerPrefs strings named "Level" plus a
 * number, where any non-empty value counts as unlocked. The "Level" string is parsed as an integer
 * by Start, Skip and the help coroutine, so it must be numeric.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GamePlay : MonoBehaviour {
    public GameObject Ground;
    public Texture[] groundTextures;
    /// <summary>
    /// Set only in Start, so Pause and Resume need Start to have run first.
    /// </summary>
    GameObject Controls;

    #region Level Selection GameObjects
    [Space(10)]
    [Header("Level Selection GameObjects")]
    public GameObject[] Levels;
    /// <summary>
    /// Parallel to Levels and at least as long, because Locker indexes both with the same i.
    /// </summary>
    public GameObject[] LockedLevels;
    /// <summary>
    /// Indexed by level minus one, so level 1 uses element 0.
    /// </summary>
    public GameObject[] HelpGameObjects;
    #endregion

    // Use this for initialization
    void Start () {
        // Only the exact value "On" unmutes, so an unset key or any other value mutes.
        if (PlayerPrefs.GetString("Audio") != "On")
        {
            transform.GetComponent<AudioSource>().mute = true;
        }
        else
        {
            transform.GetComponent<AudioSource>().mute = false;
        }
        // Level is stored as a string and parsed each time; a missing or non-numeric value makes
        // int.Parse throw. Levels up to 4 use texture 0, 5-9 texture 1, 10-14 texture 2, and 15
        // upward texture 3.
        if (int.Parse(PlayerPrefs.GetString("Level")) < 5)
        {
            Ground.GetComponent<Renderer>().material.mainTexture = groundTextures[0];
        }
        else if (int.Parse(PlayerPrefs.GetString("Level")) >= 5 && int.Parse(PlayerPrefs.GetString("Level")) < 10)
        {
            Ground.GetComponent<Renderer>().material.mainTexture = groundTextures[1];
        }
        else if(int.Parse(PlayerPrefs.GetString("Level")) >= 10 && int.Parse(PlayerPrefs.GetString("Level")) < 15)
        {
            Ground.GetComponent<Renderer>().material.mainTexture = groundTextures[2];
        }
        else
        {
            // Any level of 15 or more falls here, so groundTextures needs at least four entries.
            Ground.GetComponent<Renderer>().material.mainTexture = groundTextures[3];
        }
        Controls = GameObject.FindGameObjectWithTag("Player");
        // Time scale persists across scene loads, and MainMenu leaves it at 0 after a pause, so it
        // is reset here.
        Time.timeScale = 1;
        Locker();
    }
	
	// Update is called once per frame
	void Update () {
	}

    public void Pause()
    {
        // Shows the fourth child of the "UI"-tagged object and hides the controls. A time scale of
        // 0 also freezes scaled-time waits such as the help timer.
        GameObject.FindGameObjectWithTag("UI").transform.GetChild(3).gameObject.SetActive(true);
        Controls.transform.gameObject.SetActive(false);
        Time.timeScale = 0f;
    }

    public void Locker()
    {
        // Button i maps to key "Level" + (i + 2), so i = 0 checks "Level2". The two tests are
        // complementary, so exactly one branch runs for each index.
        for (int i = 0; i < Levels.Length; i++)
        {
            if (PlayerPrefs.GetString("Level" + (i + 2)) == string.Empty)
            {
                LockedLevels[i].SetActive(true);
                Levels[i].SetActive(false);
            }
            if (PlayerPrefs.GetString("Level" + (i + 2)) != string.Empty)
            {
                LockedLevels[i].SetActive(false);
                Levels[i].SetActive(true);
            }
        }
    }
    void focus()
    {

    }
    public void Resume()
    {
        // This must come before the Invoke below, because Invoke runs on scaled time and would not
        // fire while the scale is 0.
        Time.timeScale = 1;

        GameObject.FindGameObjectWithTag("UI").transform.GetChild(3).gameObject.SetActive(false);
        Controls.transform.gameObject.SetActive(true);
        Invoke("focus", 0.1f);
    }

    public void MainMenu()
    {
        PlayerPrefs.SetString("Hold", "no");
        // Scene 0 is loaded without resetting the time scale, so its own Start has to restore it.
        Application.LoadLevel(0);
    }

    void res()
    {
        SceneManager.LoadScene(1);
    }
    public void Restart()
    {
        // Setting the scale first lets the 0.1 s Invoke elapse even when called while paused.
        Time.timeScale = 1f;
        Invoke("res", 0.1f);
    }

    public void SaveSelectedLevel()
    {
        Locker();
        // The clicked button's object name becomes the level string that Start later parses with
        // int.Parse, so button names must be numeric.
        PlayerPrefs.SetString("Level", EventSystem.current.currentSelectedGameObject.name);
        SceneManager.LoadScene(1);
    }

    public void Skip()
    {
        // With Level "3" this writes "Level4" = "unlocked". Locker then shows the button at index
        // 2, but the current level stays the same.
        PlayerPrefs.SetString("Level"+(int.Parse(PlayerPrefs.GetString("Level")) + 1), "unlocked");
        Locker();
    }

    public void Help()
    {
        StartCoroutine(show());
    }

    IEnumerator show()
    {
        // The 3 s wait uses scaled time, so if the game is paused the help object stays visible
        // until Resume.
        HelpGameObjects[int.Parse(PlayerPrefs.GetString("Level")) - 1].SetActive(true);
        yield return new WaitForSeconds(3);
        HelpGameObjects[int.Parse(PlayerPrefs.GetString("Level")) - 1].SetActive(false);
    }
    public void hidead()
    {

    }
}
