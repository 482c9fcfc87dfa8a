namespace Base.Net
{
    /// <summary>
    /// A message of 8583 fields with a bitmap of the fields present, a command, a response code and
    /// a MAC (NetFactory.newP8583Msg).
    /// </summary>
    public interface IP8583Msg
    {
    }
}
