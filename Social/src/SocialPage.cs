namespace Social
{
    /// <summary>
    /// Страница социальной сети.
    /// </summary>
    public class SocialPage
    {
        /// <summary>
        /// Идентификатор страницы (имя профиля или id записи).
        /// </summary>
        public string ID { get; set; }
        /// <summary>
        /// Числовой идентификатор.
        /// </summary>
        public string NumId { get; set; }
    }
}
