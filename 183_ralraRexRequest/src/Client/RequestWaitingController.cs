using System;
using System.Collections.Generic;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.Request.BusinessObjects;
using ralraRex.Request.Server;

namespace ralraRex.Request.Client
{
    /// <summary>
    /// Снятие строк заявок с ожидания: RequestWaitingForm показывает ожидающие строки за последние
    /// N дней или за период, сохранение снимает с ожидания отмеченные строки.
    /// </summary>
    public class RequestWaitingController : BaseObjectController
    {
        private readonly REQUEST_BL _bl = new REQUEST_BL();

        public RequestWaitingController()
            : base(null)
        {
        }

        public override BaseForm EditForm
        {
            get { return new RequestWaitingForm(); }
        }

        public override bool CanNavigate
        {
            get { return false; }
        }

        public override bool Lockable
        {
            get { return false; }
        }

        public override string LockResourceCode
        {
            get { return "REQUEST_WAITING"; }
        }

        public override bool CanModifyObject(IBusinessObject editObject)
        {
            return true;
        }

        /// <summary>
        /// Параметры выборки и строки из USP_REQUEST_WAITING_LOAD; без них (или без вида выборки) -
        /// выборка за последние дни.
        /// </summary>
        public override IBusinessObject Load(DataRowItem dataRowItem, EEditMode editMode)
        {
            REQUEST_WAITING waiting = _bl.LoadWaiting(dataRowItem) ?? new REQUEST_WAITING();
            if (string.IsNullOrEmpty(waiting.WAITING_SELECTION_CODE))
                waiting.Selection = RequestWaitingSelection.LastDays;
            return waiting;
        }

        /// <summary>
        /// Ожидающие строки выборки: за последние DAYS дней (по текущий момент) или за период.
        /// </summary>
        public List<REQUEST_ITEM_WAITING> LoadItems(REQUEST_WAITING waiting)
        {
            if (waiting.Selection == RequestWaitingSelection.LastDays)
                return _bl.LoadWaitingItems(DateTime.Today.AddDays(-waiting.DAYS), DateTime.Now);
            return _bl.LoadWaitingItems(waiting.DATE_FROM, waiting.DATE_TO);
        }

        public override void Save(IBusinessObject item)
        {
            _bl.RemoveWaiting((REQUEST_WAITING)item);
        }
    }
}
