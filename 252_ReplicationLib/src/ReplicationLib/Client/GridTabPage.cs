/*
 * Hosts a TableEditorControl that fills a tab page and re-raises the grid's Load event as the
 * page's own Load event. Callers set ID_TABLE, call Init with a mnemocode to set up and attach the
 * grid, fill List, then call Apply to bind it.
 */
using Dapper;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Core;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;
using FastMember;
using ReplicationLib;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Windows.Forms;
namespace ReplicationLib.Client
{
    /// <summary>
    /// 参数主表选页
    /// </summary>
    internal class GridTabPage : System.Windows.Forms.TabPage
    {
        #region 属性
        /// <summary>
        /// Identifies the table shown; Equals compares pages by this value alone.
        /// </summary>
        private long id_table;
        public long ID_TABLE
        {
            get { return id_table; }
            set
            {
                id_table = value;
            }
        }
        private ralraRex.MetaData.Core.MetaGe.TableEditorControl grid;
        public ralraRex.MetaData.Core.MetaGe.TableEditorControl Grid
        {
            get { return grid; }
        }
        /// <summary>
        /// Holds the handlers of the custom Load event; it stays null until a handler is added.
        /// </summary>
        EventHandler bo;
        public event System.EventHandler Load
        {
            add { bo = (System.EventHandler)System.Delegate.Combine(bo, value); }
            remove { bo = (System.EventHandler)System.Delegate.Remove(bo, value); }
        }
        /// <summary>
        /// A single list kept for the page's lifetime; callers change it through List and then call
        /// Apply.
        /// </summary>
        List<REPLICATION_SESSION_ITEM> list = new List<REPLICATION_SESSION_ITEM>();
        #endregion
        #region Method
        public GridTabPage()
        {
            this.grid = new TableEditorControl();
            this.grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grid.Load += OnLoad;
        }
        /// <summary>
        /// Raises this page's Load with the page as sender, whatever the grid passed.
        /// </summary>
        protected void OnLoad(object sender, EventArgs e)
        {
            if (bo != null)
            {
                bo(this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// The grid is only added to the page's controls here, so the page is empty before Init.
        /// </summary>
        public void Init(string mnemocode)
        {
            grid.Mnemocode = mnemocode;
            grid.Dock = DockStyle.Fill;
            base.Controls.Add(this.grid);
        }
        public List<REPLICATION_SESSION_ITEM> List
        {
            get
            {
                return list;
            }
        }
        public void Apply()
        {
            grid.DataSource = list;
            // Passing false makes bound controls reread the items, which matters when the same
            // list object was changed in place.
            grid.BindingSource.ResetBindings(false);
        }
        public override bool Equals(object obj)
        {
            GridTabPage other = obj as GridTabPage;
            if (other != null)
            {
                return other.ID_TABLE == this.ID_TABLE;
            }
            // Objects that are not a GridTabPage fall back to the base comparison.
            return base.Equals(obj);
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        #endregion
    }
}
