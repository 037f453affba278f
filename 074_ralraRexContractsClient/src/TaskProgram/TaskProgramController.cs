using ralraRex.Contracts.BusinessObjects;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using System;

namespace ralraRex.Contracts.Client.TaskProgram
{
    /// <summary>
    /// Описание окна добавления объекта
    /// </summary>
    public class TaskProgramAdd : TemplateAdd<TaskProgramController, ralraRex.Contracts.BusinessObjects.TASK_PROGRAM>
    {
        /// <summary>
        /// The command behaviour comes entirely from the template base, bound to this controller
        /// and TASK_PROGRAM.
        /// </summary>
        public TaskProgramAdd()
        {
        }
    }

    /// <summary>
    /// Описание окна просмотра/изменения информации об объекта
    /// </summary>
    public class TaskProgramEdit : TemplateEdit<TaskProgramController, ralraRex.Contracts.BusinessObjects.TASK_PROGRAM>
    {
        public TaskProgramEdit()
        {
        }
    }

    /// <summary>
    /// Удаление выделенного объекта
    /// </summary>
    public class TaskProgramDelete : TemplateDelete<TaskProgramController, ralraRex.Contracts.BusinessObjects.TASK_PROGRAM>
    {
        public TaskProgramDelete()
        {
        }
    }

    /// <summary>
    /// Восстановление информации об объекте
    /// </summary>
    public class TaskProgramRestore : TemplateRestore<TaskProgramController, ralraRex.Contracts.BusinessObjects.TASK_PROGRAM>
    {
        public TaskProgramRestore()
        {
        }
    }

    /// <summary>
    /// Настройка видимости таба
    /// </summary>
    public class TaskProgramDocumentsGidVisible : IVisible
    {
        public bool IsVisible(ralraRex.MetaData.Core.IPluginForm pluginForm, ralraRex.MetaData.Core.MetaGrid metaGrid)
        {
            // The documents tab appears only in single-selection mode; the cast throws
            // InvalidCastException if the form is not a PluginFormView.
            return ((PluginFormView)pluginForm).SelectMode == ESelectMode.Single;
        }
    }

    /// <summary>
    /// Контроллер, обеспечивающий взаимодействие представления и бизнес-объекта
    /// </summary>
    public class TaskProgramController : TemplateController<ralraRex.Contracts.BusinessObjects.TASK_PROGRAM>
    {
        /// <summary>
        /// Возвращает экземпляр формы для редактирования
        /// </summary>
        public override CommonEx.Base.ObjectController.BaseForm EditForm
        {
            // Each call builds a new form instance, so callers do not share form state.
            get { return new TaskProgramForm(); }
        }

        public override bool CanModifyObject(CommonEx.Base.ObjectController.IBusinessObject editObject)
        {
            // The cast throws InvalidCastException if the controller is handed anything other than
            // a TASK_PROGRAM.
            TASK_PROGRAM item = (TASK_PROGRAM)editObject;
            // A record counts as not deleted only while DATE_DELETED holds DateTime.MinValue; any
            // other date blocks editing.
            return item.DATE_DELETED == DateTime.MinValue;
        }
    }
}
