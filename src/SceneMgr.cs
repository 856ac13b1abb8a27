/// <summary>
/// The scene the game treats as current; GameMgr sets Scene_City once boot finishes.
/// </summary>
public enum Scene_Type
{
    Scene_Login,
    Scene_City,
}

public class SceneMgr : Singleton<SceneMgr>
{
    public Scene_Type Cur_Scene;
}
