/*
 * Runs a button cooldown whose length is 60 seconds times GameCtrl.instance.cooltimeconst_delay.
 * ResetCooltime starts it and disables the button, and SetCooltime clears it. Update counts down
 * while isesc is false, draws progress as the image fill and re-enables the button at zero.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CoolTimeCtrl_delay : MonoBehaviour {
	
	public Button btn;
	public Image img;
	public static CoolTimeCtrl_delay instance;
	/// <summary>
	/// Starting at zero leaves the button ready when the scene begins.
	/// </summary>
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
		// A multiplier of 0.5 gives a 30-second cooldown.
		leftTime = cooltime * GameCtrl.instance.cooltimeconst_delay;
		if(btn) btn.enabled = false;
	}
	
	public void SetCooltime()
	{
		// After this, the else branch of the next Update sets the fill to 1 and turns the button
		// back on.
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
				// This divides by the same product ResetCooltime used, so the fill reaches 1
				// exactly as leftTime reaches zero.
				float amount = 1 - leftTime / (cooltime * GameCtrl.instance.cooltimeconst_delay);
				if (img) img.fillAmount = amount;
			}
			else
			{
				float amount = 1 - leftTime / (cooltime * GameCtrl.instance.cooltimeconst_delay);
				if (img) img.fillAmount = amount;
				
				leftTime = 0.0f;
				if (btn)btn.enabled = true;
			}
		}
	}
}
