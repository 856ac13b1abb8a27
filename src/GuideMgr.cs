/// <summary>
/// Shared flag for a running guide; while it is true, rewards are neither opened nor appended.
/// </summary>
public class GuideMgr : Singleton<GuideMgr>
{
    public bool IsGuideing;
}
