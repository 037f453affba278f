/*
 * Plain property bags with no behaviour. ACCESS_POINT_DTO holds the settings of one access point
 * for each transport it may use: HTTP, RabbitMQ, a file directory, POP3/SMTP mail, FTP and a
 * proxy, plus a packet password. REPL_APPLOCK_ITEM carries one lock row.
 */
namespace ReplicationLib
{
  public class ACCESS_POINT_DTO
  {

    public bool HTTP_PROXY_USE { get; set; }
    public string HTTP_ADDRESS { get; set; }


    public long ID_ACCESS_POINT { get; set; }
    public bool Is_system { get; set; }
    public System.Guid   ID_ACCESS_POINT_GLOBAL { get; set; }
    public string MNEMOCODE { get; set; }
    public string DESCRIPTION { get; set; }

    public string RABBIT_HOST { get; set; }
    /// <summary>
    /// Held as text; ACCESS_POINT_Domain converts it with Convert.ToInt32 when it is read.
    /// </summary>
    public string RABBIT_PORT { get; set; }
    public string RABBIT_VIRTUAL_HOST { get; set; }
    public string RABBIT_USER { get; set; }
    public string RABBIT_PASSWORD { get; set; }
    public string RABBIT_EXCHANGE_NAME { get; set; }
    public string RABBIT_QUEUE_NAME { get; set; }
    /// <summary>
    /// XML whose root holds child elements RequestedConnectionTimeout, SocketReadTimeout,
    /// SocketWriteTimeout and RequestedHeartbeat, each read separately by ACCESS_POINT_Domain.
    /// </summary>
    public string RABBIT_ADVANCED_SETTINGS { get; set; }

    public string FILE_DIRECTORY { get; set; }
    public string MAIL_POP3_SERVER { get; set; }
    /// <summary>
    /// Numeric ports are int here, unlike RABBIT_PORT, and read 0 when never set.
    /// </summary>
    public int MAIL_POP3_SERVER_PORT { get; set; }
    public string MAIL_SMTP_SERVER { get; set; }
    public int MAIL_SMTP_SERVER_PORT { get; set; }
    public string MAIL_SMTP_USER { get; set; }
    public string MAIL_SMTP_PASSWORD { get; set; }
    public bool MAIL_SMTP_SSL { get; set; }
    public string MAIL_SUBJECT { get; set; }
    public string MAIL_BODY { get; set; }
    public bool MAIL_FILE_AS_BODY { get; set; }
    public string MAIL_POP3_USER { get; set; }
    public string MAIL_POP3_PASSWORD { get; set; }
    public string MAIL_FROM { get; set; }
    public string MAIL_TO { get; set; }
    public string FTP_SERVER { get; set; }
    public int FTP_SERVER_PORT { get; set; }
    public string FTP_DIRECTORY { get; set; }
    public string FTP_USER { get; set; }
    public string FTP_PASSWORD { get; set; }
    public string PROXY_TYPE { get; set; }
    public string PROXY_SERVER { get; set; }
    public int PROXY_SERVER_PORT { get; set; }
    public string PROXY_USER { get; set; }
    public string PROXY_PASSWORD { get; set; }
    public string PACKET_PASSWORD { get; set; }

    /// <summary>
    /// Returns a fixed type name, so logging the object shows none of its fields, passwords
    /// included.
    /// </summary>
    public override string ToString()
    {
      return "ACCESS_POINT_DTO";
    }
  }


  /// <summary>
  /// Five settable properties with no logic; values are taken as given.
  /// </summary>
  public class REPL_APPLOCK_ITEM
  {
    public string RESOURCE { get; set; }
    public int SPID { get; set; }
    public int DBID { get; set; }
    public string STATUS { get; set; }
    public string MODE { get; set; }

  }

}
