/*
 * Keeps this object on Enemy's position every physics step while Enemy exists.
 */
using UnityEngine;

public class HPCtrl : MonoBehaviour {

	public GameObject Enemy;

	void Start () {
	
	}
	
	void FixedUpdate () {

		if(Enemy!=null)
		{
			gameObject.transform.position = Enemy.transform.position;
		}
	}

	void Update () {

	}
}
