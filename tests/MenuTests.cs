/*
 * Clicks or touches screen points in the main menu, modes, championship and track choice scenes.
 * Each test then checks the level the host was asked to open, the saved values and the scripts'
 * flags.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MenuTests {
	readonly Host host = new Host();

	static T One<T>() {
		return Host.All<T>().First();
	}

	[Fact]
	public void MainMenuButtonsSetTheModeAndOpenTheirScenes() {
		host.Do("scene mainMenu");
		// The buttons at 640 400 and 640 480 both open the garage and differ only in saving
		// isFreeRide as 1 or 0.
		Assert.Contains("level: garage", host.Do("click 640 400"));
		Assert.Equal(1, PlayerPrefs.GetInt("isFreeRide"));
		host.Do("scene mainMenu");
		Assert.Contains("level: garage", host.Do("click 640 480"));
		Assert.Equal(0, PlayerPrefs.GetInt("isFreeRide"));
		host.Do("scene mainMenu");
		Assert.False(One<mainMenuScript>().loadingEffect.activeSelf);
		Assert.Contains("no scene options", host.Do("click 640 560"));
		Assert.True(One<mainMenuScript>().loadingEffect.activeSelf);
		string exit = host.Do("click 900 40");
		Assert.Contains("ad: interstitial shown", exit);
		Assert.Contains("quit", exit);
	}

	[Fact]
	public void ModesSaveTheRaceIndexAndCampaignOnlyShowsANotice() {
		host.Do("scene modes");
		// Rows at y 150 and 350 save raceIndex 0 and 1 before going on to the garage; the row at
		// 550 only raises a notice that 480 300 dismisses.
		host.Do("click 800 150");
		Assert.Equal(("garage", 0), (host.level, PlayerPrefs.GetInt("raceIndex")));
		host.Do("scene modes");
		host.Do("click 800 350");
		Assert.Equal(("garage", 1), (host.level, PlayerPrefs.GetInt("raceIndex")));
		host.Do("scene modes");
		Assert.Contains("button coming soon", host.Do("click 800 550"));
		host.Do("click 480 300");
		Assert.False(One<modesMenuScript>().isComingSoon);
		host.Do("click 50 600");
		Assert.Equal("mainMenu", host.level);
	}

	[Fact]
	public void ChampionshipDialogBlocksTheMenuUntilAnswered() {
		host.Do("scene championship");
		Assert.Contains("picture yes", host.Do("touch 200 350"));
		// While the opening dialog is up, touches on the menu items and the back button leave the
		// level unchanged; only the touch at 650 200 closes it.
		host.Do("touch 200 250");
		host.Do("touch 100 40");
		Assert.Equal("championship", host.level);
		host.Do("touch 650 200");
		Assert.False(One<champMainScript>().isDialogBox);
		host.Do("touch 200 350");
		Assert.Contains("no scene selectDivision", host.Do("touch 300 200"));
		// Entering the division choice resets score and race progress to 0 and saves division c.
		Assert.Equal((0, 0, "c"), (PlayerPrefs.GetInt("playerScore"), PlayerPrefs.GetInt("playerRaceProgress"), (string)PlayerPrefs.values["division"]));
		host.Do("touch 200 250");
		Assert.Equal("garage", host.level);
		host.Do("scene championship");
		host.Do("touch 100 40");
		Assert.Equal("mainMenu", host.level);
	}

	[Fact]
	public void TrackChoiceOpensOnlyUnlockedTracks() {
		host.Do("pref track2 1");
		host.Do("scene choseTrack");
		choseMapScript map = One<choseMapScript>();
		// Track 0 is open with no key and track 1 stays locked without one, while track2 set to 1
		// opens index 2.
		Assert.Equal(("open 0", "locked 1", "open 2"), (map.tracks[0].normal.background.name, map.tracks[1].normal.background.name, map.tracks[2].normal.background.name));
		// Track buttons sit 160 px apart (160, 320, 480); the locked one at 320 neither changes
		// the level nor saves a location index.
		host.Do("click 320 80");
		Assert.Equal("choseTrack", host.level);
		Assert.False(PlayerPrefs.HasKey("locationIndex"));
		host.Do("click 480 80");
		Assert.Equal(("race", 2), (host.level, PlayerPrefs.GetInt("locationIndex")));
		host.Do("scene choseTrack");
		host.Do("click 160 80");
		Assert.Equal(("race", 0), (host.level, PlayerPrefs.GetInt("locationIndex")));
		host.Do("scene choseTrack");
		host.Do("click 50 600");
		Assert.Equal("garage", host.level);
	}
}
