#region

using ralraRex.ARMCommon.IO;

#endregion

namespace ralraRex.ARMCasher.ShtrihDriverUnified
{
    #region Ñòðóêòóðû ôàéëà

    /// <summary>
    /// Íàáîð äàííûõ çàïðîñà
    /// </summary>
    public class ShtrihRequestData : RequestData
    {
        /// <summary>
        /// Holds the device command for this request; the shown code only stores and returns it.
        /// </summary>
        private ShtrihActionCommand _actionCommand;
        /// <summary>
        /// Only kept here; this file does not read it, so any wait longer than 500 ms must be
        /// applied by whoever consumes the request.
        /// </summary>
        private bool _extendedAction;

        /// <summary>
        /// Êîìàíäà äåéñòâèÿ
        /// </summary>
        public ShtrihActionCommand ActionCommand
        {
            get { return _actionCommand; }
            set { _actionCommand = value; }
        }

        /// <summary>
        /// Æäàòü áîëåå ÷åì 500 ìñåê
        /// </summary>
        public bool ExtendedAction
        {
            get { return _extendedAction; }
            set { _extendedAction = value; }
        }
    }

    #endregion
}
