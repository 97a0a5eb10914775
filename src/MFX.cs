/// <summary>
/// Names background music tracks; each BgMusic entry carries one as its name.
/// </summary>
public enum MFX
{
    EMPTY,
    Map,
    Farm
}
