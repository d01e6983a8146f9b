/// <summary>
/// Game-wide enums for vehicle handling style, car class, race mode, game state, indicator lights
/// and input type. Each enum's values start at zero in declared order.
/// </summary>
public enum BehaviorType
{
    Simulator,
    Racing,
    SemiArcade,
    Drift,
    Fun,
    Custom,
}

public enum CarLevel
{
    C,
    B,
    A,
    S,
    AnyCar,
}

public enum GameMode
{
    Classics,
    WeedOut,
    LimitTime,
    TestDrive,
    OneVsOne,
}

public enum GameStateRALMEVEL
{
    NONE,
    MENU,
    EXIT,
    PAUSE,
    GAMEPLAY,
    GAMEOVER,
}

public enum IndicatorsOn
{
    Off,
    Right,
    Left,
    All,
}

public enum InputType
{
    Mobile,
    Keyboard,
}
