namespace Social
{
    /// <summary>
    /// Тип капчи
    /// </summary>
    public enum TypeCaptha
    {
        /// <summary>
        /// Картинка с текстом
        /// </summary>
        Image,

        /// <summary>
        /// ReCaptha API
        /// </summary>
        ReCaptha
    }
}
