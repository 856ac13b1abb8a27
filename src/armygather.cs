/// <summary>
/// Shared instance holding whether troop training has completed.
/// </summary>
public class armygather : Singleton<armygather>
{
    public bool p_TrainIngIscomplete;
}
