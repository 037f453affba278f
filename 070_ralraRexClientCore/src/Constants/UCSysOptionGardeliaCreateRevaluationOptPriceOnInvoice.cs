/*
 * Edits an on/off flag plus a two-level list stored as XML in one system option value: contractor
 * groups, each owning its own goods groups. _contractors feeds the left grid, and selecting a
 * contractor row rebinds the right grid to that row's Items, so the goods buttons act on the
 * current contractor. Groups are picked through plugin selection views and skipped when their ID
 * is already listed. Object2Control rebuilds the lists from XML, and Control2Object writes them
 * back in the same layout.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Xml.Linq;
using ralraRex.BusinessObjects;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using System.Windows.Forms;

namespace ralraRex.Client.Core.Constants
{
    public partial class UCSysOptionGardeliaCreateRevaluationOptPriceOnInvoice : UserControl, ISysOptionEditor
    {
        /// <summary>
        /// BindingList change notifications make added and removed groups appear in the grid
        /// without rebinding.
        /// </summary>
        private BindingList<GridItem> _contractors = new BindingList<GridItem>();
        /// <summary>
        /// One selectable group: the single grid column shows Text through its DataPropertyName,
        /// and Items holds a contractor group's goods groups but stays empty for goods groups.
        /// </summary>
        internal class GridItem
        {
            public GridItem()
            {
                Items = new BindingList<GridItem>();
            }
            public GridItem(Guid id, string text)
            {
                Items = new BindingList<GridItem>();
                ID = id;
                Text = text;
            }
            public Guid ID { get; set; }
            public string Text { get; set; }
            public BindingList<GridItem> Items { get; private set; }
        }

        public UCSysOptionGardeliaCreateRevaluationOptPriceOnInvoice()
        {
            InitializeComponent();

            btnAddContractorGroup.Click += AddContractorGroup_Click;
            btnRemoveContractorGroup.Click += RemoveContractorGroup_Click;
            btnAddGoodsGroup.Click += AddGoodsGroup_Click;
            btnRemoveGoodsGroup.Click += RemoveGoodsGroup_Click;
            cbIsEnabled.CheckedChanged += IsEnabled_CheckedChanged;

            // Columns come from the designer only; otherwise the grid would also generate columns
            // from GridItem's public properties.
            gridContractors.AutoGenerateColumns = false;
            gridContractors.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            gridContractors.AllowUserToAddRows = false;
            gridContractors.SelectionChanged += Contractors_SelectionChanged;

            gridGoods.AutoGenerateColumns = false;
            gridGoods.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            gridGoods.AllowUserToAddRows = false;

            colContractor.ReadOnly = true;
            colGoods.ReadOnly = true;

            gridContractors.DataSource = _contractors;
        }

        public UserControl Control { get { return this; } }
        public Exception ValidateValues()
        {
            return null;
        }
        void Contractors_SelectionChanged(object sender, EventArgs e)
        {
            // Clearing first leaves the goods grid empty when no contractor row is current, for
            // example after the last contractor is removed.
            gridGoods.DataSource = null;
            DataGridViewRow currentRow = gridContractors.CurrentRow;
            if (currentRow != null)
            {
                GridItem c = currentRow.DataBoundItem as GridItem;
                gridGoods.DataSource = c.Items;
            }
        }
        public void Control2Object(ralraRex.BusinessObjects.SYS_OPTION item)
        {
            // Example: enabled with one contractor group holding one goods group gives value
            // enabled="true" wrapping contractorGroups, then contractorGroup with ID, Text and
            // goodGroups, then goodGroup with ID and Text.
            XDocument xDoc = new XDocument(new XElement("value",
                new XAttribute("enabled", cbIsEnabled.Checked),
                new XElement("contractorGroups", _contractors.Select(c =>
                {
                    return new XElement("contractorGroup",
                        new XElement("ID", c.ID), new XElement("Text", c.Text),
                        new XElement("goodGroups", c.Items.Select(i =>
                        {
                            return new XElement("goodGroup", new XElement("ID", i.ID), new XElement("Text", i.Text));
                        })));
                }))));
            item.VALUE = xDoc.ToString();
        }

        public void Object2Control(ralraRex.BusinessObjects.SYS_OPTION item)
        {
            // VALUE must hold the layout Control2Object writes: a missing element or attribute, or
            // an ID that is not a GUID, throws. Clearing first makes loading replace earlier
            // content rather than append to it.
            _contractors.Clear();
            XDocument xDoc = XDocument.Parse(item.VALUE);
            XElement xValUe = xDoc.Element("value");
            var xContractorGroups = xValUe.Descendants("contractorGroup");
            foreach (var xContractorGroup in xContractorGroups)
            {
                var contractorGroup = new GridItem();
                contractorGroup.ID = Guid.Parse(xContractorGroup.Element("ID").Value);
                contractorGroup.Text = xContractorGroup.Element("Text").Value;
                _contractors.Add(contractorGroup);

                var xGoodGroups = xContractorGroup.Descendants("goodGroup");
                foreach (var xickGroup in xGoodGroups)
                {
                    var goodsGroup = new GridItem();
                    goodsGroup.ID = Guid.Parse(xickGroup.Element("ID").Value);
                    goodsGroup.Text = xickGroup.Element("Text").Value;
                    contractorGroup.Items.Add(goodsGroup);
                }
            }
            // The flag is applied after the lists are filled. EnableUI is called directly because
            // setting Checked to its current value raises no CheckedChanged.
            var enabled = bool.Parse(xValUe.Attribute("enabled").Value);
            cbIsEnabled.Checked = enabled;
            EnableUI(enabled);
        }

        void AddContractorGroup_Click(object sender, EventArgs e)
        {
            // The picker opens in single-selection mode; the selected row's GUID and text become a
            // new contractor group.
            PluginFormView pgForm = AppManager.GetPluginView("CONTRACTOR_GROUP");
            pgForm.Show(ESelectMode.Single);
            if (pgForm.SelectResult)
            {
                IGridController grid = pgForm.Grid(0);
                DataRow dataRow = grid.SelectedRow();
                Guid id = grid.RowGuid(dataRow);
                string text = grid.RowText(dataRow);

                // A group whose ID is already listed is not added again.
                if (!_contractors.Any(c => c.ID == id))
                {
                    _contractors.Add(new GridItem(id, text));
                }
            }

        }

        void RemoveContractorGroup_Click(object sender, EventArgs e)
        {
            // Selection is by full row, so SelectedRows holds every highlighted contractor group;
            // removing one also drops its goods groups, which live in its Items.
            if (gridContractors.SelectedRows.Count > 0)
            {
                foreach (DataGridViewRow row in gridContractors.SelectedRows)
                {
                    GridItem c = row.DataBoundItem as GridItem;
                    _contractors.Remove(c);
                }
            }
        }

        void AddGoodsGroup_Click(object sender, EventArgs e)
        {
            DataGridViewRow currentRow = gridContractors.CurrentRow;
            if (currentRow == null)
                return;
            GridItem c = currentRow.DataBoundItem as GridItem;

            PluginFormView pgForm = AppManager.GetPluginView("GOODS_GROUP");
            pgForm.Show(ESelectMode.Single);
            if (pgForm.SelectResult)
            {
                IGridController grid = pgForm.Grid(0);
                // Every selected picker row is processed, skipping IDs already under this
                // contractor; the same goods group may still appear under several contractors.
                var dataRows = grid.SelectedRows();
                foreach (var dataRow in dataRows)
                {
                    Guid id = grid.RowGuid(dataRow);
                    string text = grid.RowText(dataRow);

                    if (!c.Items.Any(g => g.ID == id))
                    {
                        c.Items.Add(new GridItem(id, text));
                    }
                }
            }
        }

        void RemoveGoodsGroup_Click(object sender, EventArgs e)
        {
            DataGridViewRow currentRow = gridContractors.CurrentRow;
            // Goods rows are removed from the current contractor's Items, the list the goods grid
            // is bound to.
            if (currentRow != null && gridGoods.SelectedRows.Count > 0)
            {
                GridItem c = currentRow.DataBoundItem as GridItem;

                foreach (DataGridViewRow row in gridGoods.SelectedRows)
                {
                    GridItem goods = row.DataBoundItem as GridItem;
                    c.Items.Remove(goods);
                }
            }
        }
        void IsEnabled_CheckedChanged(object sender, EventArgs e)
        {
            EnableUI(cbIsEnabled.Checked);
        }
        /// <summary>
        /// Only the four toolbar buttons follow the flag; the lists are still saved while it is
        /// off.
        /// </summary>
        void EnableUI(bool enable)
        {
            btnAddContractorGroup.Enabled = enable;
            btnAddGoodsGroup.Enabled = enable;
            btnRemoveContractorGroup.Enabled = enable;
            btnRemoveGoodsGroup.Enabled = enable;
        }
    }
}
