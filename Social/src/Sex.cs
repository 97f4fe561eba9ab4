namespace Social
{
    /// <summary>
    /// Пол пользователя.
    /// </summary>
    public enum Sex
    {
        /// <summary>
        /// Не указан.
        /// </summary>
        None = 0,

        /// <summary>
        /// Мужской.
        /// </summary>
        Men = 1,

        /// <summary>
        /// Женский.
        /// </summary>
        Women = 2
    }
}
