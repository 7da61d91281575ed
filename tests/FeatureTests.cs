// One test for each of the game's features, run from the start's scenes on typed commands.
using System.Linq;
using Stubs;
using UnityEngine;
using Xunit;

/// <summary>
/// Runs each of the game's features from a fresh boot or level through Game, which resets the
/// static game state, loads scenes and steps engine frames from typed commands. Each test feeds
/// input as command strings, such as clicks, waits, touches, trigger entries and hits, and then
/// reads scene objects and GameData to check the result. Waits are in seconds of game time, so
/// asserts placed just before and just after a threshold pin down when an effect fires. The tests
/// share static state and the engine, so each one opens with Game.Boot or Game.Level.
/// </summary>
public class FeatureTests
{
	[Fact]
	public void MenusToggleSoundAndOpenHelp()
	{
		// Boot leaves the start surface loaded with sound on, so one click turns it off.
		Game.Boot();
		Assert.Equal("StartSurface", Application.loadedLevelName);
		Game.Do("click Sound");
		Assert.False(GameData.isOnSound);
		// Output captures what the two buttons print to the console, so both words can be checked
		// in one string.
		string said = Game.Output("click MoreGames", "click Rate");
		Assert.Contains("MoreGame", said);
		Assert.Contains("Rate", said);
		// The 0.1 s wait lets the Help scene start its music.
		Game.Do("click Help", "wait 0.1");
		Assert.True(Game.Get<AudioSource>("HelpMusic").isPlaying);
		Game.Do("click Back");
		Assert.Equal("StartSurface", Application.loadedLevelName);
	}

	[Fact]
	public void LevelSelectDragsPagesWithTheSlider()
	{
		Game.Boot();
		// Dragging from y 300 to y 420 moves the pages 2 units and the slider to 0.2. The pages
		// follow the slider at ten units per whole value, as 0.5 giving 5 shows below.
		Game.Do("click Play", "wait 0.1", "mouse down 600 300", "mouse move 600 420");
		var slider = Game.Get<tk2dUIScrollbar>("Slider");
		Assert.Equal(2, Game.Obj("Pages").transform.localPosition.y, 3);
		Assert.Equal(0.2f, slider.Value, 3);
		// A drag far past either end clamps the pages, at 10 one way and at 0 the other, with the
		// slider back at 0.
		Game.Do("mouse move 600 2000");
		Assert.Equal(10, Game.Obj("Pages").transform.localPosition.y, 3);
		Game.Do("mouse move 600 -2000", "mouse up 600 -2000");
		Assert.Equal(0, Game.Obj("Pages").transform.localPosition.y, 3);
		Assert.Equal(0, slider.Value, 3);
		// Setting the slider directly moves the pages within one 0.02 s frame.
		Game.Do("set Slider.Value 0.5", "wait 0.02");
		Assert.Equal(5, Game.Obj("Pages").transform.localPosition.y, 3);
		Game.Do("click Back");
		Assert.Equal("StartSurface", Application.loadedLevelName);
		// Escape in level select returns to the start surface, just as Back does.
		Game.Do("click Play", "wait 0.1", "key Escape");
		Assert.Equal("StartSurface", Application.loadedLevelName);
	}

