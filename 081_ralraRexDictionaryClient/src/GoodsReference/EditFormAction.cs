/*
 * Opens the editor that fits a goods-reference row's content type and decides when that action is
 * offered. Execute parses CONTENT_TYPE from the row into EGoodsInformationContentType. It shows a
 * modal string form for HTML or RTF and an image form for pictures, then refreshes the grid when
 * the dialog ends with OK. IsEnabled checks the catalog, then the selected goods row when this
 * grid is a detail, and finally the mode fixed at construction. The Add, Copy and Edit subclasses
 * only fix that mode.
 */
using System;
using System.Windows.Forms;
using ralraRex.Common;
using ralraRex.Common.Enumeration;
using EnumConverters = ralraRex.Common.EnumConverters;
using ralraRex.Interfaces;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.Enums;
using ralraRex.Dictionary.Client.Actions.Goods;
using ralraRex.Dictionary.Client.Tools;
using System.Data;
using EEditMode = ralraRex.Interfaces.EEditMode;
using Logger = ralraRex.MetaData.Core.Logger;
using Utils = ralraRex.MetaData.Core.Utils;

namespace ralraRex.Dictionary.Client.GoodsReference
{
    public class EditFormAction: PluginAction
    {
        /// <summary>
        /// Set once in the constructor; the form receives it to open in add, copy, edit or view
        /// mode, and IsEnabled switches on it.
        /// </summary>
        private EEditMode editMode;

        public EditFormAction(EEditMode editMode)
        {
            this.editMode = editMode;
        }

        /// <summary>
        /// действие.
        /// </summary>
        public override void Execute(ralraRex.MetaData.Core.IGridController gridController, DataRow row)
        {
            try
            {
                // CONTENT_TYPE holds an enum description string, not a number. A value that does
                // not parse fails here and ends in the catch below.
                var informationType = (EGoodsInformationContentType)EnumConverters.EnumDescription.Parse(
                    typeof(EGoodsInformationContentType),
                    Utils.GetString(row, "CONTENT_TYPE"));
                switch (informationType)
                {
                    case EGoodsInformationContentType.gictHtml:
                    case EGoodsInformationContentType.gictRtf:
                        using (var referenceForm = new GoodsReferenceStringDict())
                        {
                            referenceForm.InitForm(gridController, editMode);
                            referenceForm.ShowDialog(gridController.PluginForm);
                            // Only an OK result reloads the grid; a cancelled dialog leaves the
                            // displayed data as it was.
                            if (referenceForm.DialogResult == DialogResult.OK)
                                gridController.RefreshData();
                        }
                        break;
                    // Word and Excel content have no editor, so choosing them always throws and
                    // only produces a logged error.
                    case EGoodsInformationContentType.gictMsWord:
                        throw new Exception("Для информации типа EGoodsInformationContentType.gictMsWord не реализована форма редактирования!");
                    case EGoodsInformationContentType.gictMsExcel:
                        throw new Exception("Для информации типа EGoodsInformationContentType.gictMsExcel не реализована форма редактирования!");
                    case EGoodsInformationContentType.gictPicture:
                        using (var referenceForm = new GoodsReferenceImageDict())
                        {
                            referenceForm.InitForm(gridController, editMode);
                            referenceForm.ShowDialog(gridController.PluginForm);
                            if (referenceForm.DialogResult == DialogResult.OK)
                                gridController.RefreshData();
                        }
                        break;
                    default:
                        throw new Exception(String.Format("Неизвестный тип информации {0}!",
                            EnumConverters.EnumDescription.EnumToString(typeof(EGoodsInformationContentType), informationType)));
                }
            }
            catch (Exception error)
            {
                // Every failure, including the unsupported types above, is logged rather than
                // rethrown, so the caller of Execute never sees it.
                Logger.Exception(error);
            }
        }
        /// <summary>
        /// включено ли действие.
        /// </summary>
        public override bool IsEnabled(IGridController gridController, DataRow row)
        {
            // A CatalogId of -1 disables the action in every mode.
            if (gridController.PluginForm.CatalogId == -1)
                return false;
            // In a detail grid the reference rows may be changed only when the goods edit action
            // is enabled for the row selected in the first grid.
            if (gridController.MetaGrid.GridPosition == EGridPosition.gpDetail)
            {
                var leftGrid = gridController.PluginForm.Grid(0);
                var goodsEditAction = new GoodsFormEditAction(EEditMode.emEdit);
                if (!goodsEditAction.IsEnabled(leftGrid, leftGrid.SelectedRow()))
                    return false;
            }
            switch (editMode)
            {
                case EEditMode.emAdd:
                    return true;
                case EEditMode.emEdit:
                case EEditMode.emCopy:
                    // Edit and copy need an existing row whose DATE_DELETED equals
                    // DateTime.MinValue; RestoreAction uses the opposite test to find deleted
                    // rows.
                    return row != null &&
                           Utils.GetDate(row, "DATE_DELETED") == DateTime.MinValue;
                case EEditMode.emView:
                    return true;
                default:
                    // IsEnabled has no catch, so an unhandled mode reaches the caller as an
                    // exception.
                    throw new Exception(string.Format("Метод IsEnabled() не определён для режима {0}!",
                        editMode.ToString()));
            }
        }
    }

    public class AddAction : EditFormAction
    {
        public AddAction() : base(EEditMode.emAdd) { }
    }

    public class CopyAction : EditFormAction
    {
        public CopyAction() : base(EEditMode.emCopy) { }
    }

    public class EditAction : EditFormAction
    {
        public EditAction() : base(EEditMode.emEdit) { }
    }

}
