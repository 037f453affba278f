/*
 * Connects operational requests to the generic editing framework. It opens RequestOperationalForm,
 * loads a request and its items through REQUEST_OPERATIONAL_BL, and saves edits back through the
 * same object. Editing takes a lock on the REQUEST_OPERATIONAL resource, and deleted requests
 * cannot be modified.
 */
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
    /// Контроллер операционной заявки: шапка и строки показываются в RequestOperationalForm,
    /// сохраняется комментарий (REQUEST_OPERATIONAL_BL.Save пишет идентификатор и комментарий).
    /// </summary>
    public class RequestOperationalObjectController : BaseObjectController
    {
        /// <summary>
        /// This one business-layer instance serves Load, LoadItems and Save for this controller.
        /// </summary>
        private readonly REQUEST_OPERATIONAL_BL _bl = new REQUEST_OPERATIONAL_BL();

        public RequestOperationalObjectController(IGridController gridController)
            : base(gridController)
        {
        }

        public override BaseForm EditForm
        {
            get { return new RequestOperationalForm(); }
        }

        public override bool CanNavigate
        {
            get { return true; }
        }

        public override bool Lockable
        {
            get { return true; }
        }

        public override string LockResourceCode
        {
            get { return "REQUEST_OPERATIONAL"; }
        }

        /// <summary>
        /// Удалённая заявка (с датой удаления) только просматривается.
        /// </summary>
        public override bool CanModifyObject(IBusinessObject editObject)
        {
            // A null DATE_DELETED marks a live request. Any deletion date makes CanModifyObject
            // return false.
            return ((REQUEST_OPERATIONAL)editObject).DATE_DELETED == null;
        }

        /// <summary>
        /// Заявка строки; null, если процедура её не вернула.
        /// </summary>
        public override IBusinessObject Load(DataRowItem dataRowItem, EEditMode editMode)
        {
            List<REQUEST_OPERATIONAL> list = _bl.Load(dataRowItem.Guid);
            // Only the first returned row is used, and an empty result yields null.
            return list.Count == 0 ? null : list[0];
        }

        public List<REQUEST_OPERATIONAL_ITEM> LoadItems(Guid idRequestOperational)
        {
            // The form calls this to fill its grid, because items are not part of the object
            // returned by Load.
            return _bl.LoadItems(idRequestOperational);
        }

        public override void Save(IBusinessObject item)
        {
            _bl.Save((REQUEST_OPERATIONAL)item);
        }
    }
}
