/*
 * Editor for SYS_MESSAGE: it supplies a UserControl, returns validation as an Exception, and
 * copies values between control and object.
 */
using System;
using System.Windows.Forms;
using ralraRex.BusinessObjects;

namespace ralraRex.Client.Core.SysMessages
{
    public interface ISysMessageEditor
    {
        UserControl Control { get; }

        Exception ValidateValues();

        void Control2Object(SYS_MESSAGE item);

        void Object2Control(SYS_MESSAGE item);
    }
}
