/*
 * Data classes for a map: its spawn data holds a list of waves, each with a spawn time string and
 * a count per zombie kind.
 */
using System.Collections.Generic;

public class MapDataParser {
	public class MapData {
		public SpawnData spawnData;
	}

	public class SpawnData {
		public List<Wave> waves;
	}

	public class Wave {
		public string spawnTime;
		public int walker;
		public int skinner;
		public int swat;
		public int creeper;
		public int boomer;
		public int witcher;
		public int nemesis;
	}
}
