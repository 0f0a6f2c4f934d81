/*
 * Head hit: damages the root's Status1 if it has one, plays audio, then runs base handling.
 */
using UnityEngine;

public class Hit_Head : AS_BulletHiter {


	public override void OnHit(RaycastHit hit, AS_Bullet bullet)
	{
		
		if(RootObject.GetComponent<Status1>())
		{		
			// Damage is tripled, so a bullet damage of 10 becomes 30.
			RootObject.GetComponent<Status1>().ApplyDamage(bullet.Damage*3, bullet.transform.forward * bullet.HitForce, 2);
		}
		
		AddAudio(hit.point);
		
		base.OnHit(hit, bullet);
	}
}
