/*
 * Grid action and plugin module that both open the GTIN certificate form with a new presenter; it
 * is always enabled and ignores the grid controller and row.
 */
using System.Data;
using ralraRex.MetaData.Core;

namespace ralraRex.Kiz.Presentations.CertificatePresentation
{
    public class GTINCertificatePluginAction : IPluginGridAction, IPluginModule
    {
        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return true;
        }

        public void Execute(IGridController gridController, DataRow row)
        {
            this.Execute();
        }

        public void Execute()
        {
            // The using block disposes the form after presenter.Run returns.
            using (var view = new GTINCertificateForm())
            {
                var presenter = new GTINCertificatePresenter();
                presenter.Run(view);
            }
        }
    }
}
