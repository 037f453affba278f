/*
 * Editor for SYS_OPTION: it supplies a UserControl, returns validation as an Exception, and copies
 * values between control and object.
 */
using System;
using System.Windows.Forms;

namespace ralraRex.BusinessObjects
{
    public interface ISysOptionEditor
    {
        UserControl Control { get; }

        Exception ValidateValues();

        void Control2Object(SYS_OPTION item);

        void Object2Control(SYS_OPTION item);
    }
}
