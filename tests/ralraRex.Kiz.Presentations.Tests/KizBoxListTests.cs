/*
 * Builds KizBoxList views over a small line type and checks how they follow changes to the line's
 * codes and to their own rows. Line implements the three interfaces with fixed values. Its Kiz
 * starts as a plain list, and KizItems lets the code under test put another list in its place.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Presentations.BasePresentations;
using Xunit;

namespace ralraRex.Kiz.Presentations.Tests
{
    public class KizBoxListTests
    {
        private class Line : IValidatableItem, IKizEntity, IKizItems
        {
            public ValidationHandler ValidationHandler { get; set; }
            public ItemValidator Validator { get { return null; } }
            public string ItemText { get { return "line"; } }
            public int KIZ_NUMERATOR { get { return 1; } }
            public int KIZ_DENOMINATOR { get { return 1; } }
            public Guid ID_LOT_GLOBAL { get { return Guid.Empty; } }
            public Guid ID_DOCUMENT_ITEM { get; set; }
            public decimal QUANTITY { get; set; }
            public bool IS_KIZ { get; set; }
            public IList<KizItem> Kiz { get; private set; } = new List<KizItem>();
            public IList<KizItem> KizItems { set { Kiz = value; } }
        }

        [Fact]
        public void BoxViewFollowsTheBoxCodesOfTheLine()
        {
            var box = new KizItem { SSCC = "046012345678901234", ID_KIZ_GLOBAL = Guid.NewGuid() };
            var line = new Line { ID_DOCUMENT_ITEM = Guid.NewGuid() };
            // The line holds one item code given by SGTIN and one box code given by SSCC.
            line.Kiz.Add(new KizItem { GTIN_SGTIN = "04601234567890ABCDEFGHIJKLM" });
            line.Kiz.Add(box);
            // The loaded contents point at the box through ID_DOCUMENT_KIZ, set to the box code's
            // ID_KIZ_GLOBAL.
            var contents = new List<KizBox> { new KizBox { ID_DOCUMENT_KIZ = box.ID_KIZ_GLOBAL } };

            var items = new KizBoxList<Line>(null, new[] { line }, contents, null);
            // The box view is built from the item list, not from the lines.
            var boxes = new KizBoxList<Line>(items, EKizBoxListMode.Boxes);

            Assert.Single(items);
            Assert.Single(boxes);
            Assert.True(boxes.IsBox(0));
            // Building the list stamped the box code with its line's ID_DOCUMENT_ITEM.
            Assert.Equal(line.ID_DOCUMENT_ITEM, box.ID_DOCUMENT_ITEM);

            // Removing the box code from the line drops the box and its loaded contents.
            Assert.True(line.Kiz.Remove(box));
            Assert.Empty(boxes);
            // The contents entry is removed from the caller's own list, while the item view keeps
            // the line.
            Assert.Empty(contents);
            Assert.Single(items);
        }

        /// <summary>
        /// Setting the last row (as a bound grid does) replaces the line, with one delete and one add.
        /// </summary>
        [Fact]
        public void SettingTheLastRowReplacesItWithOneDeleteAndOneAdd()
        {
            var items = new KizBoxList<Line>(null, new[] { new Line() }, new List<KizBox>(), null);
            var changes = new List<ListChangedType>();
            items.ListChanged += (s, e) => changes.Add(e.ListChangedType);
            var other = new Line();

            items[0] = other;

            Assert.Same(other, Assert.Single(items));
            // A grid listening to ListChanged sees the replacement as a deletion followed by an
            // addition.
            Assert.Equal(new[] { ListChangedType.ItemDeleted, ListChangedType.ItemAdded }, changes.ToArray());
        }
    }
}
