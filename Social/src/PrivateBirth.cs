namespace Social
{
    /// <summary>
    /// Типы доступа к информации.
    /// </summary>
    public enum PrivateBirth //Правило доступа к отображению даты рождения
    {
        /// <summary>
        /// Показывать и дату, и год рождения
        /// </summary>
        AllVisible = 1,

        /// <summary>
        /// Показывать только день и месяц
        /// </summary>
        OnlyMonthAndDay = 2,

        /// <summary>
        /// Не показывать дату рождения ни кому.
        /// </summary>
        NoVisible = 0          
    }
}
