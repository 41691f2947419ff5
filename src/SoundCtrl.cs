/*
 * Plays one of four interface sounds through a single shared AudioSource, reached through the
 * static instance. Each method sets its clip from ad (indices 0 to 3, so ad needs four entries)
 * and plays it only when the saved MUSIC value is 1, which is also the default.
 */
using UnityEngine;

public class SoundCtrl : MonoBehaviour
{

    public AudioSource sfx;
    public AudioClip[] ad;
    // Start is called before the first frame update

    public static SoundCtrl instance;
    void Awake()
    {
        instance = this;
    }
    void Start()
    {

    }

    public void SFX_skill()
    {
        // The clip is assigned even when sound is off, and Play restarts the source with the new
        // clip, cutting off whatever it was playing.
        sfx.clip = ad[1];
        int sound = EncryptedPlayerPrefs.GetInt("MUSIC", 1);
        if (sound == 1)
        {
            sfx.Play();
        }
    }
    public void SFX_button()
    {
        sfx.clip = ad[0];
        int sound = EncryptedPlayerPrefs.GetInt("MUSIC", 1);
        if (sound == 1)
        {
            sfx.Play();
        }
    }
    public void SFX_drag()
    {
        sfx.clip = ad[2];
        int sound = EncryptedPlayerPrefs.GetInt("MUSIC", 1);
        if (sound == 1)
        {
            sfx.Play();
        }
    }
    public void SFX_target()
    {
        sfx.clip = ad[3];
        int sound = EncryptedPlayerPrefs.GetInt("MUSIC", 1);
        if (sound == 1)
        {
            sfx.Play();
        }
    }
    // Update is called once per frame
    void Update()
    {

    }
}
