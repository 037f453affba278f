/*
 * Lets the user link categorical groups to one another through three stacked grids. The top grid
 * picks the group being edited, the middle grid shows the links stored for that group, and the
 * bottom grid offers groups to link to it. Changing the current row in the top grid reloads the
 * middle grid, and each list change is followed by SetControlsState so the toolbar buttons match
 * which grids have a current row. Adding, deleting and editing links all go through the one
 * business-logic object in _bl, after which the middle grid is reloaded from it. Ctrl+Up and
 * Ctrl+Down move focus between the grids, Enter links, Delete unlinks, and the label above the
 * focused grid turns bold.
 */
#region

using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ralraRex.Dictionary.BusinessObjects.CategoricalGroups;
using ralraRex.Dictionary.Client.Properties;
using ralraRex.Dictionary.Server;
using ralraRex.MetaData.Core;

#endregion

namespace ralraRex.Dictionary.Client.CategoricalGroups
{
    /// <summary>
    /// Привязка категорийных групп
    /// </summary>
	public class CategoricalGroupsLinkingForm : Form
	{
		#region Constructor

		public CategoricalGroupsLinkingForm ()
		{
			// InitializeComponent must run first because it creates the three TableEditorControl
			// instances whose binding sources and grids InitEvets subscribes to. Swapping the two
			// calls would dereference null fields.
			InitializeComponent ();
			InitEvets ();
		}

		#endregion

		#region Methods

		/// <summary>
		/// Attaches the same four handlers to each of the three editors: CurrentChanged on the
		/// binding source, and KeyDown, Enter and Leave on the inner grid. The filter boxes,
		/// toolbar buttons, cell end-edit, Load and Activated handlers are attached in
		/// InitializeComponent instead, so a new handler belongs in one place or the other, never
		/// both.
		/// </summary>
		private void InitEvets ()
		{
			// Only the top grid's current-row change reloads the linked list; the other two grids
			// only recompute button states.
			tecCategoricalGroups.BindingSource.CurrentChanged += TecCategoricalGroupsBindingSourceCurrentChanged;
			tecCategoricalGroups.DataGridView.KeyDown += TecCategoricalGroupsDataGridViewKeyDown;
			// Enter and Leave share one pair of handlers for all three grids; SetFontStyle tells
			// the grids apart by comparing the sender.
			tecCategoricalGroups.DataGridView.Enter += OnGridEnter;
			tecCategoricalGroups.DataGridView.Leave += OnGridLeave;

			tecLinkedCategorialGroups.BindingSource.CurrentChanged += TecLinkedCategorialGroupsBindingSourceCurrentChanged;
			tecLinkedCategorialGroups.DataGridView.KeyDown += TecLinkedCategorialGroupsDataGridViewKeyDown;
			tecLinkedCategorialGroups.DataGridView.Enter += OnGridEnter;
			tecLinkedCategorialGroups.DataGridView.Leave += OnGridLeave;

			tecAllCategoricalGroups.BindingSource.CurrentChanged += TecAllCategoricalGroupsBindingSourceCurrentChanged;
			tecAllCategoricalGroups.DataGridView.KeyDown += TecAllCategoricalGroupsDataGridViewKeyDown;
			tecAllCategoricalGroups.DataGridView.Enter += OnGridEnter;
			tecAllCategoricalGroups.DataGridView.Leave += OnGridLeave;
		}

        /// <summary>
        /// Puts the label of the grid losing focus back to regular, undoing OnGridEnter.
        /// </summary>
        private void OnGridLeave(object sender, EventArgs e)
        {
            SetFontStyle(sender, FontStyle.Regular);
        }

        private void OnGridEnter(object sender, EventArgs e)
        {
            SetFontStyle(sender, FontStyle.Bold);
        }

        /// <summary>
        /// Maps the sender to the label heading its grid and replaces that label's Font with a copy
        /// in the requested style. The copy keeps the old family and size, so repeated enter and
        /// leave events only toggle between bold and regular. The checks are independent ifs, so a
        /// sender that matches none of them leaves every label unchanged.
        /// </summary>
        private void SetFontStyle(object sender, FontStyle fontStyle)
        {
            if (sender == tecAllCategoricalGroups.DataGridView)
            {
                CategoricalGroupAllLabel.Font= new Font(CategoricalGroupAllLabel.Font, fontStyle);
            }
            if (sender == tecLinkedCategorialGroups.DataGridView)
            {
                LinkedCategoricalGroupsLabel.Font = new Font(LinkedCategoricalGroupsLabel.Font, fontStyle);
            }

            // The top label also reacts when the sender is the editor control itself rather than
            // its inner grid.
            if (sender == tecCategoricalGroups.DataGridView || sender == tecCategoricalGroups)
            {
                CategoricalGroupsLabel.Font = new Font(CategoricalGroupsLabel.Font, fontStyle);
            }
        }

        private void TecAllCategoricalGroupsBindingSourceCurrentChanged ( object sender, EventArgs e )
		{
			SetControlsState ();
		}

		private void TecLinkedCategorialGroupsBindingSourceCurrentChanged ( object sender, EventArgs e )
		{
			SetControlsState ();
		}

		/// <summary>
		/// The reload comes before the button update so the button states reflect the newly bound
		/// linked list and not the previous group's.
		/// </summary>
		private void TecCategoricalGroupsBindingSourceCurrentChanged ( object sender, EventArgs e )
		{
			RefreshLinkedCategoricalGroups ();
			SetControlsState ();
		}

		private void TecCategoricalGroupsDataGridViewKeyDown ( object sender, KeyEventArgs e )
		{
			// Requires exactly Ctrl, so Ctrl+Shift+Down or a plain Down arrow is left to the
			// grid's normal row navigation.
			if ( e.KeyCode != Keys.Down || e.Modifiers != Keys.Control )
			{
				return;
			}
            tecLinkedCategorialGroups.DataGridView.Select();
			// Suppressing the key press stops the top grid from also moving its own current row
			// down.
			e.SuppressKeyPress = true;
		}

