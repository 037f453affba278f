using System.Collections.Generic;

using ralraRex.Replication;

namespace ReplicationLib.ClassUtils
{
    /// <summary>
    /// Перегруженный для нужд репликации 
    /// Массово выгрузить данные во временную таблицу
    /// </summary>
    public class ExportIEnumerableToTempTable<T> : ExportIEnumerableToTempTableBase<T>
    {
        /// <summary>
        /// Список свойств, которые будут экспортируемы из класса
        /// </summary>
        static readonly string[] mFieldNameList = new string[]
        {
         "FileName",                                            //FILE_NAME nvarchar(100)	Unchecked
         "IsOK",                                                //ISOK_EXTERNALDOC bigint	Unchecked
         "IsResponce",                                          //RESPONSE_REQUEST bigint	Unchecked
         "Model",                                               //MODEL int	Unchecked
         "GlobalCodeFrom",                                      //FROM_GLOBAL_CODE_EXTERNALDOC nvarchar(64)	Checked
         "GlobalCodeFromNetwork",                               //FROM_GLOBAL_CODE_INTERNALDOC nvarchar(64)	Checked
         "GlobalCodeTo",                                        //TO_GLOBAL_CODE nvarchar(64)	
         "RestsDate",                                           //DATE_REST datetime	Unchecked
         "SessionNumber",                                       //SESSION_NUMBER int/  этот параметр SESSION_NUMBER, требуемый для получения реальных остатков.
       };


        /// <summary>
        /// All three exporters use the shared ReplicationConnection and a 120-second bulk-copy
        /// timeout; they differ only in the field list and table names.
        /// </summary>
        public ExportIEnumerableToTempTable(IEnumerable<T> aSourceDataList)
            : base(aSourceDataList,
                  ReplicationConnection.Connection,
                 "#FileSessionList",
                  mFieldNameList,
                  120,
                 "_FileSessionList"
                 )
        { }
    }


    /// <summary>
    /// Перегруженный для нужд репликации 
    /// Массово выгрузить данные во временную таблицу
    /// </summary>
    public class ExportIEnumerableToTempTableNetwork<T> : ExportIEnumerableToTempTableBase<T>
    {
        /// <summary>
        /// Список свойств, которые будут экспортируемы из класса
        /// </summary>
        static readonly string[] mFieldNameList = new string[]
        {
         "FileName",                                            //FILE_NAME nvarchar(100)	Unchecked
         "IsOK",                                                //ISOK_EXTERNALDOC bigint	Unchecked
         "IsResponce",                                          //RESPONSE_REQUEST bigint	Unchecked
         "Model",                                               //MODEL int	Unchecked
         "GlobalCodeFrom",                                      //FROM_GLOBAL_CODE_EXTERNALDOC nvarchar(64)	Checked
         "GlobalCodeFromNetwork",                               //FROM_GLOBAL_CODE_INTERNALDOC nvarchar(64)	Checked
         "GlobalCodeTo",                                        //TO_GLOBAL_CODE nvarchar(64)	
         "RestsDate",                                           //DATE_REST datetime	Unchecked
         "SessionNumber",                                       //SESSION_NUMBER int/  этот параметр SESSION_NUMBER, требуемый для получения реальных остатков.
       };


        /// <summary>
        /// Uses the same table name as ExportIEnumerableToTempTable, so running both on one
        /// connection makes the second drop and replace the first's #FileSessionList.
        /// </summary>
        public ExportIEnumerableToTempTableNetwork(IEnumerable<T> aSourceDataList)
            : base(aSourceDataList,
                  ReplicationConnection.Connection,
                 "#FileSessionList",
                  mFieldNameList,
                  120,
                 "_FileSessionList"
                 )
        { }
    }




    /// <summary>
    /// Перегруженный для нужд репликации 
    /// Массово выгрузить данные во временную таблицу
    /// </summary>
    public class ExportIEnumerableToTempTableRespBody<T> : ExportIEnumerableToTempTableBase<T>
    {
        /// <summary>
        /// Список свойств, которые будут экспортируемы из класса
        /// </summary>
        static readonly string[] mFieldNameList = new string[]
        {
         "FileName",                                            //FILE_NAME nvarchar(100)	Unchecked
         "IsOK",                                                //ISOK_EXTERNALDOC bigint	Unchecked
         "IsResponce",                                          //RESPONSE_REQUEST bigint	Unchecked
         "Model",                                               //MODEL int	Unchecked
         "GlobalCodeFrom",                                      //FROM_GLOBAL_CODE_EXTERNALDOC nvarchar(64)	Checked
         "GlobalCodeFromNetwork",                               //FROM_GLOBAL_CODE_INTERNALDOC nvarchar(64)	Checked
         "GlobalCodeTo",                                        //TO_GLOBAL_CODE nvarchar(64)	
         "SessionNumber",                                       //SESSION_NUMBER int/  этот параметр SESSION_NUMBER, требуемый для получения реальных остатков.
         "RespBody",
       };


        /// <summary>
        /// Writes to #FileSessionRespList. Its field list has no RestsDate but adds RespBody, which
        /// becomes nvarchar(max) when it is a string.
        /// </summary>
        public ExportIEnumerableToTempTableRespBody(IEnumerable<T> aSourceDataList)
            : base(aSourceDataList,
                  ReplicationConnection.Connection,
                 "#FileSessionRespList",
                  mFieldNameList,
                  120,
                 "_FileSessionRespList"
                 )
        { }
    }

}
