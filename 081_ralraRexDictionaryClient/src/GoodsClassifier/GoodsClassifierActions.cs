/*
 * Grid actions that add, edit and delete goods classifier records. Add and edit both go through
 * GoodsClassifierManager. It loads a GOODS_CLASSIFIER, shows GoodsClassifierForm and saves only
 * when the form returns OK. Delete loads the record by the row's guid and deletes it without
 * asking for confirmation. After a save or delete the grid is refreshed: only the single row after
 * an edit, and the whole grid otherwise.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.MetaData.Core;
using ralraRex.Dictionary.Server;

namespace ralraRex.Dictionary.Client.GoodsClassifier
{
    /// <summary>
    /// Добавление классификатора товаров к товару
    /// </summary>
    public class GoodsClassifierAdd : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            GoodsClassifierManager.Execute(gridController, row, EEditMode.Insert);
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Adding needs no selected row, so this action is always enabled.
            return true;
        }
    }

    /// <summary>
    /// Редактирование строки таблицы "Классификатор"
    /// </summary>
    public class GoodsClassifierEdit : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            GoodsClassifierManager.Execute(gridController, row, EEditMode.Edit);
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return row != null;
        }
    }

    /// <summary>
    /// Удаление строки таблицы "Классификатор"
    /// </summary>
    public class GoodsClassifierDelete : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            GOODS_CLASSIFIER_BL bl = new GOODS_CLASSIFIER_BL();
            // The record is loaded first because Delete takes the object rather than the guid.
            GOODS_CLASSIFIER source = bl.Load(gridController.RowGuid(row));
            bl.Delete(source);
            gridController.RefreshData();
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return row != null;
        }
    }

    public class GoodsClassifierManager
    {
        public static DialogResult Execute(GOODS_CLASSIFIER classifier)
        {
            using (GoodsClassifierForm form = new GoodsClassifierForm())
            {
                form.Init(classifier);
                return form.ShowDialog();
            }
        }

        public static void Execute(IGridController gridController, DataRow row, EEditMode editMode)
        {
            GOODS_CLASSIFIER_BL BL = new GOODS_CLASSIFIER_BL();
            // Insert passes Guid.Empty and never reads the row, so the row may be null in insert
            // mode.
            GOODS_CLASSIFIER item = BL.Load(editMode == EEditMode.Edit ? gridController.RowGuid(row) : Guid.Empty);
            // If the form is cancelled, the method returns before saving, and both the database
            // and the grid stay unchanged.
            if (Execute(item) != DialogResult.OK)
                return;
            BL.Save(item);
            // An edit refreshes only the saved row by its id. An insert reloads the whole grid so
            // the new record appears.
            if (editMode == EEditMode.Edit)
                gridController.RefreshRow(item.ID_GOODS_CLASSIFIER);
            else
                gridController.RefreshData();
        }
    }

}
