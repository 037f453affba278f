/*
 * Drives the certificate form. Run attaches the view's BeforeShow and AfterClose handlers and
 * shows the view; BeforeShow creates the model the view receives, and AfterClose saves the
 * settings and then calls GTINCertificate.SigningDocument.
 */
using ralraRex.Kiz.Extensions.Bases;

namespace ralraRex.Kiz.Presentations.CertificatePresentation
{
    public class GTINCertificatePresenter
    {
        private GTINCertificateModel _model;
        private IGTINCertificateView _view;

        public void Run(IGTINCertificateView view)
        {
            this._view = view;
            // Handlers are attached before ShowDialog so they are in place when the view raises
            // them.
            this._view.BeforeShow += this.ViewBeforeShow;
            this._view.AfterClose += this.ViewAfterClose;

            this._view.ShowDialog();
        }

        private object ViewBeforeShow()
        {
            this._model = new GTINCertificateModel();
            return this._model;
        }

        /// <summary>
        /// _model is assigned only in ViewBeforeShow, so this handler needs BeforeShow to have been
        /// raised first; otherwise _model is null here.
        /// </summary>
        private void ViewAfterClose()
        {
            this._model.Save();
            GTINCertificate.SigningDocument(Kz.Cert, "a1920bf8c4d54e22b60db48602b0fe48", true);
        }
    }
}
