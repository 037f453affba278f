/*
 * Gives administrators a window for comparing document checksums and defines the event data that
 * grid pages use to ask for a window. Execute stops with an error unless the current user is an
 * administrator. Otherwise it builds a DocChecksumForm, loads the contractor, turns on
 * ShowAllDocuments, registers the form and shows it.
 */
using System;
using System.Linq.Expressions;
using System.Windows.Forms;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;
using ReplicationShared.Exchangers.DbRevision;
using ralraRex.Dictionary.Client.DocumentVed;
using ralraRex.MetaData.Controls;

namespace ralraRex.DbRevision.Client
{
    public class DocCheckSumDiffModule : IPluginModule
    {
        #region IPluginModule Members

        public void Execute()
        {
            if (!SecurityContextEx.Context.User.Is_admin)
            {
                // The message says the module is available only to an administrator. The return
                // after it means no form is built.
                Logger.ShowError(new Exception("Модуль доступен только администратору"));
                return;
            }

            DocChecksumForm form = new DocChecksumForm();
            form.LoadContractorSelf();
            form.ShowAllDocuments = true;
            AppManager.RegisterForm(form, "");
            form.Show();
        }

        #endregion
    }

    /// <summary>
    /// CreateForm is true on double-click or "Показать различия" and false when the current row
    /// simply moves.
    /// </summary>
    public class ShowFormEventArgs : EventArgs
    {
        bool createForm;
        public bool CreateForm { get { return createForm; } }

        public ShowFormEventArgs(bool createForm)
        {
            this.createForm = createForm;
        }
    }
    
    public delegate void ShowFormEventHandler(Object sender, ShowFormEventArgs e);
}