        /// <summary>
        /// Ctrl+Up sends focus back to the linked grid, and a bare Enter links every selected row
        /// to the current top group. KeyData is compared with Keys.Return exactly, so Shift+Enter
        /// or Ctrl+Enter fall through to the grid's default handling.
        /// </summary>
        private void TecAllCategoricalGroupsDataGridViewKeyDown ( object sender, KeyEventArgs e )
        {
			if ( e.KeyCode == Keys.Up && e.Modifiers == Keys.Control )
			{
				tecLinkedCategorialGroups.DataGridView.Select();
				e.SuppressKeyPress = true;
			}
			if ( e.KeyData == Keys.Return )
			{
				AddLinkedCategoricalGroups ();
				// Suppressing Enter stops the grid from also advancing to the next row after the
				// add.
				e.SuppressKeyPress = true;
			}
		}

		/// <summary>
		/// The middle grid sits between the other two, so Ctrl+Up moves focus to the top grid and
		/// Ctrl+Down to the candidate grid. A bare Delete removes the current link after the
		/// confirmation in DelLinkedCategoricalGroups.
		/// </summary>
		private void TecLinkedCategorialGroupsDataGridViewKeyDown ( object sender, KeyEventArgs e )
		{
			if ( e.KeyCode == Keys.Up && e.Modifiers == Keys.Control )
			{
				tecCategoricalGroups.DataGridView.Select();
				e.SuppressKeyPress = true;
			}
			if ( e.KeyCode == Keys.Down && e.Modifiers == Keys.Control )
			{
				tecAllCategoricalGroups.DataGridView.Select();
				e.SuppressKeyPress = true;
			}
			if ( e.KeyData == Keys.Delete )
			{
				DelLinkedCategoricalGroups ();
				e.SuppressKeyPress = true;
			}
		}

		/// <summary>
		/// Runs once when the form loads, before it is first shown. Multi-select with full-row
		/// selection is turned on only for the bottom grid, because AddLinkedCategoricalGroups
		/// walks that grid's SelectedRows to link several groups at once.
		/// </summary>
		private void CategoricalGroupsLinkingFormLoad ( object sender, EventArgs e )
		{
			tecAllCategoricalGroups.DataGridView.MultiSelect = true;
			tecAllCategoricalGroups.DataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;

			//скрываем контекстное меню полученное от наследования
			tecCategoricalGroups.ContextMenuGrid.Items.Clear ();
			tecLinkedCategorialGroups.ContextMenuGrid.Items.Clear ();
			tecAllCategoricalGroups.ContextMenuGrid.Items.Clear ();
		}

		/// <summary>
		/// Saves an inline edit as soon as a cell in the linked grid leaves edit mode. Only the
		/// DESCRIPTION and RATING columns are saved, each by its own call keyed by the two global
		/// IDs held in the bound CATEGORICAL_GROUP_LINK row. This handler does not save edits in
		/// any other column.
		/// </summary>
		private void tecLinkedCategorialGroups_GridCellEndEdit ( object sender, DataGridViewCellEventArgs e )
		{
			DataGridViewColumn dgvColumn = tecLinkedCategorialGroups.DataGridView.Columns[e.ColumnIndex];

			if ( dgvColumn == null )
			{
				return;
			}

			if ( dgvColumn.DataPropertyName == "DESCRIPTION" )
			{
				// The explicit cast expects the grid to be bound to CATEGORICAL_GROUP_LINK
				// objects; a bound item of another type would throw InvalidCastException rather
				// than give null.
				var row = ( CATEGORICAL_GROUP_LINK ) tecLinkedCategorialGroups.DataGridView.Rows[e.RowIndex].DataBoundItem;
				if ( row != null )
				{
					// A null description is sent as string.Empty, so the save call never receives
					// null.
					_bl.SaveLinkDescription ( row.ID_CATEGORICAL_GROUPS_GLOBAL, row.ID_LINKED_CATEGORICAL_GROUPS_GLOBAL, row.DESCRIPTION ?? string.Empty );
				}
				return;
			}

			if ( dgvColumn.DataPropertyName == "RATING" )
			{
				var row = ( CATEGORICAL_GROUP_LINK ) tecLinkedCategorialGroups.DataGridView.Rows[e.RowIndex].DataBoundItem;
				if ( row != null )
				{
					// The rating goes to the save call exactly as it stands in the bound row; no
					// range check is done here.
					_bl.SaveLinkRating ( row.ID_CATEGORICAL_GROUPS_GLOBAL, row.ID_LINKED_CATEGORICAL_GROUPS_GLOBAL, row.RATING );
				}
				return;
			}
		}

		/// <summary>
		/// Reloads the top list unfiltered, whatever text the filter box holds, and then updates
		/// the buttons.
		/// </summary>
		private void TsbRefreshCategoricalGroupClick ( object sender, EventArgs e )
		{
			RefreshCategoricalGroups ();
			SetControlsState ();
		}

		private void TsbDelLinkedCategoricalGroupsFromGroupClick ( object sender, EventArgs e )
		{
			DelLinkedCategoricalGroups ();
		}

		private void TsbRefreshLinkedCategoricalGroupsClick ( object sender, EventArgs e )
		{
			RefreshLinkedCategoricalGroups ();
			SetControlsState ();
		}

		/// <summary>
		/// The toolbar button and the Enter key share AddLinkedCategoricalGroups, which repeats the
		/// enable check. Calling it while the button would be disabled therefore does nothing.
		/// </summary>
		private void TsbAddLinkedCategoricalGroupClick ( object sender, EventArgs e )
		{
			AddLinkedCategoricalGroups ();
		}

		/// <summary>
		/// Reloads the full candidate list and drops any filter applied from
		/// tbAllCategoricalGroupsFilter.
		/// </summary>
		private void TsbRefreshAllCategoricalGroupsClick ( object sender, EventArgs e )
		{
			RefreshAllCategoricalGroups ();
			SetControlsState ();
		}