	[Fact]
	public void LevelButtonsShowGradesLocksAndLoadTheLevel()
	{
		Game.Boot();
		// Grade 2 saved for Level1 lights two of its three stars. The scenes are loaded again
		// after the save, so the buttons are built from the stored value.
		PlayerPrefs.SetInt("Level1", 2);
		Game.Do("load ParkingLots", "load StartSurface", "click Play", "wait 0.1");
		var first = Game.Get<LevelButtonControl>("Button_1");
		Assert.Equal(new[] { "LightStar", "LightStar", "DarkStar" }, new[] { first.star1, first.star2, first.star3 }.Select(Game.Sprite));
		var twelfth = Game.Get<LevelButtonControl>("Button_12");
		// A two-digit level shows one sprite per digit, so 12 shows Num1 and then Num2.
		Assert.Equal(new[] { "Num1", "Num2" }, twelfth.levelNum.Select(Game.Sprite));
		// Button_3 stays locked because Level2 has been given no grade, and clicking it opens no
		// loading widget.
		Assert.True(Game.Get<LevelButtonControl>("Button_3").lockSprte.renderer.enabled);
		Game.Do("click Button_3", "wait 0.1");
		Assert.Null(GameObject.Find("LoadingWidget(Clone)"));
		// After 1.6 s the loading screen is partway through: level 2 is current, Building8 is
		// hidden and the Stripe width lies between 1 and 447. Level2 itself is loaded by 2.1 s.
		Game.Do("click Button_2", "wait 1.6");
		Assert.Equal(2, GameData.currentLevel);
		Assert.False(Game.Obj("Building8").activeSelf);
		float width = Game.Get<tk2dTiledSprite>("Stripe").dimensions.x;
		Assert.InRange(width, 1, 447);
		Game.Do("wait 0.5");
		Assert.Equal("Level2", Application.loadedLevelName);
	}

	[Fact]
	public void LevelStartWalksTheStretcherInThenGivesControl()
	{
		// A 0.6 s wait catches the intro before the stretcher walks: the time reads 179, the left
		// door stands at 135 degrees and Gas is hidden.
		Game.Level(7, 0.6);
		Assert.Equal("Time : 179S", Game.Get<tk2dTextMesh>("Time").text);
		Assert.Equal(135, Game.Obj("LeftDoor").transform.localRotation.eulerAngles.y, 1);
		Assert.False(Game.Obj("Gas").activeSelf);
		// By 1.6 s the stretcher is walking. By 4.1 s the door has shut, the siren plays and Gas
		// is shown again.
		Game.Do("wait 1");
		Assert.True(Game.Get<StretcherControl>("Carrier").inWalking);
		Game.Do("wait 2.5");
		Assert.Equal(0, Game.Obj("LeftDoor").transform.localRotation.eulerAngles.y, 1);
		Assert.True(Game.Get<AudioSource>("Siren").isPlaying);
		Assert.True(Game.Obj("Gas").activeSelf);
	}

	[Fact]
	public void DrivingGasReverseBrakeAndEngineSound()
	{
		Game.Level(1);
		Car car = Car.GetInstance();
		// Holding Gas gives full motor torque and starts the engine sound, whose pitch is between
		// 0.7 and 0.95 after 0.5 s.
		Game.Do("press Gas", "wait 0.5");
		Assert.Equal(car.maxMoto, car.wfl.motorTorque);
		Assert.True(car.motoSound.isPlaying);
		Assert.InRange(car.motoSound.pitch, 0.7f, 0.95f);
		// Steering right lights only the right light.
		Game.Do("axis Horizontal 1", "wait 0.02");
		Assert.True(car.rightLight.renderer.enabled);
		Assert.False(car.leftLight.renderer.enabled);
		// Direction flips the gear, so the same Gas press now gives negative full torque.
		Game.Do("axis Horizontal 0", "release Gas", "click Direction", "press Gas");
		Assert.Equal(-car.maxMoto, car.wfl.motorTorque);
		// Brake lights both lights. Two seconds after releasing it, with no gas held, the lights
		// are off and the engine sound has stopped.
		Game.Do("release Gas", "press Brake", "wait 0.02");
		Assert.True(car.leftLight.renderer.enabled && car.rightLight.renderer.enabled);
		Game.Do("release Brake", "wait 2");
		Assert.False(car.leftLight.renderer.enabled);
		Assert.False(car.motoSound.isPlaying);
	}

