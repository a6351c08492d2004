/*
 * Schedules the flying gift. It counts nowTime down every frame, and when the time runs out it
 * flies the gift along a randomly chosen path and swaps the game music for a gift playlist. The
 * countdown stops while the gift is showing. ShowOver hides the gift, restores the saved playlist
 * and restarts the countdown from intervalTime. Clicking the gift opens a dialog that offers a
 * reward video: success raises watchAdSucceedEvents and ends the show, and the no-ad path shows an
 * error message.
 */
using UnityEngine;
using UnityEngine.Events;
using FluffyUnderware.Curvy;
using System.Collections.Generic;
using DarkTonic.MasterAudio;

public class FlyRewardControl : MonoBehaviour
{
    string gameBGMusic;
    [Header("")]
    public DialogPanel_FlyReward dialogPanel_FlyReward;
    [SerializeField]
    FlyFollowSpline _flyFollowSpline;
    public FlyFollowSpline flyFollowSpline
    {
        // If nothing was assigned in the inspector, the getter looks for a FlyFollowSpline among
        // the children.
        get {
            CheckFlyFollowSpline();
            return _flyFollowSpline; }
    }

    public GameObject flyingGift;
    [Header("---出现时间间隔（单位：秒）")]
    public float intervalTime = 120;
    [Header("---当前剩余时间（单位：秒）")]
    public float nowTime = 120;

    [Header("---Gift背景音乐列表（随机）")]
    public List<string> giftBGMusics = new List<string>() { "GIFT" };
    [Header("---飞行曲线列表列表（随机）")]
    public List<CurvySplineBase> pathList = new List<CurvySplineBase>();
    bool isShowing= false;

    public UnityEvent watchAdSucceedEvents=new UnityEvent();
	// Use this for initialization
	void Start () {
        Init();
	}

    void CheckFlyFollowSpline()
    {
        if (_flyFollowSpline == null)
        {
            _flyFollowSpline = GetComponentInChildren<FlyFollowSpline>();
        }
    }

    public void Init()
    {
        // Null paths are removed in place. i steps back after RemoveAt so the element that shifted
        // into slot i is checked too.
        for (int i = 0; i < pathList.Count; i++)
        {
            if (pathList[i] == null)
            {
                pathList.RemoveAt(i);
                i--;
            }
        }
        CheckFlyFollowSpline();
        flyingGift.gameObject.SetActive(false);
        nowTime = intervalTime;

    }
    public void Update()
    {
        if(isShowing)
        {
            return;
        }
        
        // Once nowTime reaches zero, StartShow sets isShowing. That stops both the countdown and
        // further StartShow calls until ShowOver runs.
        if (nowTime <= 0)
        {
            StartShow();
        }
        else
        {
            nowTime -= Time.deltaTime;
        }
    }

    public void StartShow()
    {
        ChangeToGiftStateMusic();
        flyingGift.gameObject.SetActive(true);
        isShowing = true;
        // Each show picks a new path and restarts the follower from its InitialF.
        flyFollowSpline.Spline=RandomGiftPath();
        flyFollowSpline.ReStart();
        GoogleAnalyticsLogEvent("Fly Git StartShow", Application.loadedLevelName,string.Empty,0);
        Debug.Log(name + " StartShow " + flyFollowSpline.Spline.gameObject.name + " --> Time " + Time.time,gameObject);
    }

    public CurvySplineBase RandomGiftPath()
    {
        if(pathList.Count == 0)
        {
            Debug.LogError("Empty Gift path", gameObject);
            // With no paths in the list, the follower keeps its current spline.
            return flyFollowSpline.Spline;
        }
        // The value drawn in [0, count*100) is taken modulo count. For example, 3 paths give a
        // value below 300 and an index from 0 to 2, each equally likely.
        int rValue = Random.Range(0, pathList.Count * 100) % pathList.Count;
        return pathList[rValue];

    }
    public void ShowOver()
    {
        Debug.Log(name + " ShowOver --> Time " + Time.time, gameObject);
        flyingGift.gameObject.SetActive(false);
        nowTime = intervalTime;
        isShowing = false;
        ChangeToNormalMusic();
    }

    public void OnWatchAdSucceed()
    {
        if (watchAdSucceedEvents!=null)
        {
            watchAdSucceedEvents.Invoke();
        }

        Close();

        GoogleAnalyticsLogEvent("Fly Git OnWatchAdSucceed", Application.loadedLevelName, string.Empty, 0);
    }

    public void Close()
    {
        ShowOver();
    }

    public void OnClickGift()
    {
        dialogPanel_FlyReward.ShowInfo("Get a gift by watching a short video!",null,false,
          OnWatchAdSucceed, OnNoAD);
        AnalyticsEvent.LogEvent("Fly Git On Click Gift");
    }
    public void OnNoAD()
    {
        dialogPanel_FlyReward.ShowInfo("No Ad Available!\n PLEASE CHECK YOUR INTERNET CONNECTION");
    }
    public void ChangeToGiftStateMusic()
    {
        // Records the controller's start playlist name as the music to return to in
        // ChangeToNormalMusic.
        gameBGMusic= PlaylistController.InstanceByName("PlaylistController", true).startPlaylistName;
        string nextPlayList = RandomGiftBgMusic();
        MasterAudio.StartPlaylist("PlaylistController", nextPlayList);
    }

    public string RandomGiftBgMusic()
    {
        List<string> tempStringList = new List<string>();
        tempStringList.AddRange(giftBGMusics);
        // One entry matching the game playlist is removed so the gift music differs from it. If
        // nothing is left, the game playlist itself is used.
        tempStringList.Remove(gameBGMusic);
        if (tempStringList.Count == 0)
            return gameBGMusic;
        int rValue = Random.Range(0, tempStringList.Count * 100) % tempStringList.Count;
        return tempStringList[rValue];
    }

    public void ChangeToNormalMusic()
    {
        MasterAudio.StartPlaylist("PlaylistController", gameBGMusic);
        // The saved name is cleared, and the next show records a new one.
        gameBGMusic = string.Empty;
    }


    public static void GoogleAnalyticsLogEvent(string eventCategory, string eventAction, string eventLabel,long value)
    {
        // The event is logged only when a GoogleAnalyticsV4 instance exists; otherwise it is
        // dropped.
        if (GoogleAnalyticsV4.getInstance() != null)
        {
            GoogleAnalyticsV4.getInstance().LogEvent(eventCategory, eventAction, eventLabel, value);
        }
    }
    
}
