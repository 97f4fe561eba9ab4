namespace Social
{
    /// <summary>
    /// Страница пользователя.
    /// </summary>
    public class PageUser : SocialPage
    {
        /// <summary>
        /// Имя пользователя.
        /// </summary>
        public string FirstName { get; set; }
        /// <summary>
        /// Короткий код записи, по которой найден пользователь.
        /// </summary>
        public string HashAction { get; set; }
    }
}
