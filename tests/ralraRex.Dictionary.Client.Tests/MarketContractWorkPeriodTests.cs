using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using NPOI.XSSF.UserModel;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.Dictionary.Client.ImportMarketContractExcel;
using ralraRex.Dictionary.Client.ImportMarketContractExcel.Interfaces;
using ralraRex.Dictionary.Client.ImportMarketContractExcel.Models;
using ralraRex.Dictionary.Client.MarketContract;
using ralraRex.Dictionary.Client.MarketContract.Enums;
using ralraRex.Dictionary.Client.MarketContract.SubEntities;
using ralraRex.Dictionary.Client.MarketContract.TableEditorItems;
using ralraRex.Dictionary.Client.StorePlace;
using ralraRex.Dictionary.Client.WorkPeriod;
using ralraRex.MetaData.Core;
using Xunit;
using CalcForm = ralraRex.Dictionary.Client.MarketContract.Plan.MarketContractPlanSaleQtyCalcForm.MarketContractPlanSaleQtyCalcForm;
using MC = ralraRex.Dictionary.Client.MarketContract.MarketContract;
using Pharmacy = ralraRex.Dictionary.Client.ImportMarketContractExcel.Models.Contractor;

namespace ralraRex.Dictionary.Client.Tests
{
    public class MarketContractWorkPeriodTests
    {
        /// <summary>
        /// The contract's controller lets only a live, active, non-federal contract be edited, a
        /// network one only at the center.
        /// </summary>
        [Fact]
        public void OnlyLiveOwnContractsAreEditable()
        {
            var controller = new MarketContractController((IGridController)null);
            Func<Action<MC>, bool> can = set => { var mc = new MC { IsActive = true }; set(mc); return controller.CanModifyObject(mc); };

            Assert.True(can(mc => { }));
            Assert.False(can(mc => mc.DateDeleted = DateTime.Today));
            Assert.False(can(mc => mc.IsFd = true));
            Assert.False(can(mc => mc.IsActive = false));
            Assert.False(can(mc => mc.IsNet = true));
            Assert.True(can(mc => { mc.IsNet = true; mc.IsCenter = true; }));
        }

        /// <summary>Duplicate members are reported one line each, naming groups and members; none gives "".</summary>
        [Fact]
        public void MembersIntersectionTextNamesGroupsAndMembers()
        {
            Assert.Equal("", MarketContractBl.FormatIntersection(new CheckMembersIntersectionResult[0]));

            var text = MarketContractBl.FormatIntersection(new[]
            {
                new CheckMembersIntersectionResult { NEW = "Аптека 1", OLD = "Север", OLD_IS_GROUP = true },
                new CheckMembersIntersectionResult { NEW = "Юг", NEW_IS_GROUP = true, OLD = "Аптека 2" }
            });
            var lines = text.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal(2, lines.Length);
            Assert.Equal("Участник \"Аптека 1\" - уже в договоре: группа \"Север\"", lines[0]);
            Assert.StartsWith("Группа \"Юг\"", lines[1]);
            Assert.EndsWith("участник \"Аптека 2\"", lines[1]);
        }

        /// <summary>
        /// The buyer-bonus scale returns unsaved rows always, stored rows only when edited or deleted;
        /// deleting a stored row dates it, an unsaved one leaves the list.
        /// </summary>
        [Fact]
        public void BonusScaleReturnsNewEditedAndDeletedRows()
        {
            var stored = new MarketContractContractorBonus { ID = Guid.NewGuid(), SUM_FROM = 0, BONUS = 1 };
            var edited = new MarketContractContractorBonus { ID = Guid.NewGuid(), SUM_FROM = 1000, BONUS = 2 };
            var deleted = new MarketContractContractorBonus { ID = Guid.NewGuid(), SUM_FROM = 5000, BONUS = 3 };
            var unsaved = new MarketContractContractorBonus { SUM_FROM = 9000, BONUS = 4 };
            var dropped = new MarketContractContractorBonus { SUM_FROM = 9500, BONUS = 5 };

            using (var form = new ContractorBonusSettingsForm("МК"))
            {
                form.bindingSource.DataSource = new List<MarketContractContractorBonus> { stored, edited, deleted, unsaved, dropped };
                form.MarkChanged(edited);
                form.DeleteItem(deleted);
                form.DeleteItem(dropped);

                var changed = form.GetChanged();
                Assert.Equal(new[] { edited, deleted, unsaved }, changed);
                Assert.NotNull(deleted.DATE_DELETED);
                Assert.Equal(4, form.bindingSource.Count);
            }
        }

