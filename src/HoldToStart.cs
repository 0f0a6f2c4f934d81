/*
 * Runs a hold-to-start button that, once pressed, fades its canvas group and drains its fill image
 * together, then shows the loading screen and hides itself. On start, a PlayerPrefs "Hold" value
 * of "no" skips straight to the loading screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GUIAnimator;
using DG.Tweening;
public class HoldToStart : MonoBehaviour
{
	public Image img;
	public bool Pressed;
	public CanvasGroup start;
	public GameObject LoadingScreen;
	public float i = 1;
	void Start()
	{
		if (PlayerPrefs.GetString("Loader") == "no")
		{
			PlayerPrefs.SetString("Hold", "Yes");
			PlayerPrefs.SetString("Loader", "Yes");
			PlayerPrefs.SetInt("SelectedVehicle", 0);
		}

		if (PlayerPrefs.GetString("Hold") == "no")
		{
			LoadingScreen.SetActive(true);
			PlayerPrefs.SetString("Hold", "Yes");
			transform.gameObject.SetActive(false);
		}
		i = 1;
		Pressed = false;
	}
	void Update()
	{
	}
	IEnumerator fillip()
	{
		while (img.fillAmount > 0)
		{
			// Starting from 1, each step takes off 0.02 and waits 0.01 seconds, so the fill
			// empties after about 50 steps.
			i -= 0.02f;
			start.alpha = i;
			img.fillAmount = i;
			yield return new WaitForSeconds(0.01f);
		}
		LoadingScreen.SetActive(true);
		transform.gameObject.SetActive(false);
	}

	public void Down()
	{
		StartCoroutine(fillip());
	}
	public void UP()
	{
	}
}
