using System;

namespace ralraRex.ARMCommon
{
    /// <summary>
    /// Презентер окна: View — окно, Model — источник данных окна (создаётся презентером).
    /// ShowView показывает окно модально.
    /// </summary>
    public abstract class BasePresenter<TView, TModel> : IDisposable
        where TView : IBaseView
        where TModel : new()
    {
        protected BasePresenter(TView view)
        {
            View = view;
            Model = new TModel();
        }

        protected TView View { get; private set; }

        protected TModel Model { get; private set; }

        public virtual void ShowView()
        {
            View.ShowDialog();
        }

        public virtual void Dispose()
        {
            IDisposable view = View as IDisposable;
            if (view != null)
                view.Dispose();
        }
    }
}
