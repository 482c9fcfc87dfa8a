namespace Base.Utils
{
    /// <summary>
    /// Kind of a fake random draw; its int value is mixed into MathUtils' seed.
    /// </summary>
    public enum FAKE_RAND_TYPE
    {
    }
}
