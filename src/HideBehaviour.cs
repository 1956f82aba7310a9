using UnityEngine;

public class HideBehaviour : MonoBehaviour
{
	public GameObject cover;
	public static bool playerUndercover;
	public GameObject lightObj;
	public GameObject player1;
	public static bool playerDead = false;
	private AudioSource audio;

	public double winAmount = 6666;

	// Use this for initialization
	private void Start ()
	{
		// Resets energy and hiding on each scene load, including the reload after levelling up.
		GameController.demonicEnergy = 100;
		playerUndercover = false;
	}

	//! Checks for collisions with hide objects and light object
	private void OnTriggerEnter2D(Collider2D coverCol)
	{
		//if colliding with with object that has tag "Cover"(a platform)
		if(coverCol.gameObject.tag == "Cover")
		{
			//set to hidden from light
			playerUndercover = true;
		}

		if(coverCol.gameObject.tag == "Light")
		{
			// playerUndercover is read before any cover check in this same event, so the result
			// depends on the order the triggers fire.
			if (!playerUndercover)
			{
				playerfound.found = true;
				GameController.demonicEnergy--;
				GetComponent<AudioSource>().Play();
			}

		} //if not hidden, get caught by light and removes health.
	}

	//! doesnt work properly with awake -> switched it to stay for now
	private void OnTriggerStay2D(Collider2D coverCol)
	{
		//if colliding with with object that has tag "Cover"(a platform)
		if(coverCol.gameObject.tag == "Cover")
		{
			//set to hidden from light
			playerUndercover = true;
		}

		if(coverCol.gameObject.tag == "Light")
		{
			if (!playerUndercover)
			{
				playerfound.found = true;
				// Drains one point for every physics step the player stays in the light, so the
				// drain rate follows the fixed timestep.
				GameController.demonicEnergy--;
				
			}

		} //if not hidden, get caught by light and removes health.

	}
	
	//! checks for player loosing and handles related events.
	private void LoserCheck ()
	{
		//checks player health, if 0 the player is dead
		if (GameController.demonicEnergy <= 0)
		{
			// Checked before levelling so that dying and reaching the target in the same frame
			// counts as a loss.
			playerDead = true;
		}
		
		//checks if game is not on infinte mode
		if (!GameController.infinite)
		{
			//checks that player doesnt loose while levling up at the same time
			if (!playerDead)
			{
				//moves onto next level if the energy required is over the manifest energy cost
				if (GameController.demonicEnergy >= GameController.manifestEnergy)
				{
					//adds demonic energy to total score
					GameController.score += GameController.demonicEnergy; 
					//resets energy
					GameController.demonicEnergy = 100;
					//goes to next level
					Application.LoadLevel(Application.loadedLevel);
					//manifest required energy increases to harden game...
					GameController.manifestEnergy += 100;
					// The reload has only been queued, so the speed changes here reach the new
					// scene's light in its Awake.
					FlashLightMove.accAmount = FlashLightMove.accAmount+0.0005f;
					FlashLightMove.maxDiffSpeed++;
				}
			
			}
			
		}
		//if on infinite the light accelerates to a preset amount to challenge the player 
		if (GameController.infinite)
		{
			//if not dead sets amount of speed
			if(!playerDead)
			{
				// Set every frame in infinite mode, overriding any story-mode acceleration left in
				// the static.
				FlashLightMove.accAmount = 1.0025f;
			}
		}
	}
	
	//! an event that is based on player leaving trigger
	private void OnTriggerExit2D(Collider2D coverCol)
	{
		
		//if player is no longer touching the platform
		if(coverCol.gameObject.tag == "Cover") 
		{
			//player isnt covered
			playerUndercover = false;
		}
		
		if(coverCol.gameObject.tag == "Light") 
		{
			playerfound.found = false;
	
		}
		
	}
		
	//! continually checks to see if player conditions are met to win/lose
	private void Update ()
	{
		//if not on infinite mode and if score + energy are over 6666
		if (!GameController.infinite && (GameController.score + GameController.demonicEnergy) >= winAmount)
		{
			//load win screen
			Application.LoadLevel("Win");
			
		}
		
		// The win check runs first, so a frame that meets both conditions loads Win and then Lose;
		// the later load takes effect.
		LoserCheck ();
		
		if (playerDead)
		{
			// Cleared before loading so the static flag does not kill the player again on the next
			// scene.
			playerDead = false;
			Application.LoadLevel ("Lose");
		}
	}


}
