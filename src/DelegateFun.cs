/// <summary>
/// 金币事件传参
/// </summary>
public delegate void CoinEventHandler();
public delegate void GameStageHandler(int stage);
/// <summary>
/// Handlers receive one E_GameState value, from createLevel through recycleLevel.
/// </summary>
public delegate void GameEventHandler(E_GameState state);
public delegate void TaskEventHandler(int index, int cur, int total);
