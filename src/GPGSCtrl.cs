/*
 * Makes Google Play Games the backend for Unity's Social API, then signs the local user in and
 * keeps the result in isLogin. It also opens the leaderboard and achievements screens and a store
 * page.
 */
using System.Collections;
using System.Collections.Generic;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class GPGSCtrl : MonoBehaviour
{
    public bool isLogin;
    /// <summary>
    /// Points to the last GPGSCtrl whose Awake ran, so a second instance would replace it.
    /// </summary>
    public static GPGSCtrl instance;
    private void Awake()
    {
        instance = this;
        isLogin = false;
        // This runs in Awake, before Start, so the Social calls made in Start already go to Play
        // Games.
        PlayGamesPlatform.Activate();
    }
    void Start()
    {
        if (!Social.localUser.authenticated)
        {
            StartCoroutine(Join_IE()); 
        }
        else
        {
            isLogin = true; 
        }
    }

    public void ShowRank()
    {
        Social.ShowLeaderboardUI();
    }

    public void Review()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.CALROLIA.SticWarrior");
    }
    
    IEnumerator Join_IE()
    {
        // Sign-in waits half a second of real time, so a time scale of zero does not hold it back.
        yield return new WaitForSecondsRealtime(0.5f);
        Join();
    }
    public void Join()
    {
        // The callback runs asynchronously, so isLogin stays false until sign-in reports back.
        Social.localUser.Authenticate((bool success) =>
        {
            if (success)
            {
                isLogin = true;
            }
            else
            {
                isLogin = false;
                Debug.Log("Login Fail !!");

            }
            return;
        });
    }
    public void ShowAchive()
    {
        Social.ShowAchievementsUI();
    }
    void Update()
    {
        
            }
}
