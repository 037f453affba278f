/*
 * Lets the user test a price calculation schema. The schema's formulas are compiled into an
 * assembly, a PricingEntries set is built with one zero-valued entry per formula, and a
 * calculation sequence is loaded from the assembly over those entries. Editing a value cell calls
 * SetValue, which stores the number, invokes the sequence's matching Calculate method and
 * refreshes every row from the shared entries. Init must be called before SetValue or GetValue,
 * since _entries and _sequence are only assigned there.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using ralraRex.Pricing.BusinessObjects;
using ralraRex.Pricing.Compilation;
using Logger = ralraRex.Common.Logger;

namespace ralraRex.Pricing.Client
{
    /// <summary>
    /// Проверка схемы расчета цен: формулы схемы компилируются, пользователь вводит значение
    /// показателя, и зависящие от него показатели пересчитываются скомпилированной схемой.
    /// </summary>
    public class TestCalcSchemaForm : Form
    {
        private readonly DataGridView _grid = new DataGridView
        {
            Dock = DockStyle.Fill,
            AllowUserToAddRows = false,
            AllowUserToDeleteRows = false,
            RowHeadersVisible = false,
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
        };

        private PricingEntries _entries;
        /// <summary>
        /// Held as object because its type comes from the compiled assembly, and its methods are
        /// found by name through reflection.
        /// </summary>
        private object _sequence;

        public TestCalcSchemaForm()
        {
            Text = "Проверка схемы расчета цен";
            Width = 600;
            Height = 500;
            StartPosition = FormStartPosition.CenterParent;
            _grid.Columns.Add("NAME", "Показатель");
            _grid.Columns.Add("DESCRIPTION", "Описание");
            _grid.Columns.Add("VALUE", "Значение");
            _grid.Columns["NAME"].ReadOnly = true;
            _grid.Columns["DESCRIPTION"].ReadOnly = true;
            _grid.CellEndEdit += GridCellEndEdit;
            Controls.Add(_grid);
        }

        /// <summary>
        /// Загружает и компилирует формулы схемы priceCalcSchemaId.
        /// </summary>
        public void Init(long priceCalcSchemaId)
        {
            List<PRICING_PRICE_CALC_ENTRY_FORMULA> formulas = new CachedPricingBl().GetFormulas(priceCalcSchemaId);
            try
            {
                // Errors from compiling or loading the schema are shown to the user as a dialog
                // with the exception message instead of propagating.
                Init(formulas);
            }
            catch (Exception ex)
            {
                Logger.ShowDialog("Схема расчета цен", ex.Message);
            }
        }

        /// <summary>
        /// Компилирует формулы и заполняет таблицу показателей нулями.
        /// </summary>
        public void Init(List<PRICING_PRICE_CALC_ENTRY_FORMULA> formulas)
        {
            // Compilation runs first, so an invalid formula throws before any field or grid row is
            // changed.
            byte[] assembly = PricingSchemaCompiler.Compile(formulas);
            _entries = new PricingEntries();
            foreach (PRICING_PRICE_CALC_ENTRY_FORMULA formula in formulas)
            {
                // Every entry starts at 0. Its name is the key later used both by Find and by the
                // Calculate method lookup.
                _entries.entries.Add(formula.NAME, new PricingEntry(formula.NAME, formula.FORMULA, formula.BACKREF, formula.BACKREFFORMULA, 0, formula.DESCRIPTION));
            }
            _sequence = new PricingCalculator.PriceCalculationSequenceLoader().Load(assembly, _entries);

            _grid.Rows.Clear();
            foreach (PricingEntry entry in _entries.entries.Values)
            {
                _grid.Rows.Add(entry.Name, entry.Description, entry.Value);
            }
        }

        /// <summary>
        /// Присваивает показателю name значение value и пересчитывает зависящие от него.
        /// </summary>
        public void SetValue(string name, decimal value)
        {
            _entries.Find(name).Value = value;
            // The method name is built from the entry name: for an entry named PRICE the sequence
            // is asked for CalculatePRICE. If no such method exists, only the stored value
            // changes.
            MethodInfo method = _sequence.GetType().GetMethod("Calculate" + name);
            if (method != null)
            {
                method.Invoke(_sequence, null);
            }
            // All rows are refreshed, not just the edited one, because the invoked method may
            // change any dependent entry.
            foreach (DataGridViewRow row in _grid.Rows)
            {
                row.Cells["VALUE"].Value = _entries.Find((string)row.Cells["NAME"].Value).Value;
            }
        }

        public decimal GetValue(string name)
        {
            return _entries.Find(name).Value;
        }

        private void GridCellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            DataGridViewRow row = _grid.Rows[e.RowIndex];
            decimal value;
            // Text that does not parse as a decimal under the current culture becomes 0, so
            // clearing a cell resets that entry to zero.
            if (!decimal.TryParse(Convert.ToString(row.Cells["VALUE"].Value), out value))
            {
                value = 0;
            }
            SetValue((string)row.Cells["NAME"].Value, value);
        }
    }
}