		/// <summary>
		/// The filter is applied only when Enter is pressed, not while typing. Suppressing the key
		/// keeps the Return from being handled by the text box as well.
		/// </summary>
		private void TecCategoricalGroupsFilterKeyDown ( object sender, KeyEventArgs e )
		{
			if ( e.KeyData == Keys.Return )
			{
				CategoricalGroupsFilter ();
				e.SuppressKeyPress = true;
			}
		}

		private void TbAllCategoricalGroupsFilterKeyDown ( object sender, KeyEventArgs e )
		{
			if ( e.KeyData == Keys.Return )
			{
				AllCategoricalGroupsFilter ();
				e.SuppressKeyPress = true;
			}
		}

		/// <summary>
		/// Reloads all groups from _bl and keeps those whose lowercased NAME contains the trimmed,
		/// lowercased filter text. The predicate reads as (match &amp;&amp; hasFilter) ||
		/// !hasFilter, so an empty or blank filter keeps every group. For example, the filter "
		/// Сыр " becomes "сыр", which keeps a group named "Сыры твёрдые" and drops one named
		/// "Молоко". When nothing matches, the grid gets null instead of an empty sequence.
		/// </summary>
		private void AllCategoricalGroupsFilter ()
		{
			string filter = tbAllCategoricalGroupsFilter.Text.Trim ().ToLower ();
			bool hasFilter = !string.IsNullOrEmpty ( filter );

			var categoricalGroupsList = _bl.CategoricalGroupsList ().Where ( cgr => cgr.NAME.ToLower ().Contains ( filter ) && hasFilter != false || !hasFilter );
			tecAllCategoricalGroups.DataSource = categoricalGroupsList.Any () ? categoricalGroupsList : null;
		}

		/// <summary>
		/// Uses the same rule as AllCategoricalGroupsFilter, with text from
		/// tbCategoricalGroupsFilter, and binds the result to the top grid. A filter with no
		/// matches leaves the top grid without data.
		/// </summary>
		private void CategoricalGroupsFilter ()
		{
			string filter = tbCategoricalGroupsFilter.Text.Trim ().ToLower ();
			bool hasFilter = !string.IsNullOrEmpty ( filter );

			var categoricalGroupsList = _bl.CategoricalGroupsList ().Where ( cgr => cgr.NAME.ToLower ().Contains ( filter ) && hasFilter != false || !hasFilter );
			tecCategoricalGroups.DataSource = categoricalGroupsList.Any () ? categoricalGroupsList : null;
		}

		/// <summary>
		/// Copies each enable rule below into its toolbar button. Button states are not data-bound
		/// and keep their last computed value, so this call follows every action that changes a
		/// current row or a data source.
		/// </summary>
		private void SetControlsState ()
		{
			tsbRefreshCategoricalGroup.Enabled =  tsbRefreshCategoricalGroupEnabled;
			tsbDelLinkedCategoricalGroupsFromGroup.Enabled = TsbDelLinkedCategoricalGroupsFromGroupEnabled;
			tsbRefreshLinkedCategoricalGroups.Enabled = TsbRefreshLinkedCategoricalGroupsEnabled;
			tsbAddLinkedCategoricalGroup.Enabled = TsbAddLinkedCategoricalGroupEnabled;
			tsbRefreshAllCategoricalGroups.Enabled = TsbRefreshAllCategoricalGroupsEnabled;
		}

		/// <summary>
		/// The top list can always be reloaded.
		/// </summary>
		private bool tsbRefreshCategoricalGroupEnabled
		{
			get { return true; }
		}

		/// <summary>
		/// Unlinking needs a current link row in the middle grid.
		/// </summary>
		private bool TsbDelLinkedCategoricalGroupsFromGroupEnabled
		{
			get { return tecLinkedCategorialGroups.BindingSource.Current != null; }
		}

		/// <summary>
		/// Loading links needs a current group in the top grid; RefreshLinkedCategoricalGroups uses
		/// this same rule as its guard.
		/// </summary>
		private bool TsbRefreshLinkedCategoricalGroupsEnabled
		{
			get { return tecCategoricalGroups.BindingSource.Current != null; }
		}

		/// <summary>
		/// Linking needs a target group in the top grid and a current row among the candidates. The
		/// rows actually linked come from SelectedRows, not from this current row.
		/// </summary>
		private bool TsbAddLinkedCategoricalGroupEnabled
		{
			get { return tecCategoricalGroups.BindingSource.Current != null && tecAllCategoricalGroups.BindingSource.Current != null; }
		}

		/// <summary>
		/// The candidate list can be refreshed only once a top group is current, although
		/// RefreshAllCategoricalGroups itself does not read it.
		/// </summary>
		private bool TsbRefreshAllCategoricalGroupsEnabled
		{
			get { return tecCategoricalGroups.BindingSource.Current != null; }
		}

		/// <summary>
		/// Binds the full list returned by _bl, with no filter.
		/// </summary>
		private void RefreshCategoricalGroups ()
		{
			tecCategoricalGroups.DataSource = _bl.CategoricalGroupsList ();
		}

		private void RefreshAllCategoricalGroups ()
		{
			tecAllCategoricalGroups.DataSource = _bl.CategoricalGroupsList ();
		}

		/// <summary>
		/// Returns without doing anything when the top grid has no current row, so the linked grid
		/// keeps whatever it last showed. Otherwise the current row is cast to CATEGORICAL_GROUP,
		/// and its global ID selects the links to load.
		/// </summary>
		private void RefreshLinkedCategoricalGroups ()
		{
			if ( !TsbRefreshLinkedCategoricalGroupsEnabled )
			{
				return;
			}

			var categoricalGroups = ( CATEGORICAL_GROUP ) tecCategoricalGroups.BindingSource.Current;
			tecLinkedCategorialGroups.DataSource = _bl.LinkedCategoricalGroups ( categoricalGroups.ID_CATEGORICAL_GROUPS_GLOBAL );
		}

