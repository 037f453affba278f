using System;
using System.Collections.Generic;
using System.IO;
using ralraRex.CommonEx.AccessPoint;
using ralraRex.CommonEx.Base.ObjectController;

namespace ralraRex.CommonEx.UpdatePlan
{
    /// <summary>
    /// План обновления (UPDATE_PLAN): версии, которые надо поставить, крайний срок, файлы
    /// обновления и аптеки, которые его получают.
    /// </summary>
    [Serializable]
    public class UpdatePlan : IBusinessObject
    {
        public UpdatePlan()
        {
            Attachments = new List<UpdatePlanAttachment>();
            Contractors = new List<Guid>();
        }

        public Guid ID_UPDATE_PLAN_GLOBAL { get; set; }
        public string NAME { get; set; }
        public string DESCRIPTION { get; set; }

        /// <summary>Версии плана через ";".</summary>
        public string CURRENT_VERSION { get; set; }

        /// <summary>Крайний срок установки.</summary>
        public DateTime CRITICAL_DATE { get; set; }

        public int LAST_STATUS { get; set; }
        public DateTime DATE_CREATE { get; set; }

        public List<UpdatePlanAttachment> Attachments { get; set; }

        /// <summary>Аптеки (ID_CONTRACTOR_GLOBAL), которые получают план.</summary>
        public List<Guid> Contractors { get; set; }

        public long RowId
        {
            get { return 0; }
        }

        public Guid RowGuid
        {
            get { return ID_UPDATE_PLAN_GLOBAL; }
        }

        public string RowText
        {
            get { return string.IsNullOrEmpty(NAME) ? CURRENT_VERSION : NAME; }
        }
    }

    /// <summary>
    /// Файл плана обновления: где он лежит (точка доступа и имя), под каким именем его положить и
    /// его контрольная сумма. Новый файл ещё локальный (LocalPath).
    /// </summary>
    [Serializable]
    public class UpdatePlanAttachment
    {
        public UpdatePlanAttachment()
        {
        }

        public UpdatePlanAttachment(string localPath, ACCESS_POINT accessPoint)
        {
            LocalPath = localPath;
            AccessPoint = accessPoint;
            LOCAL_NAME = Path.GetFileName(localPath);
            STORED_NAME = LOCAL_NAME;
            if (File.Exists(localPath))
                CRC = RemoteFile.Crc32(localPath);
        }

        public Guid ID_FILE_GLOBAL { get; set; }
        public Guid ID_UPDATE_PLAN_GLOBAL { get; set; }

        /// <summary>Имя файла на точке доступа.</summary>
        public string STORED_NAME { get; set; }

        /// <summary>Имя, под которым файл кладётся у аптеки.</summary>
        public string LOCAL_NAME { get; set; }

        public long CRC { get; set; }
        public long ID_ACCESS_POINT { get; set; }

        public ACCESS_POINT AccessPoint { get; set; }

        /// <summary>Файл на диске, ещё не отправленный на точку доступа.</summary>
        public string LocalPath { get; set; }

        public override string ToString()
        {
            return LOCAL_NAME;
        }
    }

    /// <summary>
    /// Аптека в плане обновления: её состояние и когда ей последний раз напоминали.
    /// </summary>
    [Serializable]
    public class UpdatePlanContractor
    {
        public Guid ID_UPDATE_PLAN_CONTRACTOR_GLOBAL { get; set; }
        public Guid ID_CONTRACTOR_GLOBAL { get; set; }
        public UpdatePlan Plan { get; set; }
        public UpdateStatusType CurrentStatus { get; set; }
        public DateTime LAST_INFORM_DATETIME { get; set; }
    }

    /// <summary>
    /// Запись хода обновления аптеки (UPDATE_STEP).
    /// </summary>
    [Serializable]
    public class UpdateStep
    {
        public Guid ID_UPDATE_STEP_GLOBAL { get; set; }
        public int STEP { get; set; }
        public int STATUS { get; set; }
        public DateTime DATE { get; set; }
        public string DESCRIPTION { get; set; }
        public DateTime NOTIFY_DATE { get; set; }
        public UpdatePlanContractor UPContractor { get; set; }

        public UpdateStepType StepType
        {
            get { return (UpdateStepType)STEP; }
        }
    }
}
