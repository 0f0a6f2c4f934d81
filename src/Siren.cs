/*
 * Flashes a siren by switching between the blue and red light objects every 0.3 seconds, starting
 * when the object starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Siren : MonoBehaviour
{
    public GameObject RedLight, BlueLight;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(show());
    }
    IEnumerator show()
    {
        // One full blue-then-red cycle takes 0.6 seconds.
        while (true)
        {
           
            BlueLight.SetActive(true);
            RedLight.SetActive(false);
            yield return new WaitForSeconds(0.3f);
            BlueLight.SetActive(false);
            RedLight.SetActive(true);
            yield return new WaitForSeconds(0.3f);
        }

    }

}
