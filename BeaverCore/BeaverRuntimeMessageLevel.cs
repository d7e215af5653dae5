namespace BeaverCore
{
    /// <summary>
    /// The levels of the messages the library hands to the host.
    /// </summary>
    public enum BeaverRuntimeMessageLevel
    {
        Blank,
        Remark,
        Warning,
        Error
    }
}
