/*
 * Runs a mode-specific list of database checks before an inventory session is opened, and reports
 * whether any blocking error was found. Check first loads the lot identifiers into a #LOT temp
 * table, and then runs each check's query on the same open connection. It stores the text result
 * on the check and counts incorrect checks by their mode. The tracer sees each check before and
 * after its query, and then gets a summary message. The two subclasses only fix the mode and the
 * lot list.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Threading;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.Inventory.Client.InventorySession
{
  /// <summary>
  /// One instance owns one connection and one command for its whole lifetime, and Dispose releases
  /// both.
  /// </summary>
  public abstract class InventorySessionChecker :IDisposable
  {
    private readonly ITraceInventorySessionCheck _trace;
    /// <summary>
    /// Holds either PART or FULL, and is passed to ListChecks to choose which checks run.
    /// </summary>
    private readonly String _inventoryMode;
    private readonly INVENTORY_SESSION_BL _bl;
    private readonly SqlConnection _connection;
    private readonly SqlCommandEx _command;
    private readonly Guid[] _lotGuids;

    protected InventorySessionChecker(InventoryMode inventoryMode, ITraceInventorySessionCheck trace,
                                      Guid[] lotGuids)
    {
      _connection = new SqlConnection(new DataService_BL().ConnectionString);
      _inventoryMode = inventoryMode == InventoryMode.Part ? "PART" : "FULL";
      // A null trace becomes the no-op tracer, so later calls on _trace need no null checks and
      // Checking still runs the work.
      _trace = trace ?? new EmptyTraceInventorySessionCheck();
      // This one command is reused for every query, and ExecQuery overwrites its CommandText each
      // time.
      _command = new SqlCommandEx("", _connection) {CommandType = CommandType.Text};
      // A null lot list becomes an empty array, so SaveLots still creates an empty #LOT table.
      _lotGuids = lotGuids ?? new Guid[0];
      _bl = new INVENTORY_SESSION_BL();
    }

    public Boolean Check()
    {
      Int32 err = 0;
      Int32 warn = 0;
      // Check reads err only after Checking returns, so it relies on the tracer running the
      // delegate before returning.
      _trace.Checking(
        delegate
        {
          try
          {
            // Must run before the checks, because #LOT is a session temp table that only queries
            // sent on this same connection can see.
            SaveLots();
            var checks = _bl.ListChecks(_inventoryMode);
            foreach (var check in checks)
            {
              // Each check is reset to Undefined and traced, then traced again once its query has
              // run.
              check.Result = null;
              check.CheckState = InventorySessionCheckState.Undefined;
              _trace.Write(check, _lotGuids);
              check.Result = ExecQuery(check.QUERY);
              // CheckState is read right after Result is assigned, and this class never sets it to
              // Incorrect itself; checks in any other mode are not counted.
              if (check.CheckState == InventorySessionCheckState.Incorrect)
              {
                if (check.CheckMode == InventorySessionCheckMode.Warning)
                {
                  warn++;
                }
                if (check.CheckMode == InventorySessionCheckMode.Error)
                {
                  err++;
                }
              }
              _trace.Write(check, _lotGuids);
            }
            {
              var sb = new StringBuilder();
              if (warn > 0) sb.AppendFormat("- неблокирующих ошибок: {0}", warn);
              // With 2 warnings and 1 error, the text is the warning line, a newline, then the
              // blocking line, and the session is reported as not openable.
              if (err > 0) sb.AppendFormat("{0}- блокирующих ошибок: {1}", sb.Length > 0 ? Environment.NewLine : "", err);

              _trace.Info(sb.Length == 0
                            ? String.Format("Ошибок не обнаружено !{0}Сессия может быть открыта", Environment.NewLine)
                            : String.Format("В процессе проверки обнаружено:{0}{1}{0}Сессия {2}может быть открыта",
                                            Environment.NewLine, sb, err == 0 ? "" : "не "));
            }
          }
          catch (ThreadAbortException)
          {
            throw;
          }
          catch (Exception exception)
          {
            // If an exception escapes here, counting stops and the failed run counts as a blocking
            // error, so Check() returns false.
            _trace.Error(exception);
            err++;
          }
        });
      // Only blocking errors decide the result, so warnings alone still return true.
      return err == 0;
    }

    private void SaveLots()
    {
      // Drops any #LOT left from an earlier Check on this connection, so repeated calls start with
      // an empty table.
      ExecQuery("IF OBJECT_ID('TEMPDB..#LOT') IS NOT NULL DROP TABLE #LOT " +
                "CREATE TABLE #LOT(ID_LOT_GLOBAL UNIQUEIDENTIFIER)");
      foreach (var guid in _lotGuids)
      {
        ExecQuery(String.Format("INSERT #LOT(ID_LOT_GLOBAL) VALUES ('{0}')", guid));
      }
    }

    private String ExecQuery(String query)
    {
      try
      {
        if (query == null) return null;
        query = query.Trim();
        // Strings under three characters are returned as the result without reaching the server,
        // so an empty query yields an empty result.
        if (query.Length < 3) return query;
        if (_connection.State != ConnectionState.Open)
        {
          _connection.Open();
        }
        var adapter = new SqlDataAdapter(_command.SqlCommand);
        _command.SqlCommand.CommandText = query;
        DataSet ds = new DataSet();
        // A batch that returns several result sets adds one table for each, and all of them are
        // read below.
        adapter.Fill(ds);
        var sb = new StringBuilder();
        foreach (DataTable table in ds.Tables)
          foreach (DataRow dataRow in table.Rows)
            sb.AppendLine(dataRow[0].GetString());
        return sb.ToString();
      }
      catch (ThreadAbortException)
      {
        // Rethrown so that aborting the thread still ends the run instead of becoming a result
        // string.
        throw;
      }
      catch (Exception exception)
      {
        // Any other failure is returned as text rather than thrown, so it becomes that check's
        // Result and the loop goes on; in SaveLots the text is discarded.
        return exception.ToString();
      }
    }

    public void Dispose()
    {
      // The command is disposed before the connection it uses.
      _command.Dispose();
      _connection.Dispose();
    }
  }

  //#######################################################################################

  public class FullInventorySessionChecker : InventorySessionChecker
  {
    /// <summary>
    /// Выполняет проверку для полной инвентаризации
    /// </summary>
    /// <param name="trace">Трассировщик тестов INVENTORY_SESSION_CHECK</param>
    public FullInventorySessionChecker(ITraceInventorySessionCheck trace) : base(InventoryMode.Full, trace, null)
    {
    }

    /// <summary>
    /// Выполняет проверку для полной инвентаризации
    /// </summary>
    public FullInventorySessionChecker() : base(InventoryMode.Full, null, null)
    {
    }
  }

  //#######################################################################################

  public class PartInventorySessionChecker : InventorySessionChecker
  {
    /// <param name="trace">Трассировщик тестов INVENTORY_SESSION_CHECK</param>
    /// <param name="lotGuids">Идентификаторы пересчитываемых таро-позиций</param>
    public PartInventorySessionChecker(ITraceInventorySessionCheck trace, Guid[] lotGuids)
      : base(InventoryMode.Part, trace, lotGuids)
    {
    }

    /// <param name="trace">Трассировщик тестов INVENTORY_SESSION_CHECK</param>
    public PartInventorySessionChecker(ITraceInventorySessionCheck trace)
      : base(InventoryMode.Part, trace, null)
    {
    }

    public PartInventorySessionChecker() : base(InventoryMode.Part, null, null)
    {
    }
  }

  //#######################################################################################

  public sealed class EmptyTraceInventorySessionCheck : ITraceInventorySessionCheck
  {
    public void Write(INVENTORY_SESSION_CHECK check, Guid[] lotGuids)
    {
    }

    public void Error(Exception exception)
    {
    }

    public void Info(string message)
    {
    }

    /// <summary>
    /// Runs the work synchronously on the caller's thread, so Check's counters are final when this
    /// returns.
    /// </summary>
    public void Checking(ThreadStart function)
    {
      function();
    }
  }
}
