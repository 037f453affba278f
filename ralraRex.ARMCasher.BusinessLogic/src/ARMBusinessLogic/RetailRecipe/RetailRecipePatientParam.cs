using System;
using ralraRex.RecipeAPI.Common.Enums;

namespace ralraRex.ARMBusinessLogic.RetailRecipe
{
    /// <summary>
    /// Запрос рецептов пациента: по рецепту, по пациенту (идентификатор, СНИЛС), по QR-коду рецепта
    /// или заказа; источник рецептов и учётные данные доступа к нему.
    /// </summary>
    public class RetailRecipePatientParam
    {
        public Guid RecipeGuid { get; set; }

        public ERecipeSource RecipeSource { get; set; }

        public string IdPatient { get; set; }

        public string Snils { get; set; }

        public string QRCode { get; set; }

        public string OrderQrCode { get; set; }

        public string Credential { get; set; }
    }
}
