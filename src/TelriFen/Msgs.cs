namespace TelriFen
{
    /// <summary>
    /// Game message ids. They start at 4, after the core ids, because GameMsgProcessor indexes
    /// its handlers by msg - 4.
    /// </summary>
    public enum Msgs
    {
        CreateEntity = 4,
        CreateScene,
        PauseGame,
        RestartGame,
        CreateGameStage,
        CreateAchievements,
        OnUpdatePos,
        SetGameStage,
        DestroyNetObj,
        OnCollision,
        Jump,
        MoveInDirection,
        AchievementComplete,
        AchievementInfo,
    }

    public enum AchievementID
    {
        SingleGameGetCombo10LaddoosEachColor,
        SingleGameCollect100Laddoos,
        SingleGameActivateMagicalCarpet,
        TotalGameUpgradeAbilities,
        SingleGameGet1000000Score,
        TotalGameReviveOnce,
        TotalGameRevive9Times,
        TotalGameCollect1000Laddoos,
        SingleGameGetCombo100LaddoosAnyColor,
        TotalGameHit5Villagers,
        SingleGameCombo25OrangeLaddoos,
        SingleGameCombo25WhiteLaddoos,
        SingleGameCombo25YellowLaddoos,
        SingleGameCombo40LaddoosWithoutAbility,
        SingleGameGet5LaddooBlasters,
        SingleGameGet5Doublets,
        TotalGamePlayKalia,
    }

    public enum AchievementStates
    {
        Locked,
        InProgress,
        Completed,
    }

    /// <summary>
    /// None is 0, so a new stage is not Over.
    /// </summary>
    public enum GameStages
    {
        None,
        Over,
    }
}
