/*
 * Declares a smiley enum with fixed values 0 to 2, and the view contract for browsing categorical
 * groups. A presenter binds groups and their details and registers hot keys. It also reacts to the
 * view's events for selection, lock, filter, description toggling, closing and picking a
 * replacement.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using ralraRex.ARMCommon;
using ralraRex.Dictionary.BusinessObjects.CategoricalGroups;

namespace ralraRex.ARMCasherNew.Forms
{
    public enum LOTOCardSmile
    {
        Happy = 0,
        Normal = 1,
        Sad = 2
    }

    /// <summary>
    /// The commands match the events: SetLockState, SetFilter and SetDescriptionState push state
    /// into the view, and GetBindingSource returns the source for a group by its global id.
    /// </summary>
    public interface ICategoricalGroupsView : IBaseView
    {
        void BindList(IEnumerable<CATEGORICAL_GROUP_LINK> bs);
        void BindDetails(Guid idGroup, BindingSource bs);
		void RegHotKeys(IDictionary<Keys, string> keys);
		void SetHotKeyHandler(Action<KeyEventArgs> callback);

        event EventHandler<SelectedGroupArgs> SelectedGroupChanged;
        event EventHandler<EventArgs> LockChanged;
        event Action<string> FilterChanged;
        event Action<bool> ShowDescriptionChanged;
        event Action<CancelEventArgs> ViewClosing;
        event Action<object> ReplacementSelected;

        void SetLockState(bool state);
        void SetFilter(string filter);
        void GoToNextGroup();
        void SetDescriptionState(bool b);
        void SetDescription(long idGoods);
        void SetGoodsName(string text);
        void GotoGroup(CATEGORICAL_GROUP_LINK group);
        void ShowMessage(string message);
        void SetReplacements(BindingSource stockDetails, bool activate = false);
        BindingSource GetBindingSource(Guid idGroupGlobal);
    }
}
