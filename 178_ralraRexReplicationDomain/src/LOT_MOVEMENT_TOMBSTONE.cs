/*
 * Carries only the ID_LOT_MOVEMENT_GLOBAL key, read as a Guid from the element of that name.
 */
using ralraRex.Replication.Domain.MetaData;
using System;

namespace ralraRex.Replication.Domain
{
    public class LOT_MOVEMENT_TOMBSTONE: IBaseRepl2Entity
    {

        [XmlProperty(Name = "ID_LOT_MOVEMENT_GLOBAL")]
        public Guid ID_LOT_MOVEMENT_GLOBAL { get; set; }
    }
}
