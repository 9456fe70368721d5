/// <summary>
/// Skin values are implicit, counting from 0 in declaration order, so inserting a member shifts
/// every value after it.
/// </summary>
public enum E_SkinType
{
    GoldFish,           //圣诞黄金千纸鹤
    GlodFishRed,        //圣诞红色千纸鹤
    Dolphin,            //黑色香蕉
    DolphinGreen,       //圣诞香蕉
    shark,              //圣诞饭团
    sharkglod,          //圣诞糯米饭
}

/// <summary>
/// 帧状态
/// </summary>
public enum FishState
{
    runaway, //倒霉逃跑
    normal, //正常状态
    /// <summary>
    /// Null is an ordinary enum member with value 2, not a C# null reference.
    /// </summary>
    Null, //不存在状态
}

/// <summary>
/// 方向
/// </summary>
public enum FishDir
{
    left, //向左
    right, //向右
}

namespace Water2DTool
{
    /// <summary>
    /// 源头类型
    /// </summary>
    public enum RippleSourceMode {
        WhenMoving,
        RandomInterval,
        FixedInterval,
    }
    public enum Water2D_AnimationMethod {
        None,
        Follow,
        Snap,
    }
    public enum Water2D_BuoyantForceMode {
        None,
        PhysicsBased,
        Linear,
    }
    public enum Water2D_CharacterControllerType {
        PhysicsBased,
        RaycastBased,
    }
    public enum Water2D_ClippingMethod {
        Simple,
        Complex,
    }
    public enum Water2D_CollisionDetectionMode {
        RaycastBased,
        BoundsBased,
    }
    public enum Water2D_FlowDirection {
        Up,
        Down,
        Left,
        Right,
    }
    public enum Water2D_ObstructionType {
        None,
        DynamicObstruction,
        TextureObstruction,
    }
    public enum Water2D_RippleSimulationUpdate {
        UpdateMethod,
        FixedUpdateMethod,
    }
    public enum Water2D_SineWaves {
        SingleSineWave,
        MultipleSineWaves,
    }
    public enum Water2D_SurfaceWaves {
        None,
        RandomSplashes,
        SineWaves,
    }
    public enum Water2D_Type {
        Dynamic,
        Decorative,
    }
}
/// <summary>
/// The explicit values 0 to 9 keep each panel's number fixed even if the members are reordered.
/// </summary>
public enum PanelType {
    StartView = 0,  //开始界面
    LevelView = 1,  // 关卡界面
    GameView = 2,  //游戏界面
    EndView = 3,    //结束界面
    SettingView = 4,  //设置界面
    SkinView = 5,   //皮肤界面
    TaskView = 6,  //试玩界面
    GoldView = 7,  //金币界面
    HaopingView = 8, //好评界面
    SelectSkinView = 9,  //选择皮肤界面
}
/// <summary>
/// Unlike PanelType, these values are implicit, so the two enums' numbers do not line up: Pause is
/// 3 here, while EndView is 3 in PanelType.
/// </summary>
public enum ViewType
{
    Start,
    Level,
    Game,
    Pause,
    End,
    Setting,
    Skin,
    Task,
    Gold,
    ChangeSkin,
}
public enum ViewAniType
{
    None,
    Scale,
    Alpha,
}
/// <summary>
/// player is 0 and every other kind takes its value from its position. Several comments repeat the
/// same label, as with prawn, Bigshrimp and bigprawn, so tell the kinds apart by member name.
/// </summary>
public enum FishType
{
    player,  //玩家页
    shrimp,///虾
    carp,///鲤鱼
    duck,///鸭子
    mussel,///贻贝
    starFish,///海星
    cola,///易拉罐
    bird,///海鸥
    prawn,///大虾
    carb,///鲤鱼
    bottle,///酒瓶
    frogman,///蛙人
    seaweed_large,///水草大棵
    seaweed_small,///水草小棵
    tynny,///加油机
    beacon,///航标灯
    kayak,///皮艇
    Orcas,///虎鲸
    Bigshrimp,///大虾
    Bigcarp,///鲤鱼
    SmallTynny,///加油机
    Smallfrogman,///蛙人小
    smallseaweed_small,///小海带
    bigcarb,///大鲤鱼
    samllkayak,///皮艇小
    bigprawn,///大虾
    smalseaweed_large,///小海带
    smallfubiao,///小浮标
    smallorcas,///虎鲸
}
