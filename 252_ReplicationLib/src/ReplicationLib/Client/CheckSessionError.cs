/*
 * Row types for a session-error check report. The header names the client, and each item describes
 * one replication session. ToStringHead and item ToString share one format string, so the column
 * titles and the values line up in fixed-width text columns.
 */
using System;

using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;

using ReplicationLib.ClassExtension;

namespace ReplicationLib.Client
{
    class CHECK_SESSION_ERROR_HEAD
    {
        string m_Name;
        [TableField()]
        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        /// <summary>
        /// Used as the report's header line, for example Name ABC gives "Клиент: ABC".
        /// </summary>
        public override string ToString()
        {
            return string.Format("Клиент: {0}", this.Name);
        }
	
    }

    class CHECK_SESSION_ERROR_ITEM
    {
        /// <summary>
        /// Negative widths pad on the right. Info takes 50 characters, the session Guid 38 (36
        /// characters plus 2 spaces), CREATED 20, DIRECTION 7, the model 13, and FROM and TO 10
        /// each, while the session number is right-aligned in 6. Longer values are not cut and push
        /// the later columns right.
        /// </summary>
        const string m_format = "{0,-50}{1,-38}{2,-20}{3,-7}{4,-13}{5,-10}{6,-10}{7,6}";

        string m_Info;
        Guid m_ID_REPLICATION_SESSION;
        DateTime m_CREATED;
        string m_DIRECTION;
        string m_REPLICATION_MODEL;

        string m_FROM;
        string m_TO;
        string m_SESSION_NUMBER;

        [TableField()]
        public string Info
        {
            get { return m_Info; }
            set { m_Info = value; }
        }
        [TableField()]
        public Guid ID_REPLICATION_SESSION
        {
            get { return m_ID_REPLICATION_SESSION; }
            set { m_ID_REPLICATION_SESSION = value; }
        }
        [TableField()]
        public DateTime CREATED
        {
            get { return m_CREATED; }
            set { m_CREATED = value; }
        }
        [TableField()]
        public string DIRECTION
        {
            get { return m_DIRECTION; }
            set { m_DIRECTION = value; }
        }
        [TableField()]
        public string REPLICATION_MODEL
        {
            get { return m_REPLICATION_MODEL; }
            set { m_REPLICATION_MODEL = value; }
        }

        [TableField()]
        public string FROM
        {
            get { return m_FROM; }
            set { m_FROM = value; }
        }
        [TableField()]
        public string TO
        {
            get { return m_TO; }
            set { m_TO = value; }
        }
        [TableField()]
        public string SESSION_NUMBER
        {
            get { return m_SESSION_NUMBER; }
            set { m_SESSION_NUMBER = value; }
        }

        public static string ToStringHead()
        {
            return string.Format(m_format,
             "Информация",
             "Сессия",
             "Создана",
             "Напр.",
             "Модель",
             "От кого",
             "Кому",
             "Номер сессии"
             );
        }
        public override string ToString()
        {
            // Null string properties print as empty padding, so a missing FROM or TO keeps the
            // columns aligned.
            return string.Format(m_format,
                this.Info,
                this.ID_REPLICATION_SESSION,
                this.CREATED,
                this.DIRECTION,
                this.REPLICATION_MODEL,
                this.FROM,
                this.TO,
                this.SESSION_NUMBER
                );
        }
    }
}
