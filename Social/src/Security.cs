namespace Social
{
    /// <summary>
    /// Проверка активации сборки.
    /// </summary>
    public static class Security
    {
        /// <summary>
        /// Активация пройдена; без активации SocialUser.Create отказывает с кодом 17.
        /// </summary>
        public static bool IsActivation { get; }
    }
}
