using ralraRex.RecipeAPI.Common.Enums;
using ralraRex.SyvoVex.Interfaces.Enums;
using ralraRex.SyvoVex.Interfaces.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ralraRex.SyvoVex.Interfaces.Entities
{
    public class ERecipe : IERecipe
    {
        /// <summary>
        /// Пустой конструктор
        /// </summary>
        public ERecipe()
        {
        }

        /// <summary>
        /// Конструктор (Создание экземпляра на основании IERecipe)
        /// </summary>
        /// <param name="recipe">Общая информация о рецепте</param>
        public ERecipe(IERecipe recipe)
        {
            // The recipe argument must not be null, because the first member access would throw.
            // Every member is assigned as is, with no checks.
            PrescribingGuid = recipe.PrescribingGuid;
            PrescribingId = recipe.PrescribingId;
            PrescribingType = recipe.PrescribingType;
            RecipeGuid = recipe.RecipeGuid;
            Seria = recipe.Seria;
            Number = recipe.Number;
            DocumentStateName = recipe.DocumentStateName;
            DocumentStateCode = recipe.DocumentStateCode;
            IssueDate = recipe.IssueDate;
            ExpirationDate = recipe.ExpirationDate;
            LpuName = recipe.LpuName;
            MkbName = recipe.MkbName;
            FioPatientName = recipe.FioPatientName;
            PatientBirthDate = recipe.PatientBirthDate;
            PatientAge = recipe.PatientAge;
            FioDoctorName = recipe.FioDoctorName;
            DoctorCode = recipe.DoctorCode;
            IsCourse = recipe.IsCourse;
            ErrorMessage = recipe.ErrorMessage;
            WarningMessage = recipe.WarningMessage;
            InfoMessage = recipe.InfoMessage;
            RecipeType = recipe.RecipeType;
            QRCode = recipe.QRCode;
            RecipeSource = recipe.RecipeSource;
            TotalSalesBefore = recipe.TotalSalesBefore;
            ExtData = recipe.ExtData;
            // The Where/Select chain is lazy. Each enumeration of Items builds new ERecipeItem
            // objects and sees later changes to the source list. Null entries are dropped. A null
            // source gives an empty list, so Items is never null after this constructor.
            Items = (recipe.Items?.Where(i => i != null)?.Select(i => new ERecipeItem(i)) ?? new List<ERecipeItem>());
        }
        /// <summary>
        /// Идентификатор документа
        /// </summary>        
        public string PrescribingGuid { get; set; }

        /// <summary>
        /// Номер рецепта 
        /// </summary>        
        public string PrescribingId { get; set; }

        /// <summary>
        /// Тип рецепта
        /// </summary>
        public string PrescribingType { get; set; }

        /// <summary>
        /// Глобальный идентификатор рецепта
        /// </summary>        
        public string RecipeGuid { get; set; }

        /// <summary>
        /// Серия рецепта
        /// </summary>        
        public string Seria { get; set; }

        /// <summary>
        /// Номер рецепта 
        /// </summary>        
        public string Number { get; set; }

        /// <summary>
        /// Серия и номер рецепта 
        /// </summary>  
        public string SeriaNumber => GetSeriaNumber(Seria, Number);

        /// <summary>
        /// Состояние рецепта
        /// </summary>        
        public string DocumentStateName { get; set; }

        /// <summary>
        /// Код состояния рецепта
        /// </summary>        
        public string DocumentStateCode { get; set; }

        /// <summary>
        /// Дата выдачи рецепта
        /// </summary>        
        public DateTime IssueDate { get; set; }

        /// <summary>
        /// Дата истечения срока действия рецепта
        /// </summary>        
        public DateTime ExpirationDate { get; set; }

        /// <summary>
        /// Наименование ЛПУ
        /// </summary>        
        public string LpuName { get; set; }

        /// <summary>
        /// Код и наименование диагноза МКБ
        /// </summary>        
        public string MkbName { get; set; }

        /// <summary>
        /// ФИО пациента
        /// </summary>
        public string FioPatientName { get; set; }

        /// <summary>
        /// Дата рождения пациента
        /// </summary>        
        public DateTime? PatientBirthDate { get; set; }

        /// <summary>
        /// Возраст пациента
        /// </summary>        
        public int? PatientAge { get; set; }

        /// <summary>
        /// Возраст пациента для пользовательского отображения
        /// </summary>        
        public string PatientAgeView => SyvoVexInterfacesUtils.GetAgeView(PatientAge);

        /// <summary>
        /// ФИО врача
        /// </summary>
        public string FioDoctorName { get; set; }

        /// <summary>
        /// Код врача
        /// </summary>        
        public string DoctorCode { get; set; }

        /// <summary>
        /// Минимальный срок действия рецепта - 90 дней 
        /// </summary>
        public bool IsCourse { get; set; }

        /// <summary>
        /// Текст ошибки (Если действие рецепта невозможно)
        /// </summary>        
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Текст предупреждения (Если каким-либо образом сведения в CYRIVO не совпадают с данными рецепта)
        /// </summary>        
        public string WarningMessage { get; set; }

        /// <summary>
        /// Информация о рецепте (Общее сообщение, котороый надо будет вывести в интерфейсе приложения).
        /// </summary>        
        public string InfoMessage { get; set; }

        /// <summary>
        /// Информация о рецепте для пользовательского отображения 
        /// </summary>        
        public string InfoMessageView => SyvoVexInterfacesUtils.GetInfoMessageView(ErrorMessage, WarningMessage, InfoMessage);

        /// <summary>
        /// Рецепт
        /// </summary>
        IEnumerable<IERecipeItem> IERecipe.Items => Items;

        /// <summary>
        /// Тип рецепта
        /// </summary>
        public ERecipeType RecipeType { get; set; }

        /// <summary>
        /// Тип рецепта для пользовательского отображения
        /// </summary>        
        public string RecipeTypeView => SyvoVexInterfacesUtils.GetRecipeTypeView(RecipeType);

        /// <summary>
        /// QR код
        /// </summary>        
        public string QRCode { get; set; }

        /// <summary>
        /// Источник
        /// </summary>        
        public ERecipeSource RecipeSource { get; set; }

        /// <summary>
        /// Данные по уже сохраненным чекам
        /// </summary>        
        public string TotalSalesBefore { get; set; }
        /// <summary>
        /// Доп данные по рецепту
        /// </summary>        
        public string ExtData { get; set; }

        /// <summary>
        /// Рецепт
        /// </summary>
        public IEnumerable<ERecipeItem> Items { get; set; }

        /// <summary>
        /// Получить серию номер
        /// </summary>
        /// <param name="seria">Серия</param>
        /// <param name="number">Номер</param>
        public static string GetSeriaNumber(string seria, string number)
        {
            // A null part becomes empty text in the interpolation, and Trim removes the leftover
            // space. For example, ("AB", "12") gives "AB 12", and (null, "12") gives "12".
            var seriaNumber = $"{seria} {number}".Trim();

            // Both parts null, empty or whitespace leave only blanks. In that case a fixed
            // placeholder text is shown instead of an empty string.
            return (string.IsNullOrWhiteSpace(seriaNumber) ? "Нет информации" : seriaNumber);
        }
    }
}
