/*
 * A pattern of three optional ids (contractor, store type, store), where null means "any".
 * IsApplyTo checks whether a concrete location fits the pattern. Equality and hash cover all three
 * ids. CompareTo orders by contractor, then store, and ignores the store type. A result of 0 from
 * CompareTo therefore does not imply equality. ToString prints "*" for each wildcard.
 */
using System;
using System.Xml.Serialization;

namespace ralraRex.Server.Core.LgotaMovings
{
  [Serializable()]
  public class StoreMask : IComparable<StoreMask>
  {
    public int CompareTo(StoreMask other)
    {
      if (ReferenceEquals(this, other))
        return 0;

      if (ReferenceEquals(null, other))
        return 1;

      // Nullable.Compare puts a null id before any value.
      var comparC = Nullable.Compare(IdContractor, other.IdContractor);
      if (comparC != 0)
        return comparC;

      var comparT = Nullable.Compare(IdStore, other.IdStore);

      return comparT;
    }

    protected bool Equals(StoreMask other)
    {
      return IdContractor.Equals(other.IdContractor) && IdTypeStore.Equals(other.IdTypeStore) && IdStore.Equals(other.IdStore);
    }

    public override bool Equals(object obj)
    {
      if (ReferenceEquals(null, obj))
        return false;

      if (ReferenceEquals(this, obj))
        return true;

      if (obj.GetType() != this.GetType())
        return false;

      return Equals((StoreMask)obj);
    }

    public override int GetHashCode()
    {
      unchecked
      {
        int result = IdContractor.GetHashCode();
        result = (result * 397) ^ IdTypeStore.GetHashCode();
        result = (result * 397) ^ IdStore.GetHashCode();
        return result;
      }
    }

    public StoreMask()
    {

    }

    public StoreMask(Guid idContractor)
      : this(idContractor, null, null)
    {
    }

    public StoreMask(Guid idContractor, Guid idTypeStore)
      : this(idContractor, idTypeStore, null)
    {
    }

    public StoreMask(Guid? idContractor, Guid? idTypeStore, Guid? idStore)
    {
      IdContractor = idContractor;
      IdTypeStore = idTypeStore;
      IdStore = idStore;
    }

    [XmlElement("IdContractor")]
    public Guid? IdContractor { get; set; }

    [XmlElement("IdTypeStore")]
    public Guid? IdTypeStore { get; set; }

    [XmlElement("IdStore")]
    public Guid? IdStore { get; set; }

    public bool IsApplyTo(Guid? idContractor, Guid? idTypeStore, Guid? idStore)
    {
      // A field mismatches only when both sides are non-null and differ. For example, the mask
      // (C1,*,*) matches (C1,T2,S3) but not (C2,T2,S3). A query with a null contractor passes this
      // step for any mask.
      if (IdContractor != null && idContractor != null && !IdContractor.Equals(idContractor))
      {
        return false;
      }

      if (IdTypeStore != null && idTypeStore != null && !IdTypeStore.Equals(idTypeStore))
      {
        return false;
      }

      if (IdStore != null && idStore != null && !IdStore.Equals(idStore))
      {
        return false;
      }

      return true;
    }

    public override string ToString()
    {
      return string.Format("{0} : {1} : {2}", (IdContractor != null) ? IdContractor.Value.ToString() : "*", (IdTypeStore != null) ? IdTypeStore.Value.ToString() : "*", (IdStore != null) ? IdStore.Value.ToString() : "*");
    }
  }

}
