// Stand-in for the ad, billing and games-services manager: not the service. It prints what it is
// asked, and every purchase answers unpaid and grants nothing.
using UnityEngine;

public class AdManager : MonoBehaviour
{
    public enum PageType { Menu, LvlSelection, Upgrade, InGame }

    public static AdManager instance;

    void Awake()
    {
        instance = this;
    }

    public void RunActions(PageType page, int level, int extra = 0)
    {
        Debug.Log("AdManager: actions for " + page + ", level " + level);
    }

    public void ShowMoreGames()
    {
        Debug.Log("AdManager: more games");
    }

    public void ShowAchievements()
    {
        Debug.Log("AdManager: achievements");
    }

    public void ShowLeaderBoards()
    {
        Debug.Log("AdManager: leaderboards");
    }

    /// <summary>Answers unpaid: the callback, if any, hears false.</summary>
    public void BuyItem(int item, bool consumable, System.Action<bool> onDone = null)
    {
        Debug.Log("AdManager: item " + item + " not paid");
        onDone?.Invoke(false);
    }
}
