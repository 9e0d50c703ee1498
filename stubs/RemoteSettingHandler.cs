// Stand-in for the remote settings service: no remote values can be had here, so each key answers the
// default that it is given.
public static class RemoteSettingHandler
{
    public static int GetRemoteSettingINT(string key, int defaultValue) => defaultValue;
}
