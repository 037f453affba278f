/*
 * Holds the list of movement rules read from an XML system option. LoadFromDb treats a missing or
 * empty option as no configuration and returns null. Any other text is passed to Deserialize,
 * which rejects only null input before handing the XML to the shared deserializer.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using ralraRex.CommonEx;
using ralraRex.MetaData;
using ralraRex.MetaData.Server;

namespace ralraRex.Server.Core.LgotaMovings
{
  [Serializable]
  public class MovingGrantsConfiguration
  {
    public MovingGrantsConfiguration()
    {
    }

    public MovingGrantsConfiguration(List<RuleRecord> rules)
    {
      Rules = rules;
    }


    [XmlProperty]
    public List<RuleRecord> Rules { get; set; }


    public static MovingGrantsConfiguration Deserialize(string xml)
    {
      if (xml == null)
        throw new ArgumentNullException("xml");

      return XmlExtensions.Deserialize<MovingGrantsConfiguration>(xml);
    }


    public static MovingGrantsConfiguration LoadFromDb()
    {
      var xml = SysOption.GetValue("LGOTA_MOVEMENT_GRANTS");
      // Null, not an empty rule list, so callers can tell an unset option from one with no rules.
      if (string.IsNullOrEmpty(xml))
        return null;

      return Deserialize(xml);
    }
  }
}
