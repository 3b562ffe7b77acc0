using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// The rider of a level scene: drives the bike from the input, times the run, collects coins,
/// stars and checkpoints by trigger, races the saved ghost and reports the finish.
/// </summary>
public class GSRideController : MonoBehaviour
{
	public static GSRideController instance;

	/// <summary>Set by UI.ReloadLevel: the next ride resumes from checkpointData.</summary>
	public static bool restart;

	public static GSCheckpointData checkpointData;

	/// <summary>Wheel motor target velocity (degrees a second) per unit of bike power.</summary>
	private const float ThrottleSpeed = 100f;

	/// <summary>Upward speed of a jump per unit of bike jump power.</summary>
	private const float JumpSpeed = 3f;

	/// <summary>Ride seconds between two ghost samples.</summary>
	private const float SampleStep = 0.1f;

	public IGSInput input;
	public Transform start;
	public Transform finish;
	public Transform[] checkpoints;

	public float distanceTime;
	public float distanceProgress;
	public float shadowProgress;
	public int distancePoints;
	public GSBonusPositions distanceBonus;
	public bool distanceClear;

	private int coins;
	private bool finished;
	private bool crashed;
	private bool resumed;
	private bool jumpHeld;
	private Transform _transform;
	private Rigidbody body;
	private GSBike bike;
	private GSWheel[] wheels;
	private List<string> taken = new List<string>();
	private List<Vector2> record = new List<Vector2>();
	private List<Vector2> shadow = new List<Vector2>();
	private int shadowIndex;

	public int Coins
	{
		get { return coins; }
	}

	public bool IsFinished
	{
		get { return finished; }
	}

	protected void Awake()
	{
		instance = this;
		_transform = transform;
		body = rigidbody;
		bike = GetComponent<GSBike>();
		wheels = GetComponentsInChildren<GSWheel>();
		if (restart && checkpointData != null)
		{
			_transform.position = checkpointData.position;
			distanceTime = checkpointData.time;
			coins = checkpointData.coins;
			distanceBonus = checkpointData.stars;
			taken.AddRange(checkpointData.taken);
			record.AddRange(checkpointData.record);
			resumed = true;
		}
		restart = false;
	}

	protected void Start()
	{
		// Coins and stars collected before the resumed checkpoint are gone again.
		foreach (string name in taken)
		{
			GameObject obj = GameObject.Find(name);
			if (obj)
			{
				Destroy(obj);
			}
		}
		LevelInfo level = UI.CurrentLevel;
		if (level != null && level.HasShadow)
		{
			shadow = parseShadow(level.Shadow);
		}
		GSApp.isPlayingAgainstShadow = shadow.Count > 0;
		GSApp.TotalRaces++;
		Messenger<GSRideController>.Invoke("ControllerStarted", this);
	}

	protected void FixedUpdate()
	{
		bool riding = input != null && !finished && !crashed;
		bool throttle = riding && input.IsThrottlePressed();
		bool brake = riding && input.IsBrakePressed();
		float power = bike ? bike.power : 1f;
		bool grounded = false;
		foreach (GSWheel wheel in wheels)
		{
			if (!wheel)
			{
				continue;
			}
			wheel.throttle = throttle ? ThrottleSpeed * power : 0f;
			wheel.brake = brake ? 1f : 0f;
			grounded |= wheel.inContact;
		}
		if (!riding || !body)
		{
			jumpHeld = false;
			return;
		}
		// Tilting right pitches the nose down, left leans back; with tilt control the device's tilt (-1..1) does it.
		float tilt = UserPrefs.Get(UserPrefs.Options.Accelerometer) ? Input.acceleration.x
			: (input.IsTiltRightPressed() ? 1f : 0f) - (input.IsTiltLeftPressed() ? 1f : 0f);
		if (tilt != 0f)
		{
			body.AddTorque(_transform.right * (tilt * power), ForceMode.Acceleration);
		}
		// One jump a press, only from the ground.
		bool jump = input.IsJumpPressed();
		if (jump && !jumpHeld && grounded && bike)
		{
			body.AddForce(_transform.up * (bike.jumpPower * JumpSpeed), ForceMode.VelocityChange);
		}
		jumpHeld = jump;
	}

	protected void Update()
	{
		if (finished || crashed)
		{
			return;
		}
		distanceTime += Time.deltaTime;
		float z = _transform.position.z;
		distanceProgress = progress(z);
		if (record.Count == 0 || distanceTime >= record[record.Count - 1].x + SampleStep)
		{
			record.Add(new Vector2(distanceTime, z));
		}
		shadowProgress = shadowAt(distanceTime);
	}

