/*
 * Keeps the full MOVEMENT_REQUEST record for the selected dictionary row in step with the
 * selection: a pending value is loaded before the base class decides on it, and the previous
 * record comes back if that change is cancelled.
 */
using ralraRex.CommonEx.Controls;
using ralraRex.InterfirmMoving.Server;
using ralraRex.MetaData.Client;
using System;

namespace ralraRex.InterfirmMoving.Client
{
    public class MovementRequestSelectControl : MetaPluginDictionarySelectControl
    {
        public MOVEMENT_REQUEST MOVEMENT_REQUEST
        {
            get
            {
                return _MOVEMENT_REQUEST;
            }
        }
        private MOVEMENT_REQUEST _MOVEMENT_REQUEST;

        public override string PluginMnemocode
        {
            get { return "MOVEMENT_REQUEST"; }
        }

        protected override bool OnCancelValueChanging(DataRowItem value)
        {
            MOVEMENT_REQUEST MOVEMENT_REQUEST = _MOVEMENT_REQUEST;
            // The candidate record is already in place while the base method runs; on cancel the
            // saved one is restored.
            _MOVEMENT_REQUEST = Load(value);
            bool isCanceled = base.OnCancelValueChanging(value);
            if (isCanceled)
            {
                _MOVEMENT_REQUEST = MOVEMENT_REQUEST;
            }
            return isCanceled;
        }

        private MOVEMENT_REQUEST Load(DataRowItem value)
        {
            // A missing row or empty Guid means no record, so the business layer is not queried.
            if (value == null || value.Guid == System.Guid.Empty)
            {
                return null;
            }
            return _bl.Load(value.Guid, false);
        }

        private MOVEMENT_REQUEST_BL _bl = new MOVEMENT_REQUEST_BL();
    }
}