        /// <summary>
        /// The plan calculation asks the controller's fact for every goods and member, sets each plan to
        /// the fact plus the given percent (rounded), and the contract total to the members' sum.
        /// </summary>
        [Fact]
        public void PlanCalculationRaisesFactByPercentAndSumsMembers()
        {
            var g = Guid.NewGuid();
            var m1 = Guid.NewGuid();
            var m2 = Guid.NewGuid();
            var mc = new MC();
            mc.GoodsValue.Add(new MarketContractGoods { IdGoodsGlobal = g, Name = "Товар" });
            mc.MembersValue.Add(new MarketContractMember { IdContractorGlobal = m1, Name = "А" });
            mc.MembersValue.Add(new MarketContractMember { IdContractorGlobal = m2, Name = "Б" });
            mc.FillMembersForGrid();
            var facts = new Dictionary<Guid, decimal> { { Guid.Empty, 0 }, { m1, 10 }, { m2, 25 } };

            using (var form = new CalcForm(DateTime.MinValue, DateTime.MinValue, mc, PlanParameter.SaleQty))
            {
                form.CalcFact += (from, to, c, p, goods, member) => { Assert.Equal(g, goods); return facts[member]; };
                form.LoadValues();
                form.Calculate(10);

                Assert.Equal(11, form[g, m1].PlanValue);
                Assert.Equal(28, form[g, m2].PlanValue);
                Assert.Equal(39, form[g, Guid.Empty].PlanValue);
                Assert.Equal(25, form[g, m2].FactValue);
            }
        }

        /// <summary>
        /// The open period is the latest one not closed; with no periods all is open; the close date
        /// defaults to NEXT until the form sets it.
        /// </summary>
        [Fact]
        public void WorkPeriodListFindsOpenPeriodAndCloseDate()
        {
            var list = new WorkPeriodList { NEXT = new DateTime(2026, 12, 1) };
            Assert.True(list.IsCurrentPeriodOpen);
            Assert.Null(list.CurrentOpenPeriod);
            Assert.Equal(list.NEXT, list.DateClose);

            var closed = new WorkPeriod.WorkPeriod { DATE_FROM = new DateTime(2026, 10, 1), DATE_CLOSE = new DateTime(2026, 11, 1) };
            list.Items.Add(closed);
            Assert.False(list.IsCurrentPeriodOpen);

            var open = new WorkPeriod.WorkPeriod { DATE_FROM = new DateTime(2026, 11, 1) };
            list.Items.Add(open);
            Assert.Same(open, list.CurrentOpenPeriod);
            Assert.True(list.IsCurrentPeriodOpen);

            list.DateClose = new DateTime(2026, 11, 15);
            Assert.Equal(new DateTime(2026, 11, 15), list.DateClose);
        }