		/// <summary>
		/// Holds the guard shared by the toolbar button and the Enter key, then passes the current
		/// top group to the overload that does the linking.
		/// </summary>
		private void AddLinkedCategoricalGroups ()
		{
			if ( !TsbAddLinkedCategoricalGroupEnabled )
			{
				return;
			}

			var categoricalGroups = ( CATEGORICAL_GROUP ) tecCategoricalGroups.BindingSource.Current;

			AddLinkedCategoricalGroups ( categoricalGroups );
		}

		/// <summary>
		/// Links each row selected in the bottom grid to the given group, one call per row, and
		/// collects problems instead of stopping at the first. A row with the target's own global
		/// ID is skipped with a note. Any exception from the add is logged and noted as a possible
		/// duplicate, and the loop moves on. For example, with three rows selected, one of them the
		/// target itself and one already linked, one link is added and the message has two lines.
		/// </summary>
		private void AddLinkedCategoricalGroups ( CATEGORICAL_GROUP categoricalGroups )
		{
			var info = new StringBuilder ();

			foreach ( DataGridViewRow rowSelected in tecAllCategoricalGroups.DataGridView.SelectedRows )
			{
				// The selected grid row's index is used to fetch the item from the binding source,
				// which assumes the grid shows the binding source's items in the same order.
				var linkedCategoricalGroups = ( CATEGORICAL_GROUP ) tecAllCategoricalGroups.BindingSource[rowSelected.Index];
				if ( categoricalGroups.ID_CATEGORICAL_GROUPS_GLOBAL == linkedCategoricalGroups.ID_CATEGORICAL_GROUPS_GLOBAL )
				{
					info.AppendLine ( string.Format ( "Нельзя привязать категорийную группу {0} саму к себе.", categoricalGroups.NAME ) );
					continue;
				}

				try
				{
					_bl.AddCategoricalGroupsLink ( categoricalGroups, linkedCategoricalGroups );
				}
				catch ( Exception error )
				{
					Logger.ErrorException ( error );
					info.AppendLine ( string.Format ( "Не удалось связать категорийные группы {0} и {1}. Возможно они уже связаны.", categoricalGroups.NAME,
					                                  linkedCategoricalGroups.NAME ) );
				}
			}
			// The refresh runs once, after the whole loop, however many rows were processed, and
			// before any message is shown.
			RefreshLinkedCategoricalGroups ();
			SetControlsState ();

			// All collected notes appear together in one dialog, and only if some row was skipped
			// or failed.
			if ( info.Length > 0 )
			{
				Logger.ShowInfo ( info.ToString () );
			}
		}

		/// <summary>
		/// Removes the link that is current in the middle grid once the user answers Yes; any other
		/// answer changes nothing. The delete is keyed by the top group's ID and the link's
		/// ID_LINKED_CATEGORICAL_GROUPS_GLOBAL. A failure is logged and reported instead of
		/// propagating, and the linked grid is reloaded either way.
		/// </summary>
		private void DelLinkedCategoricalGroups ()
		{
			if ( !TsbDelLinkedCategoricalGroupsFromGroupEnabled )
			{
				return;
			}

			var currentCategoricalGroup = ( CATEGORICAL_GROUP ) tecCategoricalGroups.BindingSource.Current;
			var linkedCategoricalGroup = ( CATEGORICAL_GROUP_LINK ) tecLinkedCategorialGroups.BindingSource.Current;

			string message = string.Format ( "Вы действительно хотите удалить связку между категорийными группами {0} и {1}.", currentCategoricalGroup.NAME, linkedCategoricalGroup.NAME );
			if ( MessageBox.Show ( message, "Внимание", MessageBoxButtons.YesNo ) != DialogResult.Yes )
			{
				return;
			}

			try
			{
				_bl.DelCategoricalGroupsLink ( currentCategoricalGroup.ID_CATEGORICAL_GROUPS_GLOBAL, linkedCategoricalGroup.ID_LINKED_CATEGORICAL_GROUPS_GLOBAL );
			}
			catch ( Exception error )
			{
				Logger.ErrorException ( error );
				string info = string.Format ( "Не удалось удалить связку между категорийными группами {0} и {1}.", currentCategoricalGroup.NAME, linkedCategoricalGroup.NAME );
				Logger.ShowInfo ( info );
			}

			// The reload runs even after a failed delete, so the grid shows what _bl returns
			// rather than an assumed result.
			RefreshLinkedCategoricalGroups ();
			SetControlsState ();
		}

		/// <summary>
		/// Runs each time the form becomes active, not only on first show, so switching back to it
		/// reloads all three lists from _bl. The top and bottom lists come back unfiltered,
		/// whatever the filter boxes contain. The linked list is loaded after them, so it follows
		/// the top grid's current row after that reload.
		/// </summary>
		private void CategoricalGroupsLinkingForm_Activated ( object sender, EventArgs e )
		{
			RefreshCategoricalGroups ();
			RefreshAllCategoricalGroups ();
			RefreshLinkedCategoricalGroups ();
			SetControlsState ();
		}

		#endregion

		#region Private Filds

		/// <summary>
		/// A single business-logic instance, created with the form and used by every load, filter,
		/// save, add and delete call.
		/// </summary>
		private readonly CATEGORICAL_GROUPS_BL _bl = new CATEGORICAL_GROUPS_BL ();

		#endregion

		#region Component Designer generated code

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private IContainer components;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose ( bool disposing )
		{
			// InitializeComponent never assigns components, so it stays null here and only
			// base.Dispose does any work.
			if ( disposing && ( components != null ) )
			{
				components.Dispose ();
			}
			base.Dispose ( disposing );
		}

