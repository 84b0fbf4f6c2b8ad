namespace Core.Net
{
    /// <summary>
    /// Core message ids; MsgProcessor has slots for 0..3 only.
    /// </summary>
    public enum CoreMsgs
    {
        Logon,
        Dev,
        CreateWorld,
    }

    /// <summary>
    /// Subtypes of CoreMsgs.Dev. NetServer writes a log entry as Trace.
    /// </summary>
    public enum DevMsgs
    {
        Trace = 1,
        Line,
        Watch,
    }

    public enum DevColor
    {
        Black,
        White,
        Blue,
        Green,
        Red,
        Yellow,
        Grey,
    }
}
