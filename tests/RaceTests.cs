/*
 * Loads the race, free ride and car selection scenes, then drives them with triggers, hits, keys,
 * touches and frames. The checks cover the spawned car, HUD, damage, pause, cameras, trailer,
 * sounds and finger gestures. Some tests set velocities, wheel rpm or trailer input on components
 * directly and then step frames so the scene scripts react.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests {
	readonly Host host = new Host();

	static T One<T>() {
		return Host.All<T>().First();
	}

	static GameObject Car() {
		return One<mainSceneScript>().currentVhicle;
	}

	[Fact]
	public void RaceSpawnsTheSavedCarAndWiresItUp() {
		// carIndex is zero-based, so 2 spawns car3; cameraFar sets the far clip plane, and
		// isButtons 0 hides buttonLeft and clears the controller's isButtons.
		host.Do("pref carIndex 2");
		host.Do("pref cameraFar 500.5");
		host.Do("pref isButtons 0");
		Assert.Contains("ad: interstitial loaded", host.Do("scene race"));
		mainSceneScript race = One<mainSceneScript>();
		GameObject car = Car();
		Assert.Equal("car3(Clone)", car.name);
		Assert.Contains(car.transform.position, race.playerResps.Select(p => p.transform.position));
		Assert.Equal((race.compas, race.start), (car.GetComponent<CarControl>().compas, car.GetComponent<CarControl>().target));
		Assert.Equal("Mobile", car.GetComponent<CarDynamics>().controller);
		Assert.Equal(car.transform, race.camera.GetComponent<CarCameras>().target);
		Assert.Equal(500.5f, race.camera.GetComponent<Camera>().farClipPlane);
		Assert.True(car.GetComponent<CarDynamics>().skidmarks);
		Assert.Equal(race.buttonUp, car.GetComponent<MobileCarController>().throttleButton.texture);
		Assert.False(race.buttonLeft.gameObject.activeSelf || car.GetComponent<MobileCarController>().isButtons);
	}

	[Fact]
	public void RaceDefaultsAndTheFreeRideHud() {
		host.Do("scene race");
		// With no saved carIndex the race spawns car1 and writes carIndex 0, and the far clip
		// falls back to 200.
		Assert.Equal(("car1(Clone)", 0), (Car().name, PlayerPrefs.GetInt("carIndex")));
		Assert.Equal(200, One<mainSceneScript>().camera.GetComponent<Camera>().farClipPlane);
		Assert.True(One<mainSceneScript>().buttonLeft.gameObject.activeSelf);
		Assert.True(One<mainSceneScript>().compas.activeSelf);
		host.Do("scene freeride");
		Assert.False(One<mainSceneScript>().compas.activeSelf || One<mainSceneScript>().timerTexture.gameObject.activeSelf || One<mainSceneScript>().timeToWinText.gameObject.activeSelf);
	}

	[Fact]
	public void CheckpointsLeadToTheFinishAndAQuickRaceIsWon() {
		host.Do("scene race");
		host.Do("trigger Start");
		CarControl control = Car().GetComponent<CarControl>();
		Assert.Equal("checkpoint", control.target.name);
		// Ten frames at the default 0.02 s step add 0.2 s to the race clock.
		host.Do("frames 10");
		Assert.Equal(0.2f, One<mainSceneScript>().gameTime, 2);
		// Each checkpoint trigger moves the car's target on, here from the checkpoint to the
		// Finish.
		host.Do("trigger checkpoint");
		Assert.Equal("Finish", control.target.name);
		Assert.Contains("button you won", host.Do("trigger Finish"));
		// A win with no saved location index saves track1 as 1, the key form the track choice
		// reads to unlock a track.
		Assert.Equal(1, PlayerPrefs.GetInt("track1"));
		Assert.True(Car().GetComponent<MobileCarController>().isGameOver);
		string won = host.Do("click 480 320");
		Assert.Contains("ad: interstitial shown", won);
		Assert.Equal("choseTrack", host.level);
	}

	[Fact]
	public void ASlowRaceIsLostAndUnlocksNothing() {
		host.Do("scene race");
		host.Do("trigger Start");
		// 1501 frames at 0.02 s give 30.02 s of race time, and reaching the finish after that
		// counts as a loss that saves no track.
		host.Do("frames 1501");
		string lost = host.Do("trigger Finish");
		Assert.Contains("picture you lost", lost);
		Assert.DoesNotContain("button you won", lost);
		Assert.False(PlayerPrefs.HasKey("track1"));
		Assert.True(Car().GetComponent<MobileCarController>().isGameOver);
	}

	[Fact]
	public void TheHudShowsTheCarSpeedInKilometresPerHour() {
		host.Do("scene race");
		Car().GetComponent<Rigidbody>().velocity = new Vector3(3, 0, 4);
		// A velocity of (3, 0, 4) is 5 m/s, and 5 × 3.6 gives the 18 km/h the HUD prints.
		Assert.Contains("speed 18 ", host.Do("frames 1"));
	}

	[Fact]
	public void HitsTakeHitPointsUntilTheCarDiesAndTheLossOffersMenuOrRestart() {
		host.Do("scene race");
		// From 1000 hit points, a hit of 30 leaves 970 and spawns sparks, and 955 more leaves 15
		// and turns on smoke. A further 20 would give -5, but the car dies with hit points at -1
		// and fire on.
		host.Do("hit 30");
		Assert.Equal(970, Car().GetComponent<CarControl>().hitPoints);
		Assert.Contains(GameObject.scene, g => g.name == "sparks(Clone)");
		host.Do("hit 955");
		Assert.True(Car().GetComponent<CarControl>().smoke.activeSelf);
		host.Do("hit 20");
		CarControl control = Car().GetComponent<CarControl>();
		Assert.Equal((-1f, false, true), (control.hitPoints, control.isAlife, control.fire.activeSelf));
		host.Do("frames 1");
		Assert.True(Car().GetComponent<MobileCarController>().isGameOver);
		Assert.True(One<mainSceneScript>().youLoose.gameObject.activeSelf);
		// Restart at 320 380 reopens the race and menu at 600 380 opens the main menu, each after
		// an interstitial; hit 1001 is enough to kill the car in one blow.
		Assert.Contains("ad: interstitial shown", host.Do("click 320 380"));
		Assert.Equal("race", host.level);
		host.Do("hit 1001");
		Assert.Contains("ad: interstitial shown", host.Do("click 600 380"));
		Assert.Equal("mainMenu", host.level);
	}

	[Fact]
	public void SlowOrLowHitsDoNoHarm() {
		host.Do("scene race");
		// Neither a hit of 2 nor a hit of 30 with the extra -0.4 argument takes hit points or
		// makes sparks.
		host.Do("hit 2");
		host.Do("hit 30 -0.4");
		Assert.Equal(1000, Car().GetComponent<CarControl>().hitPoints);
		Assert.DoesNotContain(GameObject.scene, g => g.name == "sparks(Clone)");
	}

	[Fact]
	public void SparksAreDestroyedOnceTheirLifeTimeHasPassed() {
		host.Do("scene race");
		host.Do("hit 30");
		// Sparks are still present after 40 frames (0.8 s) and gone after 20 more (1.2 s in all),
		// so their lifetime ends between the two.
		host.Do("frames 40");
		Assert.Contains(GameObject.scene, g => g.name == "sparks(Clone)");
		host.Do("frames 20");
		Assert.DoesNotContain(GameObject.scene, g => g.name == "sparks(Clone)");
	}

	[Fact]
	public void MudSlowsTheCarAndAPickupUnlocksACar() {
		host.Do("scene race");
		host.Do("trigger mud");
		Assert.Equal(5, Car().GetComponent<Rigidbody>().drag);
		host.Do("leave mud");
		Assert.Equal(0.01f, Car().GetComponent<Rigidbody>().drag);
		// The jeep2open pickup saves car2open as 1, the key the garage reads for index 1, removes
		// its own collider and shows a notice that a click dismisses.
		Assert.Contains("button car found", host.Do("trigger jeep2open"));
		Assert.Equal(1, PlayerPrefs.GetInt("car2open"));
		Assert.DoesNotContain(Host.All<Collider>(), c => c.name == "jeep2open");
		Assert.DoesNotContain("button car found", host.Do("click 480 320"));
	}

	[Fact]
	public void HoldingPauseStopsTimeUntilPlayOrExit() {
		host.Do("scene race");
		// A short touch on the pause spot leaves time running; only a hold opens the pause menu
		// and sets timeScale to 0.
		host.Do("touch 900 600");
		Assert.Equal(1, Time.timeScale);
		Assert.Contains("picture pause menu", host.Do("hold 900 600"));
		Assert.Equal(0, Time.timeScale);
		// Play at 600 230 and exit at 350 230 both show an interstitial and set timeScale back to
		// 1.
		Assert.Contains("ad: interstitial shown", host.Do("touch 600 230"));
		Assert.Equal((1f, false), (Time.timeScale, One<mainSceneScript>().isPaused));
		host.Do("hold 900 600");
		Assert.Contains("ad: interstitial shown", host.Do("touch 350 230"));
		Assert.Equal(("garage", 1f), (host.level, Time.timeScale));
	}

	[Fact]
	public void PauseReadsTouchesOnlyOnAndroid() {
		host.Do("scene race");
		Application.platform = RuntimePlatform.LinuxPlayer;
		host.Do("hold 900 600");
		Assert.False(One<mainSceneScript>().isPaused);
	}

	[Fact]
	public void CameraKeysCycleCamerasAndToggleTheMiniMap() {
		host.Do("scene race");
		GameObject[] cameras = One<cameraControl>().cameras;
		// C switches between the two cameras, enabling one and disabling the other; M toggles the
		// mini-map camera and stops time while it is on.
		host.Do("key C");
		Assert.Equal((false, true), (cameras[0].GetComponent<Camera>().enabled, cameras[1].GetComponent<Camera>().enabled));
		host.Do("key C");
		Assert.Equal((true, false), (cameras[0].GetComponent<Camera>().enabled, cameras[1].GetComponent<Camera>().enabled));
		host.Do("key M");
		Assert.Equal((true, 0f), (One<miniMapCameraControl>().camera.enabled, Time.timeScale));
		host.Do("key M");
		Assert.Equal((false, 1f), (One<miniMapCameraControl>().camera.enabled, Time.timeScale));
	}

	[Fact]
	public void ChaseCameraFollowsTheSavedCar() {
		host.Do("pref carIndex 2");
		host.Do("scene selectCar");
		// One frame lets the follow script take car3 for carIndex 2 and place the main camera at
		// (20, 2.5, -10).
		host.Do("frames 1");
		Transform camera = Camera.main.transform;
		Assert.Equal("car3", camera.GetComponent<followTargetCar>().target.name);
		Assert.Equal(new Vector3(20, 2.5f, -10).ToString(), camera.position.ToString());
	}

	[Fact]
	public void TrailerBrakesAgainstTravelAndLowersItsLegWhileUncoupled() {
		host.Do("scene race");
		TrailerControl trailer = One<TrailerControl>();
		Assert.Equal((10000f, trailer.COM.localPosition), (trailer.rigidbody.mass, trailer.rigidbody.centerOfMass));
		Assert.Equal(2500, trailer.wColAll[0].sidewaysFriction.extremumValue);
		foreach (WheelCollider wheel in trailer.wColAll)
			wheel.rpm = 50;
		// With wheels at 50 rpm, input -1 brakes at 5000 and divides the sideways friction of 2500
		// by the speed in km/h; input 1 leaves a brake of 50, and the uncoupled leg sits near
		// -0.3.
		trailer.inputTorque = -1;
		host.Do("frames 40");
		Assert.Equal(5000, trailer.wColAll[1].brakeTorque);
		Assert.Equal(2500 / trailer.carSpeedKPH, trailer.wColAll[1].sidewaysFriction.extremumValue, 2);
		trailer.inputTorque = 1;
		host.Do("frames 1");
		Assert.Equal(50, trailer.wColAll[1].brakeTorque);
		Assert.InRange(trailer.support.transform.localPosition.y, -0.31f, -0.29f);
	}

	[Fact]
	public void CouplingRaisesTheLegAndPassesTheInputToTheBrakes() {
		host.Do("scene race");
		TrailerControl trailer = One<TrailerControl>();
		host.Do("frames 40");
		host.Do("axis Vertical -1");
		Assert.Equal(0, trailer.inputTorque);
		// The head trigger couples the trailer and plays the connect sound as a one-shot; from
		// then on the axis value -1 reaches inputTorque, the brakes reach 5000 and the leg rises
		// to about 0.
		host.Do("trigger head");
		Assert.Contains(GameObject.scene, g => g.name == "One shot audio" && g.GetComponent<AudioSource>().clip == trailer.connectSound);
		foreach (WheelCollider wheel in trailer.wColAll)
			wheel.rpm = 50;
		host.Do("frames 40");
		Assert.Equal((-1f, 5000f), (trailer.inputTorque, trailer.wColAll[0].brakeTorque));
		Assert.InRange(trailer.support.transform.localPosition.y, -0.01f, 0.01f);
	}

	[Fact]
	public void CrashSoundsSkipRaceTriggersAndMusicPlaysOn() {
		host.Do("scene race");
		host.Do("trigger Start");
		// Race triggers such as Start play no crash sound, while mud plays one of the crash clips.
		Assert.DoesNotContain(GameObject.scene, g => g.name == "One shot audio");
		host.Do("trigger mud");
		Assert.Contains(One<crashSounds>().sounds, clip => GameObject.scene.Any(g => g.name == "One shot audio" && g.GetComponent<AudioSource>().clip == clip));
		AudioSource music = One<musicScript>().GetComponent<AudioSource>();
		Assert.Contains(music.clip, One<musicScript>().musicClips);
		// With the music stopped and no clip, one frame is enough for the music script to pick a
		// clip and play again.
		music.isPlaying = false;
		music.clip = null;
		host.Do("frames 1");
		Assert.True(music.isPlaying && music.clip);
	}

	[Fact]
	public void FingerGesturesMoveTheMarkerAndRaiseTapAndLongPress() {
		host.Do("scene race");
		GameObject marker = Host.All<MoveToFinger>().First().gameObject;
		int taps = 0, presses = 0;
		marker.GetComponent<TBTap>().OnTap += tap => taps++;
		marker.GetComponent<TBLongPress>().OnLongPress += press => presses++;
		// 480 320 is the centre of the 960 × 640 screen, so the marker lands on the camera's x and
		// y at depth 10.
		host.Do("touch 480 320");
		Vector3 camera = Camera.main.transform.position;
		Assert.Equal(new Vector3(camera.x, camera.y, 10).ToString(), marker.transform.position.ToString());
		host.Do("hold 480 320");
		Assert.Equal((1, 1), (taps, presses));
		Assert.False(marker.GetComponent<TBTap>().RaiseTap(0, Vector2.zero, 2));
		// With the mover disabled, a touch elsewhere leaves the marker where it was.
		marker.GetComponent<MoveToFinger>().enabled = false;
		host.Do("touch 900 600");
		Assert.Equal(new Vector3(camera.x, camera.y, 10).ToString(), marker.transform.position.ToString());
	}
}
