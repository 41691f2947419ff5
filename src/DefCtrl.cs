using UnityEngine;

public class DefCtrl : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void FixedUpdate()
	{
		// Gravity is forced to 1 every physics step once no FixedJoint2D holds it.
		if (this.gameObject.GetComponent<FixedJoint2D>() == null)
		{
			this.gameObject.GetComponent<Rigidbody2D>().gravityScale = 1;
		}
	}

	void OnCollisionEnter2D (Collision2D coll)
	{
		if (coll.gameObject.tag == "WALL")
		{
			Destroy(this.gameObject);
		}  
	}
}
