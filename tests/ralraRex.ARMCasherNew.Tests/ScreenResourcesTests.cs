/*
 * Loads each listed type by assembly-qualified name and touches its resources. A control is
 * created through its parameterless constructor, public or not, and disposed; any other type has
 * all its static properties read. Other failures, such as an unreachable database, are tolerated.
 * The test fails only when a MissingManifestResourceException appears anywhere in the exception
 * chain.
 */
using System;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using Xunit;

namespace ralraRex.ARMCasherNew.Tests
{
    public class ScreenResourcesTests
    {
        /// <summary>
        /// Each screen a job opens is created as its opener creates it, and a part's
        /// Properties.Resources gives each of its pictures: both read resources that the assembly
        /// must embed under the name their manager asks for.
        /// </summary>
        [Theory]
        [InlineData("ralraRex.ARMCasherNew.FrmReturnCheque, ralraRex.ARMCasherNew")]
        [InlineData("ralraRex.ARMCasherNew.Forms.FrmCreateCommentForEshopChequeReturn, ralraRex.ARMCasherNew")]
        [InlineData("ralraRex.ARMCasherNew.Forms.FrmBuyerInfo, ralraRex.ARMCasherNew")]
        [InlineData("ralraRex.Cheque.Client.FrmAutoChangeLot, ralraRex.Cheque.Client")]
        [InlineData("ralraRex.Client.Core.Constants.LgotaMovings.UCSysOptionLgotaMovings, ralraRex.Client.Core")]
        [InlineData("ralraRex.Client.Core.Constants.UCSysOptionKizGoodsGroup, ralraRex.Client.Core")]
        [InlineData("ralraRex.Client.Core.Constants.UCSysOptionMailAccessPoint, ralraRex.Client.Core")]
        [InlineData("ralraRex.Client.Core.Constants.UCSysOptionRegDevice2F3Mobile, ralraRex.Client.Core")]
        [InlineData("ralraRex.Client.Core.Constants.UCSysOptionKizSendingSetting, ralraRex.Client.Core")]
        [InlineData("ralraRex.ActRevaluation2.Client.AskRecalcItemsForm, ralraRex.ActRevaluation2.Client")]
        [InlineData("ralraRex.Invoice.Client.AskRecalcItemsForm, ralraRex.Invoice.Client")]
        [InlineData("ralraRex.Dictionary.Client.Controls.WorkingDay, ralraRex.Dictionary.Client")]
        [InlineData("ralraRex.ImportRemains.Client.FrmImportRemains, ralraRex.ImportRemains")]
        [InlineData("ralraRex.Pricing.Client.PricingModelForm, ralraRex.Pricing.Client")]
        [InlineData("ralraRex.Pricing.Client.RoundScaleForm, ralraRex.Pricing.Client")]
        [InlineData("ralraRex.Pricing.Client.AdpriceScaleForm, ralraRex.Pricing.Client")]
        [InlineData("ralraRex.Pricing.Client.AdpriceScale.AdpriceScaleForm, ralraRex.Pricing.Client")]
        [InlineData("ralraRex.Production.Client.CalculationCardForm, ralraRex.Production")]
        [InlineData("ralraRex.UnifiedReferenceBook.Forms.EsExchangeForm, ralraRex.UnifiedReferenceBook")]
        [InlineData("ralraRex.UnifiedReferenceBook.Controls.TableEditorCollapse, ralraRex.UnifiedReferenceBook")]
        [InlineData("ralraRex.UnifiedReferenceBook.EsGoodsCollapse.Views.EsGoodsCollapseForm, ralraRex.UnifiedReferenceBook")]
        [InlineData("ExtRefSystemExport.Client.EditBindsForm, ExtRefSystemExport")]
        [InlineData("ReplicationLib.Properties.Resources, ReplicationLib")]
        [InlineData("ReplicationUI.Properties.Resources, ReplicationUI")]
        public void ScreenIsCreatedWithItsResources(string typeName)
        {
            // throwOnError true makes a misspelt or unloadable type fail the case at once, before
            // any resource is touched.
            Type type = Type.GetType(typeName, true);
            // A screen may go on past its designer code to the database (none here): only a
            // resource that can't be found fails the test.
            Exception error = Record.Exception(() =>
            {
                if (typeof(Control).IsAssignableFrom(type))
                    ((Control)Activator.CreateInstance(type, true)).Dispose();
                else
                    foreach (PropertyInfo property in type.GetProperties(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                        property.GetValue(null);
            });
            // Errors from reflection or type initialisation wrap the real one, so the whole
            // InnerException chain is walked, with e.ToString() as the failure message.
            for (Exception e = error; e != null; e = e.InnerException)
                Assert.False(e is MissingManifestResourceException, e.ToString());
        }
    }
}
