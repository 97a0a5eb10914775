/// <summary>
/// Sound effect names; each SoundFX.Clip entry carries one as its name.
/// </summary>
public enum SFX
{
    ClickNormal,
    ClickClose,
    Error,
    WellClick,
    WellFill,
    CloudPopup,
    AddToSlot,
    MissionCompleted,
    Win,
    Lose,
    StarPop,
    PanelOpen,
    PanelClose
}
