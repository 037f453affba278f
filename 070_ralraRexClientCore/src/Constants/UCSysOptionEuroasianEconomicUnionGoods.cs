/*
 * Edits a system option that lists the contractor groups allowed for this feature, stored as XML.
 * A single multi-select bound to the CONTRACTOR_GROUP plugin holds the groups. Control2Object
 * copies the control's items into EuroasianEconomicUnionGoodsSettings and serializes them.
 * Object2Control parses the XML, clears the control and adds each stored item back, so loading
 * replaces the current contents. ValidateValues accepts any input, including an empty list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using ralraRex.BusinessObjects;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.Client.Core.Constants
{
    /// <summary>
    /// Системная опция "СП17. Работа с разрешением на оборот товаров евразийского экономического союза"
    /// </summary>
    public class UCSysOptionEuroasianEconomicUnionGoods : UserControl, ISysOptionEditor
    {
        private IContainer components;
        private UCPluginMultiSelect mpsContactorGroups;

        public UserControl Control
        {
            get { return this; }
        }

        public UCSysOptionEuroasianEconomicUnionGoods()
        {
            InitializeComponent();
        }

        public Exception ValidateValues()
        {
            return null;
        }

        public void Control2Object(SYS_OPTION item)
        {
            var s = new EuroasianEconomicUnionGoodsSettings();

            s.ContractorGroups.Clear();

            // Each item is copied in the control's order, so an empty selection saves an empty
            // CONTRACTOR_GROUP list.
            foreach (var i in mpsContactorGroups.Items)
            {
                s.ContractorGroups.Add(i);
            }
            
            item.VALUE = s.ToXml().InnerXml;
        }

        public void Object2Control(SYS_OPTION item)
        {
            var d = new XmlDocument();
            EuroasianEconomicUnionGoodsSettings s;
            try
            {
                d.LoadXml(item.VALUE);
                s = (EuroasianEconomicUnionGoodsSettings)d.FromXml(typeof(EuroasianEconomicUnionGoodsSettings));
            }
            catch
            {
                // If parsing fails, the settings have an empty list, so the control ends up empty
                // after the Clear below.
                s = new EuroasianEconomicUnionGoodsSettings();
            }
            
            // Clearing first means that calling Object2Control twice does not leave items from the
            // earlier load.
            mpsContactorGroups.Clear();

            foreach (var i in s.ContractorGroups)
            {
                mpsContactorGroups.AddRowItem(i);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.mpsContactorGroups = new UCPluginMultiSelect();
            this.SuspendLayout();
            // 
            // mpsContactorGroups
            // 
            this.mpsContactorGroups.AllowSaveState = false;
            this.mpsContactorGroups.Caption = "Разрешено для групп контрагентов";
            this.mpsContactorGroups.Dock = DockStyle.Top;
            this.mpsContactorGroups.Location = new Point(0, 0);
            this.mpsContactorGroups.Mnemocode = "CONTRACTOR_GROUP";
            this.mpsContactorGroups.MultiSelect = true;
            this.mpsContactorGroups.Name = "mpsContactorGroups";
            this.mpsContactorGroups.Pinnable = true;
            this.mpsContactorGroups.Size = new Size(376, 186);
            this.mpsContactorGroups.TabIndex = 4;
            this.mpsContactorGroups.TabStop = false;
            // 
            // UCSysOptionEuroasianEconomicUnionGoods
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.mpsContactorGroups);
            this.Name = "UCSysOptionEuroasianEconomicUnionGoods";
            this.Size = new Size(376, 189);
            this.ResumeLayout(false);
        }
    }

    /// <summary>
    /// The list has no setter and is created together with the object, so code here fills it
    /// through Add.
    /// </summary>
    internal class EuroasianEconomicUnionGoodsSettings
    {
        [XmlProperty("CONTRACTOR_GROUP")]
        public List<DataRowItem> ContractorGroups { get { return _contractorGroups; } }
        private readonly List<DataRowItem> _contractorGroups = new List<DataRowItem>();
    }
}
