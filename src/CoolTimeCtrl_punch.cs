/*
 * Runs a button cooldown whose length comes from GameCtrl.instance.Item_Delay, indexed by itemnum.
 * The length is read once in Start. ResetCooltime starts the countdown and disables the button.
 * Update counts down while isesc is false, fills the image and re-enables the button at zero.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CoolTimeCtrl_punch : MonoBehaviour {
	
	public Button btn;
	public Image img;
	public static CoolTimeCtrl_punch instance;
	/// <summary>
	/// Static and starting at zero, so the button is ready on load.
	/// </summary>
	public static float leftTime = 0;
	public float cooltime;

	public bool disableOnStart = true;
	
	void Awake()
	{
		instance = this;
	}
	
	void Start () 
	{
		// Changing itemnum after Start does not alter this cooldown until the component starts
		// again.
		cooltime = GameCtrl.instance.Item_Delay[GameCtrl.instance.itemnum];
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
		if(GameCtrl.instance.isesc == false)
		{
			if (leftTime > 0.0f)
			{
				leftTime -= Time.deltaTime;
				if (leftTime < 0.0f)
				{
					leftTime = 0.0f;
					if (btn) btn.enabled = true;
				}
				// For an Item_Delay entry of 2 with 1 second left, the fill is 1 - 1/2 = 0.5.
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
