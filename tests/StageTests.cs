// Stage 1 played through the example's host: start, HUD, aim and fire, damage and score, the
// arena's helpers, and the rules they rest on.
using System.Linq;
using UnityEngine;
using Xunit;

public class StageTests
{
	// MainMenu, the logo, Select, stage 1, the tutorial closed and the opening pan over.

	static Host Stage(string more = "") { return Play.Run(Play.ToStage + more); }

	/// <summary>
	/// Returns null once the named object is destroyed, which the score and barrel checks rely on.
	/// </summary>
	static GameObject Find(string name) { return GameObject.Find(name); }
	static float Hp(string name) { return Find(name).GetComponent<CheckHp>().hp; }
	static Camera Cam { get { return GameObject.FindWithTag("Mcam").camera; } }
	static string Texture(string name) { return Find(name).renderer.material.mainTexture.name; }

	// The textures an object shows over the next second.
	static string[] Textures(Host h, string name)
	{
		// Ten samples five frames apart, since a single read could miss an animation's frame.
		return Enumerable.Range(0, 10).Select(i => { h.Frames(5); return Texture(name); }).ToArray();
	}

	// Pull back from the pad (280, 432) by dx left and dy down, then let go.
	static string Shot(int dx, int dy) { return "down 280 432\nmove " + (280 - dx) + " " + (432 + dy) + "\nup\n"; }

	// Where an object stands on the screen, through the game camera.
	static string TapOn(GameObject g)
	{
		// World units per screen pixel: orthographicSize is half the view height, spread over 360
		// pixels; at size 5 an object 2 units right of the camera maps to 640 + 2 × 72 = 784.
		float unit = Cam.orthographicSize / 360f;
		Vector3 d = g.transform.position - Cam.transform.position;
		// Screen y grows downward, so the world height offset is subtracted from 360.
		return "tap " + (int)(640 + d.x / unit) + " " + (int)(360 - d.y / unit);
	}

	[Fact]
	public void StageStartsWithTutorialThenPansRightAndBackAndReplaySkipsThePan()
	{
		Host h = Play.Run("wait 3\ntap 640 400\nwait 1\ntap 110 240\nwait 1\nscreen");
		Assert.Contains("scene 2 Stage1", h.Output);
		Assert.Contains("sound gameBgm", h.Output);
		Assert.Contains("label sc_test01 0 0 1280 720", h.Screen());
		float x = Cam.transform.position.x;
		Play.Run("wait 1", h);
		// While the tutorial shows, the camera holds still.
		Assert.Equal(x, Cam.transform.position.x);
		Play.Run("tap 640 500\nwait 1.5", h);
		Assert.True(GameOption.isStart);
		// Closing the tutorial starts the pan: isStart is set and the camera has moved past x 8,
		// and four seconds later it is back below 5.
		Assert.True(Cam.transform.position.x > 8);
		Play.Run("wait 4", h);
		Assert.False(GameOption.isStart);
		Assert.True(Cam.transform.position.x < 5);
		// The option button, then its replay button: no tutorial, no pan, zoomed out at once.
		Play.Run("tap 1226 50\nwait 1\ntap 1226 144\nwait 0.1\nscreen", h);
		Assert.Equal("scene 2 Stage1", h.Output.Last(l => l.StartsWith("scene")));
		Assert.False(GameOption.isStart);
		Assert.Equal(5, Cam.orthographicSize);
		Assert.DoesNotContain(h.Screen(), l => l.Contains("sc_test01"));
		Assert.DoesNotContain(h.Output, l => l.StartsWith("error"));
	}

	[Fact]
	public void HudShowsStageScoreWeaponsItemSlotsShopAndHearts()
	{
		var s = Stage("screen").Screen();
		Assert.Contains(s, l => l.StartsWith("label rom1"));
		Assert.Contains(s, l => l.StartsWith("label hypen"));
		Assert.Contains(s, l => l.StartsWith("label n1 "));
		Assert.Contains(s, l => l.StartsWith("label p0 "));
		Assert.Contains(s, l => l.StartsWith("label s0 "));
		foreach (string icon in new[] { "icon_ball 26", "icon_buck 154", "icon_iron 282" })
			Assert.Contains(s, l => l.StartsWith("label " + icon));
		// Labels ending in 128 64 "n" are counts: the three base weapons at 3 and the six empty
		// item slots at 0.
		Assert.Equal(3, s.Count(l => l.EndsWith("128 64 \"3\"")));
		Assert.Equal(6, s.Count(l => l.EndsWith("128 64 \"0\"")));
		Assert.Contains("button ui_shop_slot 397 605 102 102", s);
		Assert.Contains("label ht 38 108 64 64", s);
		Assert.Contains("label - 102 108 128 64 \"20\"", s);
	}

