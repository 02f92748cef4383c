// Boot, the main menu, its options and the sounds.
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// Three seconds carry the boot past the logo scene to the main menu; each script in this class
	/// starts with it.
	/// </summary>
	const string Boot = "wait 3\n";
	/// <summary>
	/// Opens the menu's option panel and gives it a second, so the panel's buttons answer the taps
	/// that follow.
	/// </summary>
	const string OptionButton = "tap 1220 50\nwait 1\n";

	/// <summary>
	/// Index of the first output line equal to line as a whole, searching from from onward; -1 when
	/// absent, so the ordering checks below fail on a missing line.
	/// </summary>
	static int IndexOf(Host h, string line, int from = 0) { return h.Output.IndexOf(line, from); }

	[Fact]
	public void BootShowsTheLogoThenTheMenuWithItsMusicAndKeepsOneManager()
	{
		Host h = Play.Run(Boot + "tap 640 400\nwait 1\ntap 90 630\nwait 1\nworld");
		int logo = IndexOf(h, "scene 98 Logo");
		int menu = IndexOf(h, "scene 0 MainMenu", logo);
		// The logo must come after index 0, where the echoed boot command sits, and the menu after
		// the logo.
		Assert.True(logo > 0 && menu > logo);
		Assert.True(IndexOf(h, "sound mainmenuSound", menu) > menu);
		// Since rather than After, so a scene line printed during the following wait still counts.
		Assert.Contains("scene 0 MainMenu", h.Since("tap 90 630"));
		// After the return to the menu, the world dump must hold exactly one GameManager line.
		Assert.Single(h.After("world"), l => l.StartsWith("GameManager GameManager"));
	}

	[Fact]
	public void MainMenuDrawsBlinksAndAnswersItsButtons()
	{
		Host h = Play.Run(Boot + "screen");
		var first = h.Screen();
		Assert.Contains("label backdrop1 0 0 1280 720", first);
		Assert.Contains(first, l => l.StartsWith("label backdrop2 "));
		h.Run(new[] { "wait 0.5", "screen" });
		// The click label blinks: half a second later its presence must differ from the first
		// screen, whichever state that one caught.
		Assert.NotEqual(first.Any(l => l.StartsWith("label click ")), h.Screen().Any(l => l.StartsWith("label click ")));

		h.Run(new[] { "tap 1100 460", "tap 1100 570", "tap 50 50", "tap 50 160", "tap 640 400" });
		Assert.Equal(new[] { "url http://www.developer.example/index.asp" }, h.After("tap 1100 460").Take(1));
		Assert.Equal("url http://www.publisher.example", h.After("tap 1100 570")[0]);
		Assert.Equal("android goKaKaoLinkAd", h.After("tap 50 50")[0]);
		Assert.Equal("android call_TNK", h.After("tap 50 160")[0]);
		Assert.Contains("scene 1 Select", h.Since("tap 640 400"));
	}

	[Fact]
	public void OptionPanelTogglesSoundExitsAndOpensTheComic()
	{
		Host h = Play.Run(Boot + OptionButton + "screen");
		Assert.Contains("button exit 1190 216 72 72", h.Screen());
		h.Run(new[] { "tap 1220 150", "tap 1220 240", "tap 1220 330" });
		Assert.Empty(h.After("tap 1220 150"));
		Assert.True(GameOption.soundOff);
		Assert.Equal("android onBackPressed", h.After("tap 1220 240").Single());
		Assert.Equal("url http://www.comics.example/comic.html", h.After("tap 1220 330").Single());
		// The same host carries on; with the network off, the exit button quits instead of calling
		// the activity.
		Play.Run("network off\ntap 1220 240", h);
		Assert.Equal("quit", h.After("tap 1220 240").Single());

		Play.Run("network on\nkey escape", h);
		Assert.Equal("android onBackPressed", h.After("key escape").Single());
		Play.Run("wait 2.5\nnetwork off\nkey escape", h);
		Assert.Equal("quit", h.After("key escape").Single());
	}

	[Fact]
	public void MusicFollowsTheSceneAndEffectsFollowTheMessagesUnlessSoundIsOff()
	{
		Host h = Play.Run(Boot + OptionButton + "tap 640 400\nwait 1\ntap 110 240\nwait 1");
		Assert.Equal("sound clickSound", h.After("tap 1220 50").First());
		Assert.Contains("sound gameBgm", h.Since("tap 110 240"));

		h = Play.Run(Boot + OptionButton + "tap 1220 150\ntap 1220 50\ntap 640 400\nwait 1\ntap 110 240\nwait 1");
		Assert.DoesNotContain(h.After("tap 1220 150"), l => l.StartsWith("sound"));
		Assert.Contains("sound gameBgm muted", h.Since("tap 110 240"));
		Assert.DoesNotContain(h.Since("tap 110 240"), l => l == "sound selectSound");
	}
}