	[Fact]
	public void SteeringByKeyboardOnPcAndByTheWheelOnTouch()
	{
		Game.Level(1);
		Car car = Car.GetInstance();
		// Keyboard steering at half left gives -15 degrees on the front wheel.
		Game.Do("axis Horizontal -0.5", "wait 0.02");
		Assert.Equal(-15, car.wfl.steerAngle);
		// With isPC false the on-screen wheel steers instead. Dragging a touch from y 120 to y 150
		// turns it 45 degrees, and steering is minus the angle over 360 times maxSteer, so 45
		// degrees gives -0.125 of maxSteer.
		Game.Do("axis Horizontal 0", "set GameData.isPC false", "touch 1 began 130 120", "touch 1 moved 130 150", "wait 0.02");
		Assert.Equal(45, Game.Get<PanCtrl>("Wheel").angle, 1);
		Assert.Equal(-45f / 360 * car.maxSteer, car.wfl.steerAngle, 2);
		// After the touch ends, the wheel springs back to within a degree of zero by 1 s.
		Game.Do("touch 1 ended 130 150", "wait 1");
		Assert.InRange(Game.Get<PanCtrl>("Wheel").angle, -1, 1);
	}

	[Fact]
	public void ViewToggleSwapsGodAndFirstPersonCameras()
	{
		Game.Level(1);
		// The first View click shows the first-person camera and hides the god camera.
		Game.Do("click View");
		Assert.True(Game.Obj("FirstCamera").activeSelf && Game.Get<Camera>("FirstCamera").enabled);
		Assert.False(Game.Obj("GodCamera").activeSelf);
		// Back in god view the camera follows the car at an offset of (0, 10, -15). A car at (0,
		// 0, 20) puts the camera within 0.1 of (0, 10, 5) after 2 s.
		Game.Do("click View", "set Car.position 0,0,20", "wait 2");
		Assert.True(Game.Obj("GodCamera").activeSelf);
		Assert.InRange(Vector3.Distance(Game.Obj("GodCamera").transform.position, new Vector3(0, 10, 5)), 0, 0.1f);
	}

	[Fact]
	public void PauseStopsTheCountdownBodiesAndDog()
	{
		Game.Level(1);
		var cone = Game.Get<Rigidbody>("Cone");
		cone.velocity = new Vector3(1, 0, 0);
		// The dog is put into its walk state with a long time left, so the pause has a walk to
		// stop.
		Game.Do("set Dog.stateLeftTime 100", "send Dog SetWalkState");
		float time = GameData.gameTime;
		// While paused the countdown holds, rigid bodies turn kinematic and the dog leaves its
		// walk state.
		Game.Do("click Pause", "wait 1");
		Assert.Equal(Vector3.one, Game.Scale("PauseMenu"));
		Assert.Equal(time, GameData.gameTime);
		Assert.True(cone.isKinematic);
		Assert.False(Game.Get<DogControl>("Dog").inWalkState);
		// Zeroing the velocity during the pause shows that resuming restores the velocity held
		// when the pause began, x = 1.
		cone.velocity = Vector3.zero;
		Game.Do("click Pause", "wait 0.1");
		Assert.False(cone.isKinematic);
		Assert.Equal(1, cone.velocity.x);
		Assert.True(GameData.gameTime < time);
	}

	[Fact]
	public void CountdownAndFallingEndTheGame()
	{
		Game.Level(1);
		// 0.5 s minus 0.4 s leaves 0.1 s, which shows as 00S without ending the game. Another 0.2
		// s takes the time past zero and ends the game with Timeout.
		Game.Do("set GameData.gameTime 0.5", "wait 0.4");
		Assert.Equal("Time : 00S", Game.Get<tk2dTextMesh>("Time").text);
		Assert.False(GameData.isGameOver);
		Game.Do("wait 0.2");
		Assert.True(GameData.isGameOver);
		Assert.Equal("Timeout", Game.Get<tk2dTextMesh>("OverTip").text);
		Game.Level(1);
		// Dropping the car to y -11 ends the game within one frame.
		Game.Do("set Car.position 0,-11,0", "wait 0.02");
		Assert.True(GameData.isGameOver);
	}

