namespace ralraRex.MetaData
{
    /// <summary>
    /// Части программы, которые даёт лицензия (элементы Module файла лицензии, по имени).
    /// </summary>
    public enum LicensedProgramModules
    {
        /// <summary>Административная часть (рабочее место аптеки).</summary>
        AdminitrativePart = 1,

        /// <summary>Продажи (рабочее место кассира).</summary>
        SalePart = 2
    }
}
