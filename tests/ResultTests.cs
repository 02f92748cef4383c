// The end of a stage played through the example's host: win, bonus roulette, lose, the result
// buttons and the in-stage options, then the rules they rest on.
using System.Linq;
using UnityEngine;
using Xunit;

public class ResultTests
{
	// Three full-power shots on stage 1: the soldier, then the iron plate and the general.
	const string Shots = "down 280 432\nmove 226 549\nup\nwait 3\ndown 280 432\nmove 215 544\nup\nwait 3\ndown 280 432\nmove 215 544\nup\nwait 6\n";
	// The weakest shot, falling short of every target.
	const string Weak = "down 280 432\nmove 278 433\nup\nwait 3\n";
	const string Panel = "label scoreBack 496 120 288 288";

	// A fresh game on stage n (1..8, opened by the saved progress) of the base set or on the
	// bought add-on's stage 1, the tutorial closed and the opening pan over.
	static Host Stage(int n = 1, bool addOn = false)
	{
		Host h = Play.Run("wait 3");
		if (n > 1) PlayerPrefs.SetInt("stage", n);
		Play.Run("tap 640 400\nwait 1", h);
		if (addOn) GameObject.FindWithTag("GameManager").SendMessage("AndroidLog", "Stage package");
		return Play.Run((addOn ? "wait 0.1\ntap 1180 630\n" : "") + "tap " + (111 + (n - 1) * 147) + " 240\nwait 1\ntap 640 500\nwait 5", h);
	}

	// The soldier and the general destroyed through their own Damage, then time for the result.
	static Host Win(Host h)
	{
		foreach (string n in new[] { "soldier", "general" }) GameObject.Find(n).SendMessage("Damage", 1000f);
		return Play.Run("wait 3\nscreen", h);
	}

	static int Count(Host h, string label) { return h.Screen().Count(l => l.StartsWith("label " + label + " ")); }
	static string Pref(string key) { return PlayerPrefs.GetString(key); }
	static void NoError(Host h) { Assert.DoesNotContain(h.Output, l => l.StartsWith("error")); }

	[Fact]
	public void ClearingStageOneShowsThePanelAndSavesScoreStarsAndTheNextStage()
	{
		Host h = Play.Run("wait 3\ntap 640 400\nwait 1\ntap 110 240\nwait 1\ntap 640 500\nwait 5\n" + Shots + "screen\nprefs");
		Assert.Contains("sound laughMSound", h.Since("wait 6"));
		var s = h.Screen();
		Assert.Contains("label ubiWIn 85 130 480 360", s);
		Assert.Contains(Panel, s);
		Assert.Contains("label n1 688 139 36 48", s);
		// 1700 for the soldier, the iron and the general, and 6 weapons of 9 left: 61700.
		foreach (string d in new[] { "6 648", "1 672", "7 696", "0 720", "0 744" })
		{
			Assert.Contains("label p" + d + " 223 24 36", s);
			Assert.Contains("label s" + d + " 272 24 36", s);
		}
		Assert.Equal(2, Count(h, "star"));
		Assert.Equal(1, Count(h, "star_e"));
		var prefs = h.After("prefs");
		Assert.Contains("score1 61700", prefs);
		Assert.Contains("1star 2", prefs);
		Assert.Contains("stage 2", prefs);
		NoError(h);
	}

	[Fact]
	public void FirstClearOfStageSixSpinsTheRouletteAndATapKeepsTheShownItem()
	{
		Host h = Win(Stage(6));
		Assert.Contains("label bItem 534 72 213 71", h.Screen());
		Assert.DoesNotContain(Panel, h.Screen());
		Play.Run("wait 0.5\nscreen", h);
		string item = "t" + h.Screen().Single(l => l.EndsWith(" 602 234 77 77")).Substring(7, 1);
		Play.Run("tap 640 360\nwait 0.5\nscreen", h);
		Assert.Contains("sound buySound", h.Since("tap 640 360"));
		Assert.Equal(item, Pref("iBtn0"));
		Assert.Equal(1, PlayerPrefs.GetInt("iBtnN0"));
		Assert.Contains("label bTouch 480 477 320 85", h.Screen());
		Assert.DoesNotContain(Panel, h.Screen());
		// Released, a second tap closes it and the panel shows; the next clear spins no more.
		Play.Run("tap 640 360\nwait 0.5\nscreen", h);
		Assert.Contains(Panel, h.Screen());
		Assert.False(GameMain.bonuss);
		Assert.Equal(7, PlayerPrefs.GetInt("stage"));
		Win(Play.Run("tap 640 464\nwait 1", h));
		Assert.Contains(Panel, h.Screen());
		NoError(h);
	}

