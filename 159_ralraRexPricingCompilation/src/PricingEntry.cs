/*
 * Each PricingEntry is one named value in a graph of pricing formulas. Formulas are split into
 * tokens by operator symbols and function-name prefixes, and the tokens are matched by name to
 * link an entry to the entries it uses (References) and to the entries that use it (ReferencedBy);
 * the back formula does the same for its back-reference target. The Normalize methods and the four
 * Resolve methods must run before setValue, because propagation relies on the linked lists and on
 * space-padded names. setValue stores a value, walks the back-reference chain, pushes the change
 * depth first to dependents, and then sweeps the owning collection for entries not yet computed.
 * The static propagation counter, which all instances share, keeps an entry from being visited
 * twice in one pass.
 */
using ralraRex.Pricing.BusinessObjects;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.SqlTypes;
using System.Text.RegularExpressions;

namespace ralraRex.Pricing.Compilation
{
    public class PricingEntry
    {
        private string EntryName = "";

        private string formula = "";

        private string backRefEntryName = "";

        private string backFormula = "";

        private string description = "";

        /// <summary>
        /// Set once an entry's value counts as final, either from setValue or after Calculate;
        /// Calculate and CalculateBackRef skip such entries.
        /// </summary>
        public bool Calculated;

        /// <summary>
        /// The propagation (one per setValue) in which this entry's Update last ran.
        /// </summary>
        private static int propagation;
        /// <summary>
        /// Holds the propagation number of this entry's last Update. It starts at 0 and propagation
        /// is incremented before any Update runs, so a fresh entry never matches.
        /// </summary>
        private int updatedIn;

        /// <summary>
        /// Filled by ResolveReferences, with at most one item per matching entry.
        /// </summary>
        public List<PricingEntry> References = new List<PricingEntry>();

        /// <summary>
        /// Filled by ResolveReferencedBy, with one item per occurrence of this name in another
        /// formula, so an entry that uses this name twice appears twice here.
        /// </summary>
        public List<PricingEntry> ReferencedBy = new List<PricingEntry>();

        /// <summary>
        /// The first entry named by backRefEntryName, or null if none has that name; when it is
        /// null, UpdateBackRef does nothing.
        /// </summary>
        public PricingEntry backRefReferencedBy;

        public List<PricingEntry> backRefReferences = new List<PricingEntry>();

        internal PricingEntries entries = null;

        public PricingEntry(string _name, string _formula, string _backRefEntryName, string _backRefFormula, decimal defaultValue, string _description)
        {
            EntryName = _name;
            formula = _formula;
            backRefEntryName = _backRefEntryName;
            backFormula = _backRefFormula;
            Value = defaultValue;
            description = _description;
        }

        public string BackRefEntryName
        {
            get { return backRefEntryName; }
            set { backRefEntryName = value; }
        }

        public string Formula { get { return formula; } set { formula = value; } }
        public string BackFormula { get { return backFormula; } set { backFormula = value; } }
        public string Name { get { return EntryName; } set { EntryName = value; } }
        public string Description { get { return description; } set { description = value; } }

        public decimal Value { get; set; }

        /// <summary>
        /// An empty or null formula gives no tokens. Function prefixes such as "Окр(" are used as
        /// separators, so only operand names and literals remain.
        /// </summary>
        private string[] getFormulaTokens(string _formula)
        {
            if (string.IsNullOrEmpty(_formula))
                return new string[0];
            else
                return _formula.Split(new string[] { " ", "+", "-", "*", "/", "(", ")", "Окр(", "Мин(", "Макс(", "?", ":", "==", "!=", ">", "<", ">=", "<=", "&&", "||" }, StringSplitOptions.RemoveEmptyEntries);
        }

        public void ResolveReferences(Dictionary<string, PricingEntry> entries)
        {
            // The tokens are computed once and each entry is added at most once, because of the
            // break.
            string[] toks = getFormulaTokens(formula);
            foreach (KeyValuePair<string, PricingEntry> p in entries)
            {
                foreach (string tok in toks)
                    if (tok == p.Value.EntryName)
                    {
                        References.Add(p.Value);
                        break;
                    }
            }
        }

        public void ResolveReferencedBy(Dictionary<string, PricingEntry> entries)
        {
            foreach (KeyValuePair<string, PricingEntry> p in entries)
            {
                string[] toks = getFormulaTokens(p.Value.formula);
                foreach (string tok in toks)
                    if (tok == EntryName)
                    {
                        ReferencedBy.Add(p.Value);
                    }
            }
        }