		/// <summary>
		/// Builds the layout: eight controls docked into the form and stacked top to bottom, with
		/// one fill panel at the end. Each grid panel holds a TableEditorControl that fills the
		/// panel and a narrow vertical ToolStrip docked to the right. Layout stays suspended while
		/// properties are set and resumes at the end, so docking is computed once.
		/// </summary>
		private void InitializeComponent ()
		{
			this.panel4 = new System.Windows.Forms.Panel ();
			this.FilterLabel = new System.Windows.Forms.Label ();
			this.tbCategoricalGroupsFilter = new System.Windows.Forms.TextBox ();
			this.CategoricalGroupsLabel = new System.Windows.Forms.Label ();
			this.panel1 = new System.Windows.Forms.Panel ();
			this.tecCategoricalGroups = new ralraRex.MetaData.Core.MetaGe.TableEditorControl ();
			this.tsGoodsClassifier = new System.Windows.Forms.ToolStrip ();
			this.tsbRefreshCategoricalGroup = new System.Windows.Forms.ToolStripButton ();
			this.splitter1 = new System.Windows.Forms.Splitter ();
			this.panel2 = new System.Windows.Forms.Panel ();
			this.tecLinkedCategorialGroups = new ralraRex.MetaData.Core.MetaGe.TableEditorControl ();
			this.tsGoodsClassifier2Goods = new System.Windows.Forms.ToolStrip ();
			this.tsbDelLinkedCategoricalGroupsFromGroup = new System.Windows.Forms.ToolStripButton ();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator ();
			this.tsbRefreshLinkedCategoricalGroups = new System.Windows.Forms.ToolStripButton ();
			this.LinkedCategoricalGroupsLabel = new System.Windows.Forms.Label ();
			this.splitter2 = new System.Windows.Forms.Splitter ();
			this.panel5 = new System.Windows.Forms.Panel ();
			this.tbAllCategoricalGroupsFilter = new System.Windows.Forms.TextBox ();
			this.lSearch = new System.Windows.Forms.Label ();
			this.CategoricalGroupAllLabel = new System.Windows.Forms.Label ();
			this.panel3 = new System.Windows.Forms.Panel ();
			this.tecAllCategoricalGroups = new ralraRex.MetaData.Core.MetaGe.TableEditorControl ();
			this.tsGoods = new System.Windows.Forms.ToolStrip ();
			this.tsbAddLinkedCategoricalGroup = new System.Windows.Forms.ToolStripButton ();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator ();
			this.tsbRefreshAllCategoricalGroups = new System.Windows.Forms.ToolStripButton ();
			// Every container suspends layout before its children are configured; the matching
			// resume calls sit at the end of this method.
			this.panel4.SuspendLayout ();
			this.panel1.SuspendLayout ();
			this.tsGoodsClassifier.SuspendLayout ();
			this.panel2.SuspendLayout ();
			this.tsGoodsClassifier2Goods.SuspendLayout ();
			this.panel5.SuspendLayout ();
			this.panel3.SuspendLayout ();
			this.tsGoods.SuspendLayout ();
			this.SuspendLayout ();
			// 
			// panel4
			// 
			this.panel4.Controls.Add ( this.tbCategoricalGroupsFilter );
			this.panel4.Controls.Add ( this.FilterLabel );
			this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel4.Location = new System.Drawing.Point ( 0, 13 );
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size ( 808, 26 );
			this.panel4.TabIndex = 5;
			// 
			// FilterLabel
			// 
			this.FilterLabel.AutoSize = true;
			this.FilterLabel.Location = new System.Drawing.Point ( 3, 6 );
			this.FilterLabel.Name = "FilterLabel";
			this.FilterLabel.Size = new System.Drawing.Size ( 50, 13 );
			this.FilterLabel.TabIndex = 0;
			this.FilterLabel.Text = "Фильтр:";
			// 
			// tbCategoricalGroupsFilter
			// 
			this.tbCategoricalGroupsFilter.Anchor = ( ( System.Windows.Forms.AnchorStyles ) ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
			                                                                                   | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.tbCategoricalGroupsFilter.Location = new System.Drawing.Point ( 59, 3 );
			this.tbCategoricalGroupsFilter.Name = "tbCategoricalGroupsFilter";
			this.tbCategoricalGroupsFilter.Size = new System.Drawing.Size ( 725, 20 );
			this.tbCategoricalGroupsFilter.TabIndex = 1;
			this.tbCategoricalGroupsFilter.KeyDown += new System.Windows.Forms.KeyEventHandler ( this.TecCategoricalGroupsFilterKeyDown );
			// 
			// CategoricalGroupsLabel
			// 
			this.CategoricalGroupsLabel.AutoSize = true;
			this.CategoricalGroupsLabel.Dock = System.Windows.Forms.DockStyle.Top;
			this.CategoricalGroupsLabel.Location = new System.Drawing.Point ( 0, 0 );
			this.CategoricalGroupsLabel.Name = "CategoricalGroupsLabel";
			this.CategoricalGroupsLabel.Size = new System.Drawing.Size ( 122, 13 );
			this.CategoricalGroupsLabel.TabIndex = 4;
			this.CategoricalGroupsLabel.Text = "Категорийные группы:";
			// 
			// panel1
			// 
			this.panel1.Controls.Add ( this.tecCategoricalGroups );
			this.panel1.Controls.Add ( this.tsGoodsClassifier );
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point ( 0, 39 );
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size ( 808, 134 );
			this.panel1.TabIndex = 6;
			// 
			// tecCategoricalGroups
			// 
			this.tecCategoricalGroups.ColumnHeaderCharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
			this.tecCategoricalGroups.DataSource = null;
			this.tecCategoricalGroups.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tecCategoricalGroups.Location = new System.Drawing.Point ( 0, 0 );
			// The bottom editor gets the same Mnemocode, and the code above casts the current rows
			// of both grids to CATEGORICAL_GROUP.
			this.tecCategoricalGroups.Mnemocode = "CATEGORICAL_GROUPS_TAB";
			this.tecCategoricalGroups.Name = "tecCategoricalGroups";
			this.tecCategoricalGroups.ObjectList = null;
			this.tecCategoricalGroups.SearchingEnabled = true;
			this.tecCategoricalGroups.Size = new System.Drawing.Size ( 784, 134 );
			this.tecCategoricalGroups.TabIndex = 4;
			// 
			// tsGoodsClassifier
			// 
			this.tsGoodsClassifier.Dock = System.Windows.Forms.DockStyle.Right;
			this.tsGoodsClassifier.Items.AddRange ( new System.Windows.Forms.ToolStripItem[] {
			                                        	this.tsbRefreshCategoricalGroup
			                                        } );
			this.tsGoodsClassifier.Location = new System.Drawing.Point ( 784, 0 );
			this.tsGoodsClassifier.Name = "tsGoodsClassifier";
			this.tsGoodsClassifier.Size = new System.Drawing.Size ( 24, 134 );
			this.tsGoodsClassifier.TabIndex = 5;
			this.tsGoodsClassifier.Text = "toolStrip1";
			// 
			// tsbRefreshCategoricalGroup
			// 
			this.tsbRefreshCategoricalGroup.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbRefreshCategoricalGroup.Image = global::ralraRex.Dictionary.Client.Properties.Resources.Обновить_16x16;
			this.tsbRefreshCategoricalGroup.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbRefreshCategoricalGroup.Name = "tsbRefreshCategoricalGroup";
			this.tsbRefreshCategoricalGroup.Size = new System.Drawing.Size ( 21, 20 );
			this.tsbRefreshCategoricalGroup.Text = "toolStripButton3";
			this.tsbRefreshCategoricalGroup.ToolTipText = "Обновить список категорийных групп";
			this.tsbRefreshCategoricalGroup.Click += new System.EventHandler ( this.TsbRefreshCategoricalGroupClick );
			// 
			// splitter1
			// 
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter1.Location = new System.Drawing.Point ( 0, 173 );
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size ( 808, 3 );
			this.splitter1.TabIndex = 10;
			this.splitter1.TabStop = false;
			// 
			// panel2
			// 
			this.panel2.Controls.Add ( this.tecLinkedCategorialGroups );
			this.panel2.Controls.Add ( this.tsGoodsClassifier2Goods );
			this.panel2.Controls.Add ( this.LinkedCategoricalGroupsLabel );
			this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel2.Location = new System.Drawing.Point ( 0, 176 );
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size ( 808, 115 );
			this.panel2.TabIndex = 11;
			// 
			// tecLinkedCategorialGroups
			// 
			this.tecLinkedCategorialGroups.ColumnHeaderCharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
			this.tecLinkedCategorialGroups.DataSource = null;
			this.tecLinkedCategorialGroups.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tecLinkedCategorialGroups.Location = new System.Drawing.Point ( 0, 13 );
			// The linked editor gets its own Mnemocode, and its rows are cast to
			// CATEGORICAL_GROUP_LINK in the code above.
			this.tecLinkedCategorialGroups.Mnemocode = "LINKED_CATEGORICAL_GROUPS_TAB";
			this.tecLinkedCategorialGroups.Name = "tecLinkedCategorialGroups";
			this.tecLinkedCategorialGroups.ObjectList = null;
			this.tecLinkedCategorialGroups.SearchingEnabled = true;
			this.tecLinkedCategorialGroups.Size = new System.Drawing.Size ( 784, 102 );
			this.tecLinkedCategorialGroups.TabIndex = 4;
			// Only this editor has an end-edit handler, so edits are saved only from the linked
			// grid.
			this.tecLinkedCategorialGroups.GridCellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler ( this.tecLinkedCategorialGroups_GridCellEndEdit );
			// 
			// tsGoodsClassifier2Goods
			// 
			this.tsGoodsClassifier2Goods.Dock = System.Windows.Forms.DockStyle.Right;
			this.tsGoodsClassifier2Goods.Items.AddRange ( new System.Windows.Forms.ToolStripItem[] {
			                                              	this.tsbDelLinkedCategoricalGroupsFromGroup,
			                                              	this.toolStripSeparator2,
			                                              	this.tsbRefreshLinkedCategoricalGroups
			                                              } );
			this.tsGoodsClassifier2Goods.Location = new System.Drawing.Point ( 784, 13 );
			this.tsGoodsClassifier2Goods.Name = "tsGoodsClassifier2Goods";
			this.tsGoodsClassifier2Goods.Size = new System.Drawing.Size ( 24, 102 );
			this.tsGoodsClassifier2Goods.TabIndex = 5;
			this.tsGoodsClassifier2Goods.Text = "Наиболее часто совместно продаваемые товары";
			// 
			// tsbDelLinkedCategoricalGroupsFromGroup
			// 
			this.tsbDelLinkedCategoricalGroupsFromGroup.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbDelLinkedCategoricalGroupsFromGroup.Image = global::ralraRex.Dictionary.Client.Properties.Resources.Удалить_16x16;
			this.tsbDelLinkedCategoricalGroupsFromGroup.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbDelLinkedCategoricalGroupsFromGroup.Name = "tsbDelLinkedCategoricalGroupsFromGroup";
			this.tsbDelLinkedCategoricalGroupsFromGroup.Size = new System.Drawing.Size ( 21, 20 );
			this.tsbDelLinkedCategoricalGroupsFromGroup.Text = "toolStripButton1";
			this.tsbDelLinkedCategoricalGroupsFromGroup.ToolTipText = "Удалить группу из выбранной группы";
			this.tsbDelLinkedCategoricalGroupsFromGroup.Click += new System.EventHandler ( this.TsbDelLinkedCategoricalGroupsFromGroupClick );
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size ( 21, 6 );
			// 
			// tsbRefreshLinkedCategoricalGroups
			// 
			this.tsbRefreshLinkedCategoricalGroups.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbRefreshLinkedCategoricalGroups.Image = global::ralraRex.Dictionary.Client.Properties.Resources.Обновить_16x16;
			this.tsbRefreshLinkedCategoricalGroups.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbRefreshLinkedCategoricalGroups.Name = "tsbRefreshLinkedCategoricalGroups";
			this.tsbRefreshLinkedCategoricalGroups.Size = new System.Drawing.Size ( 21, 20 );
			this.tsbRefreshLinkedCategoricalGroups.Text = "toolStripButton1";
			this.tsbRefreshLinkedCategoricalGroups.ToolTipText = "Обновить список привязанных категорийных групп";
			this.tsbRefreshLinkedCategoricalGroups.Click += new System.EventHandler ( this.TsbRefreshLinkedCategoricalGroupsClick );
			// 
			// LinkedCategoricalGroupsLabel
			// 
			this.LinkedCategoricalGroupsLabel.AutoSize = true;
			this.LinkedCategoricalGroupsLabel.Dock = System.Windows.Forms.DockStyle.Top;
			this.LinkedCategoricalGroupsLabel.Location = new System.Drawing.Point ( 0, 0 );
			this.LinkedCategoricalGroupsLabel.Name = "LinkedCategoricalGroupsLabel";
			this.LinkedCategoricalGroupsLabel.Size = new System.Drawing.Size ( 178, 13 );
			this.LinkedCategoricalGroupsLabel.TabIndex = 3;
			this.LinkedCategoricalGroupsLabel.Text = "Связанные категорийные группы";
			// 
			// splitter2
			// 
			this.splitter2.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter2.Location = new System.Drawing.Point ( 0, 291 );
			this.splitter2.Name = "splitter2";
			this.splitter2.Size = new System.Drawing.Size ( 808, 3 );
			this.splitter2.TabIndex = 12;
			this.splitter2.TabStop = false;
			// 
			// panel5
			// 
			this.panel5.Controls.Add ( this.tbAllCategoricalGroupsFilter );
			this.panel5.Controls.Add ( this.lSearch );
			this.panel5.Controls.Add ( this.CategoricalGroupAllLabel );
			this.panel5.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel5.Location = new System.Drawing.Point ( 0, 294 );
			this.panel5.Name = "panel5";
			this.panel5.Size = new System.Drawing.Size ( 808, 24 );
			this.panel5.TabIndex = 13;
			// 
			// tbAllCategoricalGroupsFilter
			// 
			this.tbAllCategoricalGroupsFilter.Anchor = ( ( System.Windows.Forms.AnchorStyles ) ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
			                                                                                       | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.tbAllCategoricalGroupsFilter.Location = new System.Drawing.Point ( 128, 4 );
			this.tbAllCategoricalGroupsFilter.Name = "tbAllCategoricalGroupsFilter";
			this.tbAllCategoricalGroupsFilter.Size = new System.Drawing.Size ( 656, 20 );
			this.tbAllCategoricalGroupsFilter.TabIndex = 2;
			this.tbAllCategoricalGroupsFilter.KeyDown += new System.Windows.Forms.KeyEventHandler ( this.TbAllCategoricalGroupsFilterKeyDown );
			// 
			// lSearch
			// 
			this.lSearch.AutoSize = true;
			// lSearch starts hidden with zero width, and nothing in this form changes either.
			this.lSearch.Font = new System.Drawing.Font ( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic,
			                                              System.Drawing.GraphicsUnit.Point, ( ( byte ) ( 204 ) ) );
			this.lSearch.Location = new System.Drawing.Point ( 55, 0 );
			this.lSearch.Name = "lSearch";
			this.lSearch.Size = new System.Drawing.Size ( 0, 13 );
			this.lSearch.TabIndex = 1;
			this.lSearch.Visible = false;
			// 
			// CategoricalGroupAllLabel
			// 
			this.CategoricalGroupAllLabel.AutoSize = true;
			this.CategoricalGroupAllLabel.Location = new System.Drawing.Point ( 3, 7 );
			this.CategoricalGroupAllLabel.Name = "CategoricalGroupAllLabel";
			this.CategoricalGroupAllLabel.Size = new System.Drawing.Size ( 119, 13 );
			this.CategoricalGroupAllLabel.TabIndex = 0;
			this.CategoricalGroupAllLabel.Text = "Категорийные группы";
			// 
			// panel3
			// 
			this.panel3.Controls.Add ( this.tecAllCategoricalGroups );
			this.panel3.Controls.Add ( this.tsGoods );
			// panel3 is the form's only Fill-docked child, so it takes the height left after the
			// top-docked controls and grows or shrinks with the window.
			this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel3.Location = new System.Drawing.Point ( 0, 318 );
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size ( 808, 153 );
			this.panel3.TabIndex = 14;
			// 
			// tecAllCategoricalGroups
			// 
			this.tecAllCategoricalGroups.ColumnHeaderCharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
			this.tecAllCategoricalGroups.DataSource = null;
			this.tecAllCategoricalGroups.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tecAllCategoricalGroups.Location = new System.Drawing.Point ( 0, 0 );
			this.tecAllCategoricalGroups.Mnemocode = "CATEGORICAL_GROUPS_TAB";
			this.tecAllCategoricalGroups.Name = "tecAllCategoricalGroups";
			this.tecAllCategoricalGroups.ObjectList = null;
			this.tecAllCategoricalGroups.SearchingEnabled = true;
			this.tecAllCategoricalGroups.Size = new System.Drawing.Size ( 784, 153 );
			this.tecAllCategoricalGroups.TabIndex = 7;
			// 
			// tsGoods
			// 
			this.tsGoods.Dock = System.Windows.Forms.DockStyle.Right;
			this.tsGoods.Items.AddRange ( new System.Windows.Forms.ToolStripItem[] {
			                              	this.tsbAddLinkedCategoricalGroup,
			                              	this.toolStripSeparator3,
			                              	this.tsbRefreshAllCategoricalGroups
			                              } );
			this.tsGoods.Location = new System.Drawing.Point ( 784, 0 );
			this.tsGoods.Name = "tsGoods";
			this.tsGoods.Size = new System.Drawing.Size ( 24, 153 );
			this.tsGoods.TabIndex = 5;
			this.tsGoods.Text = "toolStrip3";
			// 
			// tsbAddLinkedCategoricalGroup
			// 
			this.tsbAddLinkedCategoricalGroup.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbAddLinkedCategoricalGroup.Image = global::ralraRex.Dictionary.Client.Properties.Resources.Добавить_16x16;
			this.tsbAddLinkedCategoricalGroup.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbAddLinkedCategoricalGroup.Name = "tsbAddLinkedCategoricalGroup";
			this.tsbAddLinkedCategoricalGroup.Size = new System.Drawing.Size ( 21, 20 );
			// ToolTipText is not set, so this Text is what appears on hover; in image-only display
			// it is not drawn on the button.
			this.tsbAddLinkedCategoricalGroup.Text = "Привязать категорийные группы к выбранной";
			this.tsbAddLinkedCategoricalGroup.Click += new System.EventHandler ( this.TsbAddLinkedCategoricalGroupClick );
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size ( 21, 6 );
			// 
			// tsbRefreshAllCategoricalGroups
			// 
			this.tsbRefreshAllCategoricalGroups.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbRefreshAllCategoricalGroups.Image = global::ralraRex.Dictionary.Client.Properties.Resources.Обновить_16x16;
			this.tsbRefreshAllCategoricalGroups.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbRefreshAllCategoricalGroups.Name = "tsbRefreshAllCategoricalGroups";
			this.tsbRefreshAllCategoricalGroups.Size = new System.Drawing.Size ( 21, 20 );
			this.tsbRefreshAllCategoricalGroups.Text = "toolStripButton1";
			this.tsbRefreshAllCategoricalGroups.ToolTipText = "Обновить список групп для привязки";
			this.tsbRefreshAllCategoricalGroups.Click += new System.EventHandler ( this.TsbRefreshAllCategoricalGroupsClick );
			// 
			// CategoricalGroupsLinkingForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF ( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size ( 808, 471 );
			// Controls are docked in reverse order of addition, so CategoricalGroupsLabel, added
			// last, sits at the top and panel3, added first, fills the remainder. The Location
			// values set above follow that order: 0, 13, 39, 173, 176, 291, 294, 318. Reordering
			// these Add calls reorders the bands on screen.
			this.Controls.Add ( this.panel3 );
			this.Controls.Add ( this.panel5 );
			this.Controls.Add ( this.splitter2 );
			this.Controls.Add ( this.panel2 );
			this.Controls.Add ( this.splitter1 );
			this.Controls.Add ( this.panel1 );
			this.Controls.Add ( this.panel4 );
			this.Controls.Add ( this.CategoricalGroupsLabel );
			this.Name = "CategoricalGroupsLinkingForm";
			this.ShowIcon = false;
			this.Text = "Привязка категорийных групп";
			// Activated is attached here rather than in InitEvets; it fires on every activation
			// and triggers the full reload.
			this.Activated += new System.EventHandler ( this.CategoricalGroupsLinkingForm_Activated );
			this.Load += new System.EventHandler ( this.CategoricalGroupsLinkingFormLoad );
			// ResumeLayout(false) defers layout, then PerformLayout lays each container out once
			// with all its children in place.
			this.panel4.ResumeLayout ( false );
			this.panel4.PerformLayout ();
			this.panel1.ResumeLayout ( false );
			this.panel1.PerformLayout ();
			this.tsGoodsClassifier.ResumeLayout ( false );
			this.tsGoodsClassifier.PerformLayout ();
			this.panel2.ResumeLayout ( false );
			this.panel2.PerformLayout ();
			this.tsGoodsClassifier2Goods.ResumeLayout ( false );
			this.tsGoodsClassifier2Goods.PerformLayout ();
			this.panel5.ResumeLayout ( false );
			this.panel5.PerformLayout ();
			this.panel3.ResumeLayout ( false );
			this.panel3.PerformLayout ();
			this.tsGoods.ResumeLayout ( false );
			this.tsGoods.PerformLayout ();
			this.ResumeLayout ( false );
			this.PerformLayout ();
		}

		private System.Windows.Forms.Panel panel4;
		private System.Windows.Forms.Label FilterLabel;
		private System.Windows.Forms.TextBox tbCategoricalGroupsFilter;
		private System.Windows.Forms.Label CategoricalGroupsLabel;
		private System.Windows.Forms.Panel panel1;
		/// <summary>
		/// The top editor: its current row is the group whose links are shown and edited.
		/// </summary>
		private MetaData.Core.MetaGe.TableEditorControl tecCategoricalGroups;
		private System.Windows.Forms.ToolStrip tsGoodsClassifier;
		private System.Windows.Forms.ToolStripButton tsbRefreshCategoricalGroup;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.Panel panel2;
		/// <summary>
		/// The middle editor, bound to the links of the top grid's current row.
		/// </summary>
		private MetaData.Core.MetaGe.TableEditorControl tecLinkedCategorialGroups;
		private System.Windows.Forms.ToolStrip tsGoodsClassifier2Goods;
		private System.Windows.Forms.ToolStripButton tsbDelLinkedCategoricalGroupsFromGroup;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripButton tsbRefreshLinkedCategoricalGroups;
		private System.Windows.Forms.Label LinkedCategoricalGroupsLabel;
		private System.Windows.Forms.Splitter splitter2;
		private System.Windows.Forms.Panel panel5;
		private System.Windows.Forms.TextBox tbAllCategoricalGroupsFilter;
		private System.Windows.Forms.Label lSearch;
		private System.Windows.Forms.Label CategoricalGroupAllLabel;
		private System.Windows.Forms.Panel panel3;
		/// <summary>
		/// The bottom editor, the multi-select source of groups to link.
		/// </summary>
		private MetaData.Core.MetaGe.TableEditorControl tecAllCategoricalGroups;
		private System.Windows.Forms.ToolStrip tsGoods;
		private System.Windows.Forms.ToolStripButton tsbAddLinkedCategoricalGroup;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ToolStripButton tsbRefreshAllCategoricalGroups;
		#endregion
	}
}
