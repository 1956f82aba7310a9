using UnityEngine;

public class GameController : MonoBehaviour {
	
	public GameObject lightBox; //!< 灯光 gameobject
	public GameObject player; 	//!< 玩家 gameobject
	
	/// <summary>
	/// Static totals survive scene reloads, which is how score carries across levels.
	/// </summary>
	public static double pickupCount = 0; 	//!< 整体分数计数器
	public static double score = 0; //!< 总分
	public static bool infinite; //!< 是否为无限模式
	
	public float difficulty = 1; //!< 游戏难度
	public Font myFont; 	//!< 字体
	
	public static float timer; //!< 数计时器
	public string timeLeft  = "";//!< 当前计时
	
	public static int demonicEnergy = 100; //!< 当前的恶魔能量
	public static int manifestEnergy = 1000; //!< 显现所需的能量
	
	// Use this for initialization
	private void Start ()
	{
		//spawns starting light gameie
		Instantiate(lightBox, new Vector2(0,0), Quaternion.identity);	
	}
	
	// Update is called once per frame
	private void Update ()
	{
		//changes speed at which the game runs altered by player position (currently isnt right)
		Time.timeScale = (player.transform.position.y * 0.001f) +1;
		
		//counts current time alive and format to string
		if(!HideBehaviour.playerUndercover && !HideBehaviour.playerDead)
		{
			// The timer pauses while hidden or dead; being static, it keeps counting across level
			// reloads.
			timer += Time.deltaTime;
			timeLeft = "Time Taken:" + timer.ToString ("n2");
		}
		// if key is pressed, loads Menu->logic for menu loading not in this script
		if(Input.GetKey(KeyCode.Escape))
		{
			//again load menu
			Application.LoadLevel("Menu");
		}
	}
	
	private void Ending ()
	{
	}
	
	//! displys the score and other info on UI
	void OnGUI () 
	{
		GUIStyle myStyle = new GUIStyle();
		myStyle.font = myFont;
		
		//if game is difficult(brain),display score, energy and required energy
		if(!infinite)
		{
			//sets a label with the font, string and location all in myStyle
			GUI.Label(new Rect(20,10,200,20), timeLeft, myStyle);
			// Shown only in story mode; infinite mode shows the survival time and energy instead.
			GUI.Label(new Rect(20,50,200,20), "Total Score: " + score , myStyle);
			GUI.Label(new Rect(20,90,200,20), "Demonic energy: " + demonicEnergy, myStyle);
			GUI.Label(new Rect(20,130,200,20), "Energy required to Manifest: " + manifestEnergy, myStyle);
		}
		else
		{
			//displays current time instead of totaltime if on infinite mode
			GUI.Label(new Rect(20,10,200,20), "Time Survived: " + timer.ToString("n2"), myStyle);
			GUI.Label(new Rect(20,50,200,20), "Demonic energy: " + demonicEnergy, myStyle);
		}
		
	}
}
