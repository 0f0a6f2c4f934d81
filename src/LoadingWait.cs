/*
 * Each time the object is enabled, it waits six seconds and then turns on its Animator. Update
 * then watches the first layer's current state and, once that state has played past one full
 * length, hides this object and shows CarSelection.
 */
using System.Collections;
using UnityEngine;

public class LoadingWait : MonoBehaviour
{
    bool playing;
    public GameObject CarSelection;
    void OnEnable()
    {
        StartCoroutine(Wait());
        // StartCoroutine runs only up to the first wait, so clearing the flag afterwards does not
        // undo the coroutine.
        playing = false;
    }

    void Update()
    {
        if (playing)
        {
            // normalizedTime counts completed loops, so a value above 1.0 means layer 0's state
            // has run past its full length.
            if (transform.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime > 1.0f)
            {
                transform.gameObject.SetActive(false);
                CarSelection.SetActive(true);
            }
        }
    }

    public IEnumerator Wait()
    {
        yield return new WaitForSeconds(6f);
        playing = true;
        transform.GetComponent<Animator>().enabled = true;
    }
}
