/// <summary>
/// 用户代理方法
/// </summary>
public delegate void UserDelegateFun(UserDelegateTriggle triggle, object[] args);

/// <summary>
/// 用户代理联动方法（如：数值、配置联动）
/// </summary>
public delegate void UserDelegateLinkerFun(UserDelegateTriggleLinker triggleLinker, object[] args);

/// <summary>
/// 用户代理触发者
/// </summary>
public class UserDelegateTriggle { }

/// <summary>
/// 用户代理联动触发者
/// </summary>
public class UserDelegateTriggleLinker { }
