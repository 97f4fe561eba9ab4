namespace Social
{
    /// <summary>
    /// Входящее сообщение.
    /// </summary>
    public class IncMessage
    {
    }
}
