using UnityEngine;

/// <summary>
/// A character's health: damage lowers it, and at zero or below the character dies and its
/// GameObject is destroyed.
/// </summary>
public class Status1 : MonoBehaviour
{
    public float Health = 100;

    public void ApplyDamage(float damage, Vector3 force, int reaction)
    {
        Health -= damage;
        if (Health <= 0)
        {
            Destroy(gameObject);
        }
    }
}
