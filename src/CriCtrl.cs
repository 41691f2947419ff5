using UnityEngine;

/// <summary>
/// Start, OnEnable and Update are empty; enabling it does nothing.
/// </summary>
public class CriCtrl : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	void OnEnable()
	{

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
