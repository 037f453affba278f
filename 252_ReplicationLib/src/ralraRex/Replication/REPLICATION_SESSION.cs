/*
 * Represents one replication session row: its key, number, version, dates, counters, contractor
 * and config ids, direction and replication model. The raw SESSION_STATE string is shared by two
 * typed views, SessionStateIn for imports and SessionStateOut for exports, each mapping the codes
 * it knows to its own enum and everything else to New. REPLICATION_MODEL likewise keeps the string
 * and, on assignment, the matching EReplicationModel value exposed through REPLICATION_MODEL_RM.
 */
namespace ralraRex.Replication 
{

  public class REPLICATION_SESSION
  {
    private System.Guid id_replication_session;

    /// <summary>
    /// The only property marked TableKeyField; the other attributed properties use TableField,
    /// while the enum views and the parent id carry no attribute.
    /// </summary>
    [ralraRex.MetaData.Core.TableKeyField]
    public System.Guid ID_REPLICATION_SESSION
    {
      get { return id_replication_session; }
      set { id_replication_session = value; }
    }

    private int session_number;

    [ralraRex.MetaData.Core.TableField]
    public int SESSION_NUMBER
    {
      get { return session_number; }
      set { session_number = value; }
    }

    private int version;

    [ralraRex.MetaData.Core.TableField]
    public int VERSION
    {
      get { return version; }
      set { version = value; }
    }

    private System.DateTime created_date;

    [ralraRex.MetaData.Core.TableField]
    public System.DateTime CREATED_DATE
    {
      get { return created_date; }
      set { created_date = value; }
    }

    /// <summary>
    /// Holds codes from both directions, so the In and Out views below read the same value.
    /// </summary>
    private string session_state;

    [ralraRex.MetaData.Core.TableField]
    public string SESSION_STATE
    {
      get { return session_state; }
      set { session_state = value; }
    }

    public EReplicationSessionStateIn SessionStateIn
    {
      get
      {
        // Export codes such as SENT_OK are not recognised here and read as New, as do null and
        // "NEW".
        if (SESSION_STATE == "IMP_OK")
          return EReplicationSessionStateIn.ImportedOk;
        if (SESSION_STATE == "IMP_ERR")
          return EReplicationSessionStateIn.ImportedErr;
        return EReplicationSessionStateIn.New;
      }
      set
      {
        // Any value other than the two import results writes "NEW", so setting New always resets
        // the shared state.
        if (value == EReplicationSessionStateIn.ImportedOk)
          SESSION_STATE = "IMP_OK";
        else if (value == EReplicationSessionStateIn.ImportedErr)
          SESSION_STATE = "IMP_ERR";
        else
          SESSION_STATE = "NEW";
      }
    }

    public EReplicationSessionStateOut SessionStateOut
    {
      get
      {
        // Import codes such as IMP_OK read as New through this view.
        if (SESSION_STATE == "SENT_OK")
          return EReplicationSessionStateOut.SentOk;
        if (SESSION_STATE == "SENT_ERR")
          return EReplicationSessionStateOut.SentErr;
        if (SESSION_STATE == "RESP_OK")
          return EReplicationSessionStateOut.RespOk;
        if (SESSION_STATE == "RESP_ERR")
          return EReplicationSessionStateOut.RespErr;
        return EReplicationSessionStateOut.New;
      }
      set
      {
        // Mirrors the getter, so each listed state survives a set-then-get round trip.
        if (value == EReplicationSessionStateOut.SentOk)
          SESSION_STATE = "SENT_OK";
        else if (value == EReplicationSessionStateOut.SentErr)
          SESSION_STATE = "SENT_ERR";
        else if (value == EReplicationSessionStateOut.RespOk)
          SESSION_STATE = "RESP_OK";
        else if (value == EReplicationSessionStateOut.RespErr)
          SESSION_STATE = "RESP_ERR";
        else
          SESSION_STATE = "NEW";
      }
    }

    private string direction;

    [ralraRex.MetaData.Core.TableField]
    public string DIRECTION
    {
      get { return direction; }
      set { direction = value; }
    }

    private System.Guid id_contractor_from_global;

    [ralraRex.MetaData.Core.TableField]
    public System.Guid ID_CONTRACTOR_FROM_GLOBAL
    {
      get { return id_contractor_from_global; }
      set { id_contractor_from_global = value; }
    }

    private System.Guid id_contractor_to_global;

    [ralraRex.MetaData.Core.TableField]
    public System.Guid ID_CONTRACTOR_TO_GLOBAL
    {
      get { return id_contractor_to_global; }
      set { id_contractor_to_global = value; }
    }

    private System.Guid id_replication_config_to;

    [ralraRex.MetaData.Core.TableField]
    public System.Guid ID_REPLICATION_CONFIG_TO
    {
      get { return id_replication_config_to; }
      set { id_replication_config_to = value; }
    }

    private System.DateTime date_op_from;

    [ralraRex.MetaData.Core.TableField]
    public System.DateTime DATE_OP_FROM
    {
      get { return date_op_from; }
      set { date_op_from = value; }
    }

    private System.DateTime date_op_to;
    [ralraRex.MetaData.Core.TableField]
    public System.DateTime DATE_OP_TO
    {
      get { return date_op_to; }
      set { date_op_to = value; }
    }

    private int items_count;

    [ralraRex.MetaData.Core.TableField]
    public int ITEMS_COUNT
    {
      get { return items_count; }
      set { items_count = value; }
    }

    private int errors_count;

    [ralraRex.MetaData.Core.TableField]
    public int ERRORS_COUNT
    {
      get { return errors_count; }
      set { errors_count = value; }
    }

    private string replication_model;

    [ralraRex.MetaData.Core.TableField]
    public string REPLICATION_MODEL
    {
      get { return replication_model; }
      set 
      { 
        replication_model = value;
        // Each check compares against the enum member's name, e.g. "DCT" sets DCT. A string
        // matching no member, including null, leaves ereplication_model at its previous value,
        // which starts as the enum default.
        if (replication_model == EReplicationModel.ALL.ToString())
          ereplication_model = EReplicationModel.ALL;
        if (replication_model == EReplicationModel.DCT.ToString())
          ereplication_model = EReplicationModel.DCT;
        if (replication_model == EReplicationModel.DOC.ToString())
          ereplication_model = EReplicationModel.DOC;
        if (replication_model == EReplicationModel.DCT_FOR_ALL.ToString())
          ereplication_model = EReplicationModel.DCT_FOR_ALL;
        if (replication_model == EReplicationModel.REST.ToString())
          ereplication_model = EReplicationModel.REST;
      }
    }
    EReplicationModel ereplication_model;

    /// <summary>
    /// Read-only; it changes only through the REPLICATION_MODEL setter, so it is in step with the
    /// string only after that setter has seen a known code.
    /// </summary>
    public EReplicationModel REPLICATION_MODEL_RM {
      get { return ereplication_model;  }
    }

    /// <summary>
    /// Nothing in this class assigns the field, and it has no setter or TableField attribute, so
    /// the property returns Guid.Empty.
    /// </summary>
    System.Guid id_replication_session_parent = System.Guid.Empty;
    public System.Guid ID_REPLICATION_SESSION_PARENT
    {
        get
        {
          return id_replication_session_parent;
        }
    }
  }
}
