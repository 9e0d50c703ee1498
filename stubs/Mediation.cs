// Stand-in for the ad network's mediation SDK: no ads can be shown here. A reward video "plays to its
// end" (logged) unless RewardVideoReady is false; interstitial and banner calls are only logged.
using UnityEngine;

public static class Mediation
{
    public static string ad_gameProp = "ad_gameProp";
    public static string ad_getAdGem = "ad_getAdGem";
    public static string ad_revive = "ad_revive";
    public static string ad_gameOverRwd = "ad_gameOverRwd";
    public static string ad_skin = "ad_skin";
    public static string show_openTreasureBox = "show_openTreasureBox";
    public static string hide_openTreasureBox = "hide_openTreasureBox";
    public static string show_GetAdGem = "show_GetAdGem";
    public static string hide_GetAdGem = "hide_GetAdGem";
    public static string hide_pause = "hide_pause";
    public static string show_revive = "show_revive";
    public static string hide_revive = "hide_revive";
    public static string show_gameOver = "show_gameOver";
    public static string hide_gameOver = "hide_gameOver";
    public static string hide_setting = "hide_setting";
    public static string show_getNewSkin = "show_getNewSkin";
    public static string hide_getNewSkin = "hide_getNewSkin";

    public static bool RewardVideoReady = true;

    public static bool IsRewardVideoVisible(string placement)
    {
        if (!RewardVideoReady)
        {
            PopupTips.ShowAdNotReady();
            return false;
        }
        Debug.Log("ad: reward video " + placement + " watched to its end");
        return true;
    }

    public static void ShowMiliAd(string placement) => Debug.Log("ad: " + placement);
}
