/*
 * Adds scene atmosphere. Awake subscribes a mission-success handler that stops the music, and
 * leaves at most one random barrel shown. Action sets theme music by scene name and starts two
 * self-rescheduling Invoker loops: a horror sound and a street-light flicker.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Director : MonoBehaviour
{
	private static Director ins;
	public static Director Ins
	{
		get{ return ins; }
	}

	public GameObject streetLightBub, lightBob;
	public Transform barrelsContainer;

	void Awake()
	{
		ins = this.GetComponent<Director> ();

		EventManager.registerIfNotRegister (Constants.ZCEvent.OnMissionSuccess.ToString(), OnMissionSuccess);

		// All barrels are hidden first, so after the coin flip either none or exactly one stays
		// visible.
		if (barrelsContainer != null)
		{
			foreach (Transform barrel in this.barrelsContainer)
			{
				barrel.gameObject.SetActive (false);
			}
		}

		// Integer Random.Range excludes its max, so rand is 0 or 1 and half the time no barrel
		// appears.
		int rand = Random.Range (0, 2);
		if (rand == 0)
			return;

		if (barrelsContainer != null)
		{
			// The index lies in [0, childCount), so the container needs at least one child at this
			// point.
			int rd = Random.Range (0, this.barrelsContainer.childCount);
			this.barrelsContainer.GetChild (rd).gameObject.SetActive (true);
		}
	}

	void OnMissionSuccess( object data )
	{
		SoundPlayer.Ins.StopMusic ();
	}

	void OnDestroy()
	{
		EventManager.removeListener (Constants.ZCEvent.OnMissionSuccess.ToString (), OnMissionSuccess);
	}




	public void Action()
	{
		Scene curScene = SceneManager.GetActiveScene ();
		if (curScene.name != "Menu")
		{
			if (curScene.name.Contains ("City"))
			{
				SoundPlayer.Ins.TransitionToMusic (Constants.ZCSound.HorrorTheme1.ToString (), 2);
			}
			else if (curScene.name == "Hospital" || curScene.name == "Subway")
			{
				SoundPlayer.Ins.TransitionToMusic (Constants.ZCSound.HorrorTheme2.ToString (), 2);	
			}
		}

		PlayHorrorSound ();
		BlinkStreetLight ();
	}

	private void PlayHorrorSound()
	{
		Scene curScene = SceneManager.GetActiveScene ();
		if (curScene.name == "Menu")
			return;

		SoundPlayer.Ins.playSound (Constants.ZCSound.HorrorSound1.ToString());
		// Reschedules itself 7–20 s later, and stops only if a scene named Menu is active when it
		// fires.
		Invoker.invoke (PlayHorrorSound, UnityEngine.Random.Range (7f, 20f));
	}

	private void BlinkStreetLight()
	{
		Scene curScene = SceneManager.GetActiveScene ();
		if (curScene.name != "City")
			return;

		// Gives 3, 4 or 5 blinks. Each goes off for 0.2 s at its own 0.5–1 s offset, so blinks may
		// overlap.
		int rd = UnityEngine.Random.Range (3, 6);

		for (int i = 0; i < rd; i++)
		{
			float time = UnityEngine.Random.Range (0.5f, 1);

			Invoker.invoke (()=>
				{
					this.streetLightBub.SetActive (false);
					this.lightBob.SetActive (false);

					Invoker.invoke(()=>
						{
							this.streetLightBub.SetActive (true);
							this.lightBob.SetActive (true);
						}
					, 0.2f);
				}, time
			);
		}

		// The loop needs the exact scene name City, unlike the Contains check in Action.
		Invoker.invoke (BlinkStreetLight, UnityEngine.Random.Range (4f, 8f));
	}
}
