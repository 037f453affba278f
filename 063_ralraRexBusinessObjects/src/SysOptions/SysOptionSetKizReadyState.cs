/*
 * Stores a stage choice and a flag for XML. The enum value is kept in an ignored property and
 * written through the SelectedStage string.
 */
using System;
using System.Xml.Serialization;

namespace ralraRex.BusinessObjects.SysOptions
{
	[Serializable]
	[XmlType("XML")]
	public class SysOptionSetKizReadyState
	{
		public SysOptionSetKizReadyState()
		{ 
			SelectedStageValue = MdlpExchangeStage.CompletedSuccessfully;
		}

		[XmlIgnore]
		public MdlpExchangeStage SelectedStageValue { get; set; }

		[XmlElement("ConsideDateEnterCirculation")]
		public Boolean ConsideDateEnterCirculation { get; set; }

		[XmlElement("SelectedStage")]
		public String SelectedStage
		{
			get { return SelectedStageValue.ToString(); }
			set
			{
				MdlpExchangeStage parsedEnum;
				// A name that does not parse, compared case-insensitively, keeps the current
				// value, which is CompletedSuccessfully after construction.
				SelectedStageValue = Enum.TryParse(value, true, out parsedEnum) ? parsedEnum : SelectedStageValue;
			}
		}
	}
}
