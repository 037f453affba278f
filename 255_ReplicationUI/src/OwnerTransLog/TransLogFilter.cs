/*
 * Builds a combined filter for the owner-rights transfer log, adding its child filters on the
 * control's Load event rather than in the constructor.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using ralraRex.CommonEx;
using ralraRex.CommonEx.ComboFilter;

namespace ReplicationUI.OwnerTransLog
{
    [ralraRex.MetaData.TabOrder.ControlName("Фильтр: Журнал передачи прав")]	
    public class TransLogFilter : ComboFilter
    {
        public TransLogFilter()
        {
            Load+=new EventHandler(TransLogFilter_Load);
        }

        void TransLogFilter_Load(object sender, EventArgs e)
        {
            // Adds five first-level filters. Three are multi-select lookups, each given a source
            // name and a key column. They are followed by a date filter on MESSAGE_DATE and a GUID
            // filter on ID_ROW_GLOBAL.
            AddMultiSelectFilter(ChildFilterLocation.FirstLevel, "Сессия обмена", "REPLICATION_SESSION", "ID_REPLICATION_SESSION", true);
            AddMultiSelectFilter(ChildFilterLocation.FirstLevel, "Тип объекта", "REPLICATION_DOCUMENT_TYPE", "ID_TABLE");
            AddMultiSelectFilter(ChildFilterLocation.FirstLevel, "Тип сообщения", "OWNER_TRANS_MESSAGE", "ID_OWNER_TRANS_MESSAGE");
            AddFilter(ChildFilterLocation.FirstLevel, "Дата", new DateFilter("Дата сообщения", "MESSAGE_DATE"));
            AddFilter(ChildFilterLocation.FirstLevel, "GUID целевой строки", new GuidFilter("GUID целевой строки", "ID_ROW_GLOBAL"));
        }

    }
}