	[Fact]
	public void AimedShotFliesAlongTheAimAndTheCameraFollowsThenPansBackDragsAndZooms()
	{
		Host h = Stage("down 280 432\nmove 200 512");
		Assert.Contains("sound drowSound", h.After("down 280 432"));
		// 80 left and 80 down gives a 45-degree aim; power 6 is the cap the limit test also
		// reaches.
		Assert.Equal(45, Joystick.rote.z, 1);
		Assert.Equal(6, Joystick.power);
		Play.Run("up\nwait 0.3", h);
		Assert.Equal("sound shootSound", h.After("up")[0]);
		// 12 units a second at 45 degrees: 8.49 along x.
		Rigidbody ball = Find("weapon_ball1(Clone)").rigidbody;
		Assert.Equal(8.49f, ball.velocity.x, 2);
		// Firing takes one of the three in the first base slot.
		Assert.Equal(2, GameOption.bBtnN[0]);
		Play.Run("wait 1.2", h);
		// Mid-flight the camera trails the ball by at most 0.3 units; later it pans back below x
		// 5.
		Assert.InRange(ball.transform.position.x - Cam.transform.position.x, 0, 0.3f);
		Play.Run("wait 12", h);
		Assert.True(Cam.transform.position.x < 5);
		float x = Cam.transform.position.x, size = Cam.orthographicSize;
		// Dragging 300 pixels to the left moves the camera more than 2 units to the right.
		Play.Run("down 900 300\nmove 600 300\nup\nwait 1", h);
		Assert.True(Cam.transform.position.x > x + 2);
		Play.Run("scroll 1\nscroll 1", h);
		// Each scroll step shrinks the size by 0.1; thirty steps either way stop at the bounds 3
		// and 5.
		Assert.Equal(size - 0.2f, Cam.orthographicSize, 3);
		Play.Run(string.Concat(Enumerable.Repeat("scroll 1\n", 30)), h);
		Assert.Equal(3, Cam.orthographicSize);
		Play.Run(string.Concat(Enumerable.Repeat("scroll -1\n", 30)), h);
		Assert.Equal(5, Cam.orthographicSize);
	}

	[Fact]
	public void ShotDestroysTheSoldierScores500UbiCheersAndATapMakesTheGeneralCry()
	{
		// Shot(50, 120) pulls 50 left and 120 down, the aim that hits the soldier.
		Host h = Stage(Shot(50, 120) + "wait 3\nscreen");
		Assert.Null(Find("soldier"));
		Assert.Equal(500, GameMain.score);
		// The score's digit label s5 at 1100 50 shows the 500.
		Assert.Contains(h.Screen(), l => l.StartsWith("label s5 1100 50"));
		Assert.Contains("win", Textures(h, "ubi"));
		// The tap position comes from the general's world position through the current camera.
		string tap = TapOn(Find("general"));
		Play.Run("wait 3\n" + tap, h);
		Assert.Contains(h.After(tap), l => l.StartsWith("sound war"));
		Assert.Contains("win", Textures(h, "ch_general"));
		Assert.DoesNotContain(h.Output, l => l.StartsWith("error"));
	}

	[Fact]
	public void HelpersFollowAnimateRemoveEffectsAndBlinkTheHint()
	{
		Host h = Stage();
		Assert.Equal("img_bg01", Texture("background"));
		Assert.Equal("f1", Texture("Ground"));
		float bg = Find("background").transform.position.x;
		Play.Run("down 900 300\nmove 600 300\nup\nwait 1", h);
		// The background follows the camera's move, by more than 1 unit here.
		Assert.True(Find("background").transform.position.x > bg + 1);
		Assert.Contains("idle1", Textures(h, "ubi"));
		Assert.Contains("idle1", Textures(h, "ch_soldier"));
		Assert.True(Textures(h, "ubi").Distinct().Count() > 1);
		Assert.True(Textures(h, "ch_soldier").Distinct().Count() > 1);
		Play.Run("down 280 432\nmove 250 500", h);
		Vector3 head = Find("arrowhead(Clone)").transform.position;
		Assert.Equal("attack1", Texture("ubi"));
		Play.Run("move 200 512", h);
		// Moving the aim moves the arrowhead with it.
		Assert.NotEqual(head, Find("arrowhead(Clone)").transform.position);
		// The second weapon (t2) sets the beginner hint blinking on the stages 1..8.
		Play.Run("up\nwait 2\ntap 192 650\n" + Shot(80, 80) + "wait 0.8\nscreen", h);
		Assert.Contains("label chobo 512 104 256 256", h.Screen());
		Play.Run("wait 0.3\nscreen", h);
		Assert.Contains("label - 512 104 256 256", h.Screen());
		GameObject fx = null;
		// Polls for up to 500 frames for an object whose name starts with fx_.
		for (int i = 0; i < 500 && fx == null; i++)
		{
			h.Frames(1);
			fx = Engine.Live().FirstOrDefault(g => g.name.StartsWith("fx_"));
		}
		// The effect lives through 49 more frames and is gone two frames later; Unity's overloaded
		// == reads a destroyed object as null.
		h.Frames(49);
		Assert.False(fx == null);
		h.Frames(2);
		Assert.True(fx == null);
	}

