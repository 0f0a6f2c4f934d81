// Stand-in for the asset-store shooter kit's bullet (AS_Bullet) and hit receiver (AS_BulletHiter).
// Its hit sound and particles have no device here, so OnHit's base and AddAudio do nothing.
// Beside it the empty namespaces of two animation kits that HoldToStart imports and does not use.
using UnityEngine;

public class AS_Bullet : MonoBehaviour
{
    public int Damage;
    public float HitForce;
}

public class AS_BulletHiter : MonoBehaviour
{
    public GameObject RootObject;

    public virtual void OnHit(RaycastHit hit, AS_Bullet bullet) { }

    public void AddAudio(Vector3 point) { }
}

namespace GUIAnimator { }

namespace DG.Tweening { }
