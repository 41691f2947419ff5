/*
 * Runs a 300-second cooldown for a button that is kept in EncryptedPlayerPrefs under "LEFTTIME".
 * The value is loaded in Start and written every frame, so a countdown continues from where it
 * stopped after a restart. The countdown is not gated by GameCtrl.instance.isesc. When the button
 * exists, the button and GameCtrl.instance.InformTimeItemObj are turned off together on reset and
 * on again at zero.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CoolTimeCtrl_timeitem : MonoBehaviour {
	
	public Button btn;
	public Image img;
	public static CoolTimeCtrl_timeitem instance;
	public static float leftTime = 0;
	private float cooltime = 300.0f;
	public bool disableOnStart = true;
	
	void Awake()
	{
		instance = this;
	}
	
	void Start () 
	{
		// Only frame time is subtracted later, so time while the game is closed does not shorten
		// the cooldown.
		leftTime = EncryptedPlayerPrefs.GetFloat("LEFTTIME", 0.0f);
		if (img == null)
		{
			img = this.gameObject.GetComponent<Image>();
		}
		if (btn == null)
		{
			btn = this.gameObject.GetComponent<Button>();
		}
		if (btn)
		{
			if (disableOnStart)
			{
			}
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
		if(btn) 
		{
			btn.enabled = false;
			// The notice object is hidden only when a button is present.
			GameCtrl.instance.InformTimeItemObj.SetActive(false);
		}
	}
	
	public void SetCooltime()
	{
		leftTime = 0;
		EncryptedPlayerPrefs.SetFloat("LEFTTIME", leftTime);
	}
	
	void Update () 
	{
			if (leftTime > 0.0f)
			{
				leftTime -= Time.deltaTime;
				// Saving every frame keeps the stored value within one frame of the live one.
				EncryptedPlayerPrefs.SetFloat("LEFTTIME", leftTime);
				if (leftTime < 0.0f)
				{
					leftTime = 0.0f;
					if (btn)
					{
						btn.enabled = true;
						GameCtrl.instance.InformTimeItemObj.SetActive(true);
					}
				}
				// With 75 seconds left of 300, the fill is 1 - 75/300 = 0.75.
				float amount = 1 - leftTime / cooltime;
				if (img) img.fillAmount = amount;
			}
			else
			{
				float amount = 1 - leftTime / cooltime;
				if (img) img.fillAmount = amount;
				
				leftTime = 0.0f;
				EncryptedPlayerPrefs.SetFloat("LEFTTIME", leftTime);
				if (btn)
				{
					btn.enabled = true;
					GameCtrl.instance.InformTimeItemObj.SetActive(true);
				}
			}
	}
}
