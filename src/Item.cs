/*
 * Grants a coin reward when something collides with this object. The stage number is read from
 * encrypted prefs once in Start. On collision, the stored coin total and three stored flags are
 * read. A reward is picked from the flag combination and the stage band, added, and saved. The
 * coin text is refreshed, the particle object is shown, and this object is destroyed, so each
 * instance pays out once.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class Item : MonoBehaviour
{
	private void Start()
	{
		// The stored stage, defaulting to 1, replaces whatever value the public field was given in
		// the Inspector.
		this.stage = EncryptedPlayerPrefs.GetInt("STAGE", 1);
	}

	private void Update()
	{
	}

	private void OnCollisionEnter2D(Collision2D coll)
	{
		// With no stored total, the reward is added on top of a starting balance of 30.
		int coin = EncryptedPlayerPrefs.GetInt("COIN", 30);
		int field8 = EncryptedPlayerPrefs.GetInt("FIELD8", 0);
		int field9 = EncryptedPlayerPrefs.GetInt("FIELD9", 0);
		int doubleCoin = EncryptedPlayerPrefs.GetInt("DOUBLE", 0);
		// The flag pair picks a base step: both flags 1 gives 40, FIELD8 alone gives 25, FIELD9
		// alone gives 15, and every other case gives 5. The stage band multiplies that step by 1
		// to 8, and DOUBLE == 1 multiplies it by 5. For example, FIELD8=1, FIELD9=0 and stage 12
		// is band 3, giving 75, or 375 when doubled.
		if (field8 == 1 && field9 == 1)
		{
			// The bands are <5, 5–9, 10–29, 30–49, 50–69, 70–99, 100–199 and 200+. Stage 0 or a
			// negative stage lands in the first band.
			if (this.stage < 5)
			{
				// Only the exact value 1 doubles; any other stored value pays the plain amount.
				if (doubleCoin == 1)
				{
					coin += 200;
				}
				else
				{
					coin += 40;
				}
			}
			else if (this.stage >= 5 && this.stage < 10)
			{
				if (doubleCoin == 1)
				{
					coin += 400;
				}
				else
				{
					coin += 80;
				}
			}
			else if (this.stage >= 10 && this.stage < 30)
			{
				if (doubleCoin == 1)
				{
					coin += 600;
				}
				else
				{
					coin += 120;
				}
			}
			else if (this.stage >= 30 && this.stage < 50)
			{
				if (doubleCoin == 1)
				{
					coin += 800;
				}
				else
				{
					coin += 160;
				}
			}
			else if (this.stage >= 50 && this.stage < 70)
			{
				if (doubleCoin == 1)
				{
					coin += 1000;
				}
				else
				{
					coin += 200;
				}
			}
			else if (this.stage >= 70 && this.stage < 100)
			{
				if (doubleCoin == 1)
				{
					coin += 1200;
				}
				else
				{
					coin += 240;
				}
			}
			else if (this.stage >= 100 && this.stage < 200)
			{
				if (doubleCoin == 1)
				{
					coin += 1400;
				}
				else
				{
					coin += 280;
				}
			}
			else if (doubleCoin == 1)
			{
				// This is stage 200 and above, the top band, with no further growth.
				coin += 1600;
			}
			else
			{
				coin += 320;
			}
		}
		else if (field8 == 1 && field9 == 0)
		{
			if (this.stage < 5)
			{
				if (doubleCoin == 1)
				{
					coin += 125;
				}
				else
				{
					coin += 25;
				}
			}
			else if (this.stage >= 5 && this.stage < 10)
			{
				if (doubleCoin == 1)
				{
					coin += 250;
				}
				else
				{
					coin += 50;
				}
			}
			else if (this.stage >= 10 && this.stage < 30)
			{
				if (doubleCoin == 1)
				{
					coin += 375;
				}
				else
				{
					coin += 75;
				}
			}
			else if (this.stage >= 30 && this.stage < 50)
			{
				if (doubleCoin == 1)
				{
					coin += 500;
				}
				else
				{
					coin += 100;
				}
			}
			else if (this.stage >= 50 && this.stage < 70)
			{
				if (doubleCoin == 1)
				{
					coin += 625;
				}
				else
				{
					coin += 125;
				}
			}
			else if (this.stage >= 70 && this.stage < 100)
			{
				if (doubleCoin == 1)
				{
					coin += 750;
				}
				else
				{
					coin += 150;
				}
			}
			else if (this.stage >= 100 && this.stage < 200)
			{
				if (doubleCoin == 1)
				{
					coin += 875;
				}
				else
				{
					coin += 175;
				}
			}
			else if (doubleCoin == 1)
			{
				coin += 1000;
			}
			else
			{
				coin += 200;
			}
		}
		else if (field8 == 0 && field9 == 1)
		{
			if (this.stage < 5)
			{
				if (doubleCoin == 1)
				{
					coin += 75;
				}
				else
				{
					coin += 15;
				}
			}
			else if (this.stage >= 5 && this.stage < 10)
			{
				if (doubleCoin == 1)
				{
					coin += 150;
				}
				else
				{
					coin += 30;
				}
			}
			else if (this.stage >= 10 && this.stage < 30)
			{
				if (doubleCoin == 1)
				{
					coin += 225;
				}
				else
				{
					coin += 45;
				}
			}
			else if (this.stage >= 30 && this.stage < 50)
			{
				if (doubleCoin == 1)
				{
					coin += 300;
				}
				else
				{
					coin += 60;
				}
			}
			else if (this.stage >= 50 && this.stage < 70)
			{
				if (doubleCoin == 1)
				{
					coin += 375;
				}
				else
				{
					coin += 75;
				}
			}
			else if (this.stage >= 70 && this.stage < 100)
			{
				if (doubleCoin == 1)
				{
					coin += 450;
				}
				else
				{
					coin += 90;
				}
			}
			else if (this.stage >= 100 && this.stage < 200)
			{
				if (doubleCoin == 1)
				{
					coin += 525;
				}
				else
				{
					coin += 105;
				}
			}
			else if (doubleCoin == 1)
			{
				coin += 600;
			}
			else
			{
				coin += 120;
			}
		}
		else if (this.stage < 5)
		{
			// This fallback also catches flag values other than 0 or 1, such as FIELD9 = 2, which
			// then pay the lowest table.
			if (doubleCoin == 1)
			{
				coin += 25;
			}
			else
			{
				coin += 5;
			}
		}
		else if (this.stage >= 5 && this.stage < 10)
		{
			if (doubleCoin == 1)
			{
				coin += 50;
			}
			else
			{
				coin += 10;
			}
		}
		else if (this.stage >= 10 && this.stage < 30)
		{
			if (doubleCoin == 1)
			{
				coin += 75;
			}
			else
			{
				coin += 15;
			}
		}
		else if (this.stage >= 30 && this.stage < 50)
		{
			if (doubleCoin == 1)
			{
				coin += 100;
			}
			else
			{
				coin += 20;
			}
		}
		else if (this.stage >= 50 && this.stage < 70)
		{
			if (doubleCoin == 1)
			{
				coin += 125;
			}
			else
			{
				coin += 25;
			}
		}
		else if (this.stage >= 70 && this.stage < 100)
		{
			if (doubleCoin == 1)
			{
				coin += 150;
			}
			else
			{
				coin += 30;
			}
		}
		else if (this.stage >= 100 && this.stage < 200)
		{
			if (doubleCoin == 1)
			{
				coin += 175;
			}
			else
			{
				coin += 35;
			}
		}
		else if (doubleCoin == 1)
		{
			coin += 200;
		}
		else
		{
			coin += 40;
		}
		// The new total is saved before the coin text is refreshed.
		EncryptedPlayerPrefs.SetInt("COIN", coin);
		GameCtrl.instance.SetCoinTxt();
		// The particle is enabled before the destroy call, which removes this object at the end of
		// the frame.
		this.particle.SetActive(true);
		UnityEngine.Object.Destroy(base.gameObject);
	}

	/// <summary>
	/// This is the effect object that is switched on when the item is collected.
	/// </summary>
	public GameObject particle;

	/// <summary>
	/// This value is overwritten from prefs in Start and selects the reward band.
	/// </summary>
	public int stage;
}
