/*
 * Runs a mission's zombie waves from the chosen map's spawn data. Start loads the first wave's
 * per-type counts and totals them in zombieAliveInWave. Begin schedules SpawnWalker, which picks a
 * random remaining type and spawn point, instantiates the zombie and reschedules itself until the
 * wave's last zombie is out. Each ZombieDie event lowers the alive count. At zero, the next wave
 * is initialised and spawning resumes after the configured delay. Once the final wave has been
 * fully spawned, mission success is fired instead.
 */
using System.Collections.Generic;
using UnityEngine;

public class WalkerSpawner : MonoBehaviour
{
	private GameObject walkerDestination;
	private GameObject targetPlayer;
	private List<LinePath> creeperPaths = new List<LinePath>();
	private List<GameObject> listSpawnPoints;
	private GameObject lastSpawnPoint;

	private MapDataParser.SpawnData currentSpawnData;
	private MapDataParser.Wave currentWave;
	private List<SpawnElement> listSpawnElement;
	/// <summary>
	/// Defaults to 0, so Start initialises the first wave.
	/// </summary>
	private int currentWaveIdx;
	/// <summary>
	/// Holds the sum of every type's count for the current wave and drops by one per death.
	/// initWave adds to it rather than resetting it, relying on it being 0 when a wave ends.
	/// </summary>
	private int zombieAliveInWave;

	/// <summary>
	/// Set when the last wave's last zombie has been spawned; OnZombieDie uses it to choose between
	/// starting the next wave and firing mission success.
	/// </summary>
	private bool outOfZombieToSpawn;

	private static WalkerSpawner ins;
	public static WalkerSpawner Ins
	{
		get
		{
			return ins;
		}
	}

	void Awake( )
	{
		ins = this.GetComponent<WalkerSpawner> ();
	}

	// Use this for initialization
	void Start ()
	{
		this.walkerDestination = GameObject.Find ("walkerDestination");
		this.targetPlayer = GameObject.Find ("PlayerContainer");
		this.listSpawnPoints = new List<GameObject> (GameObject.FindGameObjectsWithTag("spawnPoint"));

		GameObject[] paths = GameObject.FindGameObjectsWithTag ("creeperPaths");
		foreach (GameObject path in paths)
		{
			creeperPaths.Add (path.GetComponent<LinePath> ());
		}

		this.currentSpawnData = Configurator.Ins.GetMapData (Controller.Ins.GetChooseMapLevel ()).spawnData;
		initWave (currentWaveIdx);

		EventManager.registerIfNotRegister (Constants.ZCEvent.ZombieDie.ToString(), OnZombieDie);
	}


	public void Begin()
	{
		Invoker.invoke (SpawnWalker, GetRandomSpawnTime (currentWave));
	}

	void OnZombieDie( object data )
	{
		zombieAliveInWave--;
		if (zombieAliveInWave == 0)
		{
			if (!this.outOfZombieToSpawn)
			{
				EventManager.fire (Constants.ZCEvent.EndWave.ToString (), null);

				currentWaveIdx++;
				initWave (currentWaveIdx);

				Invoker.invoke (SpawnWalker, Configurator.Ins.GetWaveDelay());
			}
			else
			{
				EventManager.fire (Constants.ZCEvent.OnMissionSuccess.ToString (), null);
			}
		}
	}

	void OnDestroy()
	{
		EventManager.removeListener (Constants.ZCEvent.ZombieDie.ToString (), OnZombieDie);
	}

	float GetRandomSpawnTime( MapDataParser.Wave wave )
	{
		// spawnTime holds two comma-separated numbers, e.g. "2,5" gives a delay in [2, 5].
		// float.Parse uses the current culture and throws on any other format.
		string[] split = wave.spawnTime.Split (',');

		float from = float.Parse (split [0]);
		float to = float.Parse (split [1]);

		return Random.Range (from, to);
	}

	Constants.ZCZombie GetSpawnZombie(List<SpawnElement> listSpawnElement, out bool endWave)
	{
		List<SpawnElement> tmpList = new List<SpawnElement> ();

		foreach (SpawnElement ele in listSpawnElement)
		{
			if (ele.count > 0)
			{
				tmpList.Add (ele);
			}
		}

		// endWave is true only when exactly one zombie of one type remains, so this pick takes the
		// wave's last zombie. E.g. {walker 0, swat 1} gives true, {walker 2} gives false.
		if (tmpList.Count == 1 && tmpList[0].count == 1)
		{
			endWave = true;
		}
		else
		{
			endWave = false;
		}

		if (tmpList.Count > 0)
		{
			// The type is drawn uniformly among types with stock left, not weighted by their
			// counts, and one is consumed from it; the method returns None when nothing is left.
			int randomIdx = Random.Range (0, tmpList.Count);
			SpawnElement ele = tmpList [randomIdx];

			ele.count--;
			return ele.zombie;
		}
		else
		{
			return Constants.ZCZombie.None;
		}
	}

