using UnityEngine;

public class playerfound : MonoBehaviour {
	/// <summary>
	/// Static, so the flag persists across scene loads until a trigger exit clears it.
	/// </summary>
	public static bool found; //!< whether the light has found the player

	private void Start ()
	{
	
	}
	
	private void Update ()
	{
	
	}
}
