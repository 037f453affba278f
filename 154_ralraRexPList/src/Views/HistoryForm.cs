/*
 * Shows the price history of a lot or a product from the change log. After construction,
 * InitByIdLot or InitByIdGoods must be called. Each sets the caption and passes Fill the
 * extended-property key and a predicate for that property's value. Fill reads recent log records
 * about P_LIST_ITEM, keeps those whose property matches, deserializes each stored P_LIST_ITEM,
 * wraps it in a PriceLogRecord and binds the list to a three-column grid.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using Dapper;
using MugenInjection;
using ralraRex.ChangeLog.Interfaces;
using ralraRex.ChangeLog.Models;
using ralraRex.MetaData;
using ralraRex.MetaData.Server;
using ralraRex.PList.Data.Models;
using ralraRex.PList.Models;
using ralraRex.Serialization.Interfaces;

namespace ralraRex.PList.Views
{
    /// <summary>
    ///     История цен прайс-листа партии или товара: записи журнала изменений о строках прайс-листа
    ///     (P_LIST_ITEM), отобранные по ID_LOT или ID_GOODS_GLOBAL, которые строка передаёт в журнал.
    /// </summary>
    public class HistoryForm : Form
    {
        /// <summary>Сколько последних записей журнала о строках прайс-листа просматривается</summary>
        private const int MaxRecords = 10000;

        /// <summary>
        /// Columns are not generated, so only the three added below appear. Their DataPropertyName
        /// values must match properties of PriceLogRecord.
        /// </summary>
        private readonly DataGridView grid = new DataGridView
        {
            Dock = DockStyle.Fill,
            ReadOnly = true,
            AllowUserToAddRows = false,
            AllowUserToDeleteRows = false,
            AutoGenerateColumns = false,
            SelectionMode = DataGridViewSelectionMode.FullRowSelect,
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
        };

        public HistoryForm()
        {
            Text = "История цен";
            Width = 520;
            Height = 400;
            grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "Changed", HeaderText = "Дата изменения" });
            grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "Price", HeaderText = "Цена с НДС" });
            grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "User", HeaderText = "Пользователь" });
            Controls.Add(grid);
        }

        public void InitByIdLot(long idLot)
        {
            Text = "История цен партии";
            // Convert.ToInt64 accepts numeric values and digit strings. Any other string throws
            // FormatException.
            Fill("ID_LOT", value => Convert.ToInt64(value) == idLot);
        }

        public void InitByIdGoods(long idGoods)
        {
            Text = "История цен товара";
            Guid idGoodsGlobal;
            using (var conn = new SqlConnection(ConnectionStringProvider.Current.ConnectionString))
            {
                // The log stores the global goods Guid, so the local ID is translated first.
                // QuerySingle throws when there is not exactly one matching row.
                idGoodsGlobal = conn.QuerySingle<Guid>("select ID_GOODS_GLOBAL from dbo.GOODS where ID_GOODS = @idGoods", new {idGoods});
            }
            // The stored value can be a Guid or its text form, and text that is not a Guid throws
            // FormatException.
            Fill("ID_GOODS_GLOBAL", value => (value is Guid ? (Guid) value : new Guid(value.ToString())) == idGoodsGlobal);
        }

        private void Fill(string key, Func<object, bool> match)
        {
            // Reading needs the configured change-log writer to also implement IChangeLogReader.
            // Otherwise the form only shows a message and the grid stays empty.
            var reader = ContainerLocator.Container.Get<IChangeLogWriter>() as IChangeLogReader;
            if (reader == null)
            {
                MessageBox.Show("Журнал изменений, заданный в настройках, не позволяет читать историю", Text,
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            var serializer = ContainerLocator.Container.Get<IEntitySerializer>();
            object value;
            // The limit is applied before filtering, so a lot or product with changes outside the
            // last MaxRecords item records shows fewer entries than it has. Records without
            // extended properties, without the key, or with a null value are skipped, and only
            // matching records are deserialized.
            List<PriceLogRecord> records = reader.Read(typeof(P_LIST_ITEM).FullName, MaxRecords)
                .Where(r => r.ExtProperties != null && r.ExtProperties.TryGetValue(key, out value) && value != null && match(value))
                .Select(r => new PriceLogRecord(r, serializer.Deserialize<P_LIST_ITEM>(r.Container)))
                .ToList();
            grid.DataSource = records;
        }
    }
}
