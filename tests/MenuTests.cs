using UnityEngine;
using Xunit;

public class MenuTests {
	[Fact]
	public void FreeRideSetsTheModeAndOpensTheGarage() {
		PlayerPrefs.DeleteAll();
		GameObject menu = new GameObject("menu");
		mainMenuScript script = menu.AddComponent<mainMenuScript>();
		script.mainTexture = new GameObject("background").AddComponent<GUITexture>();
		script.loadingEffect = new GameObject("loading effect");
		menu.SendMessage("Start", null);
		Assert.False(script.loadingEffect.activeSelf);

		GUI.click = new Vector2(640, 400);
		menu.SendMessage("OnGUI", null);

		Assert.Equal(1, PlayerPrefs.GetInt("isFreeRide"));
		Assert.True(script.loadingEffect.activeSelf);
		Assert.Equal("garage", Application.loadedLevelName);
	}
}
