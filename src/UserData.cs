/// <summary>
/// The player's id, read from the setting table at boot.
/// </summary>
public class UserData
{
    public uint UserID;
}
