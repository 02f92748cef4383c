// The enemy's attack and the user's defence on stage 1, played through the example's host: the
// enemy catapult's volleys, its bombs, the barrier, ubi's hearts and a hit on the user's side;
// then the rules of the barrier and the hearts.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests
{
	// MainMenu, the logo, Select, stage 1 and its tutorial closed: the opening pan runs.
	const string ToStage = "wait 3\ntap 640 400\nwait 1\ntap 110 240\nwait 1\ntap 640 500\n";
	// The options, then their replay button: the stage loads again, without the pan.
	const string Replay = "tap 1226 50\nwait 1\ntap 1226 144\nwait 0.1\n";

	static GameObject Find(string name) { return GameObject.Find(name); }
	static EnemyCata Enemy { get { return Find("enemyCatapult").GetComponent<EnemyCata>(); } }
	static GameObject[] Bombs() { return Engine.Live().Where(g => g.tag == "eball").ToArray(); }
	static int Dots() { return Engine.Live().Count(g => g.name == "enemy_dot(Clone)"); }
	static GameObject TheBarrier { get { return GameObject.FindWithTag("barrier"); } }

	// The barrier's marks e1..e5: b blue, r red, - hidden.
	static string Marks() { return string.Concat(Enumerable.Range(1, 5).Select(i => Mark(Find("e" + i).renderer))); }
	static string Mark(Renderer r) { return !r.enabled ? "-" : r.material.mainTexture.name == "red" ? "r" : "b"; }

	// ubi's hearts hp1..hp3: o whole, x red.
	static string Hearts() { return string.Concat(new[] { "hp1", "hp2", "hp3" }.Select(n => Find(n).renderer.material.mainTexture.name == "red" ? "x" : "o")); }

	// Runs frames until the condition holds (at most a minute); the seconds it took.
	static float Until(Host h, Func<bool> done)
	{
		float t = Time.time;
		for (int i = 0; i < 3000 && !done(); i++) h.Frames(1);
		Assert.True(done());
		return Time.time - t;
	}

	// Runs frames until the next volley leaves the enemy's spoon; its bombs.
	static GameObject[] NextVolley(Host h)
	{
		Until(h, () => Bombs().Length == 0);
		Until(h, () => Bombs().Length > 0);
		return Bombs();
	}

	static GameObject Drop(GameObject prefab, float x, float y)
	{
		return (GameObject)UnityEngine.Object.Instantiate(prefab, new Vector3(x, y, 0), Quaternion.identity);
	}

	static int Count(Host h, string line) { return h.Output.Count(l => l == line); }

	[Fact]
	public void EnemyFiresTwoSecondsAfterThePanThenEveryTenSecondsWithDotsButNotWhileTheShopIsOpen()
	{
		Host h = Play.Run(ToStage);
		Until(h, () => !GameOption.isStart);
		Assert.Equal(2, Until(h, () => Count(h, "sound shootSound") == 1), 1);
		float first = Time.time;
		Assert.True(Enemy.animation.IsPlaying("atack"));
		GameObject single = NextVolley(h).Single();
		Assert.Equal("enemy_ball1(Clone)", single.name);
		h.Frames(1);
		float push = single.rigidbody.velocity.x * single.rigidbody.mass;
		Play.Run("wait 0.5", h);
		Assert.True(Dots() > 3);
		Until(h, () => Count(h, "sound shootSound") == 3);
		Assert.Equal(20, Time.time - first, 1);
		// The third volley: a spread of three, at 80 % of the single ball's push.
		GameObject[] spread = NextVolley(h);
		Assert.Equal(new[] { 0, 0.5f, -0.5f }, spread.Select(b => b.transform.position.z));
		Assert.All(spread, b => Assert.Equal("enemy_ball2(Clone)", b.name));
		h.Frames(1);
		Assert.All(spread, b => Assert.Equal(0.8f, b.rigidbody.velocity.x * b.rigidbody.mass / push, 2));
		// The shop open over the next volley's time: none comes; closed, the one after comes.
		Play.Run("wait 4\ntap 448 656\nwait 10", h);
		Assert.Equal(3, Count(h, "sound shootSound"));
		Assert.Empty(Bombs());
		Play.Run("tap 1226 50\nwait 10", h);
		Assert.Equal(4, Count(h, "sound shootSound"));
		Assert.DoesNotContain(h.Output, l => l.StartsWith("error"));
	}

	[Fact]
	public void SpreadTurnsItsSideLanesInAndEveryBombBurstsWithACrashAndEndsThePan()
	{
		Host h = Play.Run(ToStage + "wait 5");
		GameObject[] spread;
		do spread = NextVolley(h); while (spread.Length != 3);
		float turn = Until(h, () => spread[1].transform.localScale.x < 1);
		Assert.Contains(new[] { 0.5f, 1, 1.5f }, t => Math.Abs(t - turn) < 0.05f);
		Assert.Equal(0.25f, spread[1].transform.position.z, 2);
		Assert.Equal(-0.25f, spread[2].transform.position.z, 2);
		int crash = Count(h, "sound crashSound");
		Until(h, () => Bombs().Length == 0);
		Assert.True(Count(h, "sound crashSound") >= crash + 3);
		// A bomb that bursts on the ground while the opening pan runs ends it.
		h = Play.Run(ToStage + "wait 1");
		Assert.True(GameOption.isStart);
		Drop(Enemy.ball, 8, 2);
		Play.Run("wait 1", h);
		Assert.Contains("sound crashSound", h.After("wait 1"));
		Assert.False(GameOption.isStart);
		Assert.DoesNotContain(h.Output, l => l.StartsWith("error"));
	}

	[Fact]
	public void BarrierTakesEachVolleyWithSmokeAndCrashReddensAMarkFadesGoesAtZeroAndIsWholeWhenBought()
	{
		Host h = Play.Run(ToStage + "wait 5");
		Assert.Equal("bbb--", Marks());
		string[] marks = { "bbr--", "brr--", "rrr--" };
		float[] alpha = { 0.6f, 0.3f, 0.3f };
		for (int i = 0; i < 3; i++)
		{
			NextVolley(h);
			int crash = Count(h, "sound crashSound");
			Until(h, () => Engine.Live().Any(g => g.name == "fx_smoke(Clone)"));
			Assert.True(Count(h, "sound crashSound") > crash);
			Until(h, () => Bombs().Length == 0);
			Assert.Equal(marks[i], Marks());
			Assert.Equal(alpha[i], TheBarrier.renderer.material.color.a, 2);
		}
		Assert.False(TheBarrier.renderer.enabled);
		Assert.False(Barrier.barrier);
		// Bought once it is down, as the activity answers a purchase: whole again.
		GameObject.FindWithTag("GameManager").SendMessage("AndroidLog", "barrier");
		Assert.True(TheBarrier.renderer.enabled);
		Assert.Equal(1, TheBarrier.renderer.material.color.a);
		Assert.Equal("bbbbb", Marks());
		Assert.DoesNotContain(h.Output, l => l.StartsWith("error"));
	}

	[Fact]
	public void CratesFallingOnUbiAndTheCatapultGoALowOneRunningIntoUbiStaysAndATapMakesItCheer()
	{
		Host h = Play.Run("wait 3\ntap 640 400\nwait 1\ntap 110 240\nwait 1");
		Assert.NotNull(Find("crate1"));
		Assert.NotNull(Find("crate2"));
		Play.Run("tap 640 500\nwait 5", h);
		Assert.Null(Find("crate1"));
		Assert.Null(Find("crate2"));
		Play.Run("tap 350 400", h);
		Assert.Contains(h.After("tap 350 400"), l => l.StartsWith("sound war"));
		Assert.Contains("win", Enumerable.Range(0, 15).Select(i => { h.Frames(5); return Find("ubi").renderer.material.mainTexture.name; }));
		// Replayed, the crates are back: one put below the barrier's height runs into ubi and stays.
		Play.Run(Replay, h);
		Rigidbody crate = Find("crate1").rigidbody;
		crate.transform.position = new Vector3(-1.2f, 0.25f, 0);
		crate.velocity = new Vector3(3, 0, 0);
		Play.Run("wait 0.5", h);
		Assert.NotNull(Find("crate1"));
		Assert.Equal(-0.65f, Find("crate1").transform.position.x, 1);
		Assert.DoesNotContain(h.Output, l => l.StartsWith("error"));
	}

	[Fact]
	public void AHitOnTheUsersSideFiresTheAimedShotAndPutsUbiAndTheCatapultBackAfter2Point5Seconds()
	{
		Host h = Play.Run(ToStage + "wait 5\ndown 280 432\nmove 200 512");
		Barrier.barrier = false;
		Assert.True(Joystick.isRay);
		int hearts = PlayerPrefs.GetInt("ht");
		Drop(Enemy.ball, 1, 1.2f);
		Play.Run("wait 0.2", h);
		Assert.Contains("sound shootSound", h.After("wait 0.2"));
		Assert.False(Joystick.isRay);
		Assert.Equal(hearts - 1, PlayerPrefs.GetInt("ht"));
		// Knocked out of their places by the hit, the colliders are back by 2.5 s after it.
		Transform ubi = Find("ubiCollider").transform, cata = Find("catapultCollider").transform;
		ubi.position += new Vector3(-0.3f, 0, 0);
		cata.position += new Vector3(0, 0.2f, 0);
		Play.Run("up\nwait 0.5", h);
		Assert.NotNull(Find("weapon_ball1(Clone)"));
		Assert.Equal(-0.3f, ubi.position.x, 2);
		Play.Run("wait 1.8", h);
		Assert.Equal(-0.3f, ubi.position.x, 2);
		Play.Run("wait 0.1", h);
		Assert.Equal(new Vector3(0, 0.75f, 0), ubi.position);
		Assert.Equal(new Vector3(1, 0.5f, 0), cata.position);
		Assert.DoesNotContain(h.Output, l => l.StartsWith("error"));
	}

	// ---- the rules ----
	[Fact]
	public void BarrierCountsAndSizeFollowProgressAndABoughtOneHasFiveAndSixAndNeverLosesACount()
	{
		Host h = Play.Run(ToStage + "wait 5");
		var cases = new[] { (4, "bbb--", 4), (5, "bbb--", 5), (10, "bbbb-", 5), (15, "bbbb-", 6), (20, "bbbbb", 6) };
		foreach (var (stage, marks, size) in cases)
		{
			PlayerPrefs.SetInt("stage", stage);
			Play.Run(Replay, h);
			Assert.Equal(marks, Marks());
			Assert.Equal(new Vector3(size, size, 3), TheBarrier.transform.localScale);
		}
		// The add-on stages count their own progress.
		GameOption.addOnType = 1;
		PlayerPrefs.SetInt("ad1_stage", 20);
		PlayerPrefs.SetInt("stage", 0);
		Play.Run(Replay, h);
		Assert.Equal("bbbbb", Marks());
		Assert.Equal(new Vector3(6, 6, 3), TheBarrier.transform.localScale);
		GameOption.addOnType = 0;
		// Bought in the stage, as the activity answers a purchase, then after a reload: five counts
		// and size 6, and a bomb taken costs none.
		Play.Run(Replay, h);
		GameObject.FindWithTag("GameManager").SendMessage("AndroidLog", "barrier");
		Assert.Equal(new Vector3(6, 6, 3), TheBarrier.transform.localScale);
		Assert.Equal("bbbbb", Marks());
		Play.Run(Replay, h);
		Assert.Equal("bbbbb", Marks());
		Drop(Enemy.ball, 1, 4.5f);
		Play.Run("wait 1", h);
		Assert.Contains(Engine.Live(), g => g.name == "fx_smoke(Clone)");
		Assert.Equal("bbbbb", Marks());
		Assert.Equal(1, TheBarrier.renderer.material.color.a);
		Assert.DoesNotContain(h.Output, l => l.StartsWith("error"));
	}

	[Fact]
	public void OneVolleyCostsOneCountHoweverManyOfItsBombsTheBarrierTakes()
	{
		Host h = Play.Run(ToStage + "wait 5");
		foreach (float z in new[] { -0.5f, 0, 0.5f })
			UnityEngine.Object.Instantiate(Enemy.ball, new Vector3(1, 3.4f, z), Quaternion.identity);
		Play.Run("wait 0.5", h);
		Assert.Equal(3, Engine.Live().Count(g => g.name == "fx_smoke(Clone)"));
		Assert.Equal("bbr--", Marks());
		// The enemy's next volley counts again.
		NextVolley(h);
		Until(h, () => Bombs().Length == 0);
		Assert.Equal("brr--", Marks());
	}

	[Fact]
	public void HeartsRedden3Then2Then1AndWithNoneLeftTheStageIsLost()
	{
		Host h = Play.Run(ToStage + "wait 5");
		Barrier.barrier = false;
		foreach (string want in new[] { "oox", "oxx", "xxx", "xxx" })
		{
			Drop(Enemy.ball, 0, 2.5f);
			Play.Run("wait 1", h);
			Assert.Equal(want, Hearts());
		}
		Assert.True(GameMain.lose);
		Assert.Contains("sound laughESound", h.Output);
	}
}