	void SpawnWalker()
	{
		if (this == null)
			return;


		bool endWave = false;
		Constants.ZCZombie zAboutToSpawn = GetSpawnZombie (listSpawnElement, out endWave);

		if (zAboutToSpawn != Constants.ZCZombie.None)
		{
			Constants.ZCResName resourceName = Prop.Ins.GetResourceName (zAboutToSpawn);

			// The previous spawn point is taken out of the pool while choosing and then put back,
			// so two consecutive zombies never share a point when more than one exists.
			if (lastSpawnPoint != null && listSpawnPoints.Count > 1)
			{
				listSpawnPoints.Remove (lastSpawnPoint);
			}

			GameObject spawnPoint = listSpawnPoints [Random.Range (0, listSpawnPoints.Count)];

			if (lastSpawnPoint != null && !listSpawnPoints.Contains (lastSpawnPoint))
			{
				listSpawnPoints.Add (lastSpawnPoint);
			}

			lastSpawnPoint = spawnPoint;

			GameObject go = Instantiate(ResourceLoader.Ins.GetMiscResource(resourceName.ToString ())) as GameObject;
			BaseZombie AI = go.GetComponent<BaseZombie> ();
			Controller.Ins.SetZombieInfo (AI, zAboutToSpawn);


			go.transform.position = spawnPoint.transform.position;

			if (zAboutToSpawn == Constants.ZCZombie.Creeper)
			{
				// Net effect: creepers are placed 5 units above the spawn point, keeping its x and
				// z.
				go.transform.position = new Vector3 (spawnPoint.transform.position.x, 0, spawnPoint.transform.position.z);
				go.transform.position = new Vector3
					(go.transform.position.x, spawnPoint.transform.position.y + 5, go.transform.position.z);
			}

			UnityEngine.AI.NavMeshAgent nav = go.GetComponent<UnityEngine.AI.NavMeshAgent> ();

			// Enabling the NavMeshAgent, setting the targets and playing the sound are deferred to
			// a later frame, after the new position has been assigned.
			Invoker.invokeLaterFrame (()=>
				{
					nav.enabled = true;
					AI.SetTargetAndMove(walkerDestination.transform, targetPlayer.transform);

					if (zAboutToSpawn == Constants.ZCZombie.Boomer)
					{
						SoundPlayer.Ins.playSound (Constants.ZCSound.ZombieSpawnBoomer.ToString());
					}
					else
					{
						// Int range 1–4 matches the keys ZombieSpawn1 to ZombieSpawn4 that
						// ResourceLoader loads.
						int rd = Random.Range (1, 5);
						string zSpawnSound = "ZombieSpawn" + rd;

						SoundPlayer.Ins.playSound (zSpawnSound);
					}
				}
			);

			// After the wave's last spawn this chain stops; OnZombieDie restarts it for the next
			// wave.
			if (!endWave)
			{
				Invoker.invoke (SpawnWalker, GetRandomSpawnTime (currentWave));
			}
		}

		// Only the final wave's last spawn marks the mission as out of zombies.
		if (endWave && currentWaveIdx >= currentSpawnData.waves.Count - 1)
		{
			outOfZombieToSpawn = true;
		}
	}

	internal bool IsLastZombieOnMission()
	{
		// True when one zombie is left alive in the final wave.
		return zombieAliveInWave == 1 && currentWaveIdx >= currentSpawnData.waves.Count - 1;
	}

	private void initWave(int curWaveIdx)
	{
		// Indexes with the field currentWaveIdx, not the parameter; the two are equal at every
		// call here.
		currentWave = currentSpawnData.waves [currentWaveIdx];
		listSpawnElement = createSpawnEle (currentWave);

		foreach (SpawnElement ele in listSpawnElement)
		{
			this.zombieAliveInWave += ele.count;
		}
	}

	void OnEndMission()
	{
		EventManager.fire (Constants.ZCEvent.OnMissionSuccess.ToString(), null);
		Debug.Log ("End mission");
	}

	List<SpawnElement> createSpawnEle(MapDataParser.Wave wave)
	{
		// Builds one counter per type in fixed order. The list is new for each wave, so counts
		// consumed by GetSpawnZombie leave the wave data untouched.
		SpawnElement walker = new SpawnElement();
		walker.zombie = Constants.ZCZombie.Walker;
		walker.count = wave.walker;

		SpawnElement skinner = new SpawnElement();
		skinner.zombie = Constants.ZCZombie.Skinner;
		skinner.count = wave.skinner;

		SpawnElement swat = new SpawnElement();
		swat.zombie = Constants.ZCZombie.Swat;
		swat.count = wave.swat;

		SpawnElement creeper = new SpawnElement();
		creeper.zombie = Constants.ZCZombie.Creeper;
		creeper.count = wave.creeper;

		SpawnElement boomer = new SpawnElement ();
		boomer.zombie = Constants.ZCZombie.Boomer;
		boomer.count = wave.boomer;

		SpawnElement witcher = new SpawnElement ();
		witcher.zombie = Constants.ZCZombie.Witcher;
		witcher.count = wave.witcher;

		SpawnElement nemesis = new SpawnElement ();
		nemesis.zombie = Constants.ZCZombie.Nemesis;
		nemesis.count = wave.nemesis;

		List<SpawnElement> listSpawnElement = new List<SpawnElement> ();
		listSpawnElement.Add (walker);
		listSpawnElement.Add (skinner);
		listSpawnElement.Add (swat);
		listSpawnElement.Add (creeper);
		listSpawnElement.Add (boomer);
		listSpawnElement.Add (witcher);
		listSpawnElement.Add (nemesis);

		return listSpawnElement;
	}

	/// <summary>
	/// SpawnElement is a class, so decrementing count in GetSpawnZombie updates the element stored
	/// in listSpawnElement.
	/// </summary>
	class SpawnElement
	{
		public Constants.ZCZombie zombie;
		public int count;
	}
}
