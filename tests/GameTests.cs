using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

//! one test a job, through the host's scenes and the stand-in's frames
public class GameTests
{
	//! the scripts' statics back at their own initial values, and the menu loaded
	public GameTests()
	{
		// xUnit builds a new GameTests for each test, so this reset runs before every test and
		// undoes what an earlier test changed, such as energy, score or difficulty.
		GameController.pickupCount = 0;
		GameController.score = 0;
		GameController.infinite = false;
		GameController.timer = 0;
		GameController.demonicEnergy = 100;
		GameController.manifestEnergy = 1000;
		FlashLightMove.maxDiffSpeed = 4;
		FlashLightMove.difficulty = 0.25f;
		FlashLightMove.accAmount = 1.002f;
		HideBehaviour.playerUndercover = false;
		HideBehaviour.playerDead = false;
		playerfound.found = false;
		// Frame adds deltaTime (timeScale / 60) to Time.time on every frame, and one test raises
		// timeScale, so both must go back to their starting values.
		Time.time = 0;
		Time.timeScale = 1;
		// The Exit test and the host test both set quit, which would otherwise stop later host
		// loops.
		Engine.quit = false;
		Scenes.Register();
		Engine.Load(0);
	}

	static void Frames(int count)
	{
		for (int i = 0; i < count; i++) Engine.Frame();
	}

	static void Click(string button)
	{
		// Fails the test at once if the running scene has no button by that name, rather than
		// quietly running an idle frame.
		Assert.True(Scenes.Press(button));
		Engine.Frame();
	}

	//! from the menu into the level in that mode, through its first frame; the player
	static GameObject Play(string mode)
	{
		Click("Play");
		Click(mode);
		// The scene that Click(mode) asked for is only built at the end of that click's frame, so
		// this extra frame is the first one in which its behaviours get Start, Update and OnGUI.
		Engine.Frame();
		return GameObject.Find("TestImage");
	}

	/// <summary>
	/// Instantiate adds the clone to Engine.objects and sends it Awake. Its triggers only fire on
	/// the next Frame, which is why callers run one afterwards.
	/// </summary>
	static GameObject Spawn(Func<MapGeneration, GameObject> prefab, float x, float y) =>
		UnityEngine.Object.Instantiate(prefab(GameObject.Find("MapGeneration").GetComponent<MapGeneration>()), new Vector2(x, y), Quaternion.identity);

