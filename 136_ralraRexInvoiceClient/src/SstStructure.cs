using System.ComponentModel;
using SstStructureLine = ralraRex.Invoice.Client.GardeliaLoader.SstStructureLine;

namespace ralraRex.Invoice.Client
{
    /// <summary>
    /// Шаблон разбора текстовой накладной (SST, TXT): секция заголовка, секция строк и эталонный
    /// файл, по которому настраивается сопоставление полей. Секции правятся в сетке свойств формы
    /// настройки; шаблон хранит SstLoader (SaveStructure/LoadStructure).
    /// </summary>
    public class SstStructure
    {
        private SstStructureLine header = new SstStructureLine();
        private SstStructureLine detail = new SstStructureLine();

        [Category("Структура")]
        [DisplayName("Заголовок")]
        [Description("Где в файле лежат поля заголовка накладной (номер строки данных, строки описаний полей)")]
        public SstStructureLine Header
        {
            get { return header; }
            set { header = value; }
        }

        [Category("Структура")]
        [DisplayName("Строки")]
        [Description("С какой строки файла идут строки накладной и где описание их полей")]
        public SstStructureLine Detail
        {
            get { return detail; }
            set { detail = value; }
        }

        /// <summary>
        /// Эталонный файл: по нему формы настройки показывают поля и их значения.
        /// </summary>
        [Browsable(false)]
        public string SampleFile { get; set; }
    }
}
