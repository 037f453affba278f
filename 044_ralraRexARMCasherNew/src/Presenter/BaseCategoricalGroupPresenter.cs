/*
 * Base presenter for views implementing ICategoricalGroupsView over CG_BL. The constructor
 * registers Tab with the view as the hot key for switching tabs.
 */
using ralraRex.ARMBusinessLogic;
using ralraRex.ARMCasherNew.Forms;
using ralraRex.ARMCommon;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ralraRex.ARMCasherNew.Presenter
{
    class BaseCategoricalGroupPresenter<T> : BasePresenter<T, CG_BL> where T : ICategoricalGroupsView
    {
        public BaseCategoricalGroupPresenter(T view)
            : base(view)
        {
            var regKeys = new Dictionary<Keys, string>();
            regKeys.Add(Keys.Tab, "Переключение между вкладками");
            View.RegHotKeys(regKeys);
        }
    }
}
