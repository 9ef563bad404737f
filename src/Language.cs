/// <summary>
/// Named text keys and a two-value language choice; WhatText members are listed in order, so each
/// key's number is its position.
/// </summary>
public enum Language
{
    English = 0,
    Russian
}

/// <summary>
/// Explicit zero start; each following key counts up by one.
/// </summary>
public enum WhatText
{
    New_Game = 0,
    Load_Game,
    Help,
    Saved,
    Resave,
    HasNoPlace,
    RealyQuit,
    EnterGameName,
    GoodScore,
    TryMore,
    Restart,
    Top,
    Score,
    Bonus,
    NewHighScore,
    YourScore,
    HighScore,
    EnterYourName,
    SinglePlay,
    MultiPlay,
    YourIP,
    WaitClient,
    InputIP,
    ConnectToServer,
    StartServer,
    ConnectionError,
    EnterCorrectIP,
    ErrorServer,
    TurnOnWifi,
    Go,
    Disconnect,
    You,
    Enemy,
    YouWon,
    YouLost,
    Yes,
    No,
    RateUs,
    Last32,
    Last10,
    Last2,
    Moves
}
