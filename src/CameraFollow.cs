/*
 * Places this object 10 units behind Target on z every frame, following its x and y, and turns
 * scroll-wheel input into Camera.main zoom, keeping the field of view between 20 and 90.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {
	//variables
	public GameObject Target;
	private float minFov = 20f;
	private float maxFov = 90f;
	private float sensitivity = 20f;
	// Use this for initialization
	private void Start ()
	{
		transform.position = new Vector3(0,0, Target.transform.position.z -10);
	}
	//cameraZoom
	private void Update ()
	{
		transform.position = new Vector3 (Target.transform.position.x,Target.transform.position.y, Target.transform.position.z - 10);
		float fov = Camera.main.fieldOfView;
		// Scrolling up gives a positive axis value, which lowers the field of view and zooms in.
		fov -= Input.GetAxis ("Mouse ScrollWheel")*sensitivity;
		fov = Mathf.Clamp(fov, minFov, maxFov);
		Camera.main.fieldOfView = fov;

	}
}
