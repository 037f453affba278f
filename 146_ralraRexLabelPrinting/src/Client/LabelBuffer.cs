/*
 * Holds one shared, lazily created LabelBuffer whose dictionary maps lot ids to the isKiz flag
 * given when each was first added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ralraRex.LabelPrinting.BusinessObjects;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;

namespace ralraRex.LabelPrinting.Client
{
    public class LabelBuffer
    {
        private static LabelBuffer _labelBuffer;
        private readonly Dictionary<Guid, bool> _buffer = new Dictionary<Guid, bool>();

        protected LabelBuffer()
        {
        }

        public static LabelBuffer Instance
        {
            get { return _labelBuffer ?? (_labelBuffer = new LabelBuffer()); }
        }

        public List<KeyValuePair<Guid, bool>> Buffer
        {
            get
            {
                // Returns a snapshot list; later adds or clears do not change it.
                return _buffer.ToList();
            }
        }

        public void Add(Guid idLotGlobal, bool isKiz)
        {
            if (idLotGlobal == Guid.Empty) return;
            // A repeated id is ignored, so the first flag added for a lot stays until ClearBuffer.
            if (_buffer.ContainsKey(idLotGlobal)) return;
            _buffer.Add(idLotGlobal, isKiz);
        }

        public void ClearBuffer()
        {
            _buffer.Clear();
        }
    }
}
