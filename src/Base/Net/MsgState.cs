namespace Base.Net
{
    /// <summary>
    /// What MessageReader reads next: a length head (the start) or the body it announces.
    /// </summary>
    public enum MsgState
    {
        Head = 0,
        Body,
    }
}
