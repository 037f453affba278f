namespace ralraRex.Replication
{
    /// <summary>
    /// Значение направления сессии в столбце REPLICATION_SESSION.DIRECTION.
    /// </summary>
    public static class EReplicationSessionDirectionExtension
    {
        public static string ToSqlValue(this EReplicationSessionDirection direction)
        {
            return direction == EReplicationSessionDirection.Export ? "EXP" : "IMP";
        }
    }
}