	[Fact]
	public void MenusOpenPlayMenuOptionsBackAndExit()
	{
		Click("Play");
		Assert.Equal("PlayMenu", Engine.scene);
		Click("Back");
		Assert.Equal("Menu", Engine.scene);
		Click("Options");
		Assert.Equal(1, Application.loadedLevel);
		Click("Back");
		Click("Exit");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void StoryStartsTheLevelWithTheLightAndTheFullHud()
	{
		Play("Story");
		Assert.False(GameController.infinite);
		// The expected 4.25 equals the reset maxDiffSpeed of 4 plus the reset difficulty of 0.25.
		Assert.Equal(4.25f, FlashLightMove.maxDiffSpeed);
		var light = GameObject.Find("Light(Clone)").transform.position;
		Assert.Equal((0f, 0f), (light.x, light.y));
		// OnGUI runs twice per frame and the labels are cleared before each pass, so only one
		// pass's four labels remain.
		Assert.Equal(4, GUI.labels.Count);
		Assert.StartsWith("Time Taken:0.0", GUI.labels[0]);
		Assert.Equal(new[] { "Total Score: 0", "Demonic energy: 100", "Energy required to Manifest: 1000" }, GUI.labels.Skip(1));
	}

	[Fact]
	public void InfiniteShowsSurvivalTimeAndEnergyWithTheLightAtTen()
	{
		Play("Infinite");
		Assert.True(GameController.infinite);
		Assert.Equal(2, GUI.labels.Count);
		Assert.StartsWith("Time Survived: 0.0", GUI.labels[0]);
		Assert.Equal("Demonic energy: 100", GUI.labels[1]);
		Assert.Equal(10, FlashLightMove.maxDiffSpeed);
		Assert.Equal(1.0025f, FlashLightMove.accAmount);
	}

	[Fact]
	public void EscapeDuringPlayLoadsTheMenu()
	{
		Play("Story");
		Input.keys.Add(KeyCode.Escape);
		Engine.Frame();
		Input.keys.Clear();
		Assert.Equal("Menu", Engine.scene);
	}

	[Fact]
	public void TheLightChasesUpToItsMaximumAndWaitsWhileThePlayerHides()
	{
		var player = Play("Story");
		// At x 1000 the 1×2 player is far outside the 3×3 light's box, so the chase runs for the
		// whole 600 frames without any trigger.
		player.transform.position = new Vector2(1000, 0);
		var light = GameObject.Find("Light(Clone)").GetComponent<FlashLightMove>();
		Frames(600);
		Assert.True(light.transform.position.x > 10);
		Assert.True(GameController.timer > 10);
		Assert.InRange(light.moveSpeed, FlashLightMove.maxDiffSpeed, FlashLightMove.maxDiffSpeed * FlashLightMove.accAmount);

		// The 4×3 cover at 1000, 0 overlaps the player there, since 0 × 2 < 1 + 4, so the next
		// frame sends OnTriggerEnter2D.
		Spawn(map => map.cover, 1000, 0);
		Engine.Frame();
		var (timer, x) = (GameController.timer, light.transform.position.x);
		Frames(10);
		Assert.Equal(light.minDiffSpeed, light.moveSpeed);
		Assert.Equal((timer, x), (GameController.timer, light.transform.position.x));
	}

	[Fact]
	public void TheLightDrainsThePlayerOutOfCoverOnly()
	{
		var player = Play("Story");
		var audio = player.GetComponent<AudioSource>();
		var light = GameObject.Find("Light(Clone)").transform;
		// The player starts at 10, 0 in the level, so this cover overlaps it.
		Spawn(map => map.cover, 10, 0);
		Engine.Frame();
		light.position = player.transform.position;
		Frames(2);
		Assert.Equal((100, false, false), (GameController.demonicEnergy, playerfound.found, audio.isPlaying));

		// At x 20 the gap to the cover is 10, and 10 × 2 = 20 is not below 1 + 4, so the next
		// frame sends an exit before the light is moved back onto the player.
		player.transform.position = new Vector2(20, 0);
		Engine.Frame();
		light.position = player.transform.position;
		Engine.Frame();
		Assert.Equal((99, true, true), (GameController.demonicEnergy, playerfound.found, audio.isPlaying));
		Engine.Frame();
		Assert.Equal(98, GameController.demonicEnergy);
	}

	[Fact]
	public void OnlyThePlayerCollectsAColourPickup()
	{
		var player = Play("Story");
		// The 1×1 pickup at 0, 0 overlaps only the light, and the one at 10, 0 overlaps only the
		// player, because 10 × 2 = 20 is not below 1 + 1.
		var byLight = Spawn(map => map.Colourtest, 0, 0);
		var byPlayer = Spawn(map => map.Colourtest, 10, 0);
		Engine.Frame();
		Assert.Equal((150, 0.5), (GameController.demonicEnergy, GameController.pickupCount));
		Assert.DoesNotContain(byPlayer, Engine.objects);
		Assert.Contains(byLight, Engine.objects);
	}

	[Fact]
	public void ManifestingBanksTheEnergyAndReloadsAHarderLevel()
	{
		var player = Play("Story");
		// These values are read before the frame that triggers the reload, so the later checks can
		// compare against them.
		var (acc, max) = (FlashLightMove.accAmount, FlashLightMove.maxDiffSpeed);
		GameController.demonicEnergy = 1000;
		Engine.Frame();
		Assert.Equal((1000.0, 100, 1100), (GameController.score, GameController.demonicEnergy, GameController.manifestEnergy));
		Assert.Equal("Test", Engine.scene);
		Assert.NotSame(player, GameObject.Find("TestImage"));
		Assert.True(FlashLightMove.accAmount > acc);
		Assert.Equal(max + 1, FlashLightMove.maxDiffSpeed);
	}

	[Fact]
	public void StoryWinsAtTheTargetAndInfiniteNeitherWinsNorManifests()
	{
		Play("Story");
		GameController.score = 6566;
		Engine.Frame();
		Assert.Equal("Win", Engine.scene);

		Click("Back");
		var player = Play("Infinite");
		GameController.demonicEnergy = 1000;
		Engine.Frame();
		// The same player object shows that no reload happened.
		Assert.Same(player, GameObject.Find("TestImage"));
		Assert.Equal(6566, GameController.score);
	}

	[Fact]
	public void NoEnergyLosesEvenWhenTheTargetIsMet()
	{
		Play("Story");
		GameController.demonicEnergy = 0;
		Engine.Frame();
		Assert.Equal("Lose", Engine.scene);
		Assert.False(HideBehaviour.playerDead);

		Click("Back");
		Play("Story");
		GameController.score = 6666;
		GameController.demonicEnergy = 0;
		Engine.Frame();
		Assert.Equal("Lose", Engine.scene);
	}

	[Fact]
	public void TheMapStartsWithFiveLayersAndWallsAndGrowsAsThePlayerClimbs()
	{
		var player = Play("Story");
		var platforms = Engine.objects.Where(o => o.name == "Platform(Clone)").Select(o => o.transform.position).ToList();
		var layers = platforms.GroupBy(p => p.y).OrderBy(l => l.Key).ToList();
		// Layers are grouped by y. Both wall lists are sorted before comparing, so the order in
		// Engine.objects does not matter.
		Assert.Equal(new[] { 10f, 15, 20, 25, 30 }, layers.Select(l => l.Key));
		Assert.All(layers, layer => Assert.InRange(layer.Count(), 4, 8));
		Assert.All(platforms, p => Assert.Contains(p.x, new[] { 0f, 5, 10, 15, 20, 25, 30, 35 }));
		var walls = Engine.objects.Where(o => o.name == "Wall(Clone)").Select(o => (o.transform.position.x, o.transform.position.y));
		Assert.Equal(new[] { 0f, 10, 20, 30, 40 }.SelectMany(y => new[] { (0f, y), (40f, y) }).OrderBy(w => w), walls.OrderBy(w => w));

		player.transform.position = new Vector2(10, 11);
		Frames(3);
		Assert.DoesNotContain(Engine.objects, o => o.name == "Platform(Clone)" && o.transform.position.y > 30);
		player.transform.position = new Vector2(10, 31);
		Frames(3);
		Assert.Equal(35, Engine.objects.Where(o => o.name == "Platform(Clone)").Max(o => o.transform.position.y));
	}

	[Fact]
	public void TheCameraFollowsThePlayerAndZoomsWithinItsBounds()
	{
		var player = Play("Story");
		player.transform.position = new Vector2(3, 4);
		Engine.Frame();
		var camera = Camera.main.transform.position;
		Assert.Equal((3f, 4f, -10f), (camera.x, camera.y, camera.z));
		// Each pass keeps the field of view left by the pass before. The large scrolls expect it
		// to stop at 20 and at 90.
		foreach (var (scroll, fieldOfView) in new[] { (1f, 40f), (10f, 20f), (-10f, 90f) })
		{
			Input.axes["Mouse ScrollWheel"] = scroll;
			Engine.Frame();
			Assert.Equal(fieldOfView, Camera.main.fieldOfView);
		}
		Input.axes.Clear();
	}

	[Fact]
	public void TheBackgroundRisesAndWrapsEveryTile()
	{
		// Moving the player far away keeps the light from reaching it while the background runs
		// for 60 frames and then 260 more.
		Play("Story").transform.position = new Vector2(1000, 0);
		var background = GameObject.Find("Background").transform;
		Frames(60);
		var risen = background.position.y;
		Assert.True(risen > 1);
		Frames(260);
		Assert.InRange(background.position.y, 0, risen);
	}

	[Fact]
	public void TheGameSpeedsUpWithThePlayersHeight()
	{
		var player = Play("Story");
		Assert.Equal(1, Time.timeScale);
		player.transform.position = new Vector2(10, 100);
		Engine.Frame();
		// The third argument compares the two floats to three decimal places.
		Assert.Equal(1.1f, Time.timeScale, 3);
	}

	[Fact]
	public void TheHostAnswersEachCommandUntilTheGameQuits()
	{
		var output = new StringWriter();
		Console.SetOut(output);
		Console.SetIn(new StringReader("click Story\nfly\nclick Play\nclick Back\nclick Exit\nrun 1\n"));
		// Runs the host's top-level program with the console redirected. Press fails for Story,
		// fly matches no case, and Exit sets quit, so the loop ends before run 1 and prints five
		// lines.
		typeof(Scenes).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] });
		Assert.Equal(new[] { "no button Story in Menu", "unknown command: fly", "PlayMenu", "Menu", "Menu" },
			output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries));
	}
}
