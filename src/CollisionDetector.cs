/*
 * Keeps a barrier reference, but its collision-enter handler takes no action on contact.
 */
using UnityEngine;

public class CollisionDetector : MonoBehaviour
{
    public GameObject Barrier;

    private void OnCollisionEnter(Collision col)
    {
    }
}
