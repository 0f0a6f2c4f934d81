/*
 * Body hit: damages the root's Status1 if it has one, plays audio at the hit point, then runs base
 * handling.
 */
using UnityEngine;

public class Hit_Body : AS_BulletHiter {

	public override void OnHit(RaycastHit hit, AS_Bullet bullet)
	{
		if(RootObject.GetComponent<Status1>())
		{		
			// Integer Range excludes its maximum, so this passes 0 or 1, never the head's 2.
			RootObject.GetComponent<Status1>().ApplyDamage(bullet.Damage, bullet.transform.forward * bullet.HitForce, UnityEngine.Random.Range(0,2));
		}
		
		AddAudio(hit.point);
		
		base.OnHit(hit, bullet);
	}
}
