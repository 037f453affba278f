namespace ralraRex.ARMCasher.BusinessLogic
{
    /// <summary>
    /// Как часто напоминать кассиру о новых интернет-заказах; значение — период в минутах.
    /// </summary>
    public enum EInternetOrderIndicationNotifyFrequency
    {
        /// <summary>Не напоминать.</summary>
        NotShow = 0,
        OneMinute = 1,
        FiveMinutes = 5,
        TenMinutes = 10,
        FifteenMinutes = 15,
        ThirtyMinutes = 30,
        Hour = 60
    }
}
