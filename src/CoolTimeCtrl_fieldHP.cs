/*
 * Shows a stamina value stored under "FIELDENEGY" in EncryptedPlayerPrefs, read with a default of
 * 1. Each frame, Update reads the value, raises it slowly while it is below 1 and saves it back,
 * so it survives restarts. Update also sets a Korean or English status text from
 * GameCtrl.instance.isKor and draws the value as the image fill.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CoolTimeCtrl_fieldHP : MonoBehaviour {


	public Image img;
	public static CoolTimeCtrl_fieldHP instance;
	public static float leftTime = 0;
	public Text HPstatetxt;
	private float cooltime = 300.0f;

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
	
	}
	
	public void SetCooltime()
	{
		leftTime = 0;
		// Stores zero under "LEFTTIMEHP" as well as in the static field.
		EncryptedPlayerPrefs.SetFloat("LEFTTIMEHP", leftTime);
	}
	
	void Update () 
	{
		float amount = EncryptedPlayerPrefs.GetFloat("FIELDENEGY", 1f);

		if (amount < 1)
		{
			// At 0.002 per second, refilling from 0 to 1 takes 500 seconds of play.
			amount = amount + Time.deltaTime * 0.002f;
			EncryptedPlayerPrefs.SetFloat("FIELDENEGY", amount);
			if (GameCtrl.instance.isKor)
			{
				HPstatetxt.text = "( 체력 회복 중... )";
			}
			else
			{
				HPstatetxt.text = "( RECOVERY STAMINA... )";
			}
		}
		else
		{
			// Reached once the stored value is 1 or more, so the text changes to the complete
			// message.
			if (GameCtrl.instance.isKor)
			{
				HPstatetxt.text = "( 체력 회복 완료! )";
			}
			else
			{
				HPstatetxt.text = "( RECOVERY COMPLETE! )";
			}
		}

		img.fillAmount = amount;
	}
}
