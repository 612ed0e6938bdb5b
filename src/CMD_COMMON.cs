/*
 * Shared enums for tire positions, tutorial quests, and the bit flags used by modal dialogs.
 */
using System;

/**
 * タイヤの位置
 */
public enum TIREPOS
{
    FRONTLEFT,
    FRONTRIGHT,
    BACKLEFT,
    BACKRIGHT,
}

public enum TUTORIALTEST
{
    NONE,
    TQ_1,
    TQ_2,
    TQ_3,
}

public enum TutotialQuest
{
    NONE,
    TQ_1,
    TQ_2,
    TQ_3,
}

[Flags]
public enum UIModalCallbackTiming
{
    Default = 0,
    OnCloseStarted = 1,
    OnCloseFinished = 2,
}

[Flags]
public enum UIModalGeneralPurposeFlags
{
    Default = 0,
    Caution = 1,
    Big = 2,
    /// <summary>
    /// CautionBig is 3, equal to Caution | Big (1 | 2).
    /// </summary>
    CautionBig = 3,
    Header = 4,
}
