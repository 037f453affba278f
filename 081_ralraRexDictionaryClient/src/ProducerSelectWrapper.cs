/*
 * Exposes the producer chosen in the PRODUCER selection plugin. IdProducer reads and writes the
 * base wrapper's SelectedMasterId, so setting it moves the selection. Producer turns the current
 * id into a PRODUCER record by calling Load on the business-logic object for that type each time
 * it is read.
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
    public class ProducerSelectWrapper : BaseWrapper
    {
        /// <summary>
        /// Код плагина
        /// </summary>
        private const string pluginCode = "PRODUCER";

        /// <summary>
        /// ID производилтеля
        /// </summary>
        public long IdProducer
        {
            get { return this.SelectedMasterId; }
            set { this.SelectedMasterId = value; }
        }

        /// <summary>
        /// Производитель
        /// </summary>
        public PRODUCER Producer
        {
            get
            {
                PRODUCER_BL _pBl = (PRODUCER_BL)BLProvider.Instance.GetBL(typeof(PRODUCER_BL));
                return (PRODUCER)_pBl.Load(this.IdProducer);
            }
        }

        /// <summary>
        /// Код плагина
        /// </summary>
        protected override string PluginCode
        {
            get { return pluginCode; }
        }
    }
}
