namespace Social
{
    /// <summary>
    /// Типы доступа к информации.
    /// </summary>
    public enum PrivacyInfo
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
        /// Только я.
        /// </summary>
        ToMe = 3
    }
}
