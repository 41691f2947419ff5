/*
 * Counts CountUp calls; on the fiftieth while the saved HIDDEN1 flag is 0, it sets the flag, adds
 * 50 coins and shows HiddenObj for two real-time seconds.
 */
using UnityEngine;
using System.Collections;

public class HiddenCtrl : MonoBehaviour
{
    public int count;
    public GameObject HiddenObj;
    public int hiddencheck;
    void Start()
    {
    
     count = 0;
    }

    public void CountUp()
    {
       
hiddencheck =  EncryptedPlayerPrefs.GetInt("HIDDEN1",0);
        count+=1;
        if(count>=50 && hiddencheck== 0)
        {
// The flag is saved first, so later calls and later sessions read 1 and the bonus is paid once per
// save.
EncryptedPlayerPrefs.SetInt("HIDDEN1",1);
StartCoroutine(HiddenText());
        }

    }

  IEnumerator HiddenText()
  {
      HiddenObj.SetActive(true);
int coin = EncryptedPlayerPrefs.GetInt("COIN",30);
        coin +=50;
        EncryptedPlayerPrefs.SetInt("COIN",coin);
        GameCtrl.instance.SetCoinTxt();
      yield return new WaitForSecondsRealtime(2.0f);
      HiddenObj.SetActive(false);
  }
    void Update()
    {
    
    }
}
