/*
 * Runs a button cooldown whose length is 60 seconds times GameCtrl.instance.cooltimeconst_storm.
 * ResetCooltime starts the countdown and disables the button, and SetCooltime clears it. Update
 * counts down while isesc is false, fills the image in proportion and re-enables the button at
 * zero.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CoolTimeCtrl_storm : MonoBehaviour {
	
	public Button btn;
	public Image img;
	public static CoolTimeCtrl_storm instance;
	public static float leftTime = 0;
	private float cooltime = 60.0f;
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
		// A multiplier of 1.5 gives a 90-second cooldown.
		leftTime = cooltime * GameCtrl.instance.cooltimeconst_storm;
		if(btn) btn.enabled = false;
	}
	
	public void SetCooltime()
	{
		// Clearing leftTime lets the next Update fill the image and enable the button.
		leftTime = 0;
	}
	
	void Update () 
	{
		if(GameCtrl.instance.isesc == false)
		{
			if (leftTime > 0.0f)
			{
				leftTime -= Time.deltaTime;
				if (leftTime < 0.0f)
				{
					leftTime = 0.0f;
					if (btn)btn.enabled = true;
				}
				// This uses the same product as ResetCooltime, so the fill keeps in step with the
				// countdown.
				float amount = 1 - leftTime / (cooltime * GameCtrl.instance.cooltimeconst_storm);
				if (img) img.fillAmount = amount;
			}
			else
			{
				float amount = 1 - leftTime / (cooltime * GameCtrl.instance.cooltimeconst_storm);
				if (img) img.fillAmount = amount;
				
				leftTime = 0.0f;
				if (btn)btn.enabled = true;
			}
		}
	}
}
