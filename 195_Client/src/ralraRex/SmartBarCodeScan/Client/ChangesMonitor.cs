/*
 * Tracks edits to a list of DocumentItem objects and turns them into results. LoadComplete must
 * run first: it keeps the loaded list and builds the comparer, limited to six members, that both
 * other methods reuse. EditingFormClosing compares the lists when the user cancels or closes the
 * form and asks whether to save. GetResult compares with no limit and writes each difference into
 * the items of the kept list, returning the items it touched.
 */
using KellermanSoftware.CompareNetObjects;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData.Extensions;
using ralraRex.Kiz.Extensions.Markings;
using FastMember;

namespace ralraRex.SmartBarCodeScan.Client
{
    internal class ChangesMonitor : ObjectControllerFeature
    {
        /// <summary>
        /// Left side of every comparison; GetResult changes its items in place.
        /// </summary>
        private object _originalEditObject;

        /// <summary>
        /// Left null when loaded read-only; MaxDifferences is reset before each Compare because the
        /// callers need different limits.
        /// </summary>
        private KellermanSoftware.CompareNetObjects.CompareLogic comparer;

        public override void LoadComplete(object editObject, bool isReadOnly, MetaData.Core.EEditMode editMode)
        {
            if (isReadOnly)
            {
                return;
            }

            // Expects a non-empty List<DocumentItem>; the first item only supplies member names.
            var item = ((List<DocumentItem>)editObject).First();

            List<string> includeMembers = new List<string>
            {
                item.GetMemberName(m=>m.OTHER_QTY),
                item.GetMemberName(m=>m.Kiz),
                item.GetMemberName(m=>m.IdSeries),
                item.GetMemberName(m=>m.IdSeriesGlobal),
                item.GetMemberName(m=>m.BestBefore),
                item.GetMemberName(m=>m.DateProduction),
            };

            // List order matters, so a reordered Kiz list counts as changed; only the named
            // members are compared.
            ComparisonConfig config = new ComparisonConfig
            {
                TreatStringEmptyAndNullTheSame = true,
                CompareChildren = true,
                IgnoreCollectionOrder = false,
                SkipInvalidIndexers = true,
                IgnoreObjectDisposedException = true,
                MembersToInclude = includeMembers,
                
            };

            comparer = new CompareLogic(config);

            _originalEditObject = editObject;

        }

        public override void EditingFormClosing(
            object editObject,
            bool isReadOnly,
            Form editingForm,
            FormClosingEventArgs e)
        {
            // The guards let the form close untouched when already cancelled, not closed by the
            // user, closed with a result other than Cancel or None, or read-only.
            if (e.Cancel)
            {
                return;
            }
            if (e.CloseReason != CloseReason.UserClosing)
            {
            
                return;
            }
            if (editingForm.DialogResult != DialogResult.Cancel && editingForm.DialogResult != DialogResult.None)
            {
          
                return;
            }

            if (isReadOnly)
            {
                return;
            }

            // One difference is enough to decide whether to ask.
            comparer.Config.MaxDifferences = 1;
            var comparingResult = comparer.Compare(_originalEditObject, editObject);
            if (comparingResult.AreEqual)
            {
                return;
            }

            DialogResult res = XtraMessageBox.Show("Сохранить изменения?", "Вопрос", 
                MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button3);
            if (res == DialogResult.Yes)
            {
                // On Yes a failed validation keeps the form open; otherwise the result becomes OK
                // so it closes as a save.
                editingForm.DialogResult = DialogResult.None;
                if (!ValidateEditingObject(editingForm, (List<DocumentItem>)editObject))
                {
                    e.Cancel = true;
                    return;
                }
                editingForm.DialogResult = DialogResult.OK;
                return;
            }
            // No keeps the Cancel or None result.
            if (res == DialogResult.No)
            {
                return;
            }
            if (res == DialogResult.Cancel)
            {
                editingForm.DialogResult = DialogResult.None;
                e.Cancel = true;
            }
        }

        public bool ValidateEditingObject(Form editingForm, List<DocumentItem> editObject)
        {
            return true;
        }

        public List<DocumentItem> GetResult(object editObject)
        {
            var editItems = (List<DocumentItem>) editObject;
            var originalItems = (List<DocumentItem>) _originalEditObject;
            comparer.Config.MaxDifferences = Int32.MaxValue;
            var comparingResult = comparer.Compare(originalItems, editItems);
            var resultItems = new List<DocumentItem>();

            if (!comparingResult.AreEqual)
            {
               
                // Kiz list differences: ParentObject1 is the DocumentItem owning the kept list.
                var kizDiffs = comparingResult.Differences.Where(w => w.Object1 is List<KizItem>).ToList();
                foreach (var diff in kizDiffs)
                {
                    var editRes = (DocumentItem)diff.ParentObject1;

                    resultItems.Add(editRes);

                    if (diff.Object1.GetType() == typeof(List<KizItem>))
                    {
                        List<KizItem> from = (List<KizItem>)diff.Object1;
                        List<KizItem> to = (List<KizItem>)diff.Object2;
                        // Aligns the kept list with the edited one by ID_KIZ_GLOBAL. Example: kept
                        // {A,B}, edited {B,C} gives pairs (A,null), (B,B), (null,C), so A is
                        // removed and C appended, leaving {B,C} with the kept B object.
                        var guids = from.Select(s => s.ID_KIZ_GLOBAL).Union(to.Select(s => s.ID_KIZ_GLOBAL)).Distinct().ToList();

                        var joinedFrom = guids.AsQueryable().LeftOuterJoin(from.AsQueryable(), x => x, y => y.ID_KIZ_GLOBAL,
                            (x, y) => new Tuple<Guid, KizItem>(x, y)).ToList();

                        var joined = joinedFrom.AsQueryable().LeftOuterJoin(to.AsQueryable(), x => x.Item1, y => y.ID_KIZ_GLOBAL,
                            (x, y) => new Tuple<KizItem, KizItem>(x.Item2, y)).ToList();

                        var details = (from p in joined.AsParallel() where p.Item2 == null select p.Item1).ToList();
                        if (details.Any())
                        {
                            foreach(var detail in details)
                            {
                                from.Remove(detail);
                            }
                        }

                        var deficts = (from p in joined.AsParallel() where p.Item1 == null select p.Item2).ToList();
                        if (deficts.Any())
                        {
                            from.AddRange(deficts);
                        }
                    }
                }

                var others = comparingResult.Differences.Where(w => !(w.Object1 is List<KizItem>)).ToList();
                foreach (var other in others)
                {
                    // Strips the parent path and dots, so PropertyName X.OTHER_QTY with
                    // ParentPropertyName X yields OTHER_QTY; the edited value is then written into
                    // the kept item by that name.
                    var propName = other.PropertyName.Replace(other.ParentPropertyName, string.Empty).Replace(".", string.Empty);
                    var accessor = ObjectAccessor.Create(other.ParentObject1);
                    accessor[propName] = other.Object2;
                    resultItems.Add((DocumentItem)accessor.Target);
                }

                // Drops repeated references to one item, since DocumentItem does not override
                // Equals; equal lists give an empty result.
                resultItems = resultItems.Distinct().ToList();
            }

            return resultItems;
        }
    }
}
