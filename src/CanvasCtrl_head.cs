/*
 * Puts its Canvas into screen-space-camera mode on "Main Camera", then shows the stored HEADINDEX
 * once at Start, so 3 becomes "3 COMBO" and an unset key "0 COMBO".
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using CodeStage.AntiCheat.Storage;


public class CanvasCtrl_head : MonoBehaviour {

	private Camera cam;

	public Text Ment;
	// Use this for initialization
	void Start () {
		Canvas canvas = this.gameObject.GetComponent<Canvas> ();

		cam = GameObject.Find ("Main Camera").GetComponent<Camera> ();

		if (canvas != null) {
			canvas.renderMode = RenderMode.ScreenSpaceCamera;
			canvas.worldCamera = cam;
		}

		int combo = EncryptedPlayerPrefs.GetInt ("HEADINDEX", 0);

		Ment.text = combo + " COMBO";
	}

	// Update is called once per frame
	void Update () {

	}


}
