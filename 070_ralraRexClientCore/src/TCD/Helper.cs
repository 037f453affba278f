/*
 * Delegates that turn an XmlDocument into a lot DataTable, optionally for a store and store place
 * and given an error list.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.Xml;

namespace ralraRex.Client.Core.TCD
{
    public delegate DataTable InitTcdLotData(XmlDocument doc);
    public delegate DataTable InitTcdLotDataEx(XmlDocument doc, long idStore, Guid idStorePlace);
    public delegate DataTable InitTcdLotDataExErrors(XmlDocument doc, long idStore, Guid idStorePlace, IList errros);
}
