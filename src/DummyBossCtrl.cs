/*
 * Tracks a target's energy, which starts at 1. Each Damege method plays a hit sound when the MUSIC
 * pref is 1, subtracts a fixed amount and updates the image fill. When energy falls to 0.04 or
 * less, head hits start HeadShot and body or other hits start BodyShot. The finishing coroutines
 * detach hinge joints on parts found by tag, wait 3 real seconds, destroy the DUMMY object, call
 * GameCtrl.instance.TutoComplete and destroy this object.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class DummyBossCtrl : MonoBehaviour {

	/// <summary>
	/// Holds the most recently awakened instance.
	/// </summary>
	public static DummyBossCtrl instance;
	SpriteRenderer renderer;
	public AudioSource sfx;
	public AudioClip[] ad;
	
	public float time;
	public float enegy;
	public Image img;

	public GameObject shadow;

	void Awake()
	{
		instance = this;
	}

	// Use this for initialization
	void Start () 
	{
		enegy = 1;
		// Energy starts full, so the bar starts full.
		img.fillAmount = enegy;

		
		sfx = this.gameObject.GetComponent<AudioSource>();
	}


	public void Damege_Etc()
	{
		// Head, other and critical hits use ad[0] and body hits use ad[2], so ad needs at least
		// three clips.
		sfx.clip = ad[0];
		int sound = EncryptedPlayerPrefs.GetInt("MUSIC",1);
		if (sound == 1)
		{
			sfx.Play();
		}
		enegy = enegy - 0.03f;

		if (enegy <= 0.04)
		{
			img.fillAmount = enegy;
			BodyShotStart();
		}
		else
		{
			img.fillAmount = enegy;
		}
	}

	
	public void Damege()
	{
		sfx.clip = ad[0];
		int sound = EncryptedPlayerPrefs.GetInt("MUSIC",1);
		if (sound == 1)
		{
			sfx.Play();
		}
		// At 0.1 per hit, the tenth hit brings energy from 1 to about 0 and starts HeadShot; the
		// ninth leaves about 0.1.
		enegy = enegy - 0.1f;

		if (enegy <= 0.04)
		{
			img.fillAmount = enegy;
			HeadShotStart();
		}
		else
		{
			img.fillAmount = enegy;
		}
	}
	
	public void Damege_Body()
	{
		sfx.clip = ad[2];
		int sound = EncryptedPlayerPrefs.GetInt("MUSIC",1);
		if (sound == 1)
		{
			sfx.Play();
		}
		enegy = enegy - 0.05f;

		if (enegy <= 0.04)
		{
			img.fillAmount = enegy;
			BodyShotStart();
		}
		else
		{
			img.fillAmount = enegy;
		}
	}

	public void Damege_Cri()
	{
		sfx.clip = ad[0];
		int sound = EncryptedPlayerPrefs.GetInt("MUSIC",1);
		if (sound == 1)
		{
			sfx.Play();
		}
		// At 0.2 per hit, energy goes 1, 0.8, 0.6, 0.4, 0.2, and the fifth hit passes the
		// threshold.
		enegy = enegy - 0.2f;

		if (enegy <= 0.04)
		{
			img.fillAmount = enegy;
			HeadShotStart();
		}
		else
		{
			img.fillAmount = enegy;
		}
	}

	public void Damege_Cri_Body()
	{
		sfx.clip = ad[2];
		int sound = EncryptedPlayerPrefs.GetInt("MUSIC",1);
		if (sound == 1)
		{
			sfx.Play();
		}
		enegy = enegy - 0.15f;
		
		if (enegy <= 0.04)
		{
			img.fillAmount = enegy;
			BodyShotStart();
		}
		else
		{
			img.fillAmount = enegy;
		}
	}

	//피격시 머리
	IEnumerator ShotEffect_HEAD() { 
		
		renderer = GameObject.FindGameObjectWithTag("ENEMY_HEAD2").GetComponent<SpriteRenderer>();
		//1,1,1,0.6f(반투명하게)표현이 되었다가 다시 1,1,1,1(원래이미지)로 돌아 와서 
		//피격 이펙트를 표현함 
		renderer.color = new Color(1,1,1,0.6f);
		// This wait uses scaled time, so during TimeScale's 0.05 slow motion the flash lasts about
		// 0.01 / 0.05 = 0.2 real seconds.
		yield return new WaitForSeconds(0.01f);
		renderer.color = new Color(1,1,1,1f);
	}
	
	//피격시 몸통 
	IEnumerator ShotEffect_BODY() { 
		
		
		renderer = GameObject.FindGameObjectWithTag("ENEMY_BODY2").GetComponent<SpriteRenderer>();
		//1,1,1,0.6f(반투명하게)표현이 되었다가 다시 1,1,1,1(원래이미지)로 돌아 와서 
		//피격 이펙트를 표현함 
		renderer.color = new Color(1,1,1,0.6f);
		yield return new WaitForSeconds(0.01f);
		renderer.color = new Color(1,1,1,1f);
	}

	public void Head_Eff()
	{
		StartCoroutine(ShotEffect_HEAD());
	}

	public void Body_Eff()
	{
		StartCoroutine(ShotEffect_BODY());
	}

	IEnumerator TimeScale()
	{
		// The wait below is realtime; a scaled 0.7-second wait at 0.05 speed would take 14 real
		// seconds.
		Time.timeScale = 0.05f;
		yield return new WaitForSecondsRealtime(0.7f);
		GameCtrl.instance.HeadShot.SetActive(false);
		Time.timeScale = 1.0f;

	}


	IEnumerator HeadShot()
	{
		Debug.Log ("HeadShot");
		shadow.SetActive(false);
		GameCtrl.instance.HeadShot.SetActive(true);
		// Gives the HeadShot object a 1.1 punch on each axis over 0.5 seconds.
		iTween.PunchScale(GameCtrl.instance.HeadShot,iTween.Hash("x", 1.1f, "y", 1.1f,  "z", 1.1f, "time", .5f, "delay", 0));
		// Heavier gravity makes the head drop quickly once its joint is removed.
		GameObject.FindGameObjectWithTag("ENEMY_HEAD2").GetComponent<Rigidbody2D>().gravityScale = 3.0f;
		// Removing both hinge joints lets the head and body come apart and fall.
		Destroy(GameObject.FindGameObjectWithTag("ENEMY_HEAD2").GetComponent<HingeJoint2D>());
		Destroy(GameObject.FindGameObjectWithTag("ENEMY_BODY2").GetComponent<HingeJoint2D>());
		// Slow motion runs alongside this coroutine, and the realtime 3-second wait below is not
		// stretched by it.
		StartCoroutine(TimeScale());
		yield return new WaitForSecondsRealtime(3.0f);
		Destroy(GameObject.FindGameObjectWithTag("DUMMY"));
		GameCtrl.instance.TutoComplete();
		Destroy(this.gameObject);
	}
	
	IEnumerator CriShot()
	{
		Debug.Log ("CriShot");
		shadow.SetActive(false);
		Destroy(GameObject.FindGameObjectWithTag("ENEMY_BODY2").GetComponent<HingeJoint2D>());
		// Removing the body's joint and pushing it with 1000 units of force along +x knocks it
		// away.
		GameObject.FindGameObjectWithTag("ENEMY_BODY2").GetComponent<Rigidbody2D>().AddForce(new Vector2(1,0) * 1000);
		yield return new WaitForSecondsRealtime(3.0f);
		Destroy(GameObject.FindGameObjectWithTag("DUMMY"));
		GameCtrl.instance.TutoComplete();
		Destroy(this.gameObject);
	}

	IEnumerator BodyShot()
	{
		Debug.Log ("BodyShot");
		shadow.SetActive(false);
		Destroy(GameObject.FindGameObjectWithTag("ENEMY_BODY2").GetComponent<HingeJoint2D>());
		// Same knock-away as CriShot, then the same cleanup after 3 real seconds.
		GameObject.FindGameObjectWithTag("ENEMY_BODY2").GetComponent<Rigidbody2D>().AddForce(new Vector2(1,0) * 1000);
		yield return new WaitForSecondsRealtime(3.0f);
		Destroy(GameObject.FindGameObjectWithTag("DUMMY"));
		GameCtrl.instance.TutoComplete();
		Destroy(this.gameObject);

	}

	
	public void HeadShotStart()
	{
		StartCoroutine(HeadShot());
	}

	public void CriShotStart()
	{
		StartCoroutine(CriShot());
	}

	public void BodyShotStart()
	{
		StartCoroutine(BodyShot());
	}

	// Update is called once per frame
	void Update () 
	{
	}
}
