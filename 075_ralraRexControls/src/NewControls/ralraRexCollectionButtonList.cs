/*
 * Keeps a list of collection buttons and attaches click handlers to each button as it enters the
 * list, detaching them as it leaves. The constructor subscribes to the base list's protected add,
 * remove, replace and clear events, so every change made through the list runs these handlers.
 * Each handler rewires clicks first and then raises the matching public event. The shared external
 * handler is held in one field; its setter moves it across every button already in the list.
 */
using System;

using ralraRex.Controls.NewControls;

using System.ComponentModel;

namespace ralraRex.Controls.NewControls {
    public class ralraRexCollectionButtonList : ralraRexListBase<ralraRexCollectionButton> {

        #region Объявление событий

        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Content)]
        public event CollectionButtonAddEventHandler CollectionButtonAddEvent;
        public delegate void CollectionButtonAddEventHandler(object sender, CollectionButtonEventArgs e);

        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Content)]
        public event CollectionButtonReplaceEventHandler CollectionButtonReplaceEvent;
        public delegate void CollectionButtonReplaceEventHandler(object sender, CollectionButtonDoubleEventArgs e);

        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Content)]
        public event CollectionButtonRemoveEventHandler CollectionButtonRemoveEvent;
        public delegate void CollectionButtonRemoveEventHandler(object sender, CollectionButtonEventArgs e);

        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Content)]
        public event CollectionButtonListClearEventHandler CollectionButtonListClearEvent;
        public delegate void CollectionButtonListClearEventHandler(object sender, EventArgs e);

        #endregion
        private EventHandler mOnButtonClick;

        [Browsable(false)]
        public EventHandler OnButtonClick {
            get { return mOnButtonClick; }
            set {
                // The old handler is detached from each current button before the field changes,
                // so no button keeps firing a replaced handler; a null handler is skipped in both
                // loops.
                foreach (ralraRexCollectionButton item in this) {
                    if (mOnButtonClick != null) {
                        item.Click -= mOnButtonClick;
                    }
                }

                mOnButtonClick = value;

                foreach (ralraRexCollectionButton item in this) {
                    if (mOnButtonClick != null) {
                        item.Click += mOnButtonClick;
                    }
                }
            }
        }

        /// <summary>
        /// Subscribing here means every Add, Insert, Remove, RemoveAt, indexer set and Clear on the
        /// base list reaches the handlers below.
        /// </summary>
        public ralraRexCollectionButtonList ( ) {
            ObjectAddEvent += new ObjectAddEventHandler ( OnObjectAdd );
            ObjectRemoveEvent += new ObjectRemoveEventHandler ( OnObjectRemove );
            ObjectReplaceEvent += new ObjectReplaceEventHandler ( OnObjectReplace );
            ListClearEvent += new ListClearEventHandler ( OnListClear );
        }

        public ralraRexCollectionButtonList ( EventHandler pOnButtonClick )
            : this ( ) {
            // Assigned after the base constructor runs, so the setter loops over an empty list and
            // the handler is attached later, as each button is added.
            OnButtonClick = pOnButtonClick;
        }

        /// <summary>
        /// Subscribed to every added button before the external handler, so on a click a subclass
        /// override runs first.
        /// </summary>
        protected virtual void OnDefaultButtonClick ( object sender , EventArgs e )
        { }

        /// <summary>
        /// The index is the button's new position; for an Add to three buttons it is 3.
        /// </summary>
        private void OnObjectAdd ( object sender , ObjectEventArgsBase<ralraRexCollectionButton> e ) {
            if (e.Obj != null) {
                e.Obj.Click += new EventHandler ( OnDefaultButtonClick );
                if (mOnButtonClick != null) {
                    e.Obj.Click += new EventHandler ( mOnButtonClick );
                }
            }
            if (CollectionButtonAddEvent != null) {
                CollectionButtonAddEvent ( sender , new CollectionButtonEventArgs ( e.Obj , e.Index ) );
            }
        }

        private void OnObjectRemove ( object sender , ObjectEventArgsBase<ralraRexCollectionButton> e ) {
            if (e.Obj != null) {
                // A new delegate over the same target and method compares equal, so this removes
                // the handler attached in OnObjectAdd.
                e.Obj.Click -= new EventHandler ( OnDefaultButtonClick );
                if (mOnButtonClick != null) {
                    e.Obj.Click -= new EventHandler ( mOnButtonClick );
                }
            }
            // After removal by item the base list passes -1 as the index, not the old position.
            if (CollectionButtonRemoveEvent != null) {
                CollectionButtonRemoveEvent ( sender , new CollectionButtonEventArgs ( e.Obj , e.Index ) );
            }
        }

        /// <summary>
        /// Obj is the button leaving the slot and Obj2 the one entering it; both indexes are the
        /// same slot.
        /// </summary>
        private void OnObjectReplace ( object sender , DoubleObjectEventArgsBase<ralraRexCollectionButton> e ) {
            if (e.Obj != null) {
                e.Obj.Click -= new EventHandler ( OnDefaultButtonClick );
                if (mOnButtonClick != null) {
                    e.Obj.Click -= new EventHandler ( mOnButtonClick );
                }
            }
            if (e.Obj2 != null) {
                e.Obj2.Click += new EventHandler ( OnDefaultButtonClick );
                if (mOnButtonClick != null) {
                    e.Obj2.Click += new EventHandler ( mOnButtonClick );
                }
            }

            if (CollectionButtonReplaceEvent != null) {
                CollectionButtonReplaceEvent ( sender , new CollectionButtonDoubleEventArgs ( e.Obj , e.Index , e.Obj2 , e.Index2 ) );
            }
        }

        /// <summary>
        /// The clear event carries no items, so only the notification is forwarded.
        /// </summary>
        private void OnListClear ( Object sender , EventArgs e ) {
            if (CollectionButtonListClearEvent != null) {
                CollectionButtonListClearEvent ( sender , e );
            }
        }
    }

}
