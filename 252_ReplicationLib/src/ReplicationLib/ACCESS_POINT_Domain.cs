/*
 * Wraps an ACCESS_POINT_DTO and exposes its RabbitMQ connection settings, converting the string
 * port to Int32 and reading four optional tuning values out of the XML text in
 * RABBIT_ADVANCED_SETTINGS. Each of those four getters parses the XML again on every access, takes
 * the first direct child element with the wanted name, converts its text and writes the outcome to
 * ReplLog.Trace. Any failure, such as null or malformed XML, a missing element or non-numeric
 * text, is swallowed and the getter returns null. Instances keep only the DTO reference passed in
 * at construction.
 */
using System;
using System.Linq;
using ReplicationLib;
using System.Xml.Linq;


namespace ReplicationLib
{
  public class ACCESS_POINT_Domain
  {
    private ACCESS_POINT_DTO mACCESS_POINT_DTO;

    public ACCESS_POINT_Domain(ACCESS_POINT_DTO aACCESS_POINT_DTO)
    {
      mACCESS_POINT_DTO = aACCESS_POINT_DTO;
    }

    public static ACCESS_POINT_Domain Create(ACCESS_POINT_DTO aACCESS_POINT_DTO)
    {
      return new ACCESS_POINT_Domain(aACCESS_POINT_DTO);
    }


    /*
     * россыпь свойств для доступа к полям мнемокоды, имя dto объекта
     * можно впихнуть в MODEL_DTO
     */

    public string RABBIT_HOST
    {
      get { return mACCESS_POINT_DTO.RABBIT_HOST; }
    }
    public Int32 RABBIT_PORT
    {
      get
      {
        // Convert.ToInt32 on a string returns 0 for null and throws for non-numeric text or values
        // outside Int32, so an unset port reads as 0.
        return Convert.ToInt32( mACCESS_POINT_DTO.RABBIT_PORT );
      }
    }
    public string RABBIT_VIRTUAL_HOST
    {
      get { return mACCESS_POINT_DTO.RABBIT_VIRTUAL_HOST; }
    }
    public string RABBIT_USER
    {
      get { return mACCESS_POINT_DTO.RABBIT_USER; }
    }
    public string RABBIT_PASSWORD
    {
      get { return mACCESS_POINT_DTO.RABBIT_PASSWORD; }
    }
    public string RABBIT_EXCHANGE_NAME
    {
      get { return mACCESS_POINT_DTO.RABBIT_EXCHANGE_NAME; }
    }
    public string RABBIT_QUEUE_NAME
    {
      get { return mACCESS_POINT_DTO.RABBIT_QUEUE_NAME; }
    }
    public string RABBIT_ADVANCED_SETTINGS
    {
      get { return mACCESS_POINT_DTO.RABBIT_ADVANCED_SETTINGS; }
    }


    public Int32? RequestedConnectionTimeout
    {
      get
      {
        Int32? rez = default(Int32?);
        try
        {
          XElement x = XElement.Parse( this.mACCESS_POINT_DTO.RABBIT_ADVANCED_SETTINGS );
          // Only direct children of the root are searched, matched by name with no namespace. When
          // the element is absent, FirstOrDefault gives null and reading Value throws, which the
          // catch turns into a null result. Example:
          // <S><RequestedConnectionTimeout>3000</RequestedConnectionTimeout></S> yields 3000.
          string sval = ( from element in x.Elements()
                          where (element.Name == "RequestedConnectionTimeout")
                          select element ).FirstOrDefault().Value;

          // An empty element yields null, while text such as "abc" throws FormatException inside
          // the try and also ends as null.
          rez = string.IsNullOrEmpty( sval ) ? (Int32?)null : Convert.ToInt32( sval );
        }
        catch(Exception ) {}
        // The trace is written whether or not a value was found, so a null in the log means the
        // setting was absent or unreadable.
        ReplLog.Trace("ACCESS_POINT_Domain.RequestedConnectionTimeout: {0}", rez);
        return rez;
      }
    }
    public Int32? SocketReadTimeout
    {
      get
      {
        Int32? rez = default(Int32?);
        try
        {
          XElement x = XElement.Parse( this.mACCESS_POINT_DTO.RABBIT_ADVANCED_SETTINGS );

          string sval = ( from element in x.Elements()
                          where ( element.Name == "SocketReadTimeout" )
                          select element ).FirstOrDefault().Value;

          rez = string.IsNullOrEmpty( sval ) ? (Int32?)null : Convert.ToInt32( sval );
        }
        catch (Exception) { }
        ReplLog.Trace("ACCESS_POINT_Domain.SocketReadTimeout: {0}", rez);
        return rez;
      }
    }
    public Int32? SocketWriteTimeout
    {
      get
      {
        Int32? rez = default(Int32?);
        try
        {
          XElement x = XElement.Parse( this.mACCESS_POINT_DTO.RABBIT_ADVANCED_SETTINGS );
          string sval = ( from element in x.Elements()
                          where ( element.Name == "SocketWriteTimeout" )
                          select element ).FirstOrDefault().Value;

          rez = string.IsNullOrEmpty( sval ) ? (Int32?)null : Convert.ToInt32( sval );
        }
        catch (Exception) { }
        ReplLog.Trace("ACCESS_POINT_Domain.SocketWriteTimeout: {0}", rez);
        return rez;
      }
    }
    public UInt16? RequestedHeartbeat
    {
      get
      {
        UInt16? rez = default(UInt16?);
        try
        {
          XElement x = XElement.Parse( this.mACCESS_POINT_DTO.RABBIT_ADVANCED_SETTINGS );

          string sval = ( from element in x.Elements()
                          where ( element.Name == "RequestedHeartbeat" )
                          select element ).FirstOrDefault().Value;

          // The text is parsed as Int16 and reinterpreted bit for bit, so "60" gives 60 and "-1"
          // gives 65535. Text from 32768 to 65535 overflows Int16, throws, and yields null.
          rez = string.IsNullOrEmpty( sval ) ? (UInt16?)null : unchecked((UInt16)Convert.ToInt16( sval ));

        }
        catch (Exception) { }
        ReplLog.Trace("ACCESS_POINT_Domain.RequestedHeartbeat: {0}", rez);
        return rez;
      }
    }

  }
}
