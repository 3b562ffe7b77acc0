/*
 * Plays the Norway1 ride through commands and checks the HUD, pause, finish, fail, fail offers,
 * score reports and the ghost. The constructor clears GSRideController's static checkpoint and
 * restart state. It also zeroes UIFail's private static fail counters through Fails, so no test
 * inherits another test's checkpoint or offer count. On checks that a screen name stands alone on
 * a line of the show output.
 */
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Reflection;
using UnityEngine;
using Xunit;

public class RideTests : GameTest
{
	public RideTests()
	{
		GSRideController.checkpointData = null;
		GSRideController.restart = false;
		Fails(0);
	}

	bool On(string screen) { return Show().Contains("\n" + screen + "\n"); }

	static void Fails(int all, int level = 0)
	{
		var f = BindingFlags.Static | BindingFlags.NonPublic;
		typeof(UIFail).GetField("failCount", f).SetValue(null, all);
		typeof(UIFail).GetField("_failCount", f).SetValue(null, level);
		// Fails sets the total count and the per-level count, with the level set to Norway1.
		typeof(UIFail).GetField("_failLevel", f).SetValue(null, "Norway1");
	}

	[Fact]
	public void Hud()
	{
		GSRideController c = Ride();
		HingeJoint rear = Commands.Find("Rider/RearWheel").GetComponent<HingeJoint>();
		// Holding throttle turns on the rear wheel's motor, and releasing it turns the motor off.
		Run("press game/throttle", "wait 0.1");
		Assert.True(rear.useMotor);
		Run("release game/throttle");
		Assert.False(rear.useMotor);
		// The HUD time, read after a 0.2s wait, may trail the controller's distanceTime by at most
		// 0.21s.
		string t = Regex.Match(Show("wait 0.2"), "label time: (.*)").Groups[1].Value;
		Assert.InRange(c.distanceTime - float.Parse(t, CultureInfo.InvariantCulture), 0, 0.21f);
		Rigidbody body = c.rigidbody;
		Run("press game/tiltRight", "wait 0.1");
		Assert.True(body.angularVelocity.x > 0);
		// With the accelerometer option on, a tilt of -0.5 turns the body the opposite way to the
		// tiltRight button.
		UserPrefs.Set(UserPrefs.Options.Accelerometer, true);
		body.angularVelocity = Vector3.zero;
		Run("tilt -0.5", "wait 0.1");
		Assert.True(body.angularVelocity.x < 0);
		Run("release game/tiltRight", "move Rider 50", "wait 0.2");
		// Moving the rider to 50 puts the progress marker at x 100.
		Assert.Contains("position (100.00, 0.00, 0.00)", Run("where game/progress/player"));
		Assert.Contains("label coinLabel: 1", Show("touch Coin1", "wait 1.1"));
		// Going to the background opens the pause screen.
		Run("background");
		Assert.True(On("pause"));
	}

