/// <summary>
/// A castle of the player, known only by its GUID.
/// </summary>
public class UserCastleInfo
{
    public uint GUID;
}
