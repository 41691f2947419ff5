/*
 * Runs a button cooldown whose length is 60 seconds times GameCtrl.instance.cooltimeconst_healing.
 * ResetCooltime starts it and locks the button, and SetCooltime ends it at once. Update counts
 * down only while isesc is false, shows progress through the image fill and unlocks the button
 * when the time runs out.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CoolTimeCtrl_healing : MonoBehaviour {
	
	public Button btn;
	public Image img;
	public static CoolTimeCtrl_healing instance;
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
		// For example, a multiplier of 2 makes the cooldown 120 seconds.
		leftTime = cooltime * GameCtrl.instance.cooltimeconst_healing;
		if(btn) btn.enabled = false;
	}
	
	public void SetCooltime()
	{
		// Ends the cooldown at once; the following Update shows a full fill and enables the
		// button.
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
				// With a 120-second cooldown and 30 seconds left, the fill is 1 - 30/120 = 0.75.
				float amount = 1 - leftTime / (cooltime * GameCtrl.instance.cooltimeconst_healing);
				if (img) img.fillAmount = amount;
			}
			else
			{
				float amount = 1 - leftTime / (cooltime * GameCtrl.instance.cooltimeconst_healing);
				if (img) img.fillAmount = amount;
				
				leftTime = 0.0f;
				if (btn)btn.enabled = true;
			}
		}
	}
}