        public void ResolveBackRefReferencedBy(Dictionary<string, PricingEntry> entries)
        {
            // When several entries share the name, only the first one found is kept.
            foreach (KeyValuePair<string, PricingEntry> p in entries)
                if (p.Value.EntryName == backRefEntryName)
                {
                    backRefReferencedBy = p.Value;
                    break;
                }
        }

        public void ResolveBackRefReferences(Dictionary<string, PricingEntry> entries)
        {
            string[] toks = getFormulaTokens(backFormula);
            foreach (KeyValuePair<string, PricingEntry> p in entries)
            {
                foreach (string tok in toks)
                    if (p.Value.EntryName == tok)
                    {
                        backRefReferences.Add(p.Value);
                    }
            }
        }

        /// <summary>
        /// The value is stored and marked Calculated before propagation starts, so neither path
        /// recalculates this entry.
        /// </summary>
        public void setValue(decimal val)
        {
            StackOverflowController.ResetLevel();
            // Starting a new propagation number makes every entry's updatedIn stale, so every
            // dependent can be visited once again.
            propagation++;
            Value = val;
            Calculated = true;
            UpdateBackRef();
            Update();

            if (entries != null)
            {
                // Fallback sweep: for each entry still not Calculated, the first of its references
                // that is computed or has a blank formula gets its Update run again, which pushes
                // the values on to that reference's dependents.
                foreach (KeyValuePair<string, PricingEntry> p in entries.entries)
                    if (!p.Value.Calculated)
                    {
                        if (p.Value.References.Count > 0)
                        {
                            foreach (PricingEntry r in p.Value.References)
                            {
                                // Testing Formula for null first is needed, because Trim on a null
                                // string would throw.
                                if (r.Calculated || r.Formula == null || string.IsNullOrEmpty(r.Formula.Trim()))
                                {
                                    r.Update();
                                    break;
                                }
                            }
                        }
                    }
            }
        }

        /// <summary>
        /// Does nothing without a back-reference target. Otherwise it fills the target and then
        /// pushes this entry's own dependents forward.
        /// </summary>
        private void UpdateBackRef()
        {
            StackOverflowController.AddLevel();
            if (backRefReferencedBy != null)
            {
                CalculateBackRef();

                Update();
            }
            StackOverflowController.SubLevel();
        }

        private void CalculateBackRef()
        {
            if (backFormula != null && backFormula != "")
            {
                string s = backFormula;
                // Runs only when the back formula names at least one existing entry; if not, the
                // target stays untouched.
                if (backRefReferences.Count != 0)
                {
                    foreach (PricingEntry p in backRefReferences)
                    {
                        // Only whole names padded by single spaces are replaced, which needs the
                        // normalized back formula. A comma decimal separator from ToString is
                        // changed to a dot.
                        s = s.Replace(" " + p.EntryName + " ", " " + p.Value.ToString().Replace(',', '.') + " ");
                    }

                    s = s.Replace("Окр(", "Round(");
                    if (!backRefReferencedBy.Calculated)
                    {
                        if (PricingCodeGenerator.useGen)
                        {
                            PricingCodeGenerator.AddCode(this, true);
                        }
                        else
                        {
                            try
                            {
                                backRefReferencedBy.Value = Correct(backRefReferencedBy.Value);
                            }
                            catch (Exception ex)
                            {
                                // Overflow or division by zero gives a target value of 0 that is
                                // still marked Calculated; any other exception goes to the caller.
                                if (ex is OverflowException || ex is DivideByZeroException)
                                {
                                    backRefReferencedBy.Value = 0;
                                    backRefReferencedBy.Calculated = true;
                                }
                                else
                                {
                                    throw ex;
                                }
                            }
                        }
                        // Marking the target before recursing ends a cyclic back-reference chain,
                        // because the next call sees the target as Calculated.
                        backRefReferencedBy.Calculated = true;

                        backRefReferencedBy.UpdateBackRef();
                    }
                }
            }
        }

        private decimal Correct(decimal value)
        {
            // Cuts the value to 6 decimal places, then rounds to 5. Example: 1.2345678 times 10^6
            // is 1234567.8, truncated to 1234567, divided back to 1.234567, then rounded to
            // 1.23457.
            return SqlDecimal.Round((SqlDecimal)(Math.Truncate(value * (decimal)Math.Pow(10, 6)) / ((decimal)Math.Pow(10, 6))), 5).Value;
        }

