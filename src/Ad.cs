/*
 * A component whose enable hook does no work when its object activates.
 */
using UnityEngine;

public class Ad : MonoBehaviour
{

    private void OnEnable()
    {
    }
}
