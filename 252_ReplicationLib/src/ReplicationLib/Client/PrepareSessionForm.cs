/*
 * Lets the user choose, for each replication config, whether it takes part and which of its
 * session items go into an export session. Init takes a dictionary that maps configs to item
 * lists, fills in the item descriptions and lists the configs. Choosing a config rebuilds the item
 * grids: one tab with all its unfiltered items, plus one tab per ID_TABLE, all bound to the same
 * item objects. On OK, Sessions hands only the selected items of active configs to
 * PrepareSessions; when Create fails, the user's choices are merged into its result and the form
 * reloads with that result. Each config's IS_ACTIVE is saved to an XML file on close and restored
 * on load.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using ralraRex.MetaData.Core;
using ralraRex.Replication;
using ralraRex.MetaData.Core.MetaGe;
using ReplicationLib.ReplConfig;

namespace ReplicationLib.Client
{
	public partial class PrepareSessionForm : Form
	{
		/// <summary>
		/// Set by Init to the caller's dictionary itself, not a copy, so the edits made here act on
		/// the caller's item objects.
		/// </summary>
		private System.Collections.Generic.Dictionary<REPLICATION_CONFIG, List<REPLICATION_SESSION_ITEM>> sessions = 
			new System.Collections.Generic.Dictionary<REPLICATION_CONFIG, List<REPLICATION_SESSION_ITEM>>();

		private Replication_BL bl = new Replication_BL(true);

		public PrepareSessionForm()
		{
			InitializeComponent();

			// Changing the current config rebuilds the item tabs; ending an edit in the config
			// grid, such as toggling IS_ACTIVE, only recomputes read-only state.
			this.tecContractors.BindingSource.CurrentChanged += new EventHandler(OnCurrentContractorChanged);
			this.tecItems.DataGridView.CellFormatting += new DataGridViewCellFormattingEventHandler(OnFormatting);
			this.tecContractors.GridCellEndEdit += new DataGridViewCellEventHandler(OnGridCellEndEdit);
		}

		void OnGridCellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
			this.SetControlsState();
		}

		/// <summary>
		/// Shades the cells of a read-only grid so that locked items look disabled; editable grids
		/// keep their default style.
		/// </summary>
		void OnFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			DataGridView DataGridView = (DataGridView)sender;
			if (DataGridView.ReadOnly)
			{
				e.CellStyle.BackColor = SystemColors.ControlLight;
				e.CellStyle.SelectionBackColor = SystemColors.Control;
				e.CellStyle.SelectionForeColor = SystemColors.ControlText;
			}
		}

		/// <summary>
		/// Builds a fresh dictionary on each read, so callers can't alter the form's lists through
		/// it. Every listed config gets an entry, and an inactive config gets an empty list.
		/// </summary>
		public Dictionary<REPLICATION_CONFIG, List<REPLICATION_SESSION_ITEM>> Sessions
		{
			get
			{
				Dictionary<REPLICATION_CONFIG, List<REPLICATION_SESSION_ITEM>> res = 
					new Dictionary<REPLICATION_CONFIG, List<REPLICATION_SESSION_ITEM>>();
				// Init must have set DataSource before this runs, since the designer leaves it
				// null.
				foreach (REPLICATION_CONFIG c in (List<REPLICATION_CONFIG>)this.tecContractors.DataSource)
				{
					if (!res.ContainsKey(c))
					{
						res.Add(c, null);
						res[c] = new System.Collections.Generic.List<REPLICATION_SESSION_ITEM>();
					}
					res[c].Clear();
					foreach (REPLICATION_SESSION_ITEM item in sessions[c])
					{
						// For example, a config with items A (selected) and B (unselected) yields
						// [A] if active and [] if not.
						if (item.Selected && c.IS_ACTIVE)
						{
							res[c].Add(item);
						}
					}
				}
				return res;
			}
		}

		/// <summary>
		/// Extra tabs, one per ID_TABLE, shown beside the fixed "all documents" tab; they are
		/// rebuilt whenever the current config changes.
		/// </summary>
		private List<GridTabPage> addPages = new System.Collections.Generic.List<GridTabPage>();

		public void Init(Dictionary<REPLICATION_CONFIG, List<REPLICATION_SESSION_ITEM>> sessions)
		{
			this.sessions = sessions;
			foreach (REPLICATION_CONFIG d in sessions.Keys)
			{
				foreach (REPLICATION_SESSION_ITEM item in sessions[d])
				{
					// заполним поля, относящиеся к документам сессии
					this.bl.FillReplicationSessionItemDescription(item);
				}
			}
			// The config grid gets its own list of the keys, so the grid works on that list and
			// not on the dictionary.
			List<REPLICATION_CONFIG> l = new System.Collections.Generic.List<REPLICATION_CONFIG>();
			foreach (REPLICATION_CONFIG c in sessions.Keys)
			{
				l.Add(c);
			}
			this.tecContractors.DataSource = l;
			this.tecItems.Refresh();
		}

		private void OnCurrentContractorChanged(object sender, EventArgs e)
		{
			// The items grid is unbound and the old per-table tabs are removed first, so that no
			// grid shows the previous config's items.
			this.tecItems.DataSource = null;

			REPLICATION_CONFIG contractor = (REPLICATION_CONFIG)this.tecContractors.BindingSource.Current;

			foreach (GridTabPage gtn in this.addPages)
			{
				this.tcItems.TabPages.Remove(gtn);
			}
			this.addPages.Clear();

			if (contractor == null)
			{
				this.SetControlsState();
				return;
			}

			List<REPLICATION_SESSION_ITEM> allSessionItems = new System.Collections.Generic.List<REPLICATION_SESSION_ITEM>();

			// An item with no matching entry in the returned list counts as not filtered and is
			// shown.
			List<FILTERED_REPL_SESSION_ITEM> setups = bl.GetFilterStatus(sessions[contractor], contractor);

			foreach (REPLICATION_SESSION_ITEM rsi in this.sessions[contractor])
			{
				bool filtered = false;
				foreach (FILTERED_REPL_SESSION_ITEM setup in setups)
				{
					if (setup.Equals(rsi))
					{
						filtered = setup.Filtered;
						break;
					}
				}

				// отфильтрованные документы сессии не отображаем
				if (!filtered)
				{
					// Items are grouped by ID_TABLE. For example, items with tables T1, T1, T2
					// give two tabs holding 2 and 1 items, and the tab title is the DOC_NAME of
					// the first item of each table.
					GridTabPage gtp = addPages.Find(gtn => gtn.ID_TABLE == rsi.ID_TABLE);
					if (gtp == null)
					{
						gtp = new GridTabPage();
						gtp.ID_TABLE = rsi.ID_TABLE;
						gtp.Init(this.tecItems.Mnemocode);
						gtp.Text = rsi.DOC_NAME;
						// Each page grid gets the same setup as the fixed grids: no context menu,
						// full-row selection and read-only shading.
						gtp.Load += new EventHandler(OnPageLoad);
						gtp.Grid.DataGridView.CellFormatting += new DataGridViewCellFormattingEventHandler(OnFormatting);

						this.addPages.Add(gtp);
					}
					// The same item object goes into both its table tab and the combined list, so
					// a Selected toggle in one grid changes the other.
					gtp.List.Add(rsi);
					allSessionItems.Add(rsi);
				}
			}
			foreach (GridTabPage gtp in this.addPages)
			{
				// Apply runs once per page, only after its list is complete and before the page is
				// added to the tab control.
				gtp.Apply();
			}
			this.tcItems.TabPages.AddRange(this.addPages.ToArray());

			this.tecItems.DataSource = allSessionItems;
			this.SetControlsState();
		}

		private void SetControlsState()
		{
			REPLICATION_CONFIG contractor = (REPLICATION_CONFIG)this.tecContractors.BindingSource.Current;
			// все документы сессии доступны только для чтения, если контрагент не выбран
			bool readOnly = contractor == null || !contractor.IS_ACTIVE;

			// Applied to the fixed grid and to every per-table grid alike, so that no view of an
			// item stays editable.
			this.tecItems.DataGridView.ReadOnly = readOnly;

			foreach (GridTabPage gtp in this.addPages)
			{
				gtp.Grid.DataGridView.ReadOnly = readOnly;
			}
		}

		void OnPageLoad(object sender, EventArgs e)
		{
			GridTabPage gtp = (GridTabPage)sender;
			gtp.Grid.ContextMenuGrid.Items.Clear();
			gtp.Grid.DataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
		}

		/// <summary>
		/// When validation fails, the dialog stays open and shows the reloaded result of
		/// ValidateData.
		/// </summary>
		private void bOK_Click(object sender, EventArgs e)
		{
			if (!ValidateData())
				return;

			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private bool ValidateData()
		{
			// установим ограничение чтоб несколько копий одного документа не создались
			PrepareSessions ps = new PrepareSessions(EReplicationModel.ALL);
			// Only selected items of active configs are passed on.
			ps.Dict = this.Sessions;
			bool res = ps.Create();

			if (!res)
			{
				StringBuilder sb = new StringBuilder(string.Empty);

				// если в результирующей сессии что-то отличается от созданного, значит что то уже попало
				// в таблицу на репликацию, сообщим об этом пользователю
				foreach (KeyValuePair<REPLICATION_CONFIG, List<REPLICATION_SESSION_ITEM>> item in this.Sessions)
				{
					// Entries are matched by ID_REPLICATION_CONFIG. The result holds the form's own
					// config and item objects, so IS_ACTIVE and Selected are copied, never cleared
					// first: a clear would also clear the form value that is copied back.
					foreach (KeyValuePair<REPLICATION_CONFIG, List<REPLICATION_SESSION_ITEM>> item2 in ps.Dict)
					{
						if (item.Key.ID_REPLICATION_CONFIG == item2.Key.ID_REPLICATION_CONFIG)
						{
							item2.Key.IS_ACTIVE = item.Key.IS_ACTIVE;

							List<REPLICATION_SESSION_ITEM> addNewItems = new System.Collections.Generic.List<REPLICATION_SESSION_ITEM>();
							foreach (REPLICATION_SESSION_ITEM rsi in item.Value)
							{
								bool exist = false;
								foreach (REPLICATION_SESSION_ITEM rsi2 in item2.Value)
								{
									// Selected is copied onto the result item with the same
									// ID_ROW_GLOBAL.
									if (rsi.ID_ROW_GLOBAL == rsi2.ID_ROW_GLOBAL)
									{
										rsi2.Selected = rsi.Selected;
										exist = true;
										break;
									}
								}
								if (!exist)
								{
									// если документ старый, попал в таблицу на репликацию, то ошибка
									if (!rsi.IS_NEW)
									{
										this.bl.FillReplicationSessionItemDescription(rsi);
										// An existing item that Create dropped is reported by
										// name, number and, unless the date is unset, the date in
										// dd.MM.yyyy form.
										sb.AppendLine(string.Format("{0} {1}{2}", rsi.DOC_NAME, rsi.DOC_NUM, rsi.DOC_DATE == DateTime.MinValue ? string.Empty : string.Format(" от {0:dd.MM.yyyy}", rsi.DOC_DATE)));
									}
									// если новый, то просто добавим его, вдруг он используется в схеме данных
									else
									{
										// A new item that Create dropped is kept and appended to
										// the result below.
										addNewItems.Add(rsi);
									}
								}
							}
							// добавим новые документы
							if (addNewItems.Count > 0)
							{
								foreach (REPLICATION_SESSION_ITEM item3 in addNewItems)
								{
									// This check also catches an earlier new item appended in this
									// loop with the same ID_ROW_GLOBAL, so duplicates among new
									// items are added only once and the later ones have IS_NEW
									// cleared.
									bool exist = false;
									foreach (REPLICATION_SESSION_ITEM item4 in item2.Value)
									{
										if (item4.ID_ROW_GLOBAL == item3.ID_ROW_GLOBAL)
										{
											item3.IS_NEW = false;
											exist = true;
											break;
										}
									}
									if (!exist)
									{
										item2.Value.Add(item3);
									}
								}
							}
						}
					}
				}

				if (sb.Length > 0)
				{
					sb.Insert(0, "Некоторые документы, возможно, уже были реплицированы:\r\n");
					ReplLog.ShowInfo(sb.ToString());
				}
			}

			// Runs on success and on failure alike: the form is rebound to the PrepareSessions
			// result, and later reads of Sessions come from it.
			this.Init(ps.Dict);

			return res;
		}

		private void bCancel_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void PrepareSessionForm_Load(object sender, EventArgs e)
		{
			// The fixed grids lose their context menus and select whole rows, as the per-table
			// grids do in OnPageLoad.
			this.tecContractors.ContextMenuGrid.Items.Clear();
			this.tecItems.ContextMenuGrid.Items.Clear();
			this.tecContractors.DataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			this.tecItems.DataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;

			// восстановим значение выбранных контрагентов
			string fileName = System.IO.Path.Combine(Utils.TempDir(), this.Name) + ".xml";
			if (System.IO.File.Exists(fileName))
			{
				System.Xml.XmlDocument lastState = new System.Xml.XmlDocument();
				// External entities are not resolved while the saved state is read.
				lastState.XmlResolver = null;
				try
				{
					lastState.Load(fileName);
				}
				catch (Exception)
				{ }
				// A file that fails to load is ignored, and the restore goes on with whatever the
				// document holds.
				System.Xml.XmlNodeList rcNodes = lastState.SelectNodes("/XML/REPL_CONFIG");
				foreach (System.Xml.XmlNode item in rcNodes)
				{
					Guid id = Utils.GetGuid(item, "ID_REPLICATION_CONFIG");
					bool isActive = Utils.GetBool(item, "IS_ACTIVE");
					foreach (REPLICATION_CONFIG rc in (List<REPLICATION_CONFIG>)this.tecContractors.DataSource)
					{
						if (rc.ID_REPLICATION_CONFIG == id)
						{
							// Only configs whose ID matches a saved node change; saved IDs that
							// are not in the current list are skipped.
							rc.IS_ACTIVE = isActive;
						}
					}
				}
			}

			// Called directly so that tabs and read-only state follow the restored IS_ACTIVE
			// values, which were set without raising CurrentChanged.
			this.OnCurrentContractorChanged(this.tecContractors.BindingSource, EventArgs.Empty);
		}

		private void PrepareSessionForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Writes the state on every close, OK or Cancel, to the same path that Load reads.
			System.Xml.XmlDocument lastState = new System.Xml.XmlDocument();
			System.Xml.XmlNode thisForm = Utils.AddNode(lastState, "XML");

			foreach (REPLICATION_CONFIG rc in (List<REPLICATION_CONFIG>)this.tecContractors.DataSource)
			{
				System.Xml.XmlNode rcNode = Utils.AddNode(thisForm, "REPL_CONFIG");
				Utils.AddNode(rcNode, "ID_REPLICATION_CONFIG", rc.ID_REPLICATION_CONFIG);
				Utils.AddNode(rcNode, "IS_ACTIVE", rc.IS_ACTIVE);
			}

			string fileName = System.IO.Path.Combine(Utils.TempDir(), this.Name) + ".xml";
			lastState.Save(fileName);
		}

		/// <summary>
		/// Grids on other tabs share item objects, so the bindings of the tab being shown are reset
		/// to pick up edits made elsewhere.
		/// </summary>
		private void tcItems_Selected(object sender, TabControlEventArgs e)
		{
			if (e.TabPage is GridTabPage)
			{
				((GridTabPage)e.TabPage).Grid.BindingSource.ResetBindings(false);
			}
			else
			{
				this.tecItems.BindingSource.ResetBindings(false);
			}
		}
	}
}
