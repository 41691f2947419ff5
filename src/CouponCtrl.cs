using UnityEngine;

/// <summary>
/// Start and Update are empty, so this component runs nothing.
/// </summary>
public class CouponCtrl : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	
	// Update is called once per frame
	void Update () {
	
	}
}
