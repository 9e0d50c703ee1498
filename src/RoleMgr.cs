/// <summary>
/// Records the chosen costume id in player data and saves it.
/// </summary>
public class RoleMgr : SingletonMono<RoleMgr>
{
    public void Switch2Role(int id)
    {
        SaveData.playerData.RecentUsingCostumeId = id;
        SaveData.Save();
    }
}