	[Fact]
	public void SpendingEveryWeaponLosesAndABoughtItemTakesTheLossBack()
	{
		Host h = Stage();
		Play.Run(string.Concat(Enumerable.Repeat(Weak, 9)) + "wait 3\nscreen", h);
		Assert.True(GameMain.lose);
		Assert.Contains("sound laughESound", h.Output);
		Assert.Contains("label ubiLose1 85 120 480 360", h.Screen());
		Assert.Contains("label zozoWIn 715 120 480 360", h.Screen());
		Assert.Contains("button ui_setup_btn_stage 384 400 128 128", h.Screen());
		Assert.DoesNotContain("button ui_setup_btn_next 768 400 128 128", h.Screen());
		// The store answers a paid buckshot: ten shots in the first item slot, the loss gone.
		GameObject.FindWithTag("GameManager").SendMessage("AndroidLog", "buckshot");
		Play.Run("wait 0.5\nscreen", h);
		Assert.False(GameMain.lose);
		Assert.Equal("t2", GameOption.WeaponStyle);
		Assert.Equal(10, PlayerPrefs.GetInt("iBtnN0"));
		Assert.DoesNotContain(h.Screen(), l => l.StartsWith("label ubiLose"));
		NoError(h);
	}

	[Fact]
	public void ResultButtonsGoToSelectReplayWithoutThePanAndNextUntilStage48()
	{
		Host h = Win(Stage());
		Assert.Contains("button ui_setup_btn_next 768 400 128 128", h.Screen());
		Play.Run("tap 832 464\nwait 0.1", h);
		Assert.Contains("scene 3 Stage2", h.After("tap 832 464"));
		Win(Play.Run("tap 640 500\nwait 5", h));
		Play.Run("tap 640 464\nwait 0.1\nscreen", h);
		Assert.Contains("scene 3 Stage2", h.After("tap 640 464"));
		Assert.False(GameOption.isStart);
		Assert.False(GameOption.tutorial);
		Assert.Equal(5, GameObject.FindWithTag("Mcam").camera.orthographicSize);
		Win(h);
		Play.Run("tap 448 464", h);
		Assert.Contains("scene 1 Select", h.After("tap 448 464"));
		// Stage 48 of either set, cleared before (no roulette): no next button.
		foreach (string set in new[] { "", "tap 1180 630\n" })
		{
			h = Play.Run("wait 3");
			PlayerPrefs.SetInt("stage", 49);
			PlayerPrefs.SetInt("ad1_stage", 49);
			Win(Play.Run("tap 640 400\nwait 1\n" + set + "down 800 400\nmove 600 400\nup\nwait 0.5\ntap 1141 500\nwait 6", h));
			Assert.Contains(h.Output, l => l == (set == "" ? "scene 49 Stage48" : "scene 97 AddOnStage48"));
			Assert.Contains(Panel, h.Screen());
			Assert.DoesNotContain(h.Screen(), l => l.StartsWith("button ui_setup_btn_next"));
		}
		NoError(h);
	}

	[Fact]
	public void InStageOptionsOpenSelectTutorialSoundAndReplayAndClearAResult()
	{
		// During the opening pan neither the replay nor the option button reacts.
		Host h = Play.Run("wait 3\ntap 640 400\nwait 1\ntap 110 240\nwait 1\ntap 640 500\nwait 1\ntap 1226 144\ntap 1226 50\nwait 0.5\nscreen");
		Assert.DoesNotContain(h.Since("tap 1226 144"), l => l.StartsWith("scene"));
		Assert.DoesNotContain(h.Screen(), l => l.StartsWith("button ui_setup_btn_tuto"));
		Play.Run("wait 4\ntap 1226 50\nwait 1\nscreen", h);
		foreach (string b in new[] { "stage 1190 202", "tuto 1190 295", "sound 1190 389" })
			Assert.Contains("button ui_setup_btn_" + b + " 72 72", h.Screen());
		Play.Run("tap 1226 331\nwait 1\nscreen", h);
		Assert.Contains("label sc_test01 0 0 1280 720", h.Screen());
		Assert.Equal(0, Time.timeScale);
		Play.Run("tap 640 500\ntap 1226 50\nwait 1\ntap 1226 425\nwait 0.5\nscreen", h);
		Assert.True(GameOption.soundOff);
		Assert.Contains("label ui_btn_soundX 1190 389 72 72", h.Screen());
		Play.Run("tap 1226 425\ntap 1226 144\nwait 1", h);
		Assert.False(GameOption.soundOff);
		Assert.Contains("scene 2 Stage1", h.After("tap 1226 144"));
		Play.Run("tap 1226 50\nwait 1\ntap 1226 238\nwait 0.1", h);
		Assert.Contains("scene 1 Select", h.After("tap 1226 238"));
		// A win goes while the options are open; a loss while the options or the shop are open.
		h = Win(Stage());
		Play.Run("tap 1226 50\nwait 0.5\nscreen", h);
		Assert.DoesNotContain(h.Screen(), l => l.StartsWith("label ubiWIn"));
		Assert.DoesNotContain(Panel, h.Screen());
		Play.Run("tap 1226 50\nwait 1\nscreen", h);
		Assert.Contains(Panel, h.Screen());
		h = Stage();
		GameOption.bBtnN = new[] { 0, 0, 0 };
		Play.Run("wait 1\nscreen", h);
		Assert.Contains(h.Screen(), l => l.StartsWith("label ubiLose"));
		Play.Run("tap 448 656\nwait 0.5\nscreen", h);
		Assert.True(GameOption.shop_Open);
		Assert.DoesNotContain(h.Screen(), l => l.StartsWith("label ubiLose"));
		NoError(h);
	}

