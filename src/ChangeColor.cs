/*
 * Cycles a sprite's color with iTween: Start saves the sprite's color and builds a shared
 * parameter table, then a self-restarting coroutine runs ValueTo tweens whose values reach the
 * sprite through OnColorUpdated.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ChangeColor : MonoBehaviour {

	public SpriteRenderer targetSpriteRenderer;

	public Color targetColor = new Color (150f / 255f, 150f / 255f, 150f / 255f, 250f / 255f);
	public Color originColor;

	public float tweenDuration = 3f;

	public Hashtable tweenParams;

	// Use this for initialization
	void Start () {

		originColor = targetSpriteRenderer.color;
		tweenParams = new Hashtable ();
		tweenParams.Add("from", targetSpriteRenderer.color);
		tweenParams.Add("to", targetColor);
		tweenParams.Add("time", tweenDuration);
		tweenParams.Add("onupdate","OnColorUpdated");
		StartCoroutine (onChangeColor());
	}

	IEnumerator onChangeColor () {
		iTween.ValueTo (this.targetSpriteRenderer.gameObject, tweenParams);

		yield return new WaitForSeconds(3);

		targetColor = Color.blue;

		// Keys are removed before re-adding because Hashtable.Add throws on a duplicate key; from
		// here the table stays cyan to blue, so each later pass runs that tween twice.
		tweenParams.Remove ("to");
		tweenParams.Remove ("from");
		tweenParams.Add ("from", Color.cyan);
		tweenParams.Add ("to", targetColor);

		iTween.ValueTo (this.targetSpriteRenderer.gameObject, tweenParams);

		yield return new WaitForSeconds(3);

		StartCoroutine(onChangeColor());
	}

	void OnColorUpdated(Color color) {
		this.targetSpriteRenderer.color = color;
	}

	// Update is called once per frame
	void Update () 
	{
	}
}
