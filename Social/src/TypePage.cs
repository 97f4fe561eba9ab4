namespace Social
{
    /// <summary>
    /// Тип страницы Пользователь или Сообщество.
    /// </summary>
    public enum TypePage
    {
        /// <summary>
        /// Страница пользователя.
        /// </summary>
        User = 0,
        
        /// <summary>
        /// Страница сообщества.
        /// </summary>
        Group = 1
    }
}