	// ---- the rules ----
	[Fact]
	public void DamageTexturesChangeAt90And40PercentOfHp()
	{
		Host h = Stage();
		GameObject wood = Find("wood");
		// Damage adds up: 14, 15, 89 and 90 taken of the 150 hp the blast test also counts from,
		// leaving 136 (above 90%), 135 (90%), 61 (above 40%) and 60 (40%).
		string[] steps = { "14", "1", "74", "1" }, want = { "wood", "dis2txt", "dis2txt", "dis3txt" };
		for (int i = 0; i < 4; i++)
		{
			wood.SendMessage("Damage", float.Parse(steps[i]));
			h.Frames(1);
			Assert.Equal(want[i], Texture("wood"));
		}
	}

	[Fact]
	public void ShotDamagesOnceDirectlyAndByImpactOnlyAfterTheTargetsFirstSecond()
	{
		Host h = Stage();
		GameObject prefab = GameObject.FindWithTag("User").GetComponent<ThrowStone>().ball;
		// The first copy is placed now and aged 1.1 seconds before its hits; fresh is placed just
		// before them.
		GameObject wood = (GameObject)Object.Instantiate(Find("wood"), new Vector3(6, 0.3f, 0), Quaternion.identity);
		Play.Run("wait 1.1", h);
		GameObject fresh = (GameObject)Object.Instantiate(wood, new Vector3(8, 0.3f, 0), Quaternion.identity);
		foreach (GameObject target in new[] { wood, fresh })
		{
			Vector3 p = target.transform.position;
			GameObject ball = (GameObject)Object.Instantiate(prefab, new Vector3(p.x - 0.55f, p.y, 0), Quaternion.identity);
			ball.rigidbody.velocity = new Vector3(3, 0, 0);
			h.Frames(2);
			// Apart for a step, then again: a new contact, impact only.
			ball.transform.position = new Vector3(p.x - 0.55f, p.y, 0);
			ball.rigidbody.velocity = Vector3.zero;
			h.Frames(1);
			ball.rigidbody.velocity = new Vector3(3, 0, 0);
			h.Frames(2);
		}
		// The aged copy lost both the direct hit and the impact; the fresh one, under a second
		// old, lost only the direct hit.
		Assert.Equal(40, wood.GetComponent<CheckHp>().hp, 0);
		Assert.Equal(100, fresh.GetComponent<CheckHp>().hp, 0);
		// A ball come to rest on the barrel's edge hits it once.
		Object.Instantiate(prefab, new Vector3(12.99f, 1.3f, 0), Quaternion.identity);
		Play.Run("wait 0.5", h);
		float hp = Hp("barrel");
		Play.Run("wait 1.5", h);
		// Hurt within half a second, then unchanged over the next 1.5 seconds: one hit despite the
		// lasting contact.
		Assert.True(hp < 150);
		Assert.Equal(hp, Hp("barrel"));
	}

	[Fact]
	public void BarrelBlastFallsOffWithDistanceAndSparesWhatStandsBehindTheIron()
	{
		Host h = Stage();
		Find("wood").layer = 2;
		Find("barrel").SendMessage("Damage", 150f);
		Play.Run("wait 0.1", h);
		Assert.Contains("sound expSound", h.After("wait 0.1"));
		Play.Run("wait 1.5", h);
		Assert.Null(Find("barrel"));
		float wood = 150 - Hp("wood"), iron = 150 - Hp("iron"), general = 150 - Hp("general");
		// 250 x (1 - distance / BombMaxRange 1) to each, once; the wood is back on its own layer.
		Assert.Equal(136.5f, wood, 1);
		// For example, 136.5 = 250 × (1 − 0.454), so the wood stands about 0.45 from the barrel
		// and the iron about 0.72.
		Assert.Equal(68.9f, iron, 1);
		Assert.Equal(2, Find("wood").layer);
		// The general, behind the iron, takes under 10.
		Assert.True(general < 10, "general " + general);
	}

