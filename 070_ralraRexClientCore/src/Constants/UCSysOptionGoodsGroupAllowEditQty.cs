/*
 * Edits a SYS_OPTION holding goods groups picked in a multi-select grid, stored as XML of
 * SysOptionGoodsGroupAllowEditQty. Control2Object serializes the grid rows into VALUE and
 * Object2Control adds the stored rows back to the grid.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Server;
using ralraRex.BusinessObjects;

namespace ralraRex.Client.Core.Constants
{
    public partial class UCSysOptionGoodsGroupAllowEditQty : UserControl, ISysOptionEditor
    {
        public UCSysOptionGoodsGroupAllowEditQty()
        {
            InitializeComponent();
        }

        public UserControl Control
        {
            get { return this; }
        }


        public Exception ValidateValues()
        {
            return null;
        }

        public void Control2Object(SYS_OPTION item)
        {
            if (GoodsGroupGrid.Items.Any())
            {
                var config = new SysOptionGoodsGroupAllowEditQty();
                config.List.AddRange(GoodsGroupGrid.Items.ToList());
                item.VALUE = ObjectXmlSerializer.ToXml(config).InnerXml;
            }
            else
            {
                // An empty selection is stored as null rather than as XML of an empty list, which
                // Object2Control reads as nothing to load.
                item.VALUE = null;
            }
        }

        public void Object2Control(SYS_OPTION item)
        {
            if (item.VALUE != null)
            {
                var xml = new System.Xml.XmlDocument();
                xml.LoadXml(item.VALUE);
                var config = (SysOptionGoodsGroupAllowEditQty)ObjectXmlSerializer.FromXml(xml, typeof(SysOptionGoodsGroupAllowEditQty));
                if (config != null)
                {
                    // Rows are added to whatever the grid already holds; the grid is not cleared
                    // first.
                    foreach (DataRowItem row in config.List)
                    {
                        GoodsGroupGrid.AddRowItem(row);
                    }
                }
            }
        }
    }
}
