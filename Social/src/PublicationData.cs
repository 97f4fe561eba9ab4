namespace Social
{
    /// <summary>
    /// Данные публикации.
    /// </summary>
    public class PublicationData
    {
    }
}
