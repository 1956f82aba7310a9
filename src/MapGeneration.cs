using UnityEngine;
using System.Collections.Generic;

public class MapGeneration : MonoBehaviour {

	public int layerHeight = 5; //determines the height between each platform
	public bool[] spritesUsed = new bool[7];
	public int counting = 1; 
	public List <Vector2> points = new List <Vector2> (10);
	public int platformsPerLevel;
	public GameObject platform;
	public GameObject Colourtest;
	public float vertical = 5;
	public float randomColumn;
	public Sprite[] colourSprites;
	public int layerCount;
	public GameObject player;
	public float horizontal;
	public GameObject sides;
	public float wallY1;
	public int wallCounter;
	public float wallHeight = 10;
	private int colorGen;
	private int coverGen;
	public GameObject cover;
	private bool enoughCover;
	private double platformCount;
	private int colorCount;
	private int coverCount = 1;
	private int randomCoverJump;


	//will go through and set the array to 0 bool
	private void initialiseArray()
	{
		for(int i = 0; i < spritesUsed.Length; i++)
		{
			//go through array and set to false
			spritesUsed[i] = false;

		}
	}


	//! grows a wall in a similar fashion to spawn platforms
	private void GrowLeftWall ()
	{
		//create wall
		wallY1 = wallCounter*wallHeight;
		// The left wall sits at x 0 and the right one at x 40, framing columns 0 to 35.
		Instantiate(sides, new Vector2 (0, wallY1), Quaternion.identity);

	}

	//! gennerates a wall on right side
	private void GrowRightWall ()
	{
		//create wall
		wallY1 = wallCounter*wallHeight;
		Instantiate(sides, new Vector2 (40, wallY1), Quaternion.identity);
		
	}

	//! Spawns level, dynamic difficulty here when implimented
	private void Spawn ()
	{
		//creates a layer of random platforms on top of previous layer
		vertical = vertical + layerHeight;//moves up a level

		//sets to random number of platforms
		CountPlatformsOnLayer ();
		for (int i = 0; i < platformsPerLevel; i++)
		{
			//creates a random vector along the layer
			randomColumn = Random.Range (0, 8);

			//removed horizontal from hres not needed as we set width elsewhere
			horizontal = randomColumn * 5;

			//creates platform vertical up and at random horizontal
			Instantiate (platform, new Vector2 (horizontal, vertical), Quaternion.identity);
			//creates colour
			colorGen = Random.Range (1, 15);

			//generates the cover condition
			coverGen = Random.Range (1, 8);

			//if number is 7 generate colour
			if (colorGen == 7) 
			{
				//random number between 0 and 6
				var num = Random.Range (0, 7);
				//get spriteset(decolurse all) then the number will decolourse the sprite.
				Colourtest.GetComponent<SpriteRenderer> ().sprite = colourSprites [num];
				//creates colourpass to right of platform
				Instantiate (Colourtest, new Vector2 (horizontal + 2, vertical + 2), Quaternion.identity);
				colorCount++;
			}
			platformCount++;

			//instanstiated cover and positions it on top of platform
			if (coverGen == 1 && !enoughCover) 
			{
				//creates cover
				Instantiate (cover, new Vector2 (horizontal + 1, vertical + 1), Quaternion.identity);
				//no more cover until it is reset
				enoughCover = true;

			}
			counting++;

		}
		layerCount++;
	}

	//! counts the number of platforms on a level
	private float CountPlatformsOnLayer ()
	{
		//creates a number of platforms on a layer exact number is random but cant go into walls
		return  platformsPerLevel = Random.Range (4, 9);
	}

	//! inits the level esentially
	private void Start ()
	{

		//initialises the array of bools in this script
		initialiseArray();

		//calls to spawn platform and wall according to level.
		for (int i = 0; i < 5; i++) 
		{
			//spawns the first few platforms and walls
			randomCoverJump = Random.Range(1, 5);
			// coverCount only rises when the check passes; with a divisor of 1 it always passes,
			// so cover is allowed again after at least one in four draws.
			if (coverCount % randomCoverJump == 0)
			{
				enoughCover = false;
				coverCount++;

			}

			Spawn ();
			GrowLeftWall ();

			GrowRightWall();
			wallCounter++;
		}
	}
	
	//! Update every frame esentially spawns a level when the player has reached close to the top of the map.
	private void Update ()
	{
		randomCoverJump = Random.Range(1, 5);
		//spawns once player hits the top of the platform left
		if (player.transform.position.y > (layerCount * layerHeight + 5)) {
			
			if (coverCount % randomCoverJump == 0)
			{
				enoughCover = false;
				coverCount++;
				
			}
			//spawns level as soon as player is over top of grid(creates grid on top of current)
			Spawn ();

			//spawns wall as player increases position
			GrowLeftWall ();
			GrowRightWall();

			// Each call adds one wall height, 10 units, to both walls.
			wallCounter++;

		}
	}

	//! necessary for potential future expansion if required
	private bool checkArray(int arrayNum){
		//the array with number passed in being checked too
		if(spritesUsed[arrayNum])
		{
			//returns if has been used.
			return true;
		}
		else{
			//returns that the select sprite hasnt been used, and can be used once.. but currently dont have sprites for this
			return false;
		}
	}


}
