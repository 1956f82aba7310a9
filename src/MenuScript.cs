using UnityEngine;
using UnityEngine.UI;

public class MenuScript : MonoBehaviour
{
	//Field declarations
	public Canvas Canvas;
	public Button Play;
	public Button Options;
	public Button Exit;
	public Button Story;
	public Button Infinite;
	public Button Back;

	//! not used
	private void Start ()
	{
	
	}
	
	//! not used for anything, is adding other menus.
	private void Update ()
	{
		
	}
	
	//! quits the game, should only read if on a build
	public void ExitPress ()
	{
		Application.Quit();
	}
	
	//! loads the playinterface screen
	public void StartLevel()
	{
		Application.LoadLevel("PlayMenu");
		// The flag is reset after LoadLevel, which only queues the scene change, so it is cleared
		// before the new scene starts.
		HideBehaviour.playerDead = false;
	}
	
	//! not used, used as a placeholder but options are not necessary at the moment
	public void OptionMenu()
	{
		// Loads by build index, so the result depends on the scene order in the build settings.
		Application.LoadLevel(1);
	}

	//! loads the story level
	public void StoryPress()
	{
		Application.LoadLevel("Test");
		// Set after the load call but before the new scene's Awake runs, so FlashLightMove sees
		// the chosen mode.
		GameController.infinite = false;
	}
	
	//! trigger the infinite level 
	public void InfinitePress()
	{
		//loads play scene on infinite mode
		Application.LoadLevel("Test");
		//sets fame in game to infinite to change its algorithms
		GameController.infinite = true;
		//reports to the debug log
		Debug.Log(GameController.infinite);
	}

	//! sends the game back to the menu to choose play mode again
	public void BackPlayPress()
	{
		Application.LoadLevel("Menu");
	}
}
