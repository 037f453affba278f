/*
 * View for KIZ sending settings that raises refresh, append, remove, load and save events through
 * one handler type, and can show itself.
 */
namespace ralraRex.Client.Core.Constants
{
    public interface IUCSysOptionKizSendingSettingView
    {
        event SysOptionKizSendingSettingEventHandler OnRefresh;
        event SysOptionKizSendingSettingEventHandler OnAppend;
        event SysOptionKizSendingSettingEventHandler OnRemove;
        event SysOptionKizSendingSettingEventHandler OnLoad;
        event SysOptionKizSendingSettingEventHandler OnSave;

        void Show();
    }
}
