using UnityEngine;

public class FlashLightMove : MonoBehaviour {
	public GameObject player1;//! holds the player gameobject
	public float minDiffSpeed = 2;//! Min speed to start
	/// <summary>
	/// Static, so every level load keeps and keeps adding to the value left by earlier levels.
	/// </summary>
	public static float maxDiffSpeed = 4; //!< Max speed that the lightmovement cant go over.
	public Transform target; //!< pointer to the player to move to.
	public static float difficulty = 0.25f; //!< increase Max speed based on difficulty picked
	public float moveSpeed = 1; //!< current move speed
	public static float accAmount = 1.002f; //!< amount the lightbox accelrates by


	private void Awake ()
	{
		//! Sets the max speed of the light based on the game mode.
		if (!GameController.infinite)
		{
			// Runs on every Awake outside infinite mode, so each new light adds difficulty again
			// to the shared maximum.
			maxDiffSpeed = maxDiffSpeed + difficulty;
		} //if not on infinite, increase the max speed of the game 
		//if on infinite, set maxSpeed to 10
		if (GameController.infinite)
		{
			maxDiffSpeed = 10;
		}
	
		moveSpeed = minDiffSpeed; //sets movement to lowest movement speed

		//initialise gameobject
		target = GameObject.Find("TestImage").transform;
	}
	
	//! checks if faster than the max speed and, if  not, move towards player
	void Update ()
	{
		//if player is not undercover
		if (!HideBehaviour.playerUndercover)
		{
			MoveToPlayer(); //then move to player
		}
		
		//if player is under cover
		if (HideBehaviour.playerUndercover)
		{
			// Hiding resets the light to its starting speed, so acceleration restarts from
			// minDiffSpeed each time the player leaves cover.
			moveSpeed = minDiffSpeed;//sets movement to lowest movement speed
		}
	}
	
	//! speeds up the movement by preset amount then moves towards player.
	void MoveToPlayer ()
	{
	 	//set a max speed that stops speeding up
		if (moveSpeed <= maxDiffSpeed)
		{
			// Growth is per frame, not per second: at 1.002 a speed of 2 reaches about 4 after
			// roughly 350 frames. The check comes before the multiply, so speed can end one step
			// above the maximum.
			moveSpeed = moveSpeed*accAmount; //speeds up movement
		}	
		//move towards player
		transform.position = Vector2.MoveTowards(transform.position, target.position, moveSpeed * Time.deltaTime);
	}
}
