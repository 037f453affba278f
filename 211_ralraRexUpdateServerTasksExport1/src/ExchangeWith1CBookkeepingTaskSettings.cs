/*
 * Holds one access point identifier for the exchange task, writes it to and reads it from an XML
 * node, and builds the task and an editor for it.
 */
using System;
using System.Xml;
using ralraRex.MetaData.Core;
using ralraRex.UpdateServer.Common;

namespace ralraRex.UpdateServer.Tasks.Export1СBookkeeping
{
    [Serializable]
    public class ExchangeWith1CBookkeepingTaskSettings : BaseTaskSettings, ITaskSettings
    {
        private long _accessPointId;

        public long AccessPointId
        {
            get { return this._accessPointId; }
            set { this._accessPointId = value; }
        }

        #region ITaskSettings Members

        public ITask CreateTask()
        {
            // Passes this settings instance itself to the new task's constructor.
            return new ExchangeWith1CBookkeepingTask( this );
        }

        public string DisplayName
        {
            get { return "Обмен с 1С Бухгалтерией"; }
        }

        public ITaskSettingsEditor Editor
        {
            // Each read of this property returns a fresh editor instance.
            get { return new ExchangeWith1CBookkeepingTaskSettingsEditor(); }
        }

        public void ReadXml( System.Xml.XmlNode root )
        {
            // Must use the same "AccessPointId" node name as WriteXml, or saved settings will not
            // round-trip.
            this.AccessPointId = Utils.GetLong( root, "AccessPointId" );
        }

        public void WriteXml( System.Xml.XmlNode root )
        {
            Utils.AddNode( root, "AccessPointId", this.AccessPointId );
        }

        public bool TaskSettingsNeedSave
        {
            // Always true, whatever has changed.
            get { return true; }
        }

        public string Description
        {
            get { return String.Empty; }
        }

        #endregion
    }
}
