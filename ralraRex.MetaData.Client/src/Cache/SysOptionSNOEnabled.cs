namespace ralraRex.MetaData.Cache
{
    /// <summary>
    /// Системная опция: как касса передаёт систему налогообложения (СНО) в чек ККМ.
    /// </summary>
    public static class SysOptionSNOEnabled
    {
        public enum EValues
        {
            /// <summary>СНО не используется.</summary>
            Disabled = 0,

            /// <summary>В чек передаётся СНО чека, а без неё - СНО организации.</summary>
            Enabled,

            /// <summary>Чек с товарами разных СНО делится на чеки по СНО.</summary>
            Cheque,

            /// <summary>СНО чека берётся из товаров.</summary>
            SNOToChequeFromGoods,

            /// <summary>СНО используется, но в ККМ не передаётся.</summary>
            EnabledWithoutSno
        }
    }
}