	[Fact]
	public void Pause()
	{
		GSRideController c = Ride();
		Run("open pause");
		// While paused, a second's wait leaves distanceTime unchanged. Continue lets it run again.
		float t = c.distanceTime;
		Run("wait 1");
		Assert.Equal(t, c.distanceTime);
		Run("tap pause Continue", "wait 0.5");
		Assert.True(c.distanceTime > t);
		Assert.True(On("game"));
		Run("open pause", "tap pause Restart", "wait 1");
		// Restart makes a new controller, whose time after a one-second wait is below 1.5.
		Assert.NotSame(c, GSRideController.instance);
		Assert.True(GSRideController.instance.distanceTime < 1.5f);
		Run("open pause", "tap pause Exit", "wait 1");
		Assert.True(On("menu"));
		// After Exit reaches the menu, timeScale is 1.
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void Finish()
	{
		GSRideController c = Ride();
		string mid = Show("touch Coin1", "touch Star1", "touch Finish", "wait 0.5");
		LevelInfo l = UI.CurrentLevel;
		Assert.Equal(c.distanceTime, l.BestTime);
		Assert.Equal(c.distancePoints, l.BestPoints);
		Assert.Equal(GSBonusPositions.First, l.Stars);
		// Half a second after the finish, points still read 0 and the final time is not shown.
		// After 7 more seconds both appear, with one coin and the star.
		Assert.Contains("label points: 0\n", mid);
		Assert.DoesNotContain(string.Format("label time: {0:#,##0.00}\n", c.distanceTime), mid);
		string end = Show("wait 7");
		Assert.Contains(string.Format("label time: {0:#,##0.00}\n", c.distanceTime), end);
		Assert.Contains(string.Format("label points: {0:#,##0}\n", c.distancePoints), end);
		Assert.Contains("label coins: 1\n", end);
		Assert.Contains("sprite stars: star_yes", end);
		Run("tap finish Next");
		Assert.True(On("advice"));
		// Each entry pairs a finish button with the screen it must lead to.
		foreach (string b in new[] { "Restart game", "Exit menu", "Shop customize", "Upgrade uprgade" })
		{
			Ride();
			Run("touch Finish", "tap finish " + b.Split(' ')[0], "wait 1");
			Assert.True(On(b.Split(' ')[1]), b);
		}
		// With advice 8 marked shown and 001 paid, Next loads Norway2.
		PlayerPrefs.SetInt("Advice8WasShown", 1);
		CmBillingAndroid.Instance.SetPaid("001");
		Assert.Contains("answer 001|1", Run("open menu", "tap menu Play"));
		Ride();
		Run("touch Finish", "tap finish Next", "wait 1");
		Assert.Equal("Norway2", Application.loadedLevelName);
	}

	[Fact]
	public void Fail()
	{
		GSRideController c = Ride();
		// One star and one coin come before Checkpoint1. The second star and coin come after it.
		Run("wait 1", "touch Star1", "touch Coin1", "touch Checkpoint1");
		float t = c.distanceTime;
		string fail = Show("wait 1", "touch Star2", "touch Coin2", "touch Death", "wait 0.5");
		Assert.Contains("fail\n", fail);
		Assert.Contains("button restart", fail);
		Run("tap fail Restart", "wait 0.5");
		c = GSRideController.instance;
		// Restart resumes at the checkpoint at z 35 with one coin and the first star. The time
		// starts from the checkpoint's time, and Star2 and Coin2 are back while Coin1 stays gone.
		Assert.Equal(35, c.transform.position.z);
		Assert.Equal(1, c.Coins);
		Assert.InRange(c.distanceTime, t, t + 0.5f);
		Assert.Equal(GSBonusPositions.First, c.distanceBonus);
		Assert.NotNull(Commands.Find("Star2"));
		Assert.Null(Commands.Find("Coin1"));
		Assert.NotNull(Commands.Find("Coin2"));
		// StartOver returns to z 0 with no coins.
		Run("touch Death", "wait 0.5", "tap fail StartOver", "wait 1");
		c = GSRideController.instance;
		Assert.Equal(0, c.transform.position.z);
		Assert.Equal(0, c.Coins);
		Fails(0); // no offer on this third fail
		Run("touch Death", "wait 0.5", "tap fail Exit", "wait 1");
		Assert.True(On("menu"));
		// Exiting clears the saved checkpoint.
		Assert.Null(GSRideController.checkpointData);
	}

	/// <summary>
	/// Starts over, dies again and returns the show output of the new fail screen.
	/// </summary>
	string Die() { return Show("tap fail StartOver", "wait 1", "touch Death", "wait 0.5"); }

	[Fact]
	public void FailOffers()
	{
		Ride();
		// The first two fails offer nothing. The third offers advice 10, and its Yes bills 001 and
		// stays on the fail screen.
		Assert.DoesNotContain("quest", Show("touch Death", "wait 0.5"));
		Assert.DoesNotContain("quest", Die());
		Assert.Contains(Localizator.Get(LocalizatorStrings.advice10), Die());
		CmBillingAndroid.Instance.SetPaid("001");
		Assert.Contains("DoBilling 001", Run("tap quest Yes"));
		Assert.True(On("fail"));
		// Fails four and five offer nothing. The sixth offers advice 9, and its Yes bills 010.
		Assert.DoesNotContain("quest", Die() + Die());
		Assert.Contains(Localizator.Get(LocalizatorStrings.advice9), Die());
		Assert.Contains("DoBilling 010", Run("tap quest Yes"));
		// With counts 3 and 7, three launches and a shadow ride, the fail screen shows _invite and
		// not _buttons.
		Fails(3, 7);
		GSApp.TotalLaunches = 3;
		Run("tap fail StartOver", "wait 1");
		GSApp.isPlayingAgainstShadow = true;
		Run("touch Death", "wait 0.5");
		Assert.NotNull(Commands.Find("fail/_invite"));
		Assert.Null(Commands.Find("fail/_buttons"));
	}

	[Fact]
	public void ReportKeepsBest()
	{
		ToMenu();
		LevelInfo l = ProductInfo.Instance.GetLevel("Norway1");
		GSBonusPositions two = GSBonusPositions.First | GSBonusPositions.Second;
		int p = l.Report(100, 30, two, 2, true);
		// A worse time of 35 with another star keeps the best time 30, the points and the stars.
		// Moneys ends at 5 after reports whose fourth arguments are 2 and 3.
		l.Report(100, 35, GSBonusPositions.Third, 3, false);
		Assert.Equal(30, l.BestTime);
		Assert.Equal(p, l.BestPoints);
		Assert.Equal(two, l.Stars);
		Assert.True(l.IsClearVictory);
		Assert.Equal(5, GSApp.Moneys);
		// A better time of 20 with all three stars is saved in the profile, with more points than
		// before.
		int q = l.Report(100, 20, two | GSBonusPositions.Third, 0, false);
		UserProfile.LevelResults r = GSApp.UserProfile.GetLevel("Norway1");
		Assert.Equal(20, r.Time);
		Assert.Equal(q, r.Points);
		Assert.Equal(two | GSBonusPositions.Third, r.Stars);
		Assert.True(q > p && r.IsClear && GSApp.UserProfile.FindLevel("Norway1"));
	}

	[Fact]
	public void Ghost()
	{
		Ride();
		// The first ride shows no opponent. Finishing writes Norway1Shadow.txt, whose text matches
		// the level's Shadow.
		Assert.DoesNotContain("sprite opponent", Show("move Rider 50", "wait 1"));
		Run("move Rider 100", "touch Finish");
		string file = Path.Combine(SaveDir, "Norway1Shadow.txt");
		Assert.Equal(File.ReadAllText(file), UI.CurrentLevel.Shadow);
		// The second ride plays against that shadow, whose progress after 0.5s is about 0.5.
		// Finishing counts one duel and one win.
		GSRideController c = Ride();
		Run("wait 0.5");
		Assert.True(GSApp.isPlayingAgainstShadow);
		Assert.Equal(0.5f, c.shadowProgress, 2);
		Assert.Contains("sprite opponent", Show());
		Run("touch Finish");
		Assert.Equal(1, GSApp.Duels);
		Assert.Equal(1, GSApp.DuelsWon);
	}
}
