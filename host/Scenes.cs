//! The scenes the scripts load by name, built in code in place of the editor's scene files,
//! with just the objects and field values the scripts read; art is blank placeholders.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	//! registers the scenes in build order
	public static void Register()
	{
		Engine.scenes.Clear();
		Engine.scenes.Add(("Menu", () =>
		{
			var menu = Menu();
			menu.Play = Button("Play", menu.StartLevel);
			menu.Options = Button("Options", menu.OptionMenu);
			menu.Exit = Button("Exit", menu.ExitPress);
		}));
		Engine.scenes.Add(("PlayMenu", () =>
		{
			var menu = Menu();
			menu.Story = Button("Story", menu.StoryPress);
			menu.Infinite = Button("Infinite", menu.InfinitePress);
			menu.Back = Button("Back", menu.BackPlayPress);
		}));
		Engine.scenes.Add(("Test", Test));
		Engine.scenes.Add(("Win", Back));
		Engine.scenes.Add(("Lose", Back));
	}

	//! presses the running scene's button of that name, as its On Click list would
	public static bool Press(string name)
	{
		var button = GameObject.Find(name)?.GetComponent<Button>();
		button?.onClick();
		return button != null;
	}

	static MenuScript Menu()
	{
		var canvas = new GameObject("Canvas");
		var menu = canvas.AddComponent<MenuScript>();
		menu.Canvas = canvas.AddComponent<Canvas>();
		return menu;
	}

	static Button Button(string name, Action onClick)
	{
		var button = new GameObject(name).AddComponent<Button>();
		button.onClick = onClick;
		return button;
	}

	static void Back()
	{
		var menu = Menu();
		menu.Back = Button("Back", menu.BackPlayPress);
	}

	//! a box collider of that size, centred on the object
	static GameObject Box(string name, string tag, float width, float height)
	{
		var obj = new GameObject(name) { tag = tag };
		obj.AddComponent<Collider2D>().size = new Vector2(width, height);
		return obj;
	}

	//! the level: the player hides from the light on the generated platforms
	static void Test()
	{
		var player = Box("TestImage", "Player", 1, 2);
		player.transform.position = new Vector2(10, 0);
		player.AddComponent<HideBehaviour>();
		player.AddComponent<AudioSource>();

		var lightBox = Engine.Prefab(Box("Light", "Light", 3, 3));
		lightBox.AddComponent<FlashLightMove>();
		var game = new GameObject("GameController").AddComponent<GameController>();
		game.lightBox = lightBox;
		game.player = player;
		game.myFont = new Font();

		var map = new GameObject("MapGeneration").AddComponent<MapGeneration>();
		map.player = player;
		map.platform = Engine.Prefab(new GameObject("Platform"));
		map.sides = Engine.Prefab(new GameObject("Wall"));
		map.cover = Engine.Prefab(Box("Cover", "Cover", 4, 3));
		map.Colourtest = Engine.Prefab(Box("Colourtest", "Untagged", 1, 1));
		map.Colourtest.AddComponent<SpriteRenderer>();
		map.Colourtest.AddComponent<ColourPickup>();
		map.colourSprites = Enumerable.Range(0, 7).Select(i => new Sprite()).ToArray();

		var camera = new GameObject("Main Camera");
		camera.AddComponent<Camera>();
		camera.AddComponent<CameraFollow>().Target = player;

		var background = new GameObject("Background").AddComponent<BGScroller>();
		background.scollSpeed = 2;
		background.tileSizeY = 10;
	}
}
