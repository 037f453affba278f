/*
 * Exposes the goods kind chosen in the GOODS_KIND selection plugin. The id is the base wrapper's
 * SelectedMasterId, and GoodsKind calls Load on the GOODS_KIND business-logic object with that id
 * on every read.
 */
using System.Collections.Generic;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server;
using ralraRex.Common;
using ralraRex.MetaData.Core;
using System.Windows.Forms;
using ralraRex.MetaData.Client.PluginFilter;

namespace ralraRex.Dictionary.Client
{
    public class GoodsKindSelectWrapper : BaseWrapper
    { 
        private const string pluginCode = "GOODS_KIND";

        public long IdGoodsKind
        {
            get { return this.SelectedMasterId; }
            set { this.SelectedMasterId = value; }
        }

        public GOODS_KIND GoodsKind
        {
            get 
            {
                GOODS_KIND_BL _evBl = (GOODS_KIND_BL)BLProvider.Instance.GetBL(typeof(GOODS_KIND_BL));
                return (GOODS_KIND)_evBl.Load(this.IdGoodsKind);
            }
        }

        protected override string PluginCode
        {
            get { return pluginCode; }
        }
    }
}
