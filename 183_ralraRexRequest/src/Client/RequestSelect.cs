using System;
using System.Collections.Generic;
using ralraRex.CommonEx.Controls;
using ralraRex.Request.BusinessObjects;
using ralraRex.Request.Server;

namespace ralraRex.Request.Client
{
    /// <summary>
    /// Поле выбора заявки в документе (плагин REQUEST). Перед открытием формы документ задаёт отбор
    /// заявок (RequestFilterNeeded); выбранная заявка загружается (Request), по ней подбираются
    /// партии склада (ConcurLotsFromStore).
    /// </summary>
    public class RequestSelect : MetaPluginDictionarySelectControl
    {
        private REQUEST _request;

        /// <summary>
        /// Запрос отбора заявок перед открытием формы выбора.
        /// </summary>
        public event RequestFilterNeededEventHandler RequestFilterNeeded;

        /// <summary>
        /// Тип документа, в котором выбирается заявка.
        /// </summary>
        public RequestDocumentType DocumentType { get; set; }

        /// <summary>
        /// Выбранная заявка (null - не выбрана).
        /// </summary>
        public REQUEST Request
        {
            get
            {
                if (Guid == Guid.Empty)
                    return null;
                if (_request == null || _request.ID_REQUEST != Guid)
                    _request = new REQUEST_BL().Load(Guid, false, false);
                return _request;
            }
        }

        /// <summary>
        /// Партии склада idStore, подобранные под строки выбранной заявки.
        /// </summary>
        public List<ConcuredLots> ConcurLotsFromStore(long idStore)
        {
            if (Guid == Guid.Empty)
                return new List<ConcuredLots>();
            return new REQUEST_BL().ConcurLots(Guid, idStore);
        }

        protected override bool OnBeforePluginShow()
        {
            if (!base.OnBeforePluginShow())
                return false;
            if (RequestFilterNeeded == null)
                return true;
            RequestFilterNeededEventArgs e = new RequestFilterNeededEventArgs();
            RequestFilterNeeded(this, e);
            if (e.Filter != null)
            {
                // 0 - без отбора по полю
                SetParameter("@ID_STORE", e.Filter.IdStore);
                SetParameter("@EXCLUDE_STORE", e.Filter.ExcludeStore);
                SetParameter("@ID_CONTRACTOR", e.Filter.IdContractor);
                SetParameter("@EXCLUDE_CONTRACTOR", e.Filter.ExcludeContractor);
            }
            return true;
        }

        private void SetParameter(string name, long value)
        {
            if (value > 0)
                PluginForm.Grid(0).SetParameterValue(name, value);
        }
    }
}
