/*
 * Adds a master record through the shared add logic, then refreshes the grid controller's plugin
 * form.
 */
namespace ralraRex.Contracts.Client
{
    using System.Data;
    using ralraRex.CommonEx.Base.ObjectController;
    using ralraRex.Contracts.BusinessObjects;
    using ralraRex.MetaData.Client;
    using ralraRex.MetaData.Core;

    /// <summary>
    /// TemplateMasterAdd
    /// </summary>
    public abstract class TemplateMasterAdd<T, U> : TemplateAdd<T, U> 
        where T : TemplateController<U>, new() 
        where U : class, IBusinessObject, IContractsXML, new()
    {
        public override void Execute(IGridController gridController, DataRow row)
        {
            base.Execute(gridController, row);
            // Runs only after base.Execute returns, and refreshes the hosting plugin form rather
            // than just the grid.
            gridController.PluginForm.RefreshForm();
        }
    }
}
