/// <summary>
/// Shared asset of tunable values such as daily ad gem limits and box cost.
/// </summary>
public class GameConfig : ScriptableSingleton<GameConfig>
{
    public int AdGetGemDailyTimes;
    public int AdGetGemAmount;
    public int LevelRewardMultiplier;
    public string QQ;
    public int BoxCost;
}
