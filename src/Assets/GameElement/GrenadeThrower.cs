/*
 * Throws a grenade. The event and a shout fire at once. The landing point is taken 10 units along
 * the main camera's forward from this object. After 1.5 the blast sound and a 2-second effect
 * appear there, every BaseZombie gets ApplyExplosion(landPoint, 25), and onDone is called.
 */
using System;
using UnityEngine;

public class GrenadeThrower : MonoBehaviour
{
	public void Throw( Action onDone )
	{
		EventManager.fire (Constants.ZCEvent.ThrowGrenade.ToString ());
		SoundPlayer.Ins.playSound (Constants.ZCSound.FireInTheHole.ToString ());
		Vector3 landPoint = transform.position + Camera.main.transform.forward * 10f;

		Invoker.invoke (()=>
			{
				SoundPlayer.Ins.playSound (Constants.ZCSound.GrenadeBoom.ToString ());
				GameObject grenadeFx = Instantiate (ResourceLoader.Ins.Load<UnityEngine.Object> ("Fx/GrenadeExplo", true)) as GameObject;
				grenadeFx.transform.position = landPoint;
				Destroy (grenadeFx, 2f);

				foreach (BaseZombie zombie in FindObjectsOfType<BaseZombie>())
				{
					zombie.ApplyExplosion (landPoint, 25f);
				}
				onDone ();
			}, 1.5f);
	}
}
