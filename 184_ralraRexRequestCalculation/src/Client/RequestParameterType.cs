namespace ralraRex.Request.Calculation.Client
{
    /// <summary>
    /// Где параметр работает: в запросе к базе (Db) или в расчёте над загруженными строками (Runtime).
    /// </summary>
    public enum RequestParameterType
    {
        Db,
        Runtime
    }
}
