/*
 * Puts its Canvas into screen-space-camera mode on the object named "Main Camera", then keeps ment
 * on mentPos's position from Start and every frame after.
 */
using UnityEngine;


public class CanvasCtrl1 : MonoBehaviour {
	
	private Camera cam;

	public GameObject ment;
	public GameObject mentPos;
	// Use this for initialization
	void Start () {
		Canvas canvas = this.gameObject.GetComponent<Canvas> ();

		cam = GameObject.Find ("Main Camera").GetComponent<Camera> ();

		if (canvas != null) {
			canvas.renderMode = RenderMode.ScreenSpaceCamera;
			canvas.worldCamera = cam;
		}

		ment.transform.position = mentPos.transform.position;
	}
	
	// Update is called once per frame
	void Update () {	
		ment.transform.position = mentPos.transform.position;
	}
}
