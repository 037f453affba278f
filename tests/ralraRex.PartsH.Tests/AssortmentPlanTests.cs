/*
 * Exercises two parts of the assortment plan client with no server behind them. The goods form is
 * taken from a controller, and a plan line is round-tripped through its controls and written to
 * XML. The correction coefficient control reorders and deletes classifiers and raises an event for
 * each. The two tests share nothing, and each builds its own objects.
 */
using System.Collections.Generic;
using System.Xml;
using ralraRex.AssortmentPlan.BusinessObjects;
using ralraRex.AssortmentPlan.Client;
using ralraRex.AssortmentPlan.Client.Forms;
using ralraRex.MetaData.Core;
using Xunit;

namespace ralraRex.PartsH.Tests
{
    /// <summary>
    /// 057 assortment plan: the grid actions as the client's loader creates them, the plan line's
    /// edit form, the base plan filter and the correction coefficient lists.
    /// </summary>
    public class AssortmentPlanTests
    {
        [Fact]
        public void GoodsFormSendsTheMinimumOnlyWhenItIsSet()
        {
            // The controller's edit form is cast to the concrete goods form. The arguments given
            // here (zeros, false and null) are enough to build it.
            using (var form = (AssortmentPlanGoodsForm)new AssortmentPlanController(0, false, 0, null).EditForm)
            {
                var plan = new BASE_ASSORTMENT_PLAN { ID_GOODS = 7, GOODS_NAME = "Аспирин", QUANTITY_MIN = 5, QUANTITY_MIN_FILLED = true, MAX_BALANCE = 20 };
                form.Object2Control(plan);
                form.Control2Object(plan);
                Assert.Equal(5, plan.QUANTITY_MIN);
                Assert.Equal(20, plan.MAX_BALANCE);
                Assert.Contains("<QUANTITY_MIN>", Xml(plan));

                // The filled flag is what decides the outcome. After the next round trip the
                // minimum reads 0 and the XML has no QUANTITY_MIN element at all.
                plan.QUANTITY_MIN_FILLED = false;
                form.Object2Control(plan);
                form.Control2Object(plan);
                Assert.Equal(0, plan.QUANTITY_MIN);
                Assert.DoesNotContain("<QUANTITY_MIN>", Xml(plan));
            }
        }

        /// <summary>
        /// Writes the plan under a DATA root and returns the whole document text, so the asserts
        /// can search it for element tags.
        /// </summary>
        private static string Xml(BASE_ASSORTMENT_PLAN plan)
        {
            var doc = new XmlDocument();
            plan.ToXml(doc.AppendChild(doc.CreateElement("DATA")));
            return doc.OuterXml;
        }

        [Fact]
        public void MovingAClassifierRenumbersPrioritiesAndMovesItsNode()
        {
            using (var control = new CorrectionCoefficientControl<ClassifierTypeItem>(new ClassifierType(EClassifierTypes.GoodsGroup)))
            {
                control.Item.Items.Add(new Classifier { ID_CLASSIFIER = 1, NAME = "A" });
                control.Item.Items.Add(new Classifier { ID_CLASSIFIER = 2, NAME = "B" });
                ItemPostionChangedEventArgs moved = null;
                int deleted = 0;
                control.ItemPositionChanged += (s, e) => moved = e;
                control.ItemDeleted += (s, e) => deleted++;

                // Moving index 0 to 1 gives the order B, A. Priorities then follow positions
                // counting from 1, so A, now second, gets 2.
                control.Move(0, 1);
                Assert.Equal(new[] { "B", "A" }, new[] { control.Item.Items[0].ToString(), control.Item.Items[1].ToString() });
                Assert.Equal(2, ((Classifier)control.Item.Items[1]).PRIORITY);
                Assert.Equal(0, moved.OldIndex);
                Assert.Equal(1, moved.NewIndex);

                // Deleting B at index 0 raises ItemDeleted once. It leaves A alone at the front,
                // renumbered to priority 1.
                control.Delete(0);
                Assert.Equal(1, deleted);
                Assert.Equal(1, ((Classifier)control.Item.Items[0]).PRIORITY);
            }
        }
    }
}
