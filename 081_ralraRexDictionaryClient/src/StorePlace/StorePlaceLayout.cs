using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData.Server;
using System;

namespace ralraRex.Dictionary.Client.StorePlace
{
    /// <summary>
    /// Схема варианта разметки ячейки (вертикально, горизонтально...)
    /// (таблица т_store_place_layout)
    /// </summary>
    public class StorePlaceLayout : IBusinessObject
    {

        /// <summary>
        /// Read from the database only and not sent in the save XML; the save procedure receives it
        /// as a separate parameter, with 0 for a new record.
        /// </summary>
        [DataProperty("ID_STORE_PLACE_LAYOUT")]
        public long Id
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }
        private long _id;

        /// <summary>
        /// Наименование схемы
        /// </summary>
        [DataProperty("NAME")]
        [XmlProperty("NAME")]
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }
        private string _name;

        /// <summary>
        /// Дата удаления
        /// </summary>
        [DataProperty("DATE_DELETED")]
        public DateTime DateDeleted
        {
            // MinValue means the record is not deleted; a non-MinValue date makes it read-only in
            // the editor.
            get
            {
                return _dateDeleted;
            }
            set
            {
                _dateDeleted = value;
            }
        }
        private DateTime _dateDeleted;

        #region IBusinessObject Members

        /// <summary>
        /// Идентификатор объекта в виде GUID
        /// </summary>
        public Guid RowGuid
        {
            // These objects have no GUID, so Empty is returned and identity rests on RowId.
            get { return Guid.Empty; }
        }

        /// <summary>
        /// Идентификатор объекта в числовом виде
        /// </summary>
        public long RowId
        {
            get { return Id; }
        }

        /// <summary>
        /// Описание объекта (например, для вывода во всплывающем окне)
        /// </summary>
        public string RowText
        {
            // Shown as the object's text, so an unnamed schema gives a null text.
            get { return Name; }
        }
        #endregion
    }
}
