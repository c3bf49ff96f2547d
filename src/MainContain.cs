/// <summary>
/// The scenes that "MainContainMediator.CHANGE_SCENE" can show, given as its "ID".
/// </summary>
public class MainContain
{
    public enum SceneType
    {
        ShopId,
        ArenaId,
        TeamBattleMainId,
        Ranking,
        BattleId
    }
}
