/*
 * Wraps the unit plugin grid for selection and adds a toolbar action that toggles the grid's
 * @ACTIVE parameter. Show pushes the ACTIVE flag into grid 0 and relabels the toggle button before
 * the base dialog opens. The toggle flips the parameter, relabels the button and refreshes. The
 * button is found by matching tagged action type names against UnitsShowDeleted's full name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ralraRex.Common;
using ralraRex.Controls.Windows;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Client.Properties;
using ralraRex.Dictionary.Server;
using ralraRex.Interfaces;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.Enums;
using Utils = ralraRex.MetaData.Core.Utils;

namespace ralraRex.Dictionary.Client
{
    /// <summary>
    /// Класс управления разворушками по выбору единиц измерения в справочнике. 
    /// Переопределен как класс-оболочка вокруг плагинного класса, что позволило более свободно работать с источником
    /// данных плагина.
    /// </summary>
    public class UnitSelectWrapper : BaseWrapper
    {
        private const string pluginCode = "UNIT";
        public long IdUnit
        {
            get { return SelectedMasterId; }
            set { SelectedMasterId = value; }
        }
        public UNIT Unit
        {
            get
            {
                UNIT_BL bl = (UNIT_BL)BLProvider.Instance.GetBL(typeof(UNIT_BL));
                return (UNIT)bl.Load(this.IdUnit);
            }
        }
        protected override string PluginCode { get { return pluginCode; } }
        
        public bool ACTIVE
        {
            get { return active; }
            set { active = value; }
        }

        private bool active = false;
        public override EChooseResult Show()
        {
            IGridController gridController = pluginControl.Grid(0);
            // The parameter has to be set before UpdateButtonText runs, because that method reads
            // it back to choose the label.
            gridController.SetParameterValue("@ACTIVE", ACTIVE);
               
             //Обновляем текст кнопки "Показать удаленные"
             UnitsShowDeleted.UpdateButtonText(gridController);
             return base.Show();         
        }
    }

    public class UnitsShowDeleted : IPluginGridAction
    {
       #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {
            // Each click writes the negated flag. For example, if @ACTIVE is false it becomes
            // true, and UpdateButtonText then sets the label "Показать удаленные".
            bool isShowDeleted = Utils.GetBool(gridController.GetParameterValue("@ACTIVE"));
            gridController.SetParameterValue("@ACTIVE", !isShowDeleted);
            
            //Обновляем текст кнопки "Показать удаленные"
            UpdateButtonText(gridController);
                        
            // The refresh comes last so that the reload uses the flipped parameter.
            gridController.RefreshData();
        }

        public static void UpdateButtonText(IGridController gridController)
        {
            bool isShowDeleted = Utils.GetBool(gridController.GetParameterValue("@ACTIVE"));
            // The plugin form is cast to PluginFormView to reach its toolbar, and a form of
            // another type makes the cast throw.
            System.Windows.Forms.ToolStrip toolStrip = ((ralraRex.MetaData.Client.PluginFormView)gridController.PluginForm).ToolStrip;
            string typeName = typeof(UnitsShowDeleted).FullName;
            foreach (System.Windows.Forms.ToolStripItem item in toolStrip.Items)
            {
                // Only items tagged with a MetaActionPluginGrid are compared, and the loop stops
                // at the first match. If no item matches, no label changes.
                if (item.Tag != null && item.Tag is MetaActionPluginGrid)
                {
                    string typeName2 = ((MetaActionPluginGrid)item.Tag).NetType.TypeName;
                    if (!string.IsNullOrEmpty(typeName2) && typeName2.Equals(typeName))
                    {
                        item.Text = (isShowDeleted) ? "Показать удаленные" : "Скрыть удаленные";
                        break;
                    }
                }
            }
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            //Данный метод всегда активен : всегда есть возможность скрыть или 
            //показать "неактуальные" (удаленные) классификаторы
            return true;
        }

        #endregion
    }
}