        /// <summary>
        /// Recalculates each dependent, then its own dependents, depth first. Entries already
        /// Calculated are skipped inside Calculate, and a dependent already updated in this
        /// propagation is not updated again, which also ends cycles.
        /// </summary>
        public void Update()
        {
            StackOverflowController.AddLevel();
            // The mark is set before the dependents are visited, so a cycle that leads back here
            // is skipped.
            updatedIn = propagation;
            if (ReferencedBy.Count != 0)
                foreach (PricingEntry p in ReferencedBy)
                {
                    // Dependents already updated in this propagation, including duplicate list
                    // items, are skipped.
                    if (p.updatedIn == propagation)
                        continue;
                    p.Calculate();
                    p.Update();
                }
            StackOverflowController.SubLevel();
        }

        private void Calculate()
        {
            StackOverflowController.AddLevel();
            // An already Calculated entry returns at once, so values set with setValue are never
            // overwritten.
            if (!Calculated)
            {
                string s = formula;
                // An entry whose formula is blank or names no known entry is marked Calculated
                // without any change to its value.
                if (s.Replace(" ", "") != "" && References.Count != 0)
                {
                    if (PricingCodeGenerator.useGen)
                    {
                        PricingCodeGenerator.AddCode(this, false);
                        // The push and the pop at the end bracket the calculation of references,
                        // so this entry is on the stack during any AddCode calls those references
                        // make.
                        PricingCodeGenerator.parentStack.Push(this);
                    }
                    foreach (PricingEntry p in References)
                    {
                        // References are computed first, depth first, so their values are final
                        // before this entry uses them.
                        p.Calculate();
                        s = s.Replace(" " + p.EntryName + " ", " " + p.Value.ToString().Replace(',', '.') + " ");
                    }
                    if (PricingCodeGenerator.useGen)
                    {
                        PricingCodeGenerator.parentStack.Pop();
                    }
                    else
                    {
                        s = s.Replace("Окр(", "Round(");
                        try
                        {
                            if (!Calculated)
                            {
                                Value = Correct(Value);
                            }
                        }
                        catch (Exception ex)
                        {
                            // Overflow or division by zero resets the value to 0, while other
                            // exceptions go to the caller.
                            if (ex is OverflowException || ex is DivideByZeroException)
                            {
                                Value = 0;
                            }
                            else
                            {
                                throw ex;
                            }
                        }
                    }
                }
                // Calculated is set even when nothing was computed, so the fallback sweep in
                // setValue treats the entry as done.
                Calculated = true;
            }
            StackOverflowController.SubLevel();
        }

        public void NormalizeFromula()
        {
            formula = Normalize(formula);
        }

        /// <summary>
        /// A null input gives an empty string. Otherwise every operator, bracket and comma is
        /// padded with spaces, runs of spaces are collapsed, and the text is wrapped in one leading
        /// and one trailing space.
        /// </summary>
        private string Normalize(string text)
        {
            if (text == null)
                return string.Empty;
            string res = text;
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < res.Length; i++)
            {
                // Example: "a+Окр(b,2)" becomes "a + Окр ( b , 2 ) " after this loop.
                if (res[i] == '+' || res[i] == '-' || res[i] == '*' || res[i] == '/' || res[i] == '(' || res[i] == ')' || res[i] == ',')
                    sb.Append(' ' + res[i].ToString() + ' ');
                else
                    sb.Append(res[i]);
            }
            res = sb.ToString();

            sb = new StringBuilder();
            int j = 0;
            while (j < res.Length)
            {
                if (res[j] == ' ')
                {
                    int p = j + 1;
                    for (; p < res.Length; p++)
                        if (res[p] != ' ')
                            break;
                    sb.Append(' ');
                    j = p;
                }
                else
                {
                    sb.Append(res[j]);
                    j++;
                }
            }

            // Padding at both ends lets a name at the start or end of the formula match the " name
            // " pattern used when values are substituted.
            sb.Insert(0, ' ');
            sb.Append(' ');
            res = sb.ToString();

            // After the spaces are collapsed, a function name is separated from its bracket by
            // exactly one space; these patterns join them again, in any letter case, into the
            // canonical form, so the example becomes " a + Окр( b , 2 ) ".
            res = Regex.Replace(res, @"[Оо][Кк][Рр] \(", "Окр(");
            res = Regex.Replace(res, @"[Мм][Ии][Нн] \(", "Мин(");
            res = Regex.Replace(res, @"[Мм][Аа][Кк][Сс] \(", "Макс(");
            res = Regex.Replace(res, @"[Уу][Сс][Ее][Чч][Ьь] \(", "Усечь(");

            // Trimming first removes the double space that can be left at the end, then exactly
            // one space is put back at each side.
            res = " " + res.Trim() + " ";
            return res;
        }

        public void NormalizeBackFormula()
        {
            backFormula = Normalize(backFormula);
        }
    }
}
