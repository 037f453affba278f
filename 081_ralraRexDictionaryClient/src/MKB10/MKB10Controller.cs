/*
 * Controller behind the MKB10 actions and edit form: it loads, saves, deletes and restores
 * MKB10Object records through MKB10_BL and keeps the group tree panel in step. In tree mode it
 * works on groups; otherwise it works on records. When a new object is created, the panel's
 * CatalogId and an optional CurrentId decide its parent and level. Saving, restoring or deleting a
 * group reloads the tree and reselects the affected node.
 */
using System.Data;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Client.MKB10.Validation;
using ralraRex.Dictionary.Server;

using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.MKB10
{
    public class MKB10Controller : BaseObjectController
    {
        /// <summary>
        /// Business-logic object created once per controller; every load, save, delete, restore and
        /// tree query goes through it.
        /// </summary>
        private readonly MKB10_BL _bl = null;

        /// <summary>
        /// Copied from the tree panel when the controller is built; zero means no catalog id.
        /// </summary>
        private readonly long _CatalogId = 0; // id группы
        /// <summary>
        /// True for group actions, false for record actions; it changes how Load fills a new
        /// object.
        /// </summary>
        private readonly bool _IsTreeEdit = true;
        private readonly MKB10GroupPanel _tree;
        /// <summary>
        /// Zero unless set through CurrentId before the dialog opens; only AddAction sets it.
        /// </summary>
        private long _CurrentId = 0;

        /// <summary>
        /// Write-only; Load reads it only for a new object outside tree mode.
        /// </summary>
        public long CurrentId
        {
            set { _CurrentId = value; }
        }

        /// <summary>
        /// The plugin form must contain an MKB10GroupPanel; if it does not, FindGroupPanel returns
        /// null and reading CatalogId throws.
        /// </summary>
        public MKB10Controller(IGridController gridController, bool isTreeEdit)
            : base(gridController)
        {
            _bl = new MKB10_BL();

            // контролл для работы с деревом
            _tree = MKB10TreeUtils.FindGroupPanel(gridController);
            _CatalogId = _tree.CatalogId;
            _IsTreeEdit = isTreeEdit;
        }

        public override bool CanNavigate
        {
            get { return false; }
        }

        public override BaseForm EditForm
        {
            get { return new MKB10Form(); }
        }

        public override string LockResourceCode
        {
            get { return "MKB10"; }
        }

        public override bool Lockable
        {
            get { return true; }
        }

        /// <summary>
        /// Loads by id, and for id 0 (a new object) also fills ID_PARENT and LEVEL. Outside tree
        /// mode there are four cases, by whether _CatalogId and _CurrentId are zero. A non-zero
        /// CurrentId always wins and copies that record's parent and level. For tree mode with a
        /// catalog set, the new group gets LEVEL 1 under the catalog. With no catalog in tree mode,
        /// the object is kept as _bl.Load(0) returns it.
        /// </summary>
        private MKB10Object Load(long id)
        {
            MKB10Object obj = _bl.Load(id);

            if (id == 0 && !_IsTreeEdit)
            {
                // НЕ выбран узел
                if (_CatalogId == 0 && _CurrentId == 0)
                {
                    obj.ID_PARENT = 0;
                    obj.LEVEL = 2;
                }

                if (_CatalogId == 0 && _CurrentId != 0)
                {
                    MKB10Object objCur = _bl.Load(_CurrentId);
                    obj.ID_PARENT = objCur.ID_PARENT;
                    obj.LEVEL = objCur.LEVEL;
                }
                if (_CatalogId != 0 && _CurrentId == 0)
                {
                    MKB10Object objCur = _bl.Load(_CatalogId);
                    // Example: _CatalogId 15 loads a LEVEL 1 group whose ID_MKB10 is 15, giving
                    // ID_PARENT 15 and LEVEL 2; a group at any other level gives ID_PARENT 0.
                    obj.ID_PARENT = objCur.LEVEL == 1 ? (int)objCur.ID_MKB10 : 0;
                    obj.LEVEL = 2;
                }
                if (_CatalogId != 0 && _CurrentId != 0)
                {
                    MKB10Object objCur = _bl.Load(_CurrentId);
                    obj.ID_PARENT = objCur.ID_PARENT;
                    obj.LEVEL = objCur.LEVEL;
                }
            }
            if (id == 0 && _IsTreeEdit && _CatalogId != 0)
            {
                obj.ID_PARENT = (int)_CatalogId;
                obj.LEVEL = 1;
            }

            return obj;
        }

        public MKB10Object LoadParent(MKB10Object obj)
        {
            return _bl.Load(obj.ID_PARENT);
        }

        public override IBusinessObject Load(DataRowItem dataRowItem, EEditMode editMode)
        {
            // In Add mode dataRowItem is not read, which lets callers pass null.
            return Load(editMode == EEditMode.Add ? 0 : dataRowItem.Id);
        }

        public override void Save(IBusinessObject item)
        {
            MKB10Object obj = (MKB10Object)item;
            _bl.Save(obj);

            // A record (LEVEL 2) saved under a parent other than the current catalog gets the tree
            // reloaded and its new parent selected, so the grid follows it.
            if (_CatalogId != obj.ID_PARENT && _CatalogId != 0 && obj.LEVEL == 2)
            {
                _tree.RefreshData();
                ((ralraRex.MetaData.Client.Component.ContractorGroupTreeControl)_tree.Control).SelectedNodeById(obj.ID_PARENT);
            }

            // Groups always reload the tree and select the saved group itself; the LEVEL tests
            // make these two branches mutually exclusive.
            if (obj.LEVEL != 2)
            {
                _tree.RefreshData();
                ((ralraRex.MetaData.Client.Component.ContractorGroupTreeControl)_tree.Control).SelectedNodeById(obj.ID_MKB10);
            }
        }

        public void Delete(DataRowItem item)
        {
            // The delete runs through the base class's LockableObjectOperation, which uses the
            // Lockable and LockResourceCode overrides above.
            LockableObjectOperation(_bl.Delete, item);
            RefreshGrid(item);
        }

        public void Restore(DataRowItem item)
        {
            LockableObjectOperation(_bl.Restore, item);
            RefreshGrid(item);

            // The record is reloaded after restoring to find its parent, which is then selected in
            // the rebuilt tree.
            _tree.RefreshData();
            MKB10Object obj = _bl.Load(item.Id);
            ((ralraRex.MetaData.Client.Component.ContractorGroupTreeControl)_tree.Control).SelectedNodeById(obj.ID_PARENT);
        }

        public override bool CanModifyObject(IBusinessObject item)
        {
            // Only objects whose DATE_DELETED is still DateTime.MinValue can be modified.
            return ((MKB10Object)item).DATE_DELETED == System.DateTime.MinValue;
        }

        public bool Validate(IBusinessObject item)
        {
            MKB10Object obj = ((MKB10Object)item);
            var results = new ValidationArgs(obj);

            results.AddError(new InvalidCodeValidationError(obj));
            results.AddError(new InvalidNameValidationError(obj));

            // Both checks are always added; each carries a message only when its field is empty,
            // and the helper decides from them whether to go on.
            return ValidationUtils.ContinueWithWarningsAndBreakOnErrors(results);
        }

        public DataTable GetTree(int levelBefore)
        {
            return _bl.LoadTree(levelBefore);
        }
    }
}