	// ---- the rules ----
	[Fact]
	public void ClearScoreAddsTenThousandAnUnusedWeaponAndALowerOneKeepsTheBest()
	{
		Host h = Stage();
		GameMain.bWaeponUsed = 2;
		Win(h);
		Assert.Equal(71500, PlayerPrefs.GetInt("score1"));
		// Replayed with a best of 95000: the clear shows 91500, the best stays.
		PlayerPrefs.SetInt("score1", 95000);
		Win(Play.Run("tap 640 464\nwait 1", h));
		Assert.Equal(95000, PlayerPrefs.GetInt("score1"));
		foreach (string d in new[] { "9 648", "5 672", "0 696", "0 720", "0 744" })
			Assert.Contains("label p" + d + " 223 24 36", h.Screen());
		foreach (string d in new[] { "9 648", "1 672", "5 696", "0 720", "0 744" })
			Assert.Contains("label s" + d + " 272 24 36", h.Screen());
	}

	[Fact]
	public void StarsFollowTheWeaponsUsedAndShopItemsAndAreNeverLowered()
	{
		Host h = Stage();
		// saved before, weapons used, shop item used, saved after, stars drawn
		var cases = new[] { (0, 1, false, 3, 3), (0, 4, false, 2, 2), (0, 0, true, 2, 2), (0, 5, false, 1, 1), (3, 5, false, 3, 1), (2, 5, false, 2, 1), (3, 4, false, 3, 2) };
		foreach (var (before, used, shop, after, drawn) in cases)
		{
			PlayerPrefs.SetInt("1star", before);
			GameMain.bWaeponUsed = used;
			GameMain.useShopTem = shop;
			Win(h);
			Assert.Equal(after, PlayerPrefs.GetInt("1star"));
			Assert.Equal(drawn, Count(h, "star"));
			Assert.Equal(3 - drawn, Count(h, "star_e"));
			Play.Run("tap 640 464\nwait 1", h);
		}
	}

	[Fact]
	public void BonusGoesToTheMatchingSlotElseTheFirstEmptyAndNowhereWhenAllSixAreFull()
	{
		Host h = Stage(6);
		string[][] slots = { new[] { "", "t2", "t3", "t4", "t5", "t6" }, new[] { "t1", "", "", "t1", "t1", "t1" }, Enumerable.Repeat("t1", 6).ToArray() };
		foreach (string[] before in slots)
		{
			PlayerPrefs.SetInt("stage", 6);
			for (int k = 0; k < 6; k++)
			{
				PlayerPrefs.SetString("iBtn" + k, before[k]);
				PlayerPrefs.SetInt("iBtnN" + k, before[k] == "" ? 0 : 3);
			}
			Win(h);
			string item = "t" + h.Screen().Single(l => l.EndsWith(" 602 234 77 77")).Substring(7, 1);
			Play.Run("tap 640 360", h);
			Assert.Contains("sound buySound", h.After("tap 640 360"));
			int slot = before[0] == "" ? int.Parse(item.Substring(1)) - 1 : before[1] == "" ? 1 : -1;
			for (int k = 0; k < 6; k++)
			{
				Assert.Equal(k == slot && before[k] == "" ? item : before[k], Pref("iBtn" + k));
				Assert.Equal(k != slot ? (before[k] == "" ? 0 : 3) : before[k] == "" ? 1 : 4, PlayerPrefs.GetInt("iBtnN" + k));
			}
			Play.Run("wait 0.1\ntap 640 360\nwait 0.1\ntap 640 464\nwait 1", h);
		}
	}

	[Fact]
	public void AddOnSavesItsOwnKeysAndScoresOnlyTheUnusedWeapons()
	{
		Host h = Win(Stage(1, true));
		Assert.Contains("scene 50 AddOnStage1", h.Output);
		Assert.Equal(90000, PlayerPrefs.GetInt("ad1_score1"));
		Assert.Equal(3, PlayerPrefs.GetInt("ad1_1star"));
		Assert.Equal(2, PlayerPrefs.GetInt("ad1_stage"));
		Assert.False(PlayerPrefs.HasKey("score1") || PlayerPrefs.HasKey("1star") || PlayerPrefs.HasKey("stage"));
		NoError(h);
	}
}
