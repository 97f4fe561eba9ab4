namespace Social
{
    /// <summary>
    /// Настройки поиска.
    /// </summary>
    public class FindSetting
    {
        /// <summary>
        /// Что искать.
        /// </summary>
        public FindType FindType { get; set; }
        /// <summary>
        /// Поиск останавливается, когда делегат вернет не меньше этого значения.
        /// </summary>
        public int Max { get; set; }
        /// <summary>
        /// Результаты закончились.
        /// </summary>
        public bool EndFind { get; set; }
    }
}