	[Fact]
	public void ObstaclesEndTheGameAndTheDogWalksStandsAndBarks()
	{
		Game.Level(1);
		// A cone hit does not end the game, but a person hit does, with message 0.
		Game.Do("hit Cone Car");
		Assert.False(GameData.isGameOver);
		Game.Do("hit Person Car");
		Assert.True(GameData.isGameOver);
		Assert.Equal(GameData.gameOverMsg[0], Game.Get<tk2dTextMesh>("OverTip").text);
		Game.Level(1);
		Transform dog = Game.Obj("Dog").transform;
		float x = dog.position.x;
		// A walking dog moves 1 unit per second along x. It stands still while a Person is inside
		// its trigger and walks on once the Person leaves.
		Game.Do("set Dog.stateLeftTime 100", "send Dog SetWalkState", "wait 1");
		Assert.Equal(x + 1, dog.position.x, 1);
		Game.Do("enter Dog Person", "wait 1");
		Assert.Equal(x + 1, dog.position.x, 1);
		Game.Do("exit Dog Person", "wait 1");
		Assert.Equal(x + 2, dog.position.x, 1);
		// Hitting the dog ends the game with message 1 and plays the bark.
		Game.Do("hit Dog Car");
		Assert.Equal(GameData.gameOverMsg[1], Game.Get<tk2dTextMesh>("OverTip").text);
		Assert.True(Game.Get<AudioSource>("Bark").isPlaying);
	}

	[Fact]
	public void HintsShowNearTheCarAndHideAfterThreeSeconds()
	{
		// At 0.1 s Tip and TipLights show while TipHuman is hidden. TipLights hides after 3 s, and
		// TipHuman shows once the car reaches (40, 0, 45).
		Game.Level(1, 0.1);
		Assert.Equal(Vector3.one, Game.Scale("Tip"));
		Assert.Equal(Vector3.one, Game.Scale("TipLights"));
		Assert.Equal(Vector3.zero, Game.Scale("TipHuman"));
		Game.Do("wait 3");
		Assert.Equal(Vector3.zero, Game.Scale("TipLights"));
		Game.Do("set Car.position 40,0,45", "wait 0.1");
		Assert.Equal(Vector3.one, Game.Scale("TipHuman"));
	}

	[Fact]
	public void GameOverPanelSlidesInWithSoundAdAndRetry()
	{
		Game.Level(1);
		// The game-over sound starts between 0.4 s and 0.6 s after the crash. By 2.6 s the panel
		// is full size, OverRetry has slid to x 0 and the house ad is present.
		Game.Do("hit Building Car", "wait 0.4");
		Assert.False(Game.Get<AudioSource>("OverSound").isPlaying);
		Game.Do("wait 0.2");
		Assert.True(Game.Get<AudioSource>("OverSound").isPlaying);
		Game.Do("wait 2");
		Assert.Equal(Vector3.one, Game.Scale("GameOverMenu"));
		Assert.Equal(0, Game.Obj("OverRetry").transform.localPosition.x, 3);
		Assert.NotNull(GameObject.Find("housead"));
		// Retry reloads Level1 with the game-over flag cleared and no loading widget left, while
		// OverChoose goes straight to level select.
		Game.Do("click OverRetry", "wait 2");
		Assert.Equal("Level1", Application.loadedLevelName);
		Assert.False(GameData.isGameOver);
		Assert.Null(GameObject.Find("LoadingWidget(Clone)"));
		Game.Do("hit Building Car", "click OverChoose");
		Assert.Equal("ChooseLevel", Application.loadedLevelName);
	}

	[Fact]
	public void ParkingTwoSecondsWinsAndSavesTheGrade()
	{
		Game.Level(1);
		// 80 seconds left earns grade 2, since 80 lies between the 75 and 120 thresholds. The win
		// needs both cubes held for 2 s: it has not fired at 1.9 s, has fired by 2.1 s, and the
		// grade is saved at once.
		Game.Do("set GameData.gameTime 80", "enter StopCube1 Car", "enter StopCube2 Car", "wait 1.9");
		Assert.False(GameData.isWin);
		Game.Do("wait 0.2");
		Assert.True(GameData.isWin);
		Assert.True(Game.Obj("WinMenu").activeSelf);
		Assert.Equal(2, PlayerPrefs.GetInt("Level1", -1));
		// Three seconds later the second star is full size while the third stays at zero height.
		Game.Do("wait 3");
		Assert.Equal(Vector3.one, Game.Scale("WinStar2"));
		Assert.Equal(0, Game.Scale("WinStar3").y);
		// WinReset clears the win and hides the menu. Parking again and then clicking WinNext
		// opens Level2.
		Game.Do("click WinReset");
		Assert.False(GameData.isWin);
		Assert.False(Game.Obj("WinMenu").activeSelf);
		Game.Do("enter StopCube1 Car", "enter StopCube2 Car", "wait 2.1", "click WinNext", "wait 2");
		Assert.Equal("Level2", Application.loadedLevelName);
		// From Level20, WinNext leads to level select rather than to another level.
		Game.Level(20);
		Game.Do("enter StopCube1 Car", "enter StopCube2 Car", "wait 2.1", "click WinNext", "wait 2");
		Assert.Equal("ChooseLevel", Application.loadedLevelName);
	}

