using ralraRex.Request.BusinessObjects;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;
using System.Data.SqlClient;
using ralraRex.MetaData.Server;

namespace ralraRex.Request.Client
{
    /// <summary>
    /// Событие для обработки запроса фильтра
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public delegate void RequestFilterNeededEventHandler(object sender, RequestFilterNeededEventArgs e);
}
