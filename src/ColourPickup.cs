using UnityEngine;

public class ColourPickup : MonoBehaviour {
		public bool hasCollided = false;
		public Font myFont;

	void Update () {

	}

	void OnGUI () 
	{
		GUIStyle myStyle = new GUIStyle();
		myStyle.font = myFont;

		if (hasCollided)
		{
			Destroy(gameObject);

			// Runs in OnGUI, which can fire several times a frame before Destroy takes effect, so
			// the flag is cleared to add the 0.5 count and 50 energy only once.
			hasCollided = false;
			GameController.pickupCount += 0.5;
			GameController.demonicEnergy += 50;
		}

	}
	
	//on Trigger Enter, If collided with player, destroy pick up.
	void OnTriggerEnter2D (Collider2D col)
	{
		//Checks to see if the pickup is colliding with the player
		if (col.gameObject.tag == "Player") 
		{
			hasCollided = true;
		}
	}

	/// <summary>
	/// Leaving the trigger before the next OnGUI call cancels the pickup.
	/// </summary>
	void OnTriggerExit2D (Collider2D col)
	{
		if (col.gameObject.tag == "Player") 
		{
			hasCollided = false;
		}
	}
}
