using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class GameCtrl : MonoBehaviour {

	/// <summary>
	/// The start of a run: what nothing else starts. The first run gets the starting gear (the
	/// defaults of ITEM, HELMET and BODY) and the shop rows that Buy_Yes handles only in its owned
	/// branch (refills 58-60, jewels 82-88); then the saved values are shown and the loops start.
	/// </summary>
	void Start()
	{
		if (EncryptedPlayerPrefs.GetInt ("ITEM0", 0) == 0) {
			GiveStartingItems ();
		}

		SetPower ();
		SetCoinTxt ();
		SetDiamondTxt ();
		SetItemnumtxt ();
		SetCooltime ();
		setGradetxt ();
		int music = EncryptedPlayerPrefs.GetInt ("MUSIC", 1);
		SoundOnIMG.SetActive (music == 1);
		SoundOffIMG.SetActive (music == 0);
		sensval = EncryptedPlayerPrefs.GetFloat ("SENS", sensval);
		Sens.value = sensval;
		stagenum = EncryptedPlayerPrefs.GetInt ("MAXSTAGE", 1);

		StartCoroutine ("CheckQuest_Stage");
		StartCoroutine ("CheckQuest_Headshot");
		StartCoroutine ("CheckQuest_Pvp");
		StartCoroutine ("CheckQuest_Pvp2");
		StartCoroutine ("CheckQuest_Video");
		StartCoroutine ("ShowMessage");
		StartCoroutine (CheckClass ());
		LoadServeCoupon ();
	}

	// The item rows a new device owns: the starting gear and the refills and jewels.
	void GiveStartingItems()
	{
		foreach (int n in new int[] { 0, 44, 61, 58, 59, 60, 82, 83, 84, 85, 86, 87, 88 }) {
			EncryptedPlayerPrefs.SetInt ("ITEM" + n, 1);
		}
	}

	/// <summary>
	/// Character power from the equipped weapon: Item_Power[ITEM] raised 10% per ITEMUP level, as
	/// the shop shows it (SetItemSpec), times powerconst. It applies the jewels first and ends with
	/// SetDef, so a stage or PvP start that calls only SetPower has both stats up to date.
	/// </summary>
	public void SetPower()
	{
		SetPowerconst ();
		SetDelayconst ();
		SetCriconst ();
		SetGetHP ();

		int item = EncryptedPlayerPrefs.GetInt ("ITEM", 0);
		int up = EncryptedPlayerPrefs.GetInt ("ITEMUP" + item, 0);
		float power = Item_Power [item];
		charac_power = (power + power * 0.1f * up) * powerconst;

		SetDef ();
	}

	/// <summary>
	/// Character defence: helmet (HELMET+44) plus armour (BODY+61), each raised 80% per ITEMUP
	/// level as the shop shows it, times defconst. helmetnum/bodynum follow the equipped set, since
	/// the PvP info texts read them.
	/// </summary>
	public void SetDef()
	{
		SetDefconst ();

		helmetnum = EncryptedPlayerPrefs.GetInt ("HELMET", 0);
		bodynum = EncryptedPlayerPrefs.GetInt ("BODY", 0);

		float helmetdef = Item_Defense [helmetnum + 44];
		int helmetUp = EncryptedPlayerPrefs.GetInt ("ITEMUP" + (helmetnum + 44), 0);
		float bodydef = Item_Defense [bodynum + 61];
		int bodyUp = EncryptedPlayerPrefs.GetInt ("ITEMUP" + (bodynum + 61), 0);

		charac_def = (helmetdef + helmetdef * 0.8f * helmetUp + bodydef + bodydef * 0.8f * bodyUp) * defconst;
	}

	// Jewel constants. 1 is neutral in every formula that reads them (powerconst and defconst
	// multiply, delayconst divides the cooldown, criconst multiplies the weapon's critical). The
	// jewel's size lives in the shop texts, which are Inspector data not here, so a plain +20% is
	// used for each.
	public void SetPowerconst()
	{
		powerconst = EncryptedPlayerPrefs.GetInt ("JEWEL3", 0) == 1 ? 1.2f : 1f;
	}

	public void SetDefconst()
	{
		defconst = EncryptedPlayerPrefs.GetInt ("JEWEL2", 0) == 1 ? 1.2f : 1f;
	}

	public void SetDelayconst()
	{
		delayconst = EncryptedPlayerPrefs.GetInt ("JEWEL4", 0) == 1 ? 1.2f : 1f;
	}

	public void SetCriconst()
	{
		criconst = EncryptedPlayerPrefs.GetInt ("JEWEL5", 0) == 1 ? 1.2f : 1f;
	}

	// Jewel 1 heals the player on every head hit (the isgetHP checks in the enemy scripts).
	public void SetGetHP()
	{
		isgetHP = EncryptedPlayerPrefs.GetInt ("JEWEL1", 0) == 1;
	}

	/// <summary>
	/// Character panel stats, for the equipped set: power, defence, critical and delay by the same
	/// formulas the fight uses, the highest stage and the lifetime headshots.
	/// </summary>
	public void SetUpgradeItemSpec()
	{
		SetPower ();

		int item = EncryptedPlayerPrefs.GetInt ("ITEM", 0);
		float critical = criconst * Item_Cri [item] + Item_Cri [helmetnum + 44] + Item_Cri [bodynum + 61];
		float delay = Item_Delay [item] * (1f - (Item_Delay [helmetnum + 44] + Item_Delay [bodynum + 61]) * 0.01f) / delayconst;

		spec_powertxt.text = "" + charac_power;
		spec_deftxt.text = "" + charac_def;
		spec_critxt.text = "" + critical + "%";
		spec_delaytxt.text = "" + delay + "s";
		charac_stagetxt.text = "" + EncryptedPlayerPrefs.GetInt ("MAXSTAGE", 1);
		charac_headshottxt.text = "" + EncryptedPlayerPrefs.GetInt ("HEADTOTAL", 0);
	}

	/// <summary>
	/// A stage, episode or PvP is starting: the new-quest loops (started by name) stop and the
	/// marker hides.
	/// </summary>
	public void StopQuestNew()
	{
		StopCoroutine ("CheckQuest_Stage");
		StopCoroutine ("CheckQuest_Headshot");
		StopCoroutine ("CheckQuest_Pvp");
		StopCoroutine ("CheckQuest_Pvp2");
		StopCoroutine ("CheckQuest_Video");
		NewQuestObj.SetActive (false);
	}

	public void ShowInformPopup(string ment)
	{
		InformPouptxt.text = ment;
		InfromPopup.SetActive (true);
	}

	// The item prefs kept on the server: ownership and level of items 0-88, the equipped set and
	// the seven jewels.
	List<string> ItemPrefKeys()
	{
		List<string> keys = new List<string> ();
		for (int i = 0; i <= 88; i++) {
			keys.Add ("ITEM" + i);
			keys.Add ("ITEMUP" + i);
		}
		keys.Add ("ITEM");
		keys.Add ("HELMET");
		keys.Add ("BODY");
		for (int k = 1; k <= 7; k++) {
			keys.Add ("JEWEL" + k);
		}
		return keys;
	}

	/// <summary>
	/// Posts the item prefs as one "KEY:value,KEY:value,..." string, so ResetItemPref can bring
	/// them back.
	/// </summary>
	public IEnumerator SaveItemPrefIE()
	{
		string pid = EncryptedPlayerPrefs.GetString ("ID", "DEFAULT");

		List<string> pairs = new List<string> ();
		foreach (string key in ItemPrefKeys ()) {
			pairs.Add (key + ":" + EncryptedPlayerPrefs.GetInt (key, 0));
		}

		WWWForm form = new WWWForm ();
		form.AddField ("pid", pid);
		form.AddField ("pref", string.Join (",", pairs.ToArray ()));

		WWW www = new WWW (urlSaveItemPref, form);
		yield return www;

		if (!string.IsNullOrEmpty (www.error)) {
			Debug.Log ("SaveItemPref : " + www.error);
		}
	}

	/// <summary>
	/// Server coupon mode 6: fetches the saved item prefs and restores them.
	/// </summary>
	public void ResetItemPref()
	{
		StartCoroutine (ResetItemPrefIE ());
	}

	IEnumerator ResetItemPrefIE()
	{
		string pid = EncryptedPlayerPrefs.GetString ("ID", "DEFAULT");

		WWWForm form = new WWWForm ();
		form.AddField ("pid", pid);

		WWW www = new WWW (urlResetItemPref, form);
		yield return www;

		// No answer, or nothing saved for this player: the device keeps what it has.
		if (!string.IsNullOrEmpty (www.error) || www.text.Trim ().Length == 0) {
			yield break;
		}

		string[] data = www.text.Trim ().Split (',');
		for (int i = 0; i < data.Length; i++) {
			string[] pair = data [i].Split (':');
			EncryptedPlayerPrefs.SetInt (pair [0], int.Parse (pair [1]));
		}

		// Jewels 6 and 7 work through CON and EXACT, as when they are bought.
		if (EncryptedPlayerPrefs.GetInt ("JEWEL6", 0) == 1) {
			EncryptedPlayerPrefs.SetFloat ("CON", 2);
		}
		if (EncryptedPlayerPrefs.GetInt ("JEWEL7", 0) == 1) {
			EncryptedPlayerPrefs.SetFloat ("EXACT", 2);
		}

		itemnum = EncryptedPlayerPrefs.GetInt ("ITEM", 0);
		SetPower ();
		ShowInfo ("ITEM RECOVERY");
	}

	/// <summary>
	/// Server coupon mode 4 (the caller shows "GAME RESET"): every item pref back to a new
	/// device's, including the CON/EXACT that jewels 6 and 7 gave; the starting rows stay owned.
	/// </summary>
	public void resetItem()
	{
		foreach (string key in ItemPrefKeys ()) {
			EncryptedPlayerPrefs.SetInt (key, 0);
		}
		GiveStartingItems ();
		EncryptedPlayerPrefs.SetFloat ("CON", 1);
		EncryptedPlayerPrefs.SetFloat ("EXACT", 1);

		itemnum = 0;
		SetPower ();
	}
}
