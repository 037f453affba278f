/*
 * One movement rule: a source mask, a destination mask, the grant and its priority. Equality
 * covers all four fields, so the same pair with a different priority is unequal. IsApply compares
 * only the two masks and ignores Grants and Priority. MovingRules uses IsApply to find a rule by
 * its key.
 */
using System;
using System.Xml.Serialization;

namespace ralraRex.Server.Core.LgotaMovings
{
  [Serializable()]
  public class RuleRecord
  {
    public RuleRecord(StoreMask targetFrom, StoreMask targetTo, MovingGrants grants, int priority)
    {
      // A mask naming a specific store must also name its store type and contractor. A null mask
      // fails here with NullReferenceException.
      if (targetFrom.IdStore != null && (targetFrom.IdTypeStore == null || targetFrom.IdContractor == null))
        throw new ArgumentNullException("targetFrom");

      if (targetTo.IdStore != null && (targetTo.IdTypeStore == null || targetTo.IdContractor == null))
        throw new ArgumentNullException("targetTo");

      TargetFrom = targetFrom;
      TargetTo = targetTo;
      Grants = grants;
      Priority = priority;
    }

    /// <summary>
    /// Used by XML deserialization and skips the mask checks above.
    /// </summary>
    public RuleRecord()
    {
    }

    [XmlElement("TargetFrom")]
    public StoreMask TargetFrom { get; set; }

    [XmlElement("TargetTo")]
    public StoreMask TargetTo { get; set; }

    [XmlAttribute]
    public MovingGrants Grants { get; set; }

    [XmlAttribute]
    public int Priority { get; set; }

    public override string ToString()
    {
      return $"{TargetFrom} {TargetTo} {Grants} {Priority}";
    }

    #region Eqlatable

    public override bool Equals(object obj)
    {
      if (ReferenceEquals(null, obj))
        return false;

      if (ReferenceEquals(this, obj))
        return true;

      if (obj.GetType() != GetType())
        return false;

      return Equals((RuleRecord)obj);
    }

    public bool Equals(RuleRecord other)
    {
      return TargetFrom.Equals(other.TargetFrom)
             && TargetTo.Equals(other.TargetTo)
             && Grants.Equals(other.Grants)
             && Priority.Equals(other.Priority);
    }

    public override int GetHashCode()
    {
      unchecked
      {
        int hashCode = TargetFrom.GetHashCode();
        // The two masks are combined by multiplication, then the grant and priority are mixed in
        // with XOR. Equal records still get equal hashes.
        hashCode = (hashCode * 397) * TargetTo.GetHashCode();
        hashCode = hashCode ^ Grants.GetHashCode();
        hashCode = hashCode ^ Priority.GetHashCode();

        return hashCode;
      }
    }

    #endregion

    public bool IsApply(Tuple<StoreMask, StoreMask> other)
    {
      return TargetFrom.Equals(other.Item1) && TargetTo.Equals(other.Item2);
    }
  }
}
