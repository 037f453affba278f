/*
 * Edits the survey setting as raw XML or JSON text, with the markup check inherited from
 * UCSysOptionStructuredValue.
 */
namespace ralraRex.Dictionary.Client.Constants
{
    /// <summary>
    /// Настройки анкетирования.
    /// </summary>
    public class UCSysOptionSurveySettings : UCSysOptionStructuredValue
    {
        public UCSysOptionSurveySettings()
        {
            Name = "UCSysOptionSurveySettings";
        }
    }
}
