/*
 * Declares an internal wrapper over BaseWrapper whose PluginCode getter throws an Exception on
 * every read instead of naming a plugin.
 */
using System;
using System.Collections.Generic;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using System.Windows.Forms;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server;
using ralraRex.Common;

namespace ralraRex.Dictionary.Client.PluginSelectWrappers
{
    class RobotSelectWrapper : BaseWrapper
    {
        protected override string PluginCode
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }
    }
}