	[Fact]
	public void SceneryLightsFlashPulseAndYellowLine()
	{
		Game.Level(1, 0.1);
		// The lights cycle: index 1 is lit at 0.1 s, index 2 at 2.1 s and index 0 at 5.1 s.
		var lights = Game.Get<TrafficLightControl>("TrafficLight").lights;
		Assert.Equal(new[] { false, true, false }, lights.Select(l => l.enabled));
		Game.Do("wait 2");
		Assert.Equal(new[] { false, false, true }, lights.Select(l => l.enabled));
		Game.Do("wait 3");
		Assert.Equal(new[] { true, false, false }, lights.Select(l => l.enabled));
		var arrow = Game.Get<tk2dSprite>("Arrow");
		// The arrow's alpha alternates between 0.6 and 1, reading 0.6 at 0.08 s and 1 at 0.12 s.
		// StopFlash leaves it at 0.6.
		Game.Do("send Arrow StartFlash", "wait 0.08");
		Assert.Equal(0.6f, arrow.color.a);
		Game.Do("wait 0.04");
		Assert.Equal(1, arrow.color.a);
		Game.Do("send Arrow StopFlash");
		Assert.Equal(0.6f, arrow.color.a);
		// The marker pulses, so its scale has left 1 and its rotation has left 0.
		Assert.NotEqual(1, Game.Scale("Marker").x);
		Assert.NotEqual(0, Game.Obj("Marker").transform.localRotation.eulerAngles.z);
		// The yellow line's texture tiles 4 times along its x scale of 20.
		Assert.Equal(20, Game.Scale("YellowLine").x, 3);
		Assert.Equal(4, Game.Get<Renderer>("YellowLine").materials[0].mainTextureScale.x, 3);
	}

	[Fact]
	public void FirstPlayOverlaySwapsThenGoes()
	{
		Game.Level(1);
		// The first full click swaps Widget1 for Widget2, and the next press removes the FirstPlay
		// overlay.
		Game.Do("mouse down 400 300", "mouse up 400 300");
		Assert.Equal(Vector3.zero, Game.Scale("Widget1"));
		Assert.Equal(Vector3.one, Game.Scale("Widget2"));
		Game.Do("mouse down 400 300");
		Assert.Null(Game.Obj("FirstPlay"));
	}

	[Fact]
	public void ChangeSceneShowsProgressAndLoadsTheNamedScene()
	{
		Game.Boot();
		// changeSceneName picks where ChangeScene goes. At 0.1 s the progress reads 0.4, and by
		// 0.3 s Help is loaded.
		Game.Do("set changeScene.changeSceneName Help", "load ChangeScene", "wait 0.1");
		Assert.Equal("0.4", Game.Get<tk2dTextMesh>("Progress").text);
		Game.Do("wait 0.2");
		Assert.Equal("Help", Application.loadedLevelName);
	}

	[Fact]
	public void HouseAdLoadsTheBannerAndOpensItsLink()
	{
		Game.Level(1);
		// A crash brings up the banner with a texture of width 1. Clicking the banner prints an
		// OpenURL line.
		Game.Do("hit Building Car", "wait 0.1");
		var banner = GameObject.Find("Banner").GetComponent<UITexture>();
		Assert.Equal(1, banner.material.mainTexture.width);
		Assert.Matches("OpenURL: http://ads.example/apps/", Game.Output("send Banner OnClick"));
	}
}
