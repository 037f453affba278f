/*
 * Builds the pharmacy directory for the discount program from a stored procedure and writes it as
 * an XML file to a temporary local folder. It then uploads that file to the remote server and
 * moves it into the permanent local folder. Execute runs these stages in this order and stops at
 * the first failure while loading, saving or uploading, logging the error and raising Progress
 * with the same text. A failed move is reported the same way but does not stop the run. The
 * settings are then written back to their config file.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.UpdateServer.Tasks.ExportDiscountIBM
{
    public class ExportDiscountIBMPharmacyDirectoryTask: ITask
    {
        /// <summary>
        /// Supplies the query parameter, file naming, folders and upload credentials. It is also
        /// saved at the end of Execute.
        /// </summary>
        private readonly ExportDiscountIBMPharmacyDirectoryTaskSettings exportDiscountIBMPharmacyDirectoryTaskSettings;
            
        public ExportDiscountIBMPharmacyDirectoryTask(ExportDiscountIBMPharmacyDirectoryTaskSettings exportDiscountIBMPharmacyDirectoryTaskSettings)
        {
            this.exportDiscountIBMPharmacyDirectoryTaskSettings = exportDiscountIBMPharmacyDirectoryTaskSettings;
        }

        public void Execute()
        {
            // DateTime.Now is read only once, so the temporary, server and final paths all use the
            // same name even if the run crosses midnight. For example, prefix AB and chain code C1
            // give AB_C1_, then the eight-digit local date, then .xml.
            string fileName = $"{exportDiscountIBMPharmacyDirectoryTaskSettings.FileNamePrefix}_{exportDiscountIBMPharmacyDirectoryTaskSettings.ChainCode}_{DateTime.Now:yyyyMMdd}.xml";
            // Folder and name are joined with a forward slash, and the folder setting is used as
            // it stands.
            string localTempFilePath = $"{exportDiscountIBMPharmacyDirectoryTaskSettings.LocalTemporarySaveDirectory}/{fileName}";
            string serverFilePath = $"{exportDiscountIBMPharmacyDirectoryTaskSettings.ServerSaveDirectory}/{fileName}";
            
            PHARMACIES pharmacies = null;
            try
            {
                 // Database or mapping errors end the run here, before any file is created. The
                 // return keeps the null pharmacies from reaching LocalSave.
                 pharmacies = GetPharmacyDirectory();
                 Logger.Info($"Список аптечных организаций успешно загружен");
            }
            catch (Exception e)
            {
                var result = $"Ошибка! При попытке загрузить список аптечных организаций возникло исключение: {e.Message}";
                Logger.Error(result);
                OnProgress(new TaskProgressEventArgs(result));
                return;
            }
            
            ExportDiscountIBMFileActions fileActions = new ExportDiscountIBMFileActions();
            try
            {
                // The file goes to the temporary folder first. A failed upload returns before the
                // move, so the file then stays in the temporary folder.
                fileActions.LocalSave(pharmacies, localTempFilePath);
                Logger.Info($"Список аптечных организаций успешно сохранен в {localTempFilePath}");

            }
            catch (Exception e)
            {
                var result = $"Ошибка! При попытке сохранить список аптечных организаций в {localTempFilePath} возникло исключение: {e.Message}";
                Logger.Error(result);
                OnProgress(new TaskProgressEventArgs(result));
                return;
            }
            
            try
            {
                fileActions.SendFileToServer(localTempFilePath, serverFilePath, exportDiscountIBMPharmacyDirectoryTaskSettings.Host, exportDiscountIBMPharmacyDirectoryTaskSettings.Port, exportDiscountIBMPharmacyDirectoryTaskSettings.Username, exportDiscountIBMPharmacyDirectoryTaskSettings.Password, exportDiscountIBMPharmacyDirectoryTaskSettings.PrivateKeyPath);
                Logger.Info($"Файл {localTempFilePath} успешно загружен на сервер");
            }
            catch (Exception e)
            {
                var result = $"Ошибка! При попытке загрузить файл {localTempFilePath} на сервер возникло исключение: {e.Message}";
                Logger.Error(result);
                OnProgress(new TaskProgressEventArgs(result));
                return;
            }
            
            // Built only after a successful upload, so the permanent folder only receives files
            // that were sent.
            string localFilePath = $"{exportDiscountIBMPharmacyDirectoryTaskSettings.LocalSaveDirectory}/{fileName}";
            try
            {
            
                fileActions.Move(localTempFilePath, localFilePath);
                Logger.Info($"Файл {localTempFilePath} успешно перенесен из временной директории в {localFilePath}");
            }
            catch (Exception e)
            {
                var result = $"Ошибка! При попытке перенести файл {localTempFilePath} из временной директории в {localFilePath} возникло исключение: {e.Message}";
                Logger.Error(result);
                // No return here: a failed move is reported but still falls through to SaveConfig.
                OnProgress(new TaskProgressEventArgs(result));
            }
            
            // Writes the current settings back to configPath. Save errors are only logged inside
            // SaveConfig.
            exportDiscountIBMPharmacyDirectoryTaskSettings.SaveConfig();
        }

        /// <summary>
        /// Возвращает справочник аптечных организаций
        /// </summary>
        /// <returns></returns>
        private PHARMACIES GetPharmacyDirectory()
        {
            DataRowCollection pharmacyDirectory = null;

            // The connection and command are disposed when these blocks end. The DataSet keeps its
            // rows in memory, so they stay usable below.
            using (CustomDataService dataService = new CustomDataService())
            {
                using (SqlCommand cmd = new SqlCommand("DISCOUNT2_PHARMACY_DIRECTORY_LOAD"))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    // The configured attribute name is the only parameter sent to the stored
                    // procedure.
                    cmd.Parameters.AddWithValue("@attribute_name", exportDiscountIBMPharmacyDirectoryTaskSettings.AttributeName);
                    dataService.OpenConnection();
                    DataSet ds = dataService.ExecuteDataSet(cmd);

                    // Only the first result table is used; any further tables are ignored.
                    pharmacyDirectory = ds.Tables[0].Rows;
                }
            }

            List<PHARMACY> pharmacies = new List<PHARMACY>();
            
            // Exactly one PHARMACY is added per row, so COUNT below matches the list length.
            for (int i = 0; i < pharmacyDirectory.Count; i++)
            {
                var legalEntity = Utils.GetString(pharmacyDirectory[i]["LEGALENTITY"]);
                var num = Utils.GetString(pharmacyDirectory[i]["NUM"]);
                var name = Utils.GetString(pharmacyDirectory[i]["NAME"]);
                var city = Utils.GetString(pharmacyDirectory[i]["CITY"]);
                var address = Utils.GetString(pharmacyDirectory[i]["ADDRESS"]);
                var metro = Utils.GetString(pharmacyDirectory[i]["METRO"]);
                var contactPerson = Utils.GetString(pharmacyDirectory[i]["CONTACTPERSON"]);
                var phones = Utils.GetString(pharmacyDirectory[i]["PHONES"]);
                var workTime = Utils.GetString(pharmacyDirectory[i]["WORKTIME"]);
                var description = Utils.GetString(pharmacyDirectory[i]["DESCRIPTION"]);
                
                // Nulls become empty strings, and each field is cut to a fixed maximum length:
                // CODE 20, INN 15, NAME and ADDRESS 100, CITY 40, PHONES 80, CONTACTPERSON 120,
                // DESCRIPTION 200, the rest 60. For example, a 130-character NAME keeps its first
                // 100 characters.
                pharmacies.Add(new PHARMACY()
                {
                    CODE = Truncate(Utils.GetString(pharmacyDirectory[i]["CODE"]) ?? string.Empty, 20),
                    INN = Truncate(Utils.GetString(pharmacyDirectory[i]["INN"]) ?? string.Empty, 15),
                    LEGALENTITY = legalEntity != null ? Truncate(legalEntity, 60) : string.Empty,
                    NUM = num != null ? Truncate(num, 60) : string.Empty,
                    NAME = name != null ? Truncate(name, 100) : string.Empty,
                    CITY = city != null ? Truncate(city, 40) : string.Empty,
                    ADDRESS = address != null ? Truncate(address, 100) : string.Empty,
                    METRO = metro != null ? Truncate(metro, 60) : string.Empty,
                    CONTACTPERSON = contactPerson != null ? Truncate(contactPerson, 120) : string.Empty,
                    PHONES = phones != null ? Truncate(phones, 80) : string.Empty,
                    WORKTIME = workTime != null ? Truncate(workTime, 60) : string.Empty,
                    DESCRIPTION = description != null ? Truncate(description, 200) : string.Empty
                });
            }

            return new PHARMACIES
            {
                CHAINCODE = Truncate(exportDiscountIBMPharmacyDirectoryTaskSettings.ChainCode, 20), 
                COUNT = pharmacyDirectory.Count,
                PHARMACY = pharmacies
            };
        }

        /// <summary>
        /// Обрезает строку до указанной длины
        /// </summary>
        private static string Truncate(string value, int maxLength)
        {
            // Reads value.Length, which is why the row fields are replaced with empty strings when
            // null before this call. For example, "ABCDEFGH" with maxLength 5 gives "ABCDE", and
            // strings of 5 or fewer characters come back unchanged.
            return value.Length > maxLength ? value.Substring(0, maxLength) : value;
        }
        
        /// <summary>
        /// In Execute it is raised only from the failure branches, each time with the message that
        /// was logged.
        /// </summary>
        public event Action<TaskProgressEventArgs> Progress;

        private void OnProgress(TaskProgressEventArgs e)
        {
            // The null-conditional call skips the raise when no handler is attached.
            Progress?.Invoke(e);
        }
        
        /// <summary>
        /// Nothing to release: database objects are disposed inside GetPharmacyDirectory, and no
        /// other resources are held.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
