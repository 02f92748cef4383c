// The special weapons t2..t6 fired from the stage arena and the trajectory dots; then the rules of
// the blasts and of the buckshot's lanes.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class WeaponTests
{
	// Stage n open (its slots 2 and 3 carry t(n+1) and t(n+2)), the tutorial closed, the pan over.
	static Host Stage(int n, string more = "")
	{
		Host h = Play.Run("wait 3");
		PlayerPrefs.SetInt("stage", n);
		int x = 60 + (int)((n - 1) * (1280 / 8.7f)) + 51;
		return Play.Run("tap 640 400\nwait 1\ntap " + x + " 240\nwait 1\ntap 640 500\nwait 5\n" + more, h);
	}

	// Slot 2 or 3, then a shot at 45 degrees.
	static string Fire(int slot) { return "tap " + (slot * 128 - 64) + " 650\nwait 0.5\ndown 280 432\nmove 230 482\nup\n"; }

	static List<GameObject> Live(string name) { return Engine.Live().Where(g => g.name == name).ToList(); }
	static GameObject One(string name) { return Live(name).Single(); }
	static float Hp(GameObject g) { return g.GetComponent<CheckHp>().hp; }
	static ThrowStone Throw { get { return GameObject.FindWithTag("User").GetComponent<ThrowStone>(); } }

	// The screen point of a world point, through the game camera.
	static string TapAt(Vector3 p)
	{
		Camera cam = GameObject.FindWithTag("Mcam").camera;
		float unit = cam.orthographicSize / 360f;
		Vector3 d = p - cam.transform.position;
		return "tap " + (int)(640 + d.x / unit) + " " + (int)(360 - d.y / unit);
	}

	static float[] Lanes(List<GameObject> balls) { return balls.Select(b => (float)System.Math.Round(b.transform.position.z, 3)).ToArray(); }

	static void NoError(Host h) { Assert.DoesNotContain(h.Output, l => l.StartsWith("error")); }

	[Fact]
	public void BuckshotTapTurnsTheSideBallsInwardPushesAllThreeAndEachHurtsWhatItHits()
	{
		Host h = Stage(1, Fire(2) + "wait 0.8");
		List<GameObject> balls = Live("weapon_ball2(Clone)").OrderBy(b => b.transform.position.z).ToList();
		Vector3[] before = balls.Select(b => b.rigidbody.velocity).ToArray();
		Play.Run("tap 900 300", h);
		Assert.Equal(new[] { -0.25f, 0, 0.25f }, Lanes(balls));
		Assert.All(balls, b => Assert.Equal(0.5f, b.transform.localScale.x));
		// The middle ball is pushed on along its path; the side balls, turned 80 degrees up and
		// down in the plane, are pushed off it.
		Assert.True(balls[1].rigidbody.velocity.x > before[1].x + 1);
		Assert.True(balls[2].rigidbody.velocity.y > before[2].y + 1);
		Assert.True(balls[0].rigidbody.velocity.y < before[0].y - 1);
		Play.Run("wait 3", h);
		string[] names = { "soldier", "wood", "barrel", "iron", "general" };
		Assert.True(names.Count(n => GameObject.Find(n) == null || Hp(GameObject.Find(n)) < 150) >= 3);
		NoError(h);
	}

	[Fact]
	public void IronFliesAtFourFifthsTimeUntilATapThenTheBurnerStopsAndGrowsAndTheBallIsBoosted()
	{
		Host h = Stage(1, Fire(3) + "wait 0.4");
		Assert.Equal(0.8f, Time.timeScale);
		GameObject ball = One("weapon_ball3(Clone)"), burner = ball.transform.FindChild("burner").gameObject;
		var frames = new HashSet<string>();
		for (int i = 0; i < 8; i++) { h.Frames(5); frames.Add(burner.renderer.material.mainTexture.name); }
		Assert.True(frames.Count >= 2);
		float speed = ball.rigidbody.velocity.magnitude;
		Play.Run("tap 900 300", h);
		h.Frames(6);
		Assert.True(ball.rigidbody.velocity.magnitude > speed * 1.5f);
		Assert.Equal(1, Time.timeScale);
		Assert.Single(Live("fx_boost(Clone)"));
		Assert.Equal(new Vector3(7, 8, 1), burner.transform.localScale);
		string frame = burner.renderer.material.mainTexture.name;
		h.Frames(5);
		Assert.Equal(frame, burner.renderer.material.mainTexture.name);
		Play.Run("wait 2", h);
		Assert.Null(GameObject.Find("general"));
		NoError(h);
		// A tap is seen on any frame, here one on which the slow time runs no fixed step.
		Stage(1, Fire(3) + "wait 0.62\ntap 900 300");
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void BombIgnoresATapInItsFirstHalfSecondThenATapDetonatesIt()
	{
		Host h = Stage(3, Fire(2) + "wait 0.3\ntap 900 300");
		GameObject bomb = One("weapon_ball4(Clone)");
		Assert.NotEqual(Vector3.zero, bomb.rigidbody.velocity);
		Assert.Empty(h.After("tap 900 300"));
		Play.Run("wait 0.5\ntap 900 300", h);
		Assert.Contains("sound expSound", h.After("tap 900 300"));
		Assert.Equal(Vector3.zero, bomb.rigidbody.velocity);
		Assert.False(bomb.renderer.enabled);
		Assert.True(Joystick.isBombExp);
		Play.Run("wait 0.5", h);
		Assert.True(bomb == null);
		NoError(h);
	}

	[Fact]
	public void BoomerangSpinsUntilATapThenSlowsToAThirdAndTurnsTowardTheTappedPoint()
	{
		Host h = Stage(3, Fire(3) + "wait 0.6");
		GameObject boo = One("weapon_ball5(Clone)");
		float spin = boo.transform.eulerAngles.z;
		h.Frames(1);
		Assert.NotEqual(spin, boo.transform.eulerAngles.z);
		Vector3 v = boo.rigidbody.velocity, target = boo.transform.position + new Vector3(-2, 2, 0);
		h.Frames(1);
		Play.Run(TapAt(target), h);
		Assert.True(boo.rigidbody.velocity.magnitude < v.magnitude / 2);
		Vector3 way = One("booVector(Clone)").transform.forward;
		Assert.True(Vector3.Distance(way, new Vector3(-1, 1, 0).normalized) < 0.1f, way.ToString());
		float vx = boo.rigidbody.velocity.x;
		Play.Run("wait 0.5", h);
		Assert.True(boo.rigidbody.velocity.x < vx - 1);
		NoError(h);
	}

	[Fact]
	public void KiteFliesFiveUnitsGlidesInWavesATapDropsTheBombALaterTapBurstsItAndTheKiteFliesOff()
	{
		Host h = Stage(4, Fire(3));
		while (Live("obj_ball6(Clone)").Count == 0) h.Frames(1);
		Bomb6 line = One("obj_ball6(Clone)").GetComponent<Bomb6>();
		Vector3 start = line.transform.position;
		Play.Run("wait 0.8", h);
		Assert.True(line.kiteMove);
		Assert.InRange(Vector3.Distance(start, line.transform.position), 5, 5.3f);
		GameObject kite = One("weapon_kite(Clone)"), bomb = kite.GetComponent<kite>().bomb;
		var ys = new List<float>();
		for (int i = 0; i < 30; i++) { h.Frames(5); ys.Add(line.transform.position.y); }
		Assert.True(ys[10] < ys[0] - 0.4f && ys[20] > ys[10] + 0.4f);
		Assert.Equal(line.transform.position.x, kite.transform.position.x, 1);
		Assert.True(bomb.transform.position.y < kite.transform.position.y - 0.5f);
		Vector3 k = kite.transform.position;
		Play.Run("tap 900 200\nwait 0.6", h);
		Assert.True(line.isBomb && bomb.transform.parent == null && bomb.rigidbody.useGravity);
		Assert.True(kite.transform.position.x > k.x && kite.transform.position.y > k.y);
		Assert.True(bomb.transform.position.y < k.y - 2);
		Play.Run("tap 900 200", h);
		Assert.Contains("sound expSound", h.After("tap 900 200"));
		// A bomb whose line is gone bursts on an enemy ball.
		GameObject loose = (GameObject)Object.Instantiate(Throw.ball6.GetComponent<Bomb6>().kite.GetComponent<kite>().bomb, new Vector3(5, 3, 0), Quaternion.identity);
		Object.Instantiate(GameObject.Find("enemyCatapult").GetComponent<EnemyCata>().ball, new Vector3(5, 3.4f, 0), Quaternion.identity);
		h.Frames(10);
		Assert.True(loose == null);
		NoError(h);
	}

	[Fact]
	public void EveryShotLeavesDotsApartExceptFromTheSideLanesAndTheyGoWhenTheNextShotIsFired()
	{
		Host h = Stage(1, Fire(1) + "wait 1");
		List<Vector3> dots = Live("dot(Clone)").Select(d => d.transform.position).OrderBy(p => p.x).ToList();
		Assert.True(dots.Count > 5);
		for (int i = 1; i < dots.Count; i++) Assert.True(Vector3.Distance(dots[i - 1], dots[i]) >= 0.1f);
		Play.Run("wait 4", h);
		List<GameObject> first = Live("dot(Clone)");
		Assert.True(first.Count >= dots.Count);
		Play.Run(Fire(2) + "wait 0.5", h);
		Assert.All(first, d => Assert.True(d == null));
		Assert.Equal(3, Live("weapon_ball2(Clone)").Count);
		Assert.NotEmpty(Live("dot(Clone)"));
		Assert.All(Live("dot(Clone)"), d => Assert.Equal(0, d.transform.position.z, 3));
	}

	// ---- the rules ----
	// A blast at (7, 0.3): a wood block 0.5 away, a levitating rock 0.6 above (on the Ignore Raycast
	// layer), an iron plate 0.615 away along the ray to its centre and a general behind it. Fresh
	// targets take no impact damage in their first second.
	static float[] Blast(System.Func<ThrowStone, GameObject> shot)
	{
		Stage(1);
		GameObject prefab = shot(Throw);
		string[] names = { "wood", "levitating", "iron", "general" };
		Vector3[] at = { new Vector3(6.2f, 0.3f, 0), new Vector3(7, 1.3f, 0), new Vector3(7.6f, 0.6f, 0), new Vector3(8.1f, 0.5f, 0) };
		GameObject[] t = names.Select((n, i) => (GameObject)Object.Instantiate(GameObject.Find(n), at[i], Quaternion.identity)).ToArray();
		t[1].layer = 2;
		GameObject bomb = (GameObject)Object.Instantiate(prefab, new Vector3(7, 0.3f, 0), Quaternion.identity);
		bomb.rigidbody.useGravity = false;
		Engine.Frame();
		// The bomb's Update calls Exp each frame for half a second once its fuse is out.
		for (int i = 0; i < 45; i++)
		{
			if (i < 25) bomb.SendMessage("Exp");
			Engine.Frame();
		}
		Assert.Equal(2, t[1].layer);
		return t.Select(g => 150 - Hp(g)).ToArray();
	}

	[Fact]
	public void BombAndKiteBombBlastsFallOffWithDistanceAndSpareWhatIsShielded()
	{
		// 250 x (1 - distance / BombMaxRange 1), once, and nothing behind the iron.
		float[] want = { 125, 100, 96.3f, 0 };
		float[] bomb = Blast(t => t.ball4);
		float[] kite = Blast(t => t.ball6.GetComponent<Bomb6>().kite.GetComponent<kite>().bomb);
		for (int i = 0; i < 4; i++)
		{
			Assert.Equal(want[i], bomb[i], 1);
			Assert.Equal(want[i], kite[i], 1);
		}
		// The user's own objects in range count as hit: the user is down, the pad takes no aim.
		Host h = Stage(3);
		GameObject b = (GameObject)Object.Instantiate(Throw.ball4, new Vector3(1, 1.6f, 0), Quaternion.identity);
		b.rigidbody.useGravity = false;
		h.Frames(1);
		b.SendMessage("Exp");
		Play.Run("down 280 432\nmove 230 482", h);
		Assert.False(Joystick.isRay);
		Assert.DoesNotContain("sound drowSound", h.After("down 280 432"));
	}

	[Fact]
	public void BuckshotLanesAreZeroAndHalfAUnitAsideAndAnUntappedSideBallIsGoneWhereItLands()
	{
		// An aim on which the lower lane's z drifts a little in flight.
		Host h = Stage(1, Fire(2).Replace("230 482", "215 544") + "wait 0.5");
		List<GameObject> balls = Live("weapon_ball2(Clone)").OrderBy(b => b.transform.position.z).ToList();
		Assert.Equal(new[] { -0.5f, 0, 0.5f }, Lanes(balls));
		Assert.All(balls, b => Assert.Equal(balls[1].rigidbody.velocity, b.rigidbody.velocity));
		for (int i = 0; i < 200 && balls[1].rigidbody.velocity != Vector3.zero; i++) h.Frames(1);
		h.Frames(2);
		Assert.True(balls[0] == null && balls[2] == null);
		Assert.False(balls[1] == null);
		NoError(h);
	}
}
