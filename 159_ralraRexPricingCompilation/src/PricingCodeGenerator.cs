/*
 * Builds C# source text for one generated Calculate method at a time, using only static state
 * shared by every caller. The expected order is Clear, Start with the entry name, AddCode for each
 * formula to emit, then Finish, which appends the method to s. AddCode orders llist so that
 * entries added while a parent sits on top of parentStack come before that parent. Finish empties
 * neither llist nor s; only Clear does, so later Start/Finish pairs without a Clear repeat the
 * earlier entries.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections;
using System.Collections.Generic;

namespace ralraRex.Pricing.Compilation
{
  public class PricingCodeGenerator
  {
    /// <summary>
    /// Accumulated generated source text: Finish appends to it and Clear resets it.
    /// </summary>
    public static string s = "";
    private static string _name = "";
    public static bool useGen = false;

    private static readonly LinkedList<PricingEntry> llist = new LinkedList<PricingEntry>();
    public static Stack parentStack = new Stack();

    public static void Clear()
    {
      llist.Clear();
      _name = "";
      s = "";
      parentStack.Clear();
    }

    /// <summary>
    /// With backRef set, a fresh entry is built from BackRefEntryName and BackFormula, so the
    /// back-reference formula is emitted under that name instead of the entry's own.
    /// </summary>
    public static void AddCode(PricingEntry param, bool backRef)
    {
      PricingEntry entry = param;
      if (backRef)
      {
        entry = new PricingEntry(param.BackRefEntryName, param.BackFormula, "", "", 0, "");
      }
      if (llist.Count == 0)
      {
        llist.AddFirst(entry);
      } 
      else
      {
        PricingEntry peer = null;
        if (parentStack.Count > 0)
        {
          peer = (PricingEntry) parentStack.Peek();
        }
        if (peer == null)
        {
          llist.AddAfter(llist.Last, entry);
        } 
        else
        {
          // Inserts right before the last occurrence of the current parent. For example, with list
          // [A] and A on the stack, adding B gives [B, A], so B's assignment runs first. The
          // parent must already be in llist; otherwise FindLast returns null and AddBefore throws
          // ArgumentNullException.
          llist.AddBefore(llist.FindLast(peer), entry);
        }
      }
    }

    public static void Start(string name)
    {
      _name = name;
    }


    public static void Finish()
    {
      s += string.Format(@"
    public void Calculate{0}()
    {{", _name);
      // An empty list produces a method with an empty body.
      if (llist.Count > 0)
      {
        // The generated method loads a fixed set of named values into locals, runs the emitted
        // assignments on them, and writes the same set back. A name outside this set is not
        // declared as a local in the generated method.
        s += @"
        decimal КВ = _entries.Find(""КВ"").Value;
        decimal ЦИ = _entries.Find(""ЦИ"").Value;
        decimal ЦРеестр = _entries.Find(""ЦРеестр"").Value;
        decimal ПРНацОпт = _entries.Find(""ПРНацОпт"").Value;
        decimal СтНДСОпт = _entries.Find(""СтНДСОпт"").Value;
        decimal ПРНац = _entries.Find(""ПРНац"").Value;
        decimal СтНДСРозн = _entries.Find(""СтНДСРозн"").Value;
        decimal ЦПбезНДС = _entries.Find(""ЦПбезНДС"").Value;
        decimal НДСОптЕд = _entries.Find(""НДСОптЕд"").Value;
        decimal ЦПсНДС = _entries.Find(""ЦПсНДС"").Value;
        decimal СПбезНДС = _entries.Find(""СПбезНДС"").Value;      
        decimal НДСОпт = _entries.Find(""НДСОпт"").Value;
        decimal СПсНДС = _entries.Find(""СПсНДС"").Value;
        decimal НацЕдРозн = _entries.Find(""НацЕдРозн"").Value;
        decimal ЦР = _entries.Find(""ЦР"").Value;
        decimal ЦРсНДС = _entries.Find(""ЦРсНДС"").Value;
        decimal НДСРозн = _entries.Find(""НДСРозн"").Value;      
        decimal СР = _entries.Find(""СР"").Value;            
        decimal СРсНДС = _entries.Find(""СРсНДС"").Value;            
        decimal ПРНацМакс = _entries.Find(""ПРНацМакс"").Value;
        decimal ЦРсНДСМакс = _entries.Find(""ЦРсНДСМакс"").Value;

        decimal ФактПрНац = _entries.Find(""ФактПрНац"").Value;
        decimal З = _entries.Find(""З"").Value;";

        var ll = llist.First;
        var sb = new StringBuilder();
        // Walks every entry in llist order; the Count > 0 check above guarantees First is
        // non-null.
        do
        {
          sb.Append(@"
        try 
        {");
          sb.AppendFormat(@"
          {0}={1};", ll.Value.Name, ll.Value.Formula);
          // In the generated code, an overflow or division by zero in one formula sets that target
          // to 0 and lets the later assignments continue; any other exception propagates.
          sb.Append(@"
        }
        catch(Exception ex)
        {
          if (ex is OverflowException || ex is DivideByZeroException)
          {
            "+ll.Value.Name + @" = 0; 
          }
          else throw ex;
        }");

          ll = ll.Next;
        } while (ll != null);
        s += sb.ToString();

        s += @"
        _entries.Find(""КВ"").Value = КВ;
        _entries.Find(""ЦИ"").Value = ЦИ;
        _entries.Find(""ЦРеестр"").Value = ЦРеестр;
        _entries.Find(""ПРНацОпт"").Value = ПРНацОпт;
        _entries.Find(""СтНДСОпт"").Value = СтНДСОпт;
        _entries.Find(""ПРНац"").Value = ПРНац;
        _entries.Find(""СтНДСРозн"").Value = СтНДСРозн;
        _entries.Find(""ЦПбезНДС"").Value = ЦПбезНДС;
        _entries.Find(""НДСОптЕд"").Value = НДСОптЕд;
        _entries.Find(""ЦПсНДС"").Value = ЦПсНДС;
        _entries.Find(""СПбезНДС"").Value = СПбезНДС;      
        _entries.Find(""НДСОпт"").Value = НДСОпт;
        _entries.Find(""СПсНДС"").Value = СПсНДС;
        _entries.Find(""НацЕдРозн"").Value = НацЕдРозн;
        _entries.Find(""ЦР"").Value = ЦР;
        _entries.Find(""ЦРсНДС"").Value = ЦРсНДС;
        _entries.Find(""НДСРозн"").Value = НДСРозн;      
        _entries.Find(""СР"").Value = СР;            
        _entries.Find(""СРсНДС"").Value = СРсНДС;            
        _entries.Find(""ПРНацМакс"").Value = ПРНацМакс;
        _entries.Find(""ЦРсНДСМакс"").Value = ЦРсНДСМакс;

        _entries.Find(""ФактПрНац"").Value = ФактПрНац;
        _entries.Find(""З"").Value = З;";
      }

      s += @"
    }";
    }
  }
}
