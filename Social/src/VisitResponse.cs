namespace Social
{
    /// <summary>
    /// Ответ на посещение страницы.
    /// </summary>
    public class VisitResponse
    {
    }
}
