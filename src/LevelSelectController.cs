/*
 * Runs the level map screen. Start collects the map nodes by name into arrLevels, indexed by level
 * number. Show locks or unlocks each node from the LevelController scores and fills the life and
 * timer labels. It then either asks ConnectionController for player levels or places friends
 * locally through CreatePlayersOnMap, depending on whether levels were loaded, the time since
 * lastUpdate and whether the player is signed in to Facebook. The ask-for-life and notification
 * buttons appear only when they apply.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class LevelSelectController : BaseMenu
{
    /// <summary>
    /// Turned on only by OnShowBG while showing, and turned off again in Hide.
    /// </summary>
    public GameObject goHideWithNoFade;
    public GameObject btnAskMore;
    public UILabel fntNextLife;
    public UILabel fntLife;
    public UILabel fntNotifications;
    public GameObject btnNotification;

    public Transform goLevelsHolder;
    /// <summary>
    /// The list index equals the level number; it is filled once in Start.
    /// </summary>
    List<LevelOnMap> arrLevels = new List<LevelOnMap>();

    void Start()
    {
        //Fills custom array of the levels
        for(int i = 0; i < goLevelsHolder.childCount; i++)
        {
            // Child i must carry a three-digit name, e.g. i = 7 looks up "level_007"; a missing
            // name makes Find return null and GetComponent then throws.
            LevelOnMap levelOnMap = goLevelsHolder.Find("level_" + i.ToString("000")).GetComponent<LevelOnMap>();
            arrLevels.Add(levelOnMap);
            levelOnMap.iLevel = i;
        }
    }

    public void OnClickClose()
    {
        this.Hide();
        mainMenuController.menuController.Invoke("Show", ANIM_DURATION);
    }

    public void OnClickAskMore()
    {
        mainMenuController.askForLifeController.Show();
    }

    public void OnClickNotifications()
    {
        mainMenuController.notificationController.Show();
    }

    public void OnSelectLevel(GameObject goLevel)
    {
        // The clicked object is a child of the level node, so the LevelOnMap is read from its
        // parent.
        LevelOnMap pLevelOnMap = goLevel.transform.parent.GetComponent<LevelOnMap>();
        if(!pLevelOnMap.IsLocked())
        {
            mainMenuController.preLevelController.ShowWithLevel(pLevelOnMap);
        }
        else
        {
            mainMenuController.preLevelController.ShowWithLevel(pLevelOnMap);
        }
    }

    public void OnShowBG()
    {
        // Ignored once hidden, so the background object cannot reappear on a closed map.
        if(bShowing)
            goHideWithNoFade.SetActive(true);
    }

    public override void Hide()
    {
        base.Hide();
        mainMenuController.moneyController.Hide();
        goHideWithNoFade.SetActive(false);
    }

    public void SetNextLifeTime(int pMinutes, int pSeconds)
    {
        // Two-digit padding, e.g. 4 minutes 7 seconds shows "04:07".
        fntNextLife.text = pMinutes.ToString("00") + ":" + pSeconds.ToString("00");
    }

    public void SetLife(int pLifes)
    {
        fntLife.text = pLifes.ToString();
    }

    public void UpdateLevels()
    {
        //First lever always shows unlocked
        arrLevels[0].Unlock();
        // Needs at least Globals.MAX_LEVELS nodes and scores. Example: scores [120, -1, ...]
        // unlock level 1, because level 0 has a score, and lock level 2.
        for(int i = 1; i < Globals.MAX_LEVELS; i++)
        {
            LevelOnMap levelOnMap = arrLevels[i];
            //If previous levels has a score represent that has win the level
            if(LevelController.instance.arrLevelsScores[i-1] > -1)
            {
                levelOnMap.Unlock();
            }
            else
            {
                levelOnMap.Lock();
            }
        }
    }

    /// <summary>
    /// Static, so its value outlives this instance; Show compares the time elapsed since it against
    /// Globals.RELOAD_TIME.
    /// </summary>
    static public DateTime lastUpdate = DateTime.Now;
    public override void Show()
    {
        base.Show();
        UpdateLevels();
        SetNextLifeTime(LifeController.instance.timeToNextLife.Minutes, LifeController.instance.timeToNextLife.Seconds);
        SetLife(LifeController.instance.GetLifes());
        mainMenuController.moneyController.Show();

        //Check if it's already passed enough time to reaload the classification board and friends list
        TimeSpan timeSinceLastUpdate = DateTime.Now.Subtract(lastUpdate);
        // First visit: signed-in players fetch levels from the server, and others build the map
        // locally from whatever friend data is held.
        if(!ConnectionController.instance.bLoadedLevels)
        {
            //If isn't connected to facebook don't use the server only creates the levels with the only player
            if(FacebookController.instance.myInfo != null)
            {
                ConnectionController.instance.LoadPlayersLevels();
            }
            else
            {
                CreatePlayersOnMap();
            }
        }
        else if(timeSinceLastUpdate.TotalSeconds > Globals.RELOAD_TIME.TotalSeconds)
        {
            ConnectionController.instance.ReloadLevels();
        }
        else
        {
            CreatePlayersOnMap();
        }

        //Only send lifes to facebook friends
        if(FacebookController.instance.myInfo == null)
        {
            btnAskMore.SetActive(false);
        }
        else
        {
           btnAskMore.SetActive(true);
        }

        UpdateNotifications();
        if (FacebookController.instance.myInfo != null)
        {
            FacebookController.instance.CheckRequests();
        }
    }

    public void UpdateNotifications()
    {
        fntNotifications.text = NotificationController.arrNotifications.Count.ToString();
        // The count label is always written, but the badge button is visible only when the count
        // is above zero.
        if(NotificationController.arrNotifications.Count > 0)
        {
            btnNotification.SetActive(true);
        }
        else
        {
            btnNotification.SetActive(false);
        }
    }

    /// <summary>
    /// Adds the friends to the map after getting data from facebook
    /// </summary>
    public void CreatePlayersOnMap()
    {
        //Clear all itens of the screen
        foreach(LevelOnMap level in arrLevels)
        {
            // Clearing first stops repeated calls from stacking duplicate friends on a node.
            level.Clear();
        }

        //Add friends with app to level that he's playing
        foreach(PlayerInfo playerInfo in FacebookController.instance.arrFriendsWithApp)
        {
            // Friends appear one level past their stored value, so a stored -1 lands on node 0;
            // below that they go to the first node, and at or past MAX_LEVELS to the node at index
            // 19.
            int currentLevel = playerInfo.currentLevel + 1;
            if(currentLevel < 0)
            {
                arrLevels[0].AddFriend(playerInfo);
            }
            else if(currentLevel >= Globals.MAX_LEVELS)
            {
                arrLevels[19].AddFriend(playerInfo);
            }
            else
            {
                arrLevels[currentLevel].AddFriend(playerInfo);
            }
        }

        if(FacebookController.instance.myInfo != null)
        {
            // The player's own marker is added only when signed in.
            arrLevels[LevelController.instance.GetCurrentLevel()].AddSelf();
        }
    }
}
