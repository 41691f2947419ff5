/*
 * Loads the stored user id and win and lose counts into public fields when the object starts,
 * after first replacing EncryptedPlayerPrefs.keys with a new five-entry array.
 */
using UnityEngine;

public class PlayPrefCtrl : MonoBehaviour {
    public string user_id;          // for login, name
    public int user_win;
    public int user_lose;   

	// Use this for initialization
	void Start () {
        // A new array is assigned on every Start, so any keys array set before this point is
        // replaced.
        EncryptedPlayerPrefs.keys = new string[5];
        EncryptedPlayerPrefs.keys[0] = "KEY_PLACEHOLDER_0";
        EncryptedPlayerPrefs.keys[1] = "KEY_PLACEHOLDER_1";
        EncryptedPlayerPrefs.keys[2] = "KEY_PLACEHOLDER_2";
        EncryptedPlayerPrefs.keys[3] = "KEY_PLACEHOLDER_3";
        EncryptedPlayerPrefs.keys[4] = "KEY_PLACEHOLDER_4";

        // If an entry is missing, the fields fall back to "Default", 0 and 0.
        user_id = EncryptedPlayerPrefs.GetString("USERID", "Default");
        user_win = EncryptedPlayerPrefs.GetInt("WIN", 0);
        user_lose = EncryptedPlayerPrefs.GetInt("LOSE", 0);
    }

    // Update is called once per frame
    void Update () {
	
	}
}
