/*
 * Lists every program from dbo.TASK_PROGRAM in a banded grid, where each row ranks three criteria
 * (BestBefore, DateOfAcceptance, DateOfGovContract) from 1 to 3, and round-trips those ranks
 * through a SYS_OPTION value. The constructor queries the database and binds the resulting
 * PriorityModel list to the grid, and grid edits write straight into those instances.
 * Object2Control copies saved ranks onto loaded rows matched by Id, and Control2Object serializes
 * the whole list back. Each PriorityModel setter clamps its value and shifts the other two ranks,
 * so a row that starts as a permutation of 1, 2, 3 stays one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using Dapper;
using ralraRex.BusinessObjects;
using ralraRex.MetaData;
using ralraRex.MetaData.Server;

namespace ralraRex.Client.Core.Constants
{
    public class UCSysOptionLgotaOrderFillPriority : UserControl, ISysOptionEditor
    {
        /// <summary>
        /// Filled once in the constructor and never replaced, so Object2Control updates these same
        /// instances in place and the grid sees the changes through bindingSource1.
        /// </summary>
        private readonly IList<PriorityModel> _data;

        private IContainer components;
        private BindingSource uCSysOptionLgotaOrderFillPriorityBindingSource;
        private DevExpress.XtraGrid.GridControl gridControl2;
        private DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView advBandedGridView1;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn bandedGridColumn1;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn bandedGridColumn2;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn bandedGridColumn3;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn bandedGridColumn4;
        private BindingSource bindingSource1;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand1;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand2;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEdit1;

        /// <summary>
        /// Creating the control queries the database, and every row starts at ranks 1, 2, 3 until
        /// Object2Control overrides them.
        /// </summary>
        public UCSysOptionLgotaOrderFillPriority()
        {
            InitializeComponent();

            _data = LoadProggrams();
            bindingSource1.DataSource = _data;
        }

        public UserControl Control
        {
            get { return this; }
        }

        /// <summary>
        /// Returns null because the PriorityModel setters already clamp each rank into 1..3.
        /// </summary>
        public Exception ValidateValues()
        {
            return null;
        }

        public void Control2Object(SYS_OPTION item)
        {
            item.VALUE = _data.SerializeAsStoredProcParameter();
        }

        /// <summary>
        /// A null or whitespace value keeps the database defaults. Saved rows whose Id matches no
        /// loaded program are ignored, and programs with no saved row keep 1, 2, 3. Malformed XML
        /// makes Parse throw XmlException before any row changes; it is swallowed, so the defaults
        /// remain.
        /// </summary>
        public void Object2Control(SYS_OPTION item)
        {
            if (string.IsNullOrWhiteSpace(item.VALUE))
                return;

            try
            {
                var document = XDocument.Parse(item.VALUE);

                // Each PriorityModel child of the root is turned back into its own XML string and
                // deserialized on its own; other child elements are skipped.
                var deserialized = document.Root.Elements("PriorityModel")
                    .Select(x => x.ToString().Deserialize<PriorityModel>()).ToList();

                foreach (var model in _data)
                {
                    // SingleOrDefault throws InvalidOperationException when an Id appears twice in
                    // the saved XML, and only XmlException is caught, so each Id must appear at
                    // most once.
                    var singleOrDefault = deserialized.SingleOrDefault(x => x.Id == model.Id);

                    if (singleOrDefault == null)
                        continue;

                    // The setters rebalance as they go, yet they still end on the saved ranks when
                    // those form a permutation: from 1,2,3 with saved 3,1,2, setting BestBefore to
                    // 3 lowers the others to 1,2, so the next two assignments change nothing.
                    model.BestBefore = singleOrDefault.BestBefore;
                    model.DateOfAcceptance = singleOrDefault.DateOfAcceptance;
                    model.DateOfGovContract = singleOrDefault.DateOfGovContract;
                }


            }
            catch (XmlException)
            {
            }
        }

        /// <summary>
        /// One grid row. The three setters share one swap scheme, so changing any of them means
        /// mirroring the change in the other two.
        /// </summary>
        [Serializable]
        public class PriorityModel
        {
            /// <summary>
            /// Rank 1 is the strongest priority, so MaxPriority holds the smallest number; every
            /// setter clamps into 1..3, turning 0 into 1 and 5 into 3.
            /// </summary>
            private const byte MinPriority = 3;
            private const byte MaxPriority = 1;

            public Guid Id { get; set; }

            /// <summary>
            /// Not part of the XML; the name comes only from PROGRAM_NAME in the query.
            /// </summary>
            [XmlIgnore]
            public string Programm { get; set; }

            /// <summary>
            /// The fields start at 0, and no branch handles an old value of 0, so the first
            /// assignment to each property, as done by Dapper or deserialization, stores the value
            /// without shifting the others.
            /// </summary>
            private byte _bestBefore;
            private byte _dateOfAcceptance;
            private byte _dateOfGovContract;

            public byte BestBefore
            {
                get { return _bestBefore; }
                set
                {
                    var oldValue = _bestBefore;

                    if (value < MaxPriority)
                        _bestBefore = MaxPriority;
                    else if (value > MinPriority)
                        _bestBefore = MinPriority;
                    else
                        _bestBefore = value;

                    // An unchanged value needs no neighbour shifted.
                    if (oldValue == _bestBefore)
                        return;

                    // A one-step move swaps with whichever criterion held the target rank,
                    // checking DateOfAcceptance first and otherwise assuming DateOfGovContract.
                    // Example: from 1,2,3, setting BestBefore to 2 finds DateOfAcceptance at 2 and
                    // drops it to 1, giving 2,1,3.
                    if (oldValue == 1 && _bestBefore == 2)
                        if (_dateOfAcceptance == 2)
                            _dateOfAcceptance--;
                        else
                            _dateOfGovContract--;
                    else if (oldValue == 1 && _bestBefore == 3)
                    {
                        // A jump from 1 to 3 moves both others up one rank: 1,2,3 becomes 3,1,2.
                        _dateOfAcceptance--;
                        _dateOfGovContract--;
                    }
                    else if (oldValue == 2 && _bestBefore == 1)
                        if (_dateOfAcceptance == 1)
                            _dateOfAcceptance++;
                        else
                            _dateOfGovContract++;
                    else if (oldValue == 2 && _bestBefore == 3)
                    {
                        if (_dateOfAcceptance == 3)
                            _dateOfAcceptance--;
                        else
                            _dateOfGovContract--;
                    }
                    else if (oldValue == 3 && _bestBefore == 1)
                    {
                        // A jump from 3 to 1 moves both others down one rank: 3,1,2 becomes 1,2,3.
                        _dateOfAcceptance++;
                        _dateOfGovContract++;
                    }
                    else if (oldValue == 3 && _bestBefore == 2)
                        if (_dateOfAcceptance == 2)
                            _dateOfAcceptance++;
                        else
                            _dateOfGovContract++;
                }
            }

            /// <summary>
            /// Same scheme with BestBefore checked first: from 1,2,3, setting DateOfAcceptance to 1
            /// raises BestBefore to 2, giving 2,1,3.
            /// </summary>
            public byte DateOfAcceptance
            {
                get { return _dateOfAcceptance; }
                set
                {
                    var oldValue = _dateOfAcceptance;

                    if (value < MaxPriority)
                        _dateOfAcceptance = MaxPriority;
                    else if (value > MinPriority)
                        _dateOfAcceptance = MinPriority;
                    else
                        _dateOfAcceptance = value;

                    if (oldValue == _dateOfAcceptance)
                        return;

                    if (oldValue == 1 && _dateOfAcceptance == 2)
                        if (_bestBefore == 2)
                            _bestBefore--;
                        else
                            _dateOfGovContract--;
                    else if (oldValue == 1 && _dateOfAcceptance == 3)
                    {
                        _bestBefore--;
                        _dateOfGovContract--;
                    }
                    else if (oldValue == 2 && _dateOfAcceptance == 1)
                        if (_bestBefore == 1)
                            _bestBefore++;
                        else
                            _dateOfGovContract++;
                    else if (oldValue == 2 && _dateOfAcceptance == 3)
                    {
                        if (_bestBefore == 3)
                            _bestBefore--;
                        else
                            _dateOfGovContract--;
                    }
                    else if (oldValue == 3 && _dateOfAcceptance == 1)
                    {
                        _bestBefore++;
                        _dateOfGovContract++;
                    }
                    else if (oldValue == 3 && _dateOfAcceptance == 2)
                        if (_bestBefore == 2)
                            _bestBefore++;
                        else
                            _dateOfGovContract++;
                }
            }

            /// <summary>
            /// From 1,2,3, setting DateOfGovContract to 1 raises both others, giving 2,3,1.
            /// </summary>
            public byte DateOfGovContract
            {
                get { return _dateOfGovContract; }
                set
                {
                    var oldValue = _dateOfGovContract;

                    if (value < MaxPriority)
                        _dateOfGovContract = MaxPriority;
                    else if (value > MinPriority)
                        _dateOfGovContract = MinPriority;
                    else
                        _dateOfGovContract = value;

                    if (oldValue == _dateOfGovContract)
                        return;

                    if (oldValue == 1 && _dateOfGovContract == 2)
                        if (_bestBefore == 2)
                            _bestBefore--;
                        else
                            _dateOfAcceptance--;
                    else if (oldValue == 1 && _dateOfGovContract == 3)
                    {
                        _bestBefore--;
                        _dateOfAcceptance--;
                    }
                    else if (oldValue == 2 && _dateOfGovContract == 1)
                        if (_bestBefore == 1)
                            _bestBefore++;
                        else
                            _dateOfAcceptance++;
                    else if (oldValue == 2 && _dateOfGovContract == 3)
                    {
                        if (_bestBefore == 3)
                            _bestBefore--;
                        else
                            _dateOfAcceptance--;
                    }
                    else if (oldValue == 3 && _dateOfGovContract == 1)
                    {
                        _bestBefore++;
                        _dateOfAcceptance++;
                    }
                    else if (oldValue == 3 && _dateOfGovContract == 2)
                        if (_bestBefore == 2)
                            _bestBefore++;
                        else
                            _dateOfAcceptance++;
                }
            }
        }

        /// <summary>
        /// Returns one PriorityModel per TASK_PROGRAM row, with the SQL supplying the name and the
        /// default ranks 1, 2, 3; an empty table gives an empty grid.
        /// </summary>
        private IList<PriorityModel> LoadProggrams()
        {

            IEnumerable<PriorityModel> result;

            using (var conn = new SqlConnection(new DataService_BL().ConnectionString))
            {
                conn.OpenConnection();

                result =
                    conn.Query<PriorityModel>(
                        "SELECT Id = ID_TASK_PROGRAM_GLOBAL, Programm = PROGRAM_NAME, BestBefore = 1, DateOfAcceptance = 2, DateOfGovContract = 3 FROM dbo.TASK_PROGRAM");
            }

            // Dapper's Query buffers rows by default, so enumerating after the connection is
            // disposed still works.
            return result.ToList();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a read-only Programm column in the first band and three spin-edit columns, bound
        /// by FieldName to the rank properties, in the second band; the view sorts ascending by
        /// DateOfAcceptance.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.uCSysOptionLgotaOrderFillPriorityBindingSource = new BindingSource(this.components);
            this.gridControl2 = new DevExpress.XtraGrid.GridControl();
            this.bindingSource1 = new BindingSource(this.components);
            this.advBandedGridView1 = new DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView();
            this.gridBand1 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.bandedGridColumn1 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.gridBand2 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.bandedGridColumn2 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.repositoryItemSpinEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.bandedGridColumn3 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.bandedGridColumn4 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            ((ISupportInitialize)(this.uCSysOptionLgotaOrderFillPriorityBindingSource)).BeginInit();
            ((ISupportInitialize)(this.gridControl2)).BeginInit();
            ((ISupportInitialize)(this.bindingSource1)).BeginInit();
            ((ISupportInitialize)(this.advBandedGridView1)).BeginInit();
            ((ISupportInitialize)(this.repositoryItemSpinEdit1)).BeginInit();
            this.SuspendLayout();
            // 
            // uCSysOptionLgotaOrderFillPriorityBindingSource
            // 
            this.uCSysOptionLgotaOrderFillPriorityBindingSource.DataSource = typeof(UCSysOptionLgotaOrderFillPriority);
            // 
            // gridControl2
            // 
            this.gridControl2.DataSource = this.bindingSource1;
            this.gridControl2.Dock = DockStyle.Fill;
            this.gridControl2.Location = new Point(0, 0);
            this.gridControl2.MainView = this.advBandedGridView1;
            this.gridControl2.Name = "gridControl2";
            this.gridControl2.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemSpinEdit1});
            this.gridControl2.Size = new Size(634, 312);
            this.gridControl2.TabIndex = 0;
            this.gridControl2.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.advBandedGridView1});
            // 
            // advBandedGridView1
            // 
            this.advBandedGridView1.Bands.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.GridBand[] {
            this.gridBand1,
            this.gridBand2});
            this.advBandedGridView1.Columns.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn[] {
            this.bandedGridColumn1,
            this.bandedGridColumn2,
            this.bandedGridColumn3,
            this.bandedGridColumn4});
            this.advBandedGridView1.GridControl = this.gridControl2;
            this.advBandedGridView1.Name = "advBandedGridView1";
            this.advBandedGridView1.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.bandedGridColumn3, DevExpress.Data.ColumnSortOrder.Ascending)});
            // 
            // gridBand1
            // 
            this.gridBand1.Columns.Add(this.bandedGridColumn1);
            this.gridBand1.Name = "gridBand1";
            this.gridBand1.VisibleIndex = 0;
            this.gridBand1.Width = 178;
            // 
            // bandedGridColumn1
            // 
            this.bandedGridColumn1.Caption = "Программы";
            this.bandedGridColumn1.FieldName = "Programm";
            this.bandedGridColumn1.Name = "bandedGridColumn1";
            this.bandedGridColumn1.OptionsColumn.AllowEdit = false;
            this.bandedGridColumn1.OptionsColumn.ReadOnly = true;
            this.bandedGridColumn1.OptionsColumn.TabStop = false;
            this.bandedGridColumn1.UnboundType = DevExpress.Data.UnboundColumnType.String;
            this.bandedGridColumn1.Visible = true;
            this.bandedGridColumn1.Width = 178;
            // 
            // gridBand2
            // 
            this.gridBand2.Caption = "Параметры";
            this.gridBand2.Columns.Add(this.bandedGridColumn2);
            this.gridBand2.Columns.Add(this.bandedGridColumn3);
            this.gridBand2.Columns.Add(this.bandedGridColumn4);
            this.gridBand2.Name = "gridBand2";
            this.gridBand2.VisibleIndex = 1;
            this.gridBand2.Width = 393;
            // 
            // bandedGridColumn2
            // 
            this.bandedGridColumn2.Caption = "Остаточный срок годности товара";
            this.bandedGridColumn2.ColumnEdit = this.repositoryItemSpinEdit1;
            this.bandedGridColumn2.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.bandedGridColumn2.FieldName = "BestBefore";
            this.bandedGridColumn2.GroupFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.bandedGridColumn2.Name = "bandedGridColumn2";
            this.bandedGridColumn2.UnboundType = DevExpress.Data.UnboundColumnType.Integer;
            this.bandedGridColumn2.Visible = true;
            this.bandedGridColumn2.Width = 130;
            // 
            // repositoryItemSpinEdit1
            // 
            this.repositoryItemSpinEdit1.AutoHeight = false;
            this.repositoryItemSpinEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemSpinEdit1.Name = "repositoryItemSpinEdit1";
            // 
            // bandedGridColumn3
            // 
            this.bandedGridColumn3.Caption = "Дата прихода на склад";
            this.bandedGridColumn3.ColumnEdit = this.repositoryItemSpinEdit1;
            this.bandedGridColumn3.FieldName = "DateOfAcceptance";
            this.bandedGridColumn3.Name = "bandedGridColumn3";
            this.bandedGridColumn3.UnboundType = DevExpress.Data.UnboundColumnType.Integer;
            this.bandedGridColumn3.Visible = true;
            this.bandedGridColumn3.Width = 132;
            // 
            // bandedGridColumn4
            // 
            this.bandedGridColumn4.Caption = "Давность ГК на услугу";
            this.bandedGridColumn4.ColumnEdit = this.repositoryItemSpinEdit1;
            this.bandedGridColumn4.FieldName = "DateOfGovContract";
            this.bandedGridColumn4.Name = "bandedGridColumn4";
            this.bandedGridColumn4.UnboundType = DevExpress.Data.UnboundColumnType.Integer;
            this.bandedGridColumn4.Visible = true;
            this.bandedGridColumn4.Width = 131;
            // 
            // UCSysOptionLgotaOrderFillPriority
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.gridControl2);
            this.Name = "UCSysOptionLgotaOrderFillPriority";
            this.Size = new Size(634, 312);
            ((ISupportInitialize)(this.uCSysOptionLgotaOrderFillPriorityBindingSource)).EndInit();
            ((ISupportInitialize)(this.gridControl2)).EndInit();
            ((ISupportInitialize)(this.bindingSource1)).EndInit();
            ((ISupportInitialize)(this.advBandedGridView1)).EndInit();
            ((ISupportInitialize)(this.repositoryItemSpinEdit1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
