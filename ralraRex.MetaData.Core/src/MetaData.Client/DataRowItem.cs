using System;
using System.Data;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.MetaData.Client
{
    /// <summary>
    /// Ссылка на строку таблицы: её числовой и глобальный ключи, код и текст. Лежит в сборке
    /// ralraRex.MetaData.Core, потому что её передают контракты таблицы (IGridController,
    /// IPluginGridActionPrint).
    /// </summary>
    [Serializable]
    public class DataRowItem
    {
        private long id;
        private Guid guid;
        private string code;
        private string text;
        [NonSerialized]
        private DataRow row;

        public DataRowItem()
        {
        }

        public DataRowItem(long id, Guid guid, string code, string text)
        {
            this.id = id;
            this.guid = guid;
            this.code = code;
            this.text = text;
        }

        /// <summary>
        /// Ссылка на строку таблицы: ключи, код и текст берутся так, как их читает таблица.
        /// </summary>
        public DataRowItem(IGridController gridController, DataRow row)
        {
            this.row = row;
            if (gridController == null || row == null)
                return;
            id = gridController.RowId(row);
            guid = gridController.RowGuid(row);
            code = gridController.RowCode(row);
            text = gridController.RowText(row);
        }

        [XmlProperty("ID")]
        public long Id
        {
            get { return id; }
            set { id = value; }
        }

        [XmlProperty("GUID")]
        public Guid Guid
        {
            get { return guid; }
            set { guid = value; }
        }

        [XmlProperty("CODE")]
        public string Code
        {
            get { return code; }
            set { code = value; }
        }

        [XmlProperty("TEXT")]
        public string Text
        {
            get { return text; }
            set { text = value; }
        }

        /// <summary>
        /// Строка таблицы, из которой сделана ссылка (или заданная для привязки отчёта); null для ссылки по ключам.
        /// </summary>
        public DataRow Row
        {
            get { return row; }
            set { row = value; }
        }

        public override string ToString()
        {
            return text;
        }
    }
}
