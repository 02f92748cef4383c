// The stage select screen.
using System.Linq;
using UnityEngine;
using Xunit;

public class SelectTests
{
	const string ToSelect = "wait 3\ntap 640 400\nwait 1\n";
	const string AddOn = "tap 1180 630\n";

	/// <summary>
	/// Writes prefs, a space-separated list of key=value integers such as "stage=3 1star=3", after
	/// the boot but before entering Select, so the screen reads them as it opens; an empty string
	/// writes nothing.
	/// </summary>
	static Host Select(string prefs = "")
	{
		Host h = Play.Run("wait 3");
		foreach (string kv in prefs.Split(' ', System.StringSplitOptions.RemoveEmptyEntries))
			PlayerPrefs.SetInt(kv.Split('=')[0], int.Parse(kv.Split('=')[1]));
		return Play.Run("tap 640 400\nwait 1", h);
	}

	[Fact]
	public void NewGameShowsStageOneOpenAndTheRestLocked()
	{
		Host h = Play.Run(ToSelect + "screen\ntap 250 240\ntap 110 240");
		var castles = h.Screen().Where(l => l.Contains(" ui_castle ")).ToList();
		Assert.Equal(new[] { "button ui_castle 60 180 102 122" }, castles.Where(l => l.StartsWith("button")));
		// Field 2 of a line like "button ui_castle 60 180 102 122" is its x; 24 of the 48 castles
		// lie within 0..1279, the first page.
		Assert.Equal(24, castles.Count(l => int.Parse(l.Split(' ')[2]) is >= 0 and < 1280));
		Assert.Equal(48, castles.Count);
		Assert.Contains("label n1 98 266 26 31", h.Screen());
		// A locked castle answers with no output at all.
		Assert.Empty(h.After("tap 250 240"));
		Assert.Contains(h.Since("tap 110 240"), l => l.StartsWith("scene 2 "));
	}

	[Fact]
	public void DragsTurnThePages()
	{
		// A 200-pixel drag to the left turns to page two, where the same spot holds a locked
		// castle and the page dot sits at 644 instead of 594.
		Host h = Play.Run(ToSelect + "down 800 400\nmove 600 400\nup\nwait 0.5\nscreen");
		var page2 = h.Screen();
		Assert.Contains("label ui_castle 60 180 102 122", page2);
		Assert.Contains("label dottxt 644 615 42 42", page2);
		Play.Run("down 600 400\nmove 800 400\nup\nwait 0.5\nscreen", h);
		Assert.Contains("button ui_castle 60 180 102 122", h.Screen());
		Assert.Contains("label dottxt 594 615 42 42", h.Screen());
	}

	[Fact]
	public void ReturnGoesToTheMenuAndItemOpensTheShop()
	{
		Host h = Play.Run(ToSelect + "tap 180 630\nwait 0.5");
		Assert.Contains("sound shopSound", h.Since("tap 180 630"));
		Assert.True(GameOption.shop_Open);
		h = Play.Run(ToSelect + "tap 90 630\nwait 0.5");
		Assert.Contains("scene 0 MainMenu", h.Since("tap 90 630"));
	}

	[Fact]
	public void LockedAddOnIsBoughtOnlyWhenTheStoreAnswersPaid()
	{
		Host h = Play.Run(ToSelect + AddOn + "screen");
		Assert.Contains(h.Screen(), l => l.StartsWith("label packTxt "));
		Play.Run("tap 700 520\nscreen", h);
		Assert.DoesNotContain(h.Screen(), l => l.StartsWith("label packTxt "));

		// The first tap opens the purchase prompt and the second confirms it; the store call alone
		// leaves ad1_stage at 0 and the lock showing.
		Play.Run(AddOn + "tap 540 520\ntap 540 520\nwait 0.5\nscreen", h);
		Assert.Contains("android call_IAB Stage package", h.After("tap 540 520"));
		Assert.Equal(0, PlayerPrefs.GetInt("ad1_stage"));
		Assert.Contains("button addonLock 1148 600 72 72", h.Screen());

		// The activity's paid answer, sent directly; after it the add-on opens with stage 1 as its
		// only castle button.
		GameObject.FindWithTag("GameManager").SendMessage("AndroidLog", "Stage package");
		Play.Run("wait 0.1\nscreen\ntap 110 240", h);
		Assert.Contains("label rom2 1105 618 36 36", h.Screen());
		Assert.Single(h.Screen(), l => l.StartsWith("button ui_castle "));
		Assert.Contains(h.Since("tap 110 240"), l => l.StartsWith("scene 50 "));
	}

	[Fact]
	public void ClearedStagesShowTheirStarsAndLaterOnesNoButton()
	{
		// stage=3 leaves stages 1 and 2 cleared with 3 and 1 stars, stage 3 open and stage 4
		// locked, so the stars drawn are 3+1 filled and 0+2 empty.
		Host h = Select("stage=3 1star=3 2star=1");
		Play.Run("screen", h);
		var s = h.Screen();
		Assert.Contains("button ui_castledestory03 60 180 102 122", s);
		Assert.Contains("button ui_castledestory01 207 180 102 122", s);
		Assert.Contains("button ui_castle 354 180 102 122", s);
		Assert.Contains("label ui_castle 501 180 102 122", s);
		Assert.Equal(4, s.Count(l => l.StartsWith("label star ")));
		Assert.Equal(2, s.Count(l => l.StartsWith("label star_e ")));
	}

	[Fact]
	public void AddOnProgressCountsEvenBelowTheBaseProgress()
	{
		Host h = Select("stage=10 ad1_stage=3");
		Play.Run(AddOn + "screen", h);
		// Castle buttons without "addon" in the line number 3, following ad1_stage rather than the
		// base stage 10.
		Assert.Equal(3, h.Screen().Count(l => l.StartsWith("button ui_castle") && !l.Contains("addon")));
		// The stage number at the top shows the add-on progress, 3, once the set is switched.
		Assert.Contains("label n3 637 23 41 51", h.Screen());
	}
}
