/*
 * Shared base for ATS classifier actions: it supplies a business logic object that is fetched
 * lazily and finds the classifier tree on the plugin form.
 */
using System;
using ralraRex.MetaData.Core;
using ralraRex.Dictionary.Server;
using ralraRex.Common;
using ralraRex.Dictionary.Client.ATS_Classifier;
using ralraRex.Dictionary.Client.Tools;

namespace ralraRex.Dictionary.Client.Actions.ATS_Classifier
{
    /// <summary>
    /// Базовый класс для действий с классификатором АТС
    /// </summary>
    public abstract class BaseAction : PluginAction
    {
        private ATS_CLASSIFIER_BL businessLogicInterface = null;

        protected ATS_CLASSIFIER_BL BusinessLogicInterface
        {
            get
            {
                if (businessLogicInterface == null)
                {
                    // Fetched on first access and reused afterwards, once per action instance; the
                    // cast assumes BLProvider returns an ATS_CLASSIFIER_BL for this type.
                    businessLogicInterface = (ATS_CLASSIFIER_BL)BLProvider.Instance.GetBL(typeof(ATS_CLASSIFIER_BL));
                }
                return businessLogicInterface;
            }
        }

        protected CatalogTreeComponent GetTreeComponent(IPluginForm pluginForm)
        {
            // Only the first component is checked, so an empty list or a different first component
            // ends in ArgumentException.
            if (pluginForm.ComponentList.Count > 0 && pluginForm.ComponentList[0] is CatalogTreeComponent)
                return (CatalogTreeComponent)pluginForm.ComponentList[0];
            throw new ArgumentException("Компонент 'дерево классификатора' не найден", "pluginForm");
        }
    }
}