	protected void OnTriggerEnter(Collider other)
	{
		if (finished || crashed)
		{
			return;
		}
		GameObject obj = other.gameObject;
		switch (obj.tag)
		{
			case "Checkpoint":
				checkpointData = new GSCheckpointData(obj.transform.position, distanceTime, coins, distanceBonus, taken, record);
				break;
			case "Coin":
				coins++;
				UIGame game = UI.instance ? UI.instance.game : null;
				if (game && game.gameObject.activeInHierarchy)
				{
					game.ChangeCoinsLabel(coins - 1, coins);
				}
				take(obj);
				break;
			case "Star":
				if ((distanceBonus & GSBonusPositions.First) == 0)
				{
					distanceBonus |= GSBonusPositions.First;
				}
				else if ((distanceBonus & GSBonusPositions.Second) == 0)
				{
					distanceBonus |= GSBonusPositions.Second;
				}
				else
				{
					distanceBonus |= GSBonusPositions.Third;
				}
				take(obj);
				break;
			case "Death":
				crashed = true;
				Messenger<Transform>.Invoke("Fail", _transform);
				break;
			case "Finish":
				finishRide();
				break;
		}
	}

	/// <summary>
	/// Track fractions (0..1 by z) of the checkpoints, in order.
	/// </summary>
	public float[] GetCheckpointPositions()
	{
		float[] positions = new float[checkpoints.Length];
		for (int i = 0; i < checkpoints.Length; i++)
		{
			positions[i] = checkpoints[i] ? progress(checkpoints[i].position.z) : 0f;
		}
		return positions;
	}

	/// <summary>
	/// Starts the level over from the beginning at normal time and volume.
	/// </summary>
	public void Restart()
	{
		Time.timeScale = 1f;
		AudioListener.volume = 1f;
		checkpointData = null;
		UI.instance.LoadLevel(UI.CurrentLevel);
	}

	private void take(GameObject obj)
	{
		taken.Add(obj.name);
		Destroy(obj);
	}

	private void finishRide()
	{
		finished = true;
		distanceProgress = 1f;
		record.Add(new Vector2(distanceTime, finish ? finish.position.z : _transform.position.z));
		distanceClear = !resumed;
		LevelInfo level = UI.CurrentLevel;
		if (level != null)
		{
			// Read before Report, which stores this run's time.
			bool best = !level.HasShadow || level.BestTime == 0f || distanceTime < level.BestTime;
			if (shadow.Count > 0)
			{
				GSApp.Duels++;
				if (distanceTime < shadow[shadow.Count - 1].x)
				{
					GSApp.DuelsWon++;
				}
				else
				{
					GSApp.DuelsLost++;
				}
			}
			float distance = start && finish ? Mathf.Abs(finish.position.z - start.position.z) : 0f;
			distancePoints = level.Report(distance, distanceTime, distanceBonus, coins, distanceClear);
			if (best)
			{
				saveShadow(level.scene);
			}
		}
		Messenger.Invoke("RemoveTutorial");
		Messenger<GSRideController>.Invoke("ControllerFinished", this);
	}

	private float progress(float z)
	{
		if (!start || !finish || finish.position.z == start.position.z)
		{
			return 0f;
		}
		return Mathf.Clamp01((z - start.position.z) / (finish.position.z - start.position.z));
	}

	/// <summary>
	/// The ghost's track fraction at ride time t, 0 without a ghost.
	/// </summary>
	private float shadowAt(float t)
	{
		if (shadow.Count == 0)
		{
			return 0f;
		}
		while (shadowIndex < shadow.Count - 1 && shadow[shadowIndex + 1].x <= t)
		{
			shadowIndex++;
		}
		Vector2 a = shadow[shadowIndex];
		Vector2 b = shadow[Math.Min(shadowIndex + 1, shadow.Count - 1)];
		float z = b.x > a.x ? a.y + (b.y - a.y) * Mathf.Clamp01((t - a.x) / (b.x - a.x)) : a.y;
		return progress(z);
	}

	/// <summary>
	/// Ghost file: ASCII, one sample a line, "time z" in invariant culture.
	/// </summary>
	private void saveShadow(string scene)
	{
		StringBuilder text = new StringBuilder();
		foreach (Vector2 sample in record)
		{
			text.AppendFormat(CultureInfo.InvariantCulture, "{0:R} {1:R}\n", sample.x, sample.y);
		}
		Directory.CreateDirectory(Application.persistentDataPath);
		File.WriteAllText(Path.Combine(Application.persistentDataPath, scene + "Shadow.txt"), text.ToString(), Encoding.ASCII);
	}

	private static List<Vector2> parseShadow(string text)
	{
		List<Vector2> samples = new List<Vector2>();
		foreach (string line in text.Split('\n'))
		{
			string[] parts = line.Trim().Split(' ');
			float t, z;
			if (parts.Length == 2
				&& float.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out t)
				&& float.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out z))
			{
				samples.Add(new Vector2(t, z));
			}
		}
		return samples;
	}
}
