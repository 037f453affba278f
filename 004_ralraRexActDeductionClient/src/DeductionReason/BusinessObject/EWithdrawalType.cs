/*
 * Lists the reasons for withdrawing goods from circulation. Each member carries a
 * System.ComponentModel Description attribute whose text can be read through reflection for
 * display. The numeric values are explicit and run from 6 to 20, so they do not follow declaration
 * order from zero. A stored or transmitted number therefore maps to a member only through these
 * fixed values.
 */
using System.ComponentModel;

namespace ralraRex.ActDeduction.Client.DeductionReason.BusinessObject
{
    public enum EWithdrawalType
    {
        [Description("Выборочный контроль")]
        SelectionControl = 6,

        [Description("Таможенный контроль")]
        CustomHouseControl = 7,

        [Description("Федеральный надзор")]
        FederalControl = 8,

        [Description("В целях клинических исследований")]
        ForClinicalResearch = 9,

        [Description("В целях фармацевтической экспертизы")]
        ForPharmaceuticalExpertise = 10,

        [Description("Недостача")]
        Deficit = 11,

        [Description("Отбор демонстрационных образцов")]
        SelectionDemonstrationSample = 12,

        [Description("Списание брака без передачи на уничтожение")]
        WriteOffDefectWithoutTranferToDestruction = 13,

        [Description("Вывод из оборота КИЗ, накопленных в рамках эксперимента")]
        WithdrawalKIZFromCirculation = 14,

        [Description("Производственный брак")]
        DefectProduction = 15,

        [Description("Списание разукомплектованной потребительской упаковки")]
        WriteOffDisassembledConsumerPack = 16,

        [Description("Производство медицинских изделий")]
        ProductionMedicalProduct = 17,

        [Description("Производство медицинских препаратов")]
        ProductionMedicalDrug = 18,

        [Description("Отбор контрольных образцов в рамках процесса контроля качества")]
        SelectionControlSampleForProcessControlQuality = 19,

        [Description("Отбор архивных образцов")]
        SelectionArchiveSample = 20,
    }
}
