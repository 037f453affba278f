namespace ralraRex.UpdateServer.Tasks.AutoExportPrintForms
{
  using System;
  using System.Data.Linq;
  using System.Data.Linq.Mapping;
  using System.Linq.Expressions;
  using System.Reflection;

  [Database(Name = "ralrarex_work_PA_MSK_000")]
  public class DataClassesDataContext : DataContext
  {
    private static System.Data.Linq.Mapping.MappingSource mappingSource = new AttributeMappingSource();

    public DataClassesDataContext()
        : base(global::ralraRex.UpdateServer.Tasks.AutoExportPrintForms.Properties.Settings.Default.ralrarex_work_PA_MSK_000ConnectionString, mappingSource)
    {
    }

    public DataClassesDataContext(string connection)
        : base(connection, mappingSource)
    {
    }

    public DataClassesDataContext(System.Data.IDbConnection connection)
        : base(connection, mappingSource)
    {
    }

    public DataClassesDataContext(string connection, System.Data.Linq.Mapping.MappingSource mappingSource)
        : base(connection, mappingSource)
    {
    }

    public DataClassesDataContext(System.Data.IDbConnection connection, System.Data.Linq.Mapping.MappingSource mappingSource)
        : base(connection, mappingSource)
    {
    }

    public Table<ACT_RETURN_TO_BUYER> ACT_RETURN_TO_BUYERs
    {
      get
      {
        return this.GetTable<ACT_RETURN_TO_BUYER>();
      }
    }

    public Table<INVOICE_OUT> INVOICE_OUTs
    {
      get
      {
        return this.GetTable<INVOICE_OUT>();
      }
    }

    public Table<CONTRACTOR> CONTRACTORs
    {
      get
      {
        return this.GetTable<CONTRACTOR>();
      }
    }

    public Table<ACT_RETURN_TO_BUYER_ITEM> ACT_RETURN_TO_BUYER_ITEMs
    {
      get
      {
        return this.GetTable<ACT_RETURN_TO_BUYER_ITEM>();
      }
    }

    public Table<GOODS> GOODS
    {
      get
      {
        return this.GetTable<GOODS>();
      }
    }

    public Table<SYS_OPTION> SYS_OPTIONs
    {
      get
      {
        return this.GetTable<SYS_OPTION>();
      }
    }

    [Function(Name = "GetDate", IsComposable = true)]
    public DateTime GetServerDate()
    {
      return ((DateTime)(this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())))).ReturnValue);
    }
  }
}
