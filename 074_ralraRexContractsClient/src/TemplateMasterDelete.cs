/*
 * Generic delete action that runs the base TemplateDelete behaviour for controller T and business
 * object U, then refreshes the whole plugin form. ContractsDelete builds on it for contracts.
 */
using System.Data;
using System.Windows.Forms;

using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;

using ralraRex.Contracts.BusinessObjects;

namespace ralraRex.Contracts.Client
{
    /// <summary>
    /// Действие удаляет Сущность
    /// </summary>
    public abstract partial class TemplateMasterDelete<T, U> : TemplateDelete<T, U> where T : TemplateController<U>, new() where U : class, IBusinessObject, IContractsXML, new()
    {
        #region IPluginGridAction Members

        public override void Execute(IGridController gridController, DataRow row)
        {
			base.Execute(gridController, row);

			gridController.PluginForm.RefreshForm();
		}

        #endregion
    }
}
