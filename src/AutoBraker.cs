/*
 * Keeps a speed button reference and a coroutine that only waits 1.5 seconds, with an empty
 * per-frame update.
 */
using System.Collections;
using UnityEngine;

public class AutoBraker : MonoBehaviour
{

    public GameObject SpeedButton;

    public IEnumerator wait()
    {
        yield return new WaitForSeconds(1.5f);
    }

    void Update()
    {
    }
}
