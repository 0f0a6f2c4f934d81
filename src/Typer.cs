/*
 * Types text into the Text component on this object one character every 0.1 s, starting with a
 * greeting. After a one-second pause it picks a random tip and starts the typing again.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class Typer : MonoBehaviour
{
    public string tip1;
    string[] tips = new string[] { "Watch Ads To Unlock Locked Stuffs", "Avoid Collision With Road Stuffs", "Ride Carefully At Corners", "Turn On The Internet To See Amazing Stuffs", "Too Much Ads !! Click The Remove Ads Button" };
    /// <summary>
    /// Position of the next character in tip1, kept equal to the current text length.
    /// </summary>
    int i;
    // Use this for initialization
    void Start()
    {
        i = 0;
        tip1 = "Hello There !! ";
        StartCoroutine(TypeIn());
    }

    public IEnumerator TypeIn()
    {

        transform.GetComponent<Text>().text = string.Empty;

        // The text and i grow together, so the loop ends once every character of tip1 has been
        // shown.
        while (transform.GetComponent<Text>().text.Length < tip1.Length)
        {
            transform.GetComponent<Text>().text += tip1[i];
            i++;
            yield return new WaitForSeconds(0.1f);
        }
        yield return new WaitForSeconds(1f);
        i = 0;
        // The integer Random.Range excludes its upper bound, so any of the five tips can be
        // chosen, including the one just shown.
        tip1 = tips[Random.Range(0, tips.Length)];
        // The current coroutine finishes right after starting the next one, so only one typing
        // loop runs at a time.
        StartCoroutine(TypeIn());
    } 
}
