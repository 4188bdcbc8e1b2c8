/*
 * Seeds saved values, opens the garage and clicks its buttons through the host, then reads the
 * garage script's fields, the saved values and the level asked for. Browsing, the next button and
 * buying are each checked in their own test. Preferences are set before the scene command so the
 * garage reads them when it opens.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GarageTests {
	readonly Host host = new Host();

	static changeCarScript Garage() {
		return Host.All<changeCarScript>().First();
	}

	[Fact]
	public void BrowsingShowsTheMoneyAndOneCarAtATimeWithWrap() {
		host.Do("pref playerMoney 1500");
		host.Do("pref car2open 0");
		host.Do("pref car3open 1");
		host.Do("scene garage");
		Assert.Equal("1500$", Garage().playerMoneyText.text);
		// With car2open 0 and car3open 1, the flags are {0,1,0,1}: index 0 is open with no key,
		// and index 3 has no key set and counts as locked.
		Assert.Equal(new[] { 0, 1, 0, 1 }, Garage().carLocked);
		// Back from index 0 wraps to index 3, the last of four cars; two forward clicks then pass
		// index 0 (0$) and reach index 1 (2000$, LOCKED).
		host.Do("click 60 280");
		Assert.Equal(3, Garage().carIndex);
		host.Do("click 880 280");
		Assert.Equal(("0$", ""), (Garage().carPrice.text, Garage().lockedText.text));
		host.Do("click 880 280");
		Assert.Equal(1, Garage().carIndex);
		Assert.Equal(("2000$", "LOCKED"), (Garage().carPrice.text, Garage().lockedText.text));
		// Only the clone of the car on show stays in the scene while browsing.
		Assert.Equal(new[] { "car2(Clone)" }, GameObject.scene.Where(g => g.name.EndsWith("(Clone)")).Select(g => g.name));
		host.Do("click 50 600");
		Assert.Equal("mainMenu", host.level);
	}

	[Fact]
	public void NextGoesOnOnlyWithAnOpenCarToTheModesScene() {
		host.Do("pref isFreeRide 1");
		host.Do("scene garage");
		host.Do("click 880 280");
		// Index 1 is locked here, so the click on next opens nothing and the level stays the
		// garage.
		Assert.DoesNotContain("button next", host.Do("click 850 600"));
		Assert.Equal("garage", host.level);
		host.Do("click 60 280");
		host.Do("click 850 600");
		Assert.Equal(("race", 0), (host.level, PlayerPrefs.GetInt("carIndex")));
		host.Do("pref isFreeRide 0");
		host.Do("scene garage");
		host.Do("click 850 600");
		Assert.Equal("choseTrack", host.level);
	}

	[Fact]
	public void BuyingWithEnoughMoneyOpensTheCarForGood() {
		host.Do("pref playerMoney 5000");
		host.Do("scene garage");
		host.Do("click 880 280");
		Assert.Contains("picture buy this car?", host.Do("click 480 250"));
		host.Do("click 320 380");
		// 5000 minus the 2000 price leaves 3000, and a reopened garage shows index 1 unlocked, so
		// the purchase is kept in the saved values.
		Assert.Equal((3000, "3000$", ""), (PlayerPrefs.GetInt("playerMoney"), Garage().playerMoneyText.text, Garage().lockedText.text));
		host.Do("scene garage");
		Assert.Equal(0, Garage().carLocked[1]);
		host.Do("click 880 280");
		host.Do("click 850 600");
		Assert.Equal(("choseTrack", 1), (host.level, PlayerPrefs.GetInt("carIndex")));
	}

	[Fact]
	public void NotEnoughMoneyOrNoBuysNothing() {
		host.Do("pref playerMoney 1500");
		host.Do("scene garage");
		host.Do("click 880 280");
		Assert.Contains("picture not enough money", host.Do("click 480 250"));
		host.Do("click 320 380");
		Assert.True(Garage().isNotEnough);
		Assert.DoesNotContain("picture not enough money", host.Do("click 480 400"));
		// 2000 exactly meets the price, but answering no at 600 380 keeps the money, the lock and
		// the absent car2open key.
		host.Do("pref playerMoney 2000");
		host.Do("scene garage");
		host.Do("click 880 280");
		host.Do("click 480 250");
		Assert.DoesNotContain("picture buy this car?", host.Do("click 600 380"));
		Assert.Equal((2000, 1, false), (PlayerPrefs.GetInt("playerMoney"), Garage().carLocked[1], PlayerPrefs.HasKey("car2open")));
	}
}
