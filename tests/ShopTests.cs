// The shop, purchases, item slots, hearts, the activity's answers and the ad banner.
// The billing stand-in never pays: a purchase completes only where a test plays the activity's
// answer, sending AndroidLog, FreeCharge or Review to the GameManager.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopTests
{
	/// <summary>
	/// Taps the in-stage shop slot and waits for the shop to open.
	/// </summary>
	const string OpenShop = "tap 448 656\nwait 0.5\n";
	/// <summary>
	/// Buy is the shop's purchase button; Yes and No answer the price dialog it opens.
	/// </summary>
	const string Buy = "tap 1078 65", Yes = "tap 547 528", No = "tap 731 528";
	/// <summary>
	/// Pulls 80 pixels left and 80 down from the pad, the 45-degree, power-6 aim the stage tests
	/// check, then waits two seconds.
	/// </summary>
	const string Shot = "down 280 432\nmove 200 512\nup\nwait 2\n";

	// The shop's cards: barrier, t2..t6, set200, set500, heart and the three empty ones.
	static string Card(int i) { return "tap " + (124 + 204 * (i % 6)) + " " + (i < 6 ? 236 : 473); }

	/// <summary>
	/// Plays an answer from the activity: the named method with value, sent to the object tagged
	/// GameManager.
	/// </summary>
	static void Answer(string method, string value) { GameObject.FindWithTag("GameManager").SendMessage(method, value); }

	// Arranges the six saved item slots, each "weapon count" or "" for an empty one.
	static void Slots(params string[] slots)
	{
		// All six slots are written; entries past the arguments, and "" ones, become an empty name
		// with count 0, while "t4 5" becomes weapon t4 with 5.
		for (int i = 0; i < 6; i++)
		{
			string[] s = (i < slots.Length ? slots[i] : "").Split(' ');
			PlayerPrefs.SetString("iBtn" + i, s[0]);
			PlayerPrefs.SetInt("iBtnN" + i, s.Length > 1 ? int.Parse(s[1]) : 0);
		}
	}

	/// <summary>
	/// An empty slot reads as "" whatever its count; a filled one reads as "weapon count", the same
	/// form Slots takes.
	/// </summary>
	static string Slot(int i) { string w = PlayerPrefs.GetString("iBtn" + i); return w == "" ? "" : w + " " + PlayerPrefs.GetInt("iBtnN" + i); }

	[Fact]
	public void ShopButtonShowsTwelvePricedCardsATapMarksOneAndTheButtonClosesIt()
	{
		Host h = Play.Run(Play.ToStage + OpenShop + "screen");
		Assert.Contains("sound shopSound", h.Since("tap 448 656"));
		var s = h.Screen();
		Assert.Equal(12, s.Count(l => l.StartsWith("button itemBack ")));
		string[] names = { "Barrier", "Buck", "Iron", "Bomb", "Boo", "Kite", "Set", "Set", "Heart", "Empty", "Empty", "Empty" };
		string[] prices = { "1w", "1w", "1w", "1w", "1w", "1w", "1w", "2w", "1w", "0w", "0w", "0w" };
		// Each card contributes its price label and then its name label, so the expected order
		// runs font_1w, font_Barrier, font_1w, font_Buck and so on.
		var want = names.Select((n, i) => new[] { "font_" + prices[i], "font_" + n }).SelectMany(p => p);
		Assert.Equal(want, s.Where(l => l.StartsWith("label font_")).Select(l => l.Split(' ')[1]));
		// Card(3) taps 736 236, the fourth card; the selection frame drawn at 658 with width 160
		// is centred on that tap.
		Play.Run(Card(3) + "\nwait 0.6\nscreen", h);
		Assert.Contains("sound itemSound", h.After(Card(3)));
		Assert.Contains("label ui_itemSelect 658 124 160 224", h.Screen());
		Play.Run("tap 1226 50\nscreen", h);
		Assert.Contains("sound clickSound", h.After("tap 1226 50"));
		Assert.False(GameOption.shop_Open);
		Assert.DoesNotContain(h.Screen(), l => l.StartsWith("button itemBack "));
	}

	[Fact]
	public void BuyShowsThePriceYesCallsTheStoreWhichGrantsNothingAndUnbuyableCardsSoundOneError()
	{
		Host h = Play.Run(Play.ToStage + OpenShop + Card(1) + "\n" + Buy + "\nscreen");
		Assert.Contains(h.Screen(), l => l.StartsWith("label w1000 "));
		Play.Run(Yes + "\nwait 1", h);
		Assert.Contains("android call_IAB buckshot", h.After(Yes));
		// The store call grants nothing by itself: no slot is filled and no buyed key is written.
		Assert.Equal("", Slot(0));
		Assert.False(PlayerPrefs.HasKey("buyed"));
		Play.Run(Card(7) + "\n" + Buy + "\nscreen", h);
		Assert.Contains(h.Screen(), l => l.StartsWith("label w2000 "));
		Play.Run(No + "\nscreen", h);
		Assert.DoesNotContain(h.Screen(), l => l.StartsWith("button yes "));
		Assert.DoesNotContain(h.After(No), l => l.StartsWith("android"));
		// An empty card, then the barrier once bought: one error sound, no store call.
		Play.Run(Card(9) + "\n" + Buy + "\nwait 1", h);
		// Exactly one errorSound line from the empty card's buy attempt.
		Assert.Single(h.Since(Card(9)), "sound errorSound");
		PlayerPrefs.SetString("barbuy", "ok");
		Play.Run(Card(0) + "\n" + Buy + "\n" + Yes + "\nwait 1", h);
		Assert.Single(h.Since(Card(0)), "sound errorSound");
		Assert.DoesNotContain(h.Since(Card(0)), l => l.StartsWith("android"));
		Assert.DoesNotContain(h.Output, l => l.StartsWith("error"));
	}

	[Fact]
	public void StoreAnswersLoadTheWeaponRevivedALostStageAndRebuildTheBarrier()
	{
		Host h = Play.Run(Play.ToStage);
		// With all three base counts at 0, the stage is lost within a second.
		GameOption.bBtnN[0] = GameOption.bBtnN[1] = GameOption.bBtnN[2] = 0;
		Play.Run("wait 1", h);
		Assert.True(GameMain.lose);
		Answer("AndroidLog", "Ironshot");
		Play.Run("wait 0.5", h);
		Assert.Contains("sound buySound", h.Since("wait 1"));
		Assert.False(GameMain.lose);
		// The Ironshot answer puts 10 t3 into the first empty slot, selects that slot as i1 and
		// loads its weapon, clearing the loss.
		Assert.Equal("t3 10", Slot(0));
		Assert.Equal("i1", GameOption.useBtn);
		Assert.Equal("t3", GameOption.WeaponStyle);
		Assert.Equal("ok", PlayerPrefs.GetString("buyed"));
		Play.Run(Shot, h);
		Assert.Equal("t3 9", Slot(0));
		Answer("AndroidLog", "barrier");
		GameObject barrier = GameObject.FindWithTag("barrier");
		Assert.Equal("ok", PlayerPrefs.GetString("barbuy"));
		Assert.Equal(new Vector3(6, 6, 3), barrier.transform.localScale);
		// Barrier keeps count private, so it is read by reflection; the rebuilt barrier has 5.
		Assert.Equal(5, typeof(Barrier).GetField("count", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(barrier.GetComponent<Barrier>()));
		Assert.DoesNotContain(h.Output, l => l.StartsWith("error"));
	}

	[Fact]
	public void AFilledSlotLoadsItsWeaponEachShotTakesOneAsAShopItemAndTheLastClearsIt()
	{
		Host h = Play.Run(Play.ToStage);
		Answer("AndroidLog", "Bomb");
		// Bomb fills the first slot with t4 10; the tap at 576 656, the middle of that slot's 538
		// 611 77 77 square, selects it with a click sound.
		Play.Run("tap 64 656\ntap 576 656", h);
		Assert.Contains("sound clickSound", h.After("tap 576 656"));
		Assert.Equal("i1", GameOption.useBtn);
		Assert.Equal("t4", GameOption.WeaponStyle);
		Play.Run(Shot, h);
		Assert.Equal("t4 9", Slot(0));
		// Only the item slot pays for the shot: the first base count stays at 3, and useShopTem
		// records that a shop item was used.
		Assert.Equal(3, GameOption.bBtnN[0]);
		Assert.True(GameMain.useShopTem);
		// With one left, the next shot empties the slot: its name clears and its label shows "-"
		// at 538 611.
		PlayerPrefs.SetInt("iBtnN0", 1);
		Play.Run(Shot + "screen", h);
		Assert.Equal("", Slot(0));
		Assert.Contains("label - 538 611 77 77", h.Screen());
		Assert.DoesNotContain(h.Output, l => l.StartsWith("error"));
	}

	[Fact]
	public void HeartsStartAt20EachShotCostsOneAndWithNoneLeftAimingShowsTheEmptyBallAndNoShotGoes()
	{
		Host h = Play.Run(Play.ToStage);
		Assert.Equal(20, PlayerPrefs.GetInt("ht"));
		Play.Run(Shot, h);
		Assert.Equal(19, PlayerPrefs.GetInt("ht"));
		Assert.Equal(2, GameOption.bBtnN[0]);
		PlayerPrefs.SetInt("ht", 0);
		// The screen is taken while still aiming, before up, to catch the empty ball.
		Play.Run("down 280 432\nmove 200 512\nscreen\nup\nwait 2", h);
		Assert.Contains("label ballEmpty 512 324 256 58", h.Screen());
		Assert.Equal(2, GameOption.bBtnN[0]);
		Assert.Equal(0, PlayerPrefs.GetInt("ht"));
	}

	[Fact]
	public void FreeChargeAddsOnlyNewPointsAsBuckshotAndReviewGrantsItsItem()
	{
		Host h = Play.Run("wait 3");
		// After a store answer has topped up a weapon already in a slot, a free charge still puts
		// its buckshot into the first empty one.
		Slots("t4 5");
		// Bomb tops up the existing t4 5 to 15 rather than taking a new slot.
		Answer("AndroidLog", "Bomb");
		Answer("FreeCharge", "30");
		// freeChargePoint keeps the highest total seen: a repeated 30 adds nothing and 35 adds
		// only 5, as the toasts show; the 30 + 5 buckshot land in slot 1 as t2 35.
		Answer("FreeCharge", "30");
		Answer("FreeCharge", "35");
		// Review grants 10 of its item into the next empty slot and sets review to 1.
		Answer("Review", "t3");
		Assert.Equal(new[] { "android ToastMessage 30", "android ToastMessage 5" }, h.Output.Where(l => l.StartsWith("android ToastMessage")));
		Assert.Equal("t4 15", Slot(0));
		Assert.Equal("t2 35", Slot(1));
		Assert.Equal(35, PlayerPrefs.GetInt("freeChargePoint"));
		Assert.Equal("t3 10", Slot(2));
		Assert.Equal(1, PlayerPrefs.GetInt("review"));
	}

	[Fact]
	public void BannerIsFetchedWhileOnlineAndOpensItsUrlUntilSomethingIsBought()
	{
		// The banner covers 0 0 640 86, so tap 320 40 falls inside it and opens its url.
		Host h = Play.Run("wait 3\ntap 640 400\nwait 1\nscreen\ntap 320 40");
		Assert.Contains(h.Output, l => l.StartsWith("fetch ") && l.EndsWith("banner.png ok"));
		Assert.Contains("button banner 0 0 640 86", h.Screen());
		Assert.Equal(new[] { "url http://www.publisher.example/index.html" }, h.After("tap 320 40"));
		PlayerPrefs.SetString("buyed", "ok");
		Play.Run("tap 90 630\nwait 1\ntap 640 400\nwait 1\nscreen", h);
		Assert.DoesNotContain(h.Since("tap 90 630"), l => l.StartsWith("fetch"));
		Assert.DoesNotContain(h.Screen(), l => l.Contains(" 0 0 640 86"));
		// With no network the fetch fails and the banner shows the empty texture, until it is back.
		h = Play.Run("network off\nwait 3\ntap 640 400\nwait 1\nscreen");
		Assert.Contains(h.Output, l => l.StartsWith("fetch ") && l.EndsWith("banner.png failed"));
		// The empty name in "button  0 0 640 86" is the empty texture.
		Assert.Contains("button  0 0 640 86", h.Screen());
		Play.Run("network on\ntap 90 630\nwait 1", h);
		Assert.Contains(h.After("wait 1"), l => l.EndsWith("banner.png ok"));
		// VelneDex's own conditions, met by the saved values at start.
		foreach (string saved in new[] { "iBtnN3=151", "barbuy=ok ad1_stage=1 ht=21" })
		{
			h = new Host();
			// Date is today as a yyMMdd integer, written before the host's boot reads the saved
			// values.
			PlayerPrefs.SetInt("Date", int.Parse(DateTime.Now.ToString("yyMMdd")));
			foreach (string kv in saved.Split(' '))
			{
				string[] p = kv.Split('=');
				// Values of "ok" are saved as strings and the rest as integers.
				if (p[1] == "ok") PlayerPrefs.SetString(p[0], p[1]);
				else PlayerPrefs.SetInt(p[0], int.Parse(p[1]));
			}
			Play.Run("wait 3", h);
			Assert.Equal("ok", PlayerPrefs.GetString("buyed"));
			// From the logo scene on there is no fetch: each saved set marks the game as bought.
			Assert.DoesNotContain(h.Output.SkipWhile(l => l != "scene 98 Logo"), l => l.StartsWith("fetch"));
		}
	}

	// ---- the rules ----
	[Fact]
	public void BuyItemTopsUpTheMatchingSlotElseFillsTheFirstEmptyAndWithAllSixFullGrantsNothing()
	{
		Play.Run("wait 3");
		Slots("t3 5", "", "t2 4");
		Answer("AndroidLog", "buckshot");
		Answer("AndroidLog", "Bomb");
		// buckshot is t2 and tops up slot 2 from 4 to 14; Bomb, t4, finds no match and fills the
		// first empty slot, 1, with 10; slot 0 is untouched.
		Assert.Equal(new[] { "t3 5", "t4 10", "t2 14", "", "", "" }, Enumerable.Range(0, 6).Select(Slot));
		Slots("t3 1", "t3 1", "t3 1", "t3 1", "t3 1", "t3 1");
		Answer("AndroidLog", "Kite");
		Assert.All(Enumerable.Range(0, 6), i => Assert.Equal("t3 1", Slot(i)));
	}

	[Fact]
	public void SetsAddTwoOrFiveOfEachWeaponToItsSlotOrTheFirstEmpty()
	{
		Play.Run("wait 3");
		Slots("", "t4 3");
		Answer("AndroidLog", "Itemset1");
		// Itemset1 gives 2 of each of t2..t6: t2 takes empty slot 0, t4 tops up slot 1 from 3 to
		// 5, and t3, t5 and t6 fill slots 2 to 4 in order.
		Assert.Equal(new[] { "t2 2", "t4 5", "t3 2", "t5 2", "t6 2", "" }, Enumerable.Range(0, 6).Select(Slot));
		Answer("AndroidLog", "Itemset2");
		Assert.Equal(new[] { "t2 7", "t4 10", "t3 7", "t5 7", "t6 7", "" }, Enumerable.Range(0, 6).Select(Slot));
	}

	[Fact]
	public void ProductNamesMapBothWays()
	{
		Host h = Play.Run("wait 3\ntap 640 400\nwait 1\ntap 180 630\nwait 0.5");
		// Cards 1 to 7 and then 0 give the store names in the order of names; no purchase follows
		// from the calls alone.
		foreach (int c in new[] { 1, 2, 3, 4, 5, 6, 7, 0 }) Play.Run(Card(c) + "\n" + Buy + "\n" + Yes, h);
		string[] names = { "buckshot", "Ironshot", "Bomb", "Boomerang", "Kite", "Itemset1", "Itemset2", "barrier" };
		Assert.Equal(names.Select(n => "android call_IAB " + n), h.Output.Where(l => l.StartsWith("android call_IAB")));
		Assert.False(PlayerPrefs.HasKey("buyed"));
		foreach (string n in names.Concat(new[] { "Stage package" })) Answer("AndroidLog", n);
		// Each weapon gets 10 from its own answer, 2 from Itemset1 and 5 from Itemset2, 17 in all;
		// Stage package opens the add-on at 1.
		Assert.Equal(new[] { "t2 17", "t3 17", "t4 17", "t5 17", "t6 17", "" }, Enumerable.Range(0, 6).Select(Slot));
		Assert.Equal("ok", PlayerPrefs.GetString("barbuy"));
		Assert.Equal(1, PlayerPrefs.GetInt("ad1_stage"));
		Assert.DoesNotContain(h.Output, l => l.StartsWith("error"));
	}

	[Fact]
	public void HeartsRefillTo20OnALaterDayOnlyWhenBelow20()
	{
		Host h = Play.Run("wait 3");
		int today = int.Parse(DateTime.Now.ToString("yyMMdd")), yesterday = int.Parse(DateTime.Now.AddDays(-1).ToString("yyMMdd"));
		// Each case is the saved date, the hearts, the expected hearts and the expected date: a
		// later day refills only below 20 and then stamps today, while 25 stays and keeps
		// yesterday's date.
		foreach (var (date, ht, want, wantDate) in new[] { (yesterday, 5, 20, today), (yesterday, 25, 25, yesterday), (today, 5, 5, today) })
		{
			PlayerPrefs.SetInt("Date", date);
			PlayerPrefs.SetInt("ht", ht);
			h.Frames(2);
			Assert.Equal(want, PlayerPrefs.GetInt("ht"));
			Assert.Equal(wantDate, PlayerPrefs.GetInt("Date"));
		}
	}
}
