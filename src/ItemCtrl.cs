/*
 * Each frame, moves this object to the position of Pos.
 */
using UnityEngine;

public class ItemCtrl : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
		base.gameObject.transform.position = this.Pos.transform.position;
	}

	public GameObject Pos;
}
