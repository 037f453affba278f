namespace ReplicationShared.Exchangers.DbRevision
{
    public enum CrcExchangeSessionType
    {
        /// <summary>
        /// Unknown or unset session kind.
        /// </summary>
        UNK = 0,
        DOC_LIST = 1,
        CHECKSUM_LIST = 2,
        EXPORT_DOC_LIST = 3,
    }
}
