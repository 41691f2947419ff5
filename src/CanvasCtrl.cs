using UnityEngine;


/// <summary>
/// Binds this canvas to the main camera and keeps the text glued to its world marker.
/// </summary>
public class CanvasCtrl : MonoBehaviour {
	
	private Camera cam;
	public GameObject HP;
	public GameObject HPPOS;

	public GameObject mentpos;
	public GameObject mentobj;
	// Use this for initialization
	void Start () {
		Canvas canvas = this.gameObject.GetComponent<Canvas> ();

		// Throws if no active object is named "Main Camera".
		cam = GameObject.Find ("Main Camera").GetComponent<Camera> ();

		if (canvas != null) {
			canvas.renderMode = RenderMode.ScreenSpaceCamera;
			canvas.worldCamera = cam;
		}

		// HP is positioned once; only the text follows its marker each frame.
		HP.transform.position = HPPOS.transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		mentobj.transform.position = mentpos.transform.position;
	}
}
