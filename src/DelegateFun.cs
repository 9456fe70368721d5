/// <summary>
/// 金币事件传参
/// </summary>
public delegate void CoinEventHandler();
