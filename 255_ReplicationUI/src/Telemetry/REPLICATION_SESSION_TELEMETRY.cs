/*
 * Holds a flat record of public read-write properties with no logic of its own: a Guid key, file
 * name, item count, state and direction strings, party names, a numeric range, and a long series
 * of nullable date/time values. Nothing here checks that values agree with one another. Begin, end
 * and duration values keep exactly whatever the calling code sets.
 */
namespace ReplicationUI.Telemetry
{
    using System;
    
    /// <summary>
    /// Only auto-properties and the default constructor exist, so a fresh instance has null
    /// strings, zero numbers, Guid.Empty, DateTime.MinValue for CREATED_DATE and null for each
    /// nullable property.
    /// </summary>
    public class REPLICATION_SESSION_TELEMETRY
    {
        public string FILE_NAME { get; set; }
        /// <summary>
        /// Unlike DATE_MODIFIED this is not nullable, so an unset value reads as DateTime.MinValue
        /// rather than null.
        /// </summary>
        public System.DateTime CREATED_DATE { get; set; }
        public int ITEMS_COUNT { get; set; }
        /// <summary>
        /// Three-valued: true, false, or null when never assigned.
        /// </summary>
        public Nullable<bool> FULL_EXPORT { get; set; }
        /// <summary>
        /// Guid is a value type, so a missing key shows up as Guid.Empty, never as null.
        /// </summary>
        public System.Guid ID_REPLICATION_SESSION { get; set; }
        /// <summary>
        /// State and direction are plain strings with no enum or validation, so any text, including
        /// null or empty, is accepted.
        /// </summary>
        public string SESSION_STATE { get; set; }
        public string REMOTE_SESSION_STATE { get; set; }
        public string DIRECTION { get; set; }
        public string REMOTE_DIRECTION { get; set; }
        public string REPLICATION_MODEL { get; set; }
        public string CONTRACTOR_FROM_NAME { get; set; }
        public string CONTRACTOR_TO_NAME { get; set; }
        public int SESSION_NUMBER { get; set; }
        /// <summary>
        /// ID_FROM and ID_TO are not related to each other here, so any ordering between them
        /// depends on the code that fills them.
        /// </summary>
        public long ID_FROM { get; set; }
        public long ID_TO { get; set; }
        /// <summary>
        /// A null here and in the following stamps simply means no value was assigned.
        /// </summary>
        public Nullable<System.DateTime> DATE_OP_2_LOG_ADD { get; set; }
        public Nullable<System.DateTime> DATE_OP_2_LOG_ADD_8_RS_CREATE_BEGIN { get; set; }
        /// <summary>
        /// Duration properties share the Nullable&lt;DateTime&gt; type with the begin and end
        /// stamps. Nothing computes them from those stamps, so each is stored independently.
        /// </summary>
        public Nullable<System.DateTime> RS_CREATE_DURATION { get; set; }
        public Nullable<System.DateTime> RS_CREATE_BEGIN { get; set; }
        public Nullable<System.DateTime> RS_CREATE_END { get; set; }
        public Nullable<System.DateTime> RS_CREATE_END_8_RS_GET_DATA_BEGIN { get; set; }
        public Nullable<System.DateTime> RS_EXPORT_DURATION { get; set; }
        public Nullable<System.DateTime> RS_GET_DATA_DURATION { get; set; }
        public Nullable<System.DateTime> RS_GET_DATA_BEGIN { get; set; }
        public Nullable<System.DateTime> RS_GET_DATA_END { get; set; }
        public Nullable<System.DateTime> RS_DATA_2_FILE_DURATION { get; set; }
        public Nullable<System.DateTime> RS_DATA_2_FILE_BEGIN { get; set; }
        public Nullable<System.DateTime> RS_DATA_2_FILE_END { get; set; }
        public Nullable<System.DateTime> RS_DATA_2_FILE_END_8_RS_FILE_SEND_2_GS_BEGIN_DURATION { get; set; }
        public Nullable<System.DateTime> RS_FILE_SEND_2_GS_DURATION { get; set; }
        public Nullable<System.DateTime> RS_FILE_SEND_2_GS_BEGIN { get; set; }
        public Nullable<System.DateTime> RS_FILE_SEND_2_GS_END { get; set; }
        public Nullable<System.DateTime> RS_FILE_SEND_2_GS_END_8_RS_FILE_LOAD_FROM_GS_BEGIN_DURATION { get; set; }
        public Nullable<System.DateTime> RS_FILE_LOAD_FROM_GS_DURATION { get; set; }
        public Nullable<System.DateTime> RS_FILE_LOAD_FROM_GS_BEGIN { get; set; }
        public Nullable<System.DateTime> RS_FILE_LOAD_FROM_GS_END { get; set; }
        public Nullable<System.DateTime> RS_FILE_LOAD_FROM_GS_END_8_RS_LOAD_START_DURATION { get; set; }
        public Nullable<System.DateTime> RS_LOAD_DURATION { get; set; }
        public Nullable<System.DateTime> RS_LOAD_START { get; set; }
        public Nullable<System.DateTime> RS_LOAD_END { get; set; }
        public Nullable<System.DateTime> RS_LOAD_XML2TEMP_DURATION { get; set; }
        public Nullable<System.DateTime> RS_LOAD_XML2TEMP_START { get; set; }
        public Nullable<System.DateTime> RS_LOAD_XML2TEMP_END { get; set; }
        public Nullable<System.DateTime> RS_LOAD_PREIMPORT_DURATION { get; set; }
        public Nullable<System.DateTime> RS_LOAD_PREIMPORT_START { get; set; }
        public Nullable<System.DateTime> RS_LOAD_PREIMPORT_END { get; set; }
        public Nullable<System.DateTime> RS_LOAD_TEMP2DB_DURATION { get; set; }
        public Nullable<System.DateTime> RS_LOAD_TEMP2DB_START { get; set; }
        public Nullable<System.DateTime> RS_LOAD_TEMP2DB_END { get; set; }
        public Nullable<System.DateTime> RS_CLEAR_PATH_DURATION { get; set; }
        public Nullable<System.DateTime> RS_CLEAR_PATH_START { get; set; }
        public Nullable<System.DateTime> RS_SET_STATUS_IMP_OK_START { get; set; }
        public Nullable<System.DateTime> RS_LOAD_COMPLETION_DURATION { get; set; }
        public Nullable<System.DateTime> RS_LOAD_COMPLETION_START { get; set; }
        public Nullable<System.DateTime> RS_LOAD_COMPLETION_END { get; set; }
        /// <summary>
        /// Nullable, so a record that was never modified can leave it empty.
        /// </summary>
        public Nullable<System.DateTime> DATE_MODIFIED { get; set; }
    }
}
