/*
 * Loads existing KIZ sending setting event items from a current object, its parent, a Guid-pair
 * path and the presenter.
 */
using System;
using System.Collections.Generic;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Client.Core.Constants
{
    public interface IKizSendingSettingLoader
    {
        IEnumerable<SysOptionKizSendingSettingEventItem> Load(object current, object parent, IEnumerable<Tuple<Guid, Guid>> path, UCSysOptionKizSendingSettingPresenter presenter);
    }
}