        /// <summary>The period-security form shows roles, lag and flag and writes the user's choice back.</summary>
        [Fact]
        public void WorkPeriodSecurityFormWritesRolesBack()
        {
            var list = new WorkPeriodRolePermissionList { SOFT_PERIOD_CLOSE_LAG = 3 };
            var admin = new WorkPeriodRolePermission { ID_ROLE = Guid.NewGuid(), NAME = "Админ", HAS_PERMISSION = true };
            var cashier = new WorkPeriodRolePermission { ID_ROLE = Guid.NewGuid(), NAME = "Кассир" };
            list.Items.Add(admin);
            list.Items.Add(cashier);

            using (var form = new WorkPeriodSecurityForm())
            {
                form.Object2Control(list);
                admin.HAS_PERMISSION = false;
                list.SOFT_PERIOD_CLOSE_LAG = 0;
                form.Control2Object(list);
            }
            Assert.True(admin.HAS_PERMISSION);
            Assert.False(cashier.HAS_PERMISSION);
            Assert.Equal(3, list.SOFT_PERIOD_CLOSE_LAG);
        }
        /// <summary>
        /// Supplier goods codes: a goods name without an id goes to the form for the search; OK copies
        /// supplier, goods and code into the model and tells the list controller to save it.
        /// </summary>
        [Fact]
        public void SupplierCodeFormSavesIntoModel()
        {
            var model = new SupplierGoodsCode { Goods = "Аспирин", Code = "A1" };
            var controller = new SupplierGoodsCodeController(model);
            var view = (SupplierGoodsCodeForm)typeof(SupplierGoodsCodeController)
                .GetField("_view", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(controller);
            bool saved = false;
            controller.Save += (s, e) => saved = true;

            Assert.Equal("A1", view.Code);
            Assert.Equal("Аспирин", view.Goods);
            view.Code = "B-22";
            view.OnOk();

            Assert.True(saved);
            Assert.Equal("B-22", model.Code);
            Assert.Equal(0, model.IdGoods);
        }

        /// <summary>
        /// Store-place levels: the list filter hands the typed name to the list procedure as NAME in
        /// its XML, and the level form writes the trimmed name back.
        /// </summary>
        [Fact]
        public void StorePlaceLevelFilterAndFormCarryTheName()
        {
            using (var filter = new StorePlaceLevelFilterComponent { StorePlaceLevelName = " Верх " })
            {
                var xml = (string)filter.GetValues(null)[0];
                Assert.Contains("<NAME>Верх</NAME>", xml);
            }

            var level = new StorePlaceLevel { Name = "Низ" };
            using (var form = new StorePlaceLevelForm())
            {
                form.Object2Control(level);
                level.Name = null;
                form.Control2Object(level);
            }
            Assert.Equal("Низ", level.Name);
        }
        /// <summary>
        /// Margin ranges: only the bounds the save procedure takes are editable (tier 1 has no right
        /// bound, tier 6 no left one; the margin value is shown only).
        /// </summary>
        [Fact]
        public void MarginRangesLockTheBoundsNotSaved()
        {
            using (var form = new ralraRex.Dictionary.Client.MarginOptions.MarginOptionsForm())
            {
                Assert.False(form.IsCellSaved(0, 2));
                Assert.True(form.IsCellSaved(0, 1));
                Assert.False(form.IsCellSaved(5, 1));
                Assert.True(form.IsCellSaved(5, 2));
                Assert.True(form.IsCellSaved(3, 1) && form.IsCellSaved(3, 2));
                Assert.False(form.IsCellSaved(3, 0));
            }
        }

        // The import's data access: goods are found by the codes asked for, the pharmacy always,
        // no contract is stored yet; each save is noted with its plan XML.
        private class ImportManager : IMarketContractManager
        {
            public readonly Dictionary<string, Good> Goods = new Dictionary<string, Good>();
            public readonly Dictionary<string, string> SavedPlans = new Dictionary<string, string>();

            public XmlContractData GetMarketContractByCode(string marketContractCode) { return null; }
            public Pharmacy GetContractorByCodeOrName(string pharmacyCode, string pharmacyName) { return new Pharmacy { Id = Guid.NewGuid(), Name = pharmacyName }; }
            public Dictionary<string, Good> GetGoodsByCodeList(List<string> codeList)
            {
                return codeList.Where(Goods.ContainsKey).ToDictionary(code => code, code => Goods[code]);
            }
            public void Import(string marketContractCode, string marketContractName, string xmlGoodsData, string xmlPharmacyData, string xmlPlanData,
                string xmlPlanSaleData, string plannedDateFrom, string plannedDateTo, string organizerType, long idOrganizer)
            {
                SavedPlans[marketContractCode] = xmlPlanData;
            }
        }

        /// <summary>
        /// Plan import: a goods column left blank in the first contract row is still looked up, so a
        /// later row's value for that goods is saved in its plan.
        /// </summary>
        [Fact]
        public void ImportSavesGoodsLeftBlankInFirstRow()
        {
            var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xlsx");
            var workbook = new XSSFWorkbook();
            var sheet = workbook.CreateSheet("План");
            string[][] rows =
            {
                new[] { "Код аптеки", "Аптека", "Номер", "Договор", "Аспирин [100]", "Анальгин [200]" },
                new[] { "A1", "Аптека 1", "MC1", "Договор 1" },
                new[] { "A1", "Аптека 1", "MC2", "Договор 2" }
            };
            for (int r = 0; r < rows.Length; r++)
            {
                var row = sheet.CreateRow(r);
                for (int c = 0; c < rows[r].Length; c++)
                    row.CreateCell(c).SetCellValue(rows[r][c]);
            }
            // The first contract has no value for Аспирин; the second has one for each goods.
            sheet.GetRow(1).CreateCell(5).SetCellValue(5);
            var second = sheet.GetRow(2);
            second.CreateCell(4).SetCellValue(7);
            second.CreateCell(5).SetCellValue(3);
            using (var stream = File.Create(file))
                workbook.Write(stream);

            var manager = new ImportManager();
            var aspirin = new Good { Id = Guid.NewGuid(), Code = "100", Name = "Аспирин" };
            manager.Goods.Add("100", aspirin);
            manager.Goods.Add("200", new Good { Id = Guid.NewGuid(), Code = "200", Name = "Анальгин" });
            try
            {
                var import = typeof(MarketContractImporter).GetMethod("Import", BindingFlags.Instance | BindingFlags.NonPublic);
                var log = ((IEnumerable<string>)import.Invoke(new MarketContractImporter(manager),
                    new object[] { file, PlanParameter.SaleQty, 1L, OrganizerType.Supplier, CancellationToken.None })).ToList();

                Assert.DoesNotContain(log, line => line.StartsWith("Не найден товар"));
                Assert.Contains(aspirin.Id.ToString(), manager.SavedPlans["MC2"]);
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
