namespace HotUpdate.Play
{
    /// <summary>
    /// 游戏状态：GameStateModule.IntoState 在登录和游戏之间切换，None 是清除后的初始状态
    /// </summary>
    public enum GameState
    {
        None,
        Login,
        Game,
    }
}
