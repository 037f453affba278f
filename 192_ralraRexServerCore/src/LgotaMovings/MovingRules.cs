/*
 * Keeps movement rules in a list ordered by Priority, where a lower number is checked first. It
 * answers which grant applies to a source–destination pair. A null id on either the rule or the
 * query side acts as a wildcard. Rules are keyed by their exact (TargetFrom, TargetTo) mask pair
 * for updates and removal. The list is only re-sorted where a method sorts explicitly.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ralraRex.Server.Core.LgotaMovings
{
  public class MovingRules
  {
    public MovingRules(IEnumerable<RuleRecord> rules)
    {
      if (rules == null)
        throw new ArgumentNullException("rules");

      // OrderBy is stable, so rules with equal priority keep their input order.
      _rules = new List<RuleRecord>(rules.OrderBy(item => item.Priority));
    }
    public MovingRules() {
      _rules = new List<RuleRecord>();
    }
    public IEnumerable<RuleRecord> GetItems()
    {
      // Sorts in place and returns the live list, not a copy.
      SortRules();
      return _rules;
    }

    public IEnumerable<RuleRecord> GetItems(
        Guid? idContractorFrom,
        Guid? idTypeStoreFrom,
        Guid? idStoreFrom,
        Guid? idContractorTo,
        Guid? idTypeStoreTo,
        Guid? idStoreTo)
    {      
      // Results keep the current list order, unsorted, and are built lazily. Each copy passes
      // through the validating constructor, so a mask with IdStore set but no type or contractor
      // throws during enumeration.
      return InternalGetItems(idContractorFrom, idTypeStoreFrom, idStoreFrom, idContractorTo, idTypeStoreTo, idStoreTo)
          .Select(pair => new RuleRecord(pair.TargetFrom, pair.TargetTo, pair.Grants, pair.Priority));
    }

    public void AddOrUpdate(RuleRecord record)
    {
      if (record == null)
        throw new ArgumentNullException("record");

      var key = new Tuple<StoreMask, StoreMask>(record.TargetFrom, record.TargetTo);

      int index;
      // A replaced record keeps the old slot, but its own Priority is used as given and the list
      // is not re-sorted.
      if (ContainsKey(key, out index))
      {
        _rules[index] = record;
      }
      else
      {
        _rules.Add(record);
      }
    }

    public void Add(RuleRecord record)
    {
      if (record == null)
        throw new ArgumentNullException("record");

      // Priority -1 means "append last". For example, with three rules the new one gets priority
      // 3.
      record.Priority = record.Priority == -1 ? _rules.Count : record.Priority;
      _rules.Add(record);
    }

    public void Remove(StoreMask targetFrom, StoreMask targetTo)
    {
      if (targetFrom == null)
        throw new ArgumentNullException("targetFrom");

      if (targetTo == null)
        throw new ArgumentNullException("targetTo");

      var key = new Tuple<StoreMask, StoreMask>(targetFrom, targetTo);

      SortRules();
      int index;
      if (ContainsKey(key, out index))
      {
        var target = _rules[index];
        // Bubbles the target down by swapping priorities with each following rule and re-sorting.
        // For priorities 0,1,2,3, removing the rule at 1 gives it 2, then 3. The survivors end up
        // as 0,1,2 with no gap.
        for (; index != _rules.Count - 1; index++)
        {
          RulesSwapPriority(index, false);
          SortRules();
        }
        // Located by reference because the sorting has moved the target away from its original
        // index.
        _rules.RemoveAt(_rules.FindIndex(item => ReferenceEquals(item, target)));
      }
    }

    public MovingGrants TryGetGrants(
        Guid? idContractorFrom,
        Guid? idTypeStoreFrom,
        Guid? idStoreFrom,
        Guid? idContractorTo,
        Guid? idTypeStoreTo,
        Guid? idStoreTo)
    {
      // The first match in priority order wins. OrderBy leaves the stored list unchanged.
      foreach (var pair in _rules.OrderBy(item => item.Priority))
      {
        if (pair.TargetFrom.IsApplyTo(idContractorFrom, idTypeStoreFrom, idStoreFrom)
            && pair.TargetTo.IsApplyTo(idContractorTo, idTypeStoreTo, idStoreTo))
        {
          return pair.Grants;
        }
      }

      // No matching rule means the move is permitted.
      return MovingGrants.Allowed;
    }

    /// <summary>
    /// Swaps only the Priority values, not list positions, so callers must sort afterwards.
    /// Swapping up from index 0, or down from the last index, throws.
    /// </summary>
    public void RulesSwapPriority(int index, bool swapUp)
    {
      var targetIndex = swapUp ? index - 1 : index + 1;
      var priority = _rules[index].Priority;
      _rules[index].Priority = _rules[targetIndex].Priority;
      _rules[targetIndex].Priority = priority;
    }

    private void SortRules()
    {
      _rules.Sort((rule1, rule2) => rule1.Priority.CompareTo(rule2.Priority));
    }

    private IEnumerable<RuleRecord> InternalGetItems(
        Guid? idContractorFrom,
        Guid? idTypeStoreFrom,
        Guid? idStoreFrom,
        Guid? idContractorTo,
        Guid? idTypeStoreTo,
        Guid? idStoreTo)
    {
      return _rules
          .Where(pair =>
            pair.TargetTo.IsApplyTo(idContractorTo, idTypeStoreTo, idStoreTo)
            && pair.TargetFrom.IsApplyTo(idContractorFrom, idTypeStoreFrom, idStoreFrom));
    }

    /// <summary>
    /// Linear scan for an exact mask-pair match. The index is -1 when there is no match.
    /// </summary>
    private bool ContainsKey(Tuple<StoreMask, StoreMask> key, out int index)
    {
      index = 0;
      foreach (var pair in _rules)
      {
        if (pair.IsApply(key))
          return true;

        index++;
      }

      index = -1;
      return false;
    }


    private readonly List<RuleRecord> _rules;
  }
}
