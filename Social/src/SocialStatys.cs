namespace Social
{
    /// <summary>
    /// Семейное положение.
    /// </summary>
    public enum SocialStatys
    {
        /// <summary>
        /// Не указано
        /// </summary>
        None = 0,

        /// <summary>
        /// Не женат(не замужем).
        /// </summary>
        Single = 1,

        /// <summary>
        /// Встречаюсь с. .
        /// </summary>
        IMeet = 2,

        /// <summary>
        /// Помовлен(а).
        /// </summary>
        Engaged = 3,

        /// <summary>
        /// Женат(замужем).
        /// </summary>
        Married = 4,

        /// <summary>
        /// Люблю.
        /// </summary>
        Love = 7,

        /// <summary>
        /// В активном поиске.
        /// </summary>
        ActiveSearch = 6,

        /// <summary>
        /// Всё сложно.
        /// </summary>
        Complicated = 5
    }
}