	[Fact]
	public void LevitatingAndHingedTargetsFallOnceHurtBelow90Percent()
	{
		Host h = Stage();
		Find("levitating").SendMessage("Damage", 10f);
		Play.Run("wait 1", h);
		// 10 damage leaves it floating at 2.5; 5 more, 15 in all, drops it to about 0.4.
		Assert.Equal(2.5f, Find("levitating").transform.position.y, 2);
		Find("levitating").SendMessage("Damage", 5f);
		Play.Run("wait 1.5", h);
		Assert.Equal(0.4f, Find("levitating").transform.position.y, 1);
		// Hurting the post frees the rock hinged to it.
		Find("post").SendMessage("Damage", 15f);
		Play.Run("wait 1.5", h);
		Assert.Null(Find("hinged").hingeJoint);
		Assert.Equal(0.3f, Find("hinged").transform.position.y, 1);
		// The rock falls to 0.3 with its hinge gone, while the damaged post itself stays at 1.5.
		Assert.Equal(1.5f, Find("post").transform.position.y, 1);
	}

	[Fact]
	public void DestroyedTargetsScoreByTypeAndTheTestBoxCountsWithoutError()
	{
		Host h = Stage();
		var want = new[] { ("soldier", 500), ("general", 1000), ("wood", 100), ("levitating", 150), ("iron", 200) };
		foreach (var (name, score) in want)
		{
			int before = GameMain.score;
			Find(name).SendMessage("Damage", 1000f);
			h.Frames(2);
			// Each kill adds its type's score within two frames.
			Assert.Equal(before + score, GameMain.score);
		}
		// With the soldier and the general gone, no enemy remains.
		Assert.Equal(0, Joystick.maxEnemy);
		int dis = Joystick.disNum;
		// A ball at 20 units a second into the test box near x 19.3 removes the box and raises
		// disNum by one.
		GameObject ball = (GameObject)Object.Instantiate(GameObject.FindWithTag("User").GetComponent<ThrowStone>().ball, new Vector3(19.3f, 0.4f, 0), Quaternion.identity);
		ball.rigidbody.velocity = new Vector3(20, 0, 0);
		h.Frames(3);
		Assert.Null(Find("testBox"));
		Assert.Equal(dis + 1, Joystick.disNum);
		Assert.DoesNotContain(h.Output, l => l.StartsWith("error"));
	}

	[Fact]
	public void AimPowerAndAngleStayWithinTheirLimits()
	{
		Host h = Stage("down 280 432\nmove 278 433");
		// A 2-pixel pull still gives power 1, the floor.
		Assert.Equal(1, Joystick.power);
		Play.Run("move 0 700", h);
		Assert.Equal(6, Joystick.power);
		Play.Run("move 280 600", h);
		Assert.Equal(90, Joystick.rote.z, 1);
		// Straight down clamps to 90 degrees and straight left to 0; a pull down and right stays
		// within 0..90, and one up and left clamps to 0.
		Play.Run("move 100 432", h);
		Assert.Equal(0, Joystick.rote.z, 1);
		Play.Run("move 400 600", h);
		Assert.InRange(Joystick.rote.z, 0, 90);
		Play.Run("move 100 300", h);
		Assert.Equal(0, Joystick.rote.z, 1);
	}

	[Fact]
	public void AnEmptySlotHandsOverToTheNextWeapon()
	{
		// Three shots spend the first slot's 3, and selection passes to b2, with its weapon t2 and
		// the select frame over the second slot.
		Host h = Stage(string.Concat(Enumerable.Repeat(Shot(80, 80) + "wait 1\n", 3)) + "wait 0.6\nscreen");
		Assert.Equal(0, GameOption.bBtnN[0]);
		Assert.Equal("b2", GameOption.useBtn);
		Assert.Equal("t2", GameOption.WeaponStyle);
		Assert.Contains(h.Screen(), l => l.StartsWith("label ui_Select 128 592"));

		// The third slot emptied with the first spent hands over to the second's last shot.
		Play.Run("wait 2\ntap 320 656", h);
		GameOption.bBtnN[1] = 1;
		GameOption.bBtnN[2] = 1;
		Play.Run(Shot(80, 80) + "wait 1", h);
		Assert.Equal("b2", GameOption.useBtn);
		Assert.Equal(GameOption.bBtn[1], GameOption.WeaponStyle);
	}
}
