using System.Collections.Generic;

namespace ralraRex.InternalBarcoding
{
    /// <summary>
    /// Класс, описывающий шаблон ценника/этикетки
    /// </summary>
    public class Template
    {
        /// <summary>
        /// Простые свойства шаблона
        /// </summary>
        List<TemplateEntity> _templateEntities = new List<TemplateEntity>();

        /// <summary>
        /// Простые свойства шаблона
        /// </summary>
        public List<TemplateEntity> TemplateEntities
        {
            // The setter accepts null, and XmlFormatDrawer.Draw treats a null list like an empty
            // one and draws nothing.
            get { return _templateEntities; }
            set { _templateEntities = value; }
        }
    }
}
