using System;
using System.Collections.Generic;
using ralraRex.SyvoVex.Interfaces.Enums;
using ralraRex.RecipeAPI.Common.Enums;
namespace ralraRex.SyvoVex.Interfaces.Interfaces
{
    /// <summary>
    /// One prescription as returned by search and passed back when selling or closing.
    /// </summary>
    public interface IERecipe
    {
        /// <summary>
        /// Kept alongside PrescribingId; both identify the prescribing record.
        /// </summary>
        string PrescribingGuid { get; set; }
        /// <summary>
        /// ИД назначения льготных препаратов
        /// </summary>
        /// <remarks>Варианты назначений:<br/>- назначение непустое, но препараты не льготные;<br/>- льготное назначение за период; <br />- назначение с флагом "Рецепт".</remarks>
        string PrescribingId { get; set; }
        /// <summary>Тип назначения BusinessObjectType: 1-РЕЦЕПТ, 2-ЛС за период</summary>
        string PrescribingType { get; set; }

        /// <summary>
        /// The key used by the RecipeGuid filter when prescriptions are closed during a sale.
        /// </summary>
        string RecipeGuid { get; set; }

        /// <summary>
        /// Серия рецепта
        /// </summary>
        string Seria { get; set; }

        /// <summary>
        /// Номер рецепта
        /// </summary>
        string Number { get; set; }        

        /// <summary>
        /// Read-only; built from Seria and Number, the pair the RecipeSN filter searches by.
        /// </summary>
        string SeriaNumber { get; }

        // документ заверщен, документ просрочен
        string DocumentStateName { get; set; }
        /// <summary>
        /// Code paired with DocumentStateName, e.g. completed or expired document.
        /// </summary>
        string DocumentStateCode { get; set; }

        /// <summary>
        /// Дата выписки рецепта
        /// </summary>
        DateTime IssueDate { get; set; }

        /// <summary>
        /// Срок действия рецепта
        /// </summary>
        DateTime ExpirationDate { get; set; }

        /// <summary>
        /// ЛПУ, выписавшее рецепт
        /// </summary>
        string LpuName { get; set; }

        /// <summary>
        /// Нозология
        /// </summary>
        string MkbName { get; set; }

        /// <summary>
        /// ФИО пациента
        /// </summary>
        string FioPatientName { get; set; }

        /// <summary>
        /// Дата рождения пациента
        /// </summary>
        DateTime? PatientBirthDate { get; set; }

        /// <summary>
        /// Возраст пациента
        /// </summary>
        int? PatientAge { get; set; }

        /// <summary>
        /// Read-only display text derived from the patient age data.
        /// </summary>
        string PatientAgeView { get; }

        /// <summary>
        /// Врач, выписавший рецепт
        /// </summary>
        string FioDoctorName { get; set; }

        /// <summary>
        /// Identifies the prescribing doctor alongside FioDoctorName.
        /// </summary>
        string DoctorCode { get; set; }

        /// <summary>
        /// флаг курсового лекарства
        /// </summary>
        bool IsCourse { get; set; }

        /// <summary>
        /// Read-only here; the lines are filled by the implementing type.
        /// </summary>
        IEnumerable<IERecipeItem> Items { get; }

        /// <summary>
        /// Ошибки при обработке рецепта
        /// </summary>
        string ErrorMessage { get; set; }

        /// <summary>
        /// Предупреждения при обработке рецепта
        /// </summary>
        string WarningMessage { get; set; }

        /// <summary>
        /// Информация по рецепту
        /// </summary>
        string InfoMessage { get; set; }
        /// <summary>
        /// Read-only display form of InfoMessage.
        /// </summary>
        string InfoMessageView { get; }

        /// <summary>
        /// тип рецепта - льготный или коммерческий
        /// </summary>
        ERecipeType RecipeType { get; set; }
        /// <summary>
        /// Read-only display text for RecipeType.
        /// </summary>
        string RecipeTypeView { get; }

        /// <summary>
        /// QR-код рецепта. Получается во время поиска рецепта.
        /// При продаже по штрих коду нужно передавать.
        /// </summary>
        string QRCode { get; set; }

        // из какой системы был получен рецепт
        ERecipeSource RecipeSource { get; set; }
        
        /// <summary>
        /// Доступное кол-во предыдущих отпусков
        /// </summary>
        string TotalSalesBefore { get; set; }

        /// <summary>
        /// Extra data carried with the prescription as free text.
        /// </summary>
        string ExtData { get; set; }
    }
}
