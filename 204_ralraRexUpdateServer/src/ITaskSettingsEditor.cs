/*
 * Editor for task settings: it loads them, saves edits back and signals when control data changes.
 */
using System;

namespace ralraRex.UpdateServer
{
    public interface ITaskSettingsEditor
    {
        void LoadSettings(ITaskSettings settings);

        void SaveSettings();

        event EventHandler ControlDataChanged;
    }
}
