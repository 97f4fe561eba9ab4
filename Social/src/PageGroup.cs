namespace Social
{
    /// <summary>
    /// Страница сообщества.
    /// </summary>
    public class PageGroup : SocialPage
    {
    }
}
