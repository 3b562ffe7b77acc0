using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What a checkpoint saves, so that a reloaded ride resumes from it.
/// </summary>
public class GSCheckpointData
{
	public Vector3 position;
	public float time;
	public int coins;
	public GSBonusPositions stars;
	/// <summary>Names of the coins and stars already collected.</summary>
	public List<string> taken;
	/// <summary>Ghost samples (time, z) recorded so far.</summary>
	public List<Vector2> record;

	public GSCheckpointData(Vector3 position, float time, int coins, GSBonusPositions stars, List<string> taken, List<Vector2> record)
	{
		this.position = position;
		this.time = time;
		this.coins = coins;
		this.stars = stars;
		this.taken = new List<string>(taken);
		this.record = new List<Vector2>(record);
	}
}
