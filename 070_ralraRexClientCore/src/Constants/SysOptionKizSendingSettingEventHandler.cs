/*
 * Handler for KIZ sending setting view events; it receives only the event arguments.
 */
namespace ralraRex.Client.Core.Constants
{
    public delegate void SysOptionKizSendingSettingEventHandler(SysOptionKizSendingSettingEventArgs e);
}
