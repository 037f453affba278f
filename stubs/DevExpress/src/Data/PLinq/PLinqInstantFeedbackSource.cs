// Stand-in for DevExpress.Data.PLinq.PLinqInstantFeedbackSource: a grid data source that asks its
// GetEnumerable handler for the rows once the form is idle (and again on Refresh), sorts them by
// DefaultSorting and tells the bound grid.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.Data.PLinq
{
    public class PLinqInstantFeedbackSource : Component, IListSource
    {
        private readonly RowList rows;
        private bool loadPending;

        public PLinqInstantFeedbackSource() { rows = new RowList(this); }

        /// <summary>The sort of the rows: "FIELD ASC, OTHER DESC".</summary>
        public string DefaultSorting { get; set; } = "";

        /// <summary>The type of the rows, which gives the grid its fields before rows exist.</summary>
        public Type DesignTimeElementType { get; set; }

        public event EventHandler<GetEnumerableEventArgs> GetEnumerable;

        bool IListSource.ContainsListCollection { get { return false; } }

        IList IListSource.GetList()
        {
            if (!loadPending && !rows.Loaded)
            {
                loadPending = true;
                Application.Idle += LoadOnIdle;
            }
            return rows;
        }

        private void LoadOnIdle(object sender, EventArgs e)
        {
            Application.Idle -= LoadOnIdle;
            loadPending = false;
            Refresh();
        }

        /// <summary>Asks for the rows again.</summary>
        public void Refresh()
        {
            var e = new GetEnumerableEventArgs();
            // The handler is called and its whole source read, sorted and loaded at once on the
            // calling thread in this stub, unlike DevExpress, whose instant feedback source works
            // through the data on background threads while the grid stays responsive.
            GetEnumerable?.Invoke(this, e);
            var items = new List<object>();
            if (e.Source != null) foreach (object o in e.Source) items.Add(o);
            Sort(items);
            rows.Load(items);
        }

        private void Sort(List<object> items)
        {
            if (string.IsNullOrWhiteSpace(DefaultSorting) || items.Count == 0) return;
            var keys = new List<KeyValuePair<PropertyDescriptor, bool>>();
            PropertyDescriptorCollection props = TypeDescriptor.GetProperties(items[0]);
            foreach (string part in DefaultSorting.Split(','))
            {
                string[] words = part.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0) continue;
                PropertyDescriptor pd = props.Find(words[0].Trim('[', ']'), true);
                if (pd != null) keys.Add(new KeyValuePair<PropertyDescriptor, bool>(pd, words.Length > 1 && words[1].Equals("DESC", StringComparison.OrdinalIgnoreCase)));
            }
            var indexed = new List<KeyValuePair<int, object>>();
            for (int i = 0; i < items.Count; i++) indexed.Add(new KeyValuePair<int, object>(i, items[i]));
            indexed.Sort((a, b) =>
            {
                foreach (var k in keys)
                {
                    int r = Comparer.Default.Compare(k.Key.GetValue(a.Value), k.Key.GetValue(b.Value));
                    if (r != 0) return k.Value ? -r : r;
                }
                return a.Key.CompareTo(b.Key);
            });
            items.Clear();
            foreach (var p in indexed) items.Add(p.Value);
        }

        /// <summary>The rows the grid binds to; typed by DesignTimeElementType.</summary>
        private class RowList : BindingList<object>, ITypedList
        {
            private readonly PLinqInstantFeedbackSource owner;

            public RowList(PLinqInstantFeedbackSource owner) { this.owner = owner; AllowNew = false; }

            public bool Loaded { get; private set; }

            public void Load(List<object> items)
            {
                RaiseListChangedEvents = false;
                Clear();
                foreach (object o in items) Add(o);
                RaiseListChangedEvents = true;
                Loaded = true;
                ResetBindings();
            }

            public PropertyDescriptorCollection GetItemProperties(PropertyDescriptor[] listAccessors)
            {
                if (owner.DesignTimeElementType != null) return TypeDescriptor.GetProperties(owner.DesignTimeElementType);
                return Count > 0 ? TypeDescriptor.GetProperties(this[0]) : PropertyDescriptorCollection.Empty;
            }

            public string GetListName(PropertyDescriptor[] listAccessors) { return ""; }
        }
    }
}
