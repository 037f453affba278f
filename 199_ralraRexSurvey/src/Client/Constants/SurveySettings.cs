using ralraRex.MetaData.Server;

namespace ralraRex.Client.Core.Constants
{
    /// <summary>
    /// Настройки анкетирования (системная настройка SURVEY_SETTINGS): включено ли анкетирование и
    /// сколько вопросов верхнего уровня задавать за один раз. По умолчанию анкетирование выключено.
    /// </summary>
    public class SurveySettings
    {
        [XmlProperty("ENABLED")]
        public bool ENABLED { get; set; }

        [XmlProperty("MIN_QUESTION_COUNT")]
        public int MIN_QUESTION_COUNT { get; set; }
    }
}
