/*
 * Event arguments for the plugin's client. NextEventArgs carries a navigation direction and,
 * optionally, the act document involved. RefreshDataEventArgs is immutable once built and lives in
 * its own namespace. It names the affected row either by numeric id or by Guid, says whether the
 * document is new, and says whether a refresh is wanted.
 */
using System;
using ralraRex.ActReturnBuyerPlugin.BusinessObjects;

namespace ralraRex.ActReturnBuyerPlugin.Client {
    public class NextEventArgs : System.EventArgs {
        #region .ctor
        public NextEventArgs(EDirection d) {
            Direction = d;
        }
        public enum EDirection {
            Forward,
            Backward
        }
		#endregion

        #region Properties

        public EDirection Direction {
            get {
                return direction;
            }
            set {
                direction = value;
            }
        }

        /// <summary>
        /// No constructor sets Document, so it stays null until the code raising the event or a
        /// handler assigns it.
        /// </summary>
        public MV_ACT_RETURN_TO_BUYER Document {
            get {
                return document;
            }
            set {
                document = value;
            }
        }

        #endregion

        private EDirection direction;
        private MV_ACT_RETURN_TO_BUYER document;
    }
}

namespace ralraRex.ActReturnBuyerPlugin.Client.EventArgs {
    /// <summary>
    /// Агрументы пользовательского события RefreshData.
    /// </summary>
    public class RefreshDataEventArgs : System.EventArgs {

        #region Свойства.

        public bool IsNewDocument {
            get { return isNewDocument; }
        }

        public Int64 RowId {
            get { return rowId; }
        }

        public Guid RowGuid {
            get { return rowGuid; }
        }

        public bool NeedRefresh {
            get { return needRefresh; }
        }
        #endregion

        #region Конструкторы.
        /// <summary>
        /// These shorthand constructors fill whichever identifier is not given with 0 or
        /// Guid.Empty. The two overloads without needRefresh default it to true.
        /// </summary>
        public RefreshDataEventArgs(bool isNew, Guid rowGuid, bool needRefresh)
            : this(isNew, 0, rowGuid, needRefresh) { }

        public RefreshDataEventArgs(bool isNew, Int64 rowId, bool needRefresh)
            : this(isNew, rowId, Guid.Empty, needRefresh) { }

        public RefreshDataEventArgs(bool isNew, Guid rowGuid)
            : this(isNew, 0, rowGuid, true) { }

        public RefreshDataEventArgs(bool isNew, Int64 rowId)
            : this(isNew, rowId, Guid.Empty, true) { }

        /// <summary>
        /// Every overload ends here. For example, new RefreshDataEventArgs(true, 42L) yields RowId
        /// 42, RowGuid Guid.Empty and NeedRefresh true.
        /// </summary>
        public RefreshDataEventArgs(bool isNew, Int64 rowId, Guid rowGuid, bool needRefresh) {
            isNewDocument = isNew;
            this.rowId = rowId;
            this.rowGuid = rowGuid;
            this.needRefresh = needRefresh;
        }
        #endregion

        #region Закрытые данные.
        private bool isNewDocument;
        private Int64 rowId;
        private Guid rowGuid;
        private bool needRefresh;
        #endregion
    }
}
