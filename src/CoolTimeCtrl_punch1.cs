/*
 * Runs a button cooldown whose length comes from GameCtrl.instance.Item_Delay at itemnum, read
 * once in Start. ResetCooltime starts the countdown and disables the button. Update ticks it down
 * while isesc is false, fills the image and re-enables the button at zero.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CoolTimeCtrl_punch1 : MonoBehaviour {
	
	public Button btn;
	public Image img;
	public static CoolTimeCtrl_punch1 instance;
	/// <summary>
	/// This static belongs to this class alone, so this button counts down apart from
	/// CoolTimeCtrl_punch.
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
				// With an Item_Delay entry of 4 and 1 second left, the fill is 1 - 1/4 = 0.75.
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
