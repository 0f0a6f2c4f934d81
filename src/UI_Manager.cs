/*
 * Drives the main menu. Start marks the first launch, restores the audio mute, the time scale and
 * the saved vehicle index, then refreshes level and car locks. Next and Previous move through Cars
 * and call CarsLocker, which writes "Select" or "Watch Ad To Unlock" on the select button.
 * SaveSelectedVehicleAndAds uses that label to decide whether to save the vehicle or record an
 * unlock. Picking a level stores its name, shows the loading screen and loads scene 1 after six
 * seconds.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class UI_Manager : MonoBehaviour
{
    #region Hello There !! 
    [Space(10)]
    [Header("Hello There !! ")]
    public GameObject Ad;
    #endregion

    #region Menu GameObjects
    [Space(10)]
    [Header("Menu GameObjects")]
    public GameObject CarsSelection;
    public GameObject LevelSelection;
    #endregion

    #region Car Selection GameObjects
    [Space(10)]
    [Header("Car Selection GameObjects")]
    [SerializeField] int CurrentActiveCarIndex;
    public GameObject LockIcon;
    public GameObject SelectButton;
    /// <summary>
    /// Only elements 0 and 2 are used here: 0 when offline, 2 after an unlock.
    /// </summary>
    public GameObject[] AdsResult;
    public GameObject[] Cars;
    #endregion

    #region Level Selection GameObjects
    [Space(10)]
    [Header("Level Selection GameObjects")]
    public GameObject[] Levels;
    public GameObject[] LockedLevels;
    #endregion

    #region LoadingScreen
    [Space(10)]
    [Header("LoadingScreen")]
    public GameObject LoadingScreen;
    #endregion
    // Use this for initialization
    void Start ()
    {
        // An empty "Start" key marks the first launch, so audio defaults to on exactly once.
        if (PlayerPrefs.GetString("Start") == string.Empty)
        {
            PlayerPrefs.SetString("Audio", "On");
            PlayerPrefs.SetString("Start", "On");
        }
        if (PlayerPrefs.GetString("Audio") != "On")
        {
            transform.GetComponent<AudioSource>().mute = true;
        }
        else
        {
            transform.GetComponent<AudioSource>().mute = false;
        }
        Time.timeScale = 1;
        // GetInt returns 0 for an unset key, so a fresh install shows the first car. A stored
        // index outside Cars makes the next line throw.
        CurrentActiveCarIndex = PlayerPrefs.GetInt("SelectedVehicle");

        // The other cars are not changed here; only HideInactiveCarsAndShowActiveOnly deactivates
        // them.
        Cars[CurrentActiveCarIndex].SetActive(true);
        Locker();
        CarsLocker();
    }
	
	// Update is called once per frame
	void Update ()
    {
        // Runs every frame while the car panel is active. It hides "Next" at the last index and
        // "Previous" at index 0, and with a single car both are hidden.
        if (CarsSelection.activeInHierarchy)
        {
            if (CurrentActiveCarIndex >= Cars.Length - 1)
            {
                CarsSelection.transform.Find("Next").gameObject.SetActive(false);
            }
            else
            {
                CarsSelection.transform.Find("Next").gameObject.SetActive(true);

            }
            if (CurrentActiveCarIndex <= 0)
            {
                CarsSelection.transform.Find("Previous").gameObject.SetActive(false);
            }
            else
            {
                CarsSelection.transform.Find("Previous").gameObject.SetActive(true);

            }
        }
    }

    void HideInactiveCarsAndShowActiveOnly()
    {
        for (int i = 0; i < Cars.Length; i++)
        {
            if (i != CurrentActiveCarIndex)
            {
                Cars[i].SetActive(false);
            }
        }
        Cars[CurrentActiveCarIndex].SetActive(true);
    }

    /// <summary>
    /// Car 0 is always unlocked. Car i unlocks when "Vehicle" + i is non-empty. For example, index
    /// 2 with "Vehicle2" unset gets the smaller unlock label and the lock icon. At most one of the
    /// branches matches the current index.
    /// </summary>
    void CarsLocker()
    {
        if (CurrentActiveCarIndex == 0)
        {
            SelectButton.transform.Find("Text").GetComponent<Text>().fontSize = 20;

            SelectButton.transform.Find("Text").GetComponent<Text>().text ="Select";
            LockIcon.SetActive(false);
        }
        for (int i = 1; i < Cars.Length; i++)
        {
            if (CurrentActiveCarIndex == i && PlayerPrefs.GetString("Vehicle" + i) == string.Empty)
            {
                SelectButton.transform.Find("Text").GetComponent<Text>().fontSize = 15;

                SelectButton.transform.Find("Text").GetComponent<Text>().text = "Watch Ad To Unlock";
                LockIcon.SetActive(true);
            }
        }

        for (int i = 1; i < Cars.Length; i++)
        {
            if (CurrentActiveCarIndex == i && PlayerPrefs.GetString("Vehicle" + i) != string.Empty)
            {
                SelectButton.transform.Find("Text").GetComponent<Text>().fontSize = 20;

                SelectButton.transform.Find("Text").GetComponent<Text>().text = "Select";
                LockIcon.SetActive(false);
            }
        }
    }

    public void Next()
    {
        // Stops at the last car instead of wrapping, and the label and visible car are still
        // refreshed.
        if (CurrentActiveCarIndex < Cars.Length - 1)
        {
            CurrentActiveCarIndex++;
        }
        CarsLocker();
        HideInactiveCarsAndShowActiveOnly();
    }

    public void Previous()
    {
        if (CurrentActiveCarIndex > 0)
        {
            CurrentActiveCarIndex--;
        }
        CarsLocker();
        HideInactiveCarsAndShowActiveOnly();
    }

    void Locker()
    {
        // Same mapping as in the gameplay scene: element i reflects key "Level" + (i + 2).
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

    public void SaveSelectedVehicleAndAds()
    {
        // The button label set by CarsLocker is the lock state here, so changing those strings
        // changes this branch.
        if (SelectButton.transform.Find("Text").GetComponent<Text>().text == "Select")
        {
            PlayerPrefs.SetInt("SelectedVehicle", CurrentActiveCarIndex);
            CarsSelection.SetActive(false);
            LevelSelection.SetActive(true);
        }
        else
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                AdsResult[0].SetActive(false);
                // Deactivating and then reactivating fires the object's enable logic again, even
                // if it was already shown.
                AdsResult[0].SetActive(true);
            }
            else
            {
                // The unlock is saved, then CarsLocker relabels the button as "Select", so the
                // next press selects the car.
                PlayerPrefs.SetString("Vehicle" + CurrentActiveCarIndex, "Unlocked");
                AdsResult[2].SetActive(false);
                AdsResult[2].SetActive(true);
                CarsLocker();
            }
        }
    }
    
    public void SaveSelectedLevel()
    {
        // The button's object name must be numeric, because the gameplay scene parses it with
        // int.Parse.
        PlayerPrefs.SetString("Level", EventSystem.current.currentSelectedGameObject.name);
        LevelSelection.SetActive(false);
        LoadingScreen.SetActive(true);
        // The six-second wait uses scaled time, and Start set the scale to 1, so the wait elapses.
        StartCoroutine(loadwait());
    }

    public void Backad()
    {
    }

    public void RateUs()
    {
        // Opens a fixed store page through the platform's URL handler.
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.ultimate.monster.jeep.parking");
    }

    public void More()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
    }

    IEnumerator loadwait()
    {
        yield return new WaitForSeconds(6f);
        SceneManager.LoadScene(1);

    }

    public void Quitad()
    {

    }
    public void Exit()
    {
        // Ends the player application.
        Application.Quit();
    }
    public void no()
    {

    }
}
