namespace Social
{
    /// <summary>
    /// Типы доступа к просмотру страницы.
    /// </summary>
    public enum PrivacyView
    {
        /// <summary>
        /// Открытая страница.
        /// </summary>
        All = 0,

        /// <summary>
        /// Все кроме поиска.
        /// </summary>
        AllButSeach = 1,

        /// <summary>
        /// Только пользователи ВКонтакте.
        /// </summary>
        VK = 2
    }
}
