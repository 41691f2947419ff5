/*
 * Runs a button cooldown. ResetCooltime starts it and disables the button. Each frame, Update
 * counts the static leftTime down while GameCtrl.instance.isesc is false and isskill is true,
 * fills the image from 0 to 1, and re-enables the button at zero. CheckCooltime reports whether
 * the button is ready.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CoolTimeCtrl : MonoBehaviour {
	
	public Button btn;
	public Image img;
	public static CoolTimeCtrl instance;
	/// <summary>
	/// Static, so every instance shares it; starting at 60 means a full countdown runs with no
	/// ResetCooltime call.
	/// </summary>
	public static float leftTime = 60.0f;
	public float cooltime = 60.0f;
	public bool disableOnStart = true;
	
	void Awake()
	{
		instance = this;
	}
	
	void Start () 
	{
		if (img == null)
		{
			img = this.gameObject.GetComponent<Image>();
		}
		if (btn == null)
		{
			btn = this.gameObject.GetComponent<Button>();
		}
		if (disableOnStart)
		{
		}
	}
	
	public bool CheckCooltime()
	{
		if (leftTime > 0.0f)
		{
			return false;
		}
		return true;
	}
	
	public void ResetCooltime()
	{
		leftTime = cooltime;
		if(btn) btn.enabled = false;
	}
	
	void Update () 
	{
		if (GameCtrl.instance.isesc == false && GameCtrl.instance.isskill == true)
		{
			if (leftTime > 0.0f)
			{
				leftTime -= Time.deltaTime;
				if (leftTime < 0.0f)
				{
					leftTime = 0.0f;
					if (btn) btn.enabled = true;
				}
				// With cooltime 60 and 15 seconds left, the fill is 1 - 15/60 = 0.75.
				float amount = 1 - leftTime / cooltime;
				if (img) img.fillAmount = amount;
			}
			else
			{
				float amount = 1 - leftTime / cooltime;
				if (img) img.fillAmount = amount;
				
				leftTime = 0.0f;
				if (btn) btn.enabled = true;
			}
		}
	}
}
