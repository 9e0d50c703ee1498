/// <summary>
/// Scene singleton holding the index of the current decoration world.
/// </summary>
public class DecorationManager : SingletonMono<DecorationManager>
{
    public int CurrentWorldIndex;
}
