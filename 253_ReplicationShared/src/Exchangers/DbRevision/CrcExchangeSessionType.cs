namespace ReplicationShared.Exchangers.DbRevision
{
    public enum CrcExchangeSessionType
    {
        // Синонимы, которыми виды сессии называет форма контрольных сумм (076). Имя вида пишется в
        // TYPE через ToString, который берет имя по отсортированному списку значений (двоичный
        // поиск); Session4CheckSum стоит до CHECKSUM_LIST, чтобы ToString давал основные имена.
        // Порядок не менять.
        Session4CheckSum = CHECKSUM_LIST,

        /// <summary>
        /// Unknown or unset session kind.
        /// </summary>
        UNK = 0,
        DOC_LIST = 1,
        CHECKSUM_LIST = 2,
        EXPORT_DOC_LIST = 3,

        Session4Doc = DOC_LIST,
        SessionExport = EXPORT_DOC_LIST,
    }
}
