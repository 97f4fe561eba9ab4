namespace Social
{
    /// <summary>
    /// Типы доступа к отправке запросов.
    /// </summary>
    public enum PrivacyResolution
    {
        /// <summary>
        /// Все.
        /// </summary>
        All = 0,

        /// <summary>
        /// Друзья.
        /// </summary>
        Frend = 1,

        /// <summary>
        /// Друзья друзей.
        /// </summary>
        FrendInFrend = 2,

        /// <summary>
        /// Никого.
        /// </summary>
        None = 3
    }
}
