/*
 * Data-access layer for deduction reasons in which each method calls one stored procedure through
 * CustomDataService, with typed SQL parameters taken from its arguments. Read methods map result
 * rows into objects with a loader. Get, List and ListByStore share a private loader that also
 * reads a reason's bound store types when exactly one reason comes back and another result set
 * follows. Writes run as non-queries, and Save copies the key left in its output parameter back
 * into the reason. Delete and Restore call the same procedure and differ only in a flag.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using ralraRex.ActDeduction.Client.DeductionReason.BusinessObject;
using ralraRex.MetaData.Server;

namespace ralraRex.ActDeduction.Client.DeductionReason.Server
{
    public class DeductionReasonBl
    {
        public List<BusinessObject.DeductionReason> List()
        {
            return CustomDataService
                .ExecStoredProc("pl_deduction_reason",
                                new[] {CustomDataService.CreateSqlParameter("@show_del", System.Data.SqlDbType.Bit, 1)})
                .AsCustomDataServiceReader<DeductionReasonLoader>().Collection;
        }

        /// <summary>
        /// The store-type key is sent as a uniqueidentifier. Results go through the same loader, so
        /// a single-row result may also carry bindings from a second result set.
        /// </summary>
        public List<BusinessObject.DeductionReason> ListByStore(Guid idStoreTypeGlobal)
        {
            return CustomDataService
                .ExecStoredProc("usp_deduction_reason_list_by_store_type",
                                new[]
                                    {
                                        CustomDataService.CreateNullableSqlParameter("@id_store_type_global",
                                                                                     System.Data.SqlDbType.UniqueIdentifier,
                                                                                     idStoreTypeGlobal)
                                    })
                .AsCustomDataServiceReader<DeductionReasonLoader>().Collection;
        }

        /// <summary>
        /// Non-positive ids short-circuit to null without a database call; the selection controls
        /// rely on this when they map a cleared value (id 0) to no reason.
        /// </summary>
        public BusinessObject.DeductionReason Get(int id)
        {
            if(id <= 0)
            {
                return null;
            }

            var list = CustomDataService
                .ExecStoredProc("usp_deduction_reason_get",
                                new[]
                                    {
                                        CustomDataService.CreateNullableSqlParameter("@id",
                                                                                     System.Data.SqlDbType.Int,
                                                                                     id)
                                    })
                .AsCustomDataServiceReader<DeductionReasonLoader>().Collection;

            // Anything other than exactly one row yields null. For example, zero rows or two rows
            // both return null rather than the first row.
            if(list.Count != 1)
            {
                return null;
            }

            return list[0];
        }

        /// <summary>
        /// Extends the generic collection loader with a second pass for bindings that runs only for
        /// a one-item collection, so multi-row lists leave BindedStoreTypes untouched.
        /// </summary>
        private class DeductionReasonLoader : GenericCollectionDataLoader<BusinessObject.DeductionReason>
        {
            protected override void InternalRead(SqlDataReader reader)
            {
                // Reads the first result set into Collection; the binding step below depends on
                // its count.
                base.InternalRead(reader);

                // NextResult moves the reader past the reason rows and is false when the procedure
                // returns no second set, in which case no bindings are read.
                if(Collection != null && Collection.Count == 1 && reader.NextResult())
                {
                    // Init and Read are called on the nested loader with the reader already
                    // positioned on the second result set.
                    _storeTypeLoader.Init(reader);
                    _storeTypeLoader.Read(this, new SqlDataReaderEventArgs(reader));
                    // Appends rather than replaces, so the bindings are added to whatever
                    // BindedStoreTypes already holds on the loaded object.
                    Collection[0].BindedStoreTypes.AddRange(_storeTypeLoader.Collection);
                }
            }

            /// <summary>
            /// There is one nested loader per DeductionReasonLoader instance.
            /// </summary>
            private readonly GenericCollectionDataLoader<DeductionReasonStoreType> _storeTypeLoader = new GenericCollectionDataLoader<DeductionReasonStoreType>();
        }

        /// <summary>
        /// Uses the plain generic loader, so rows map straight to DeductionReasonStoreType with no
        /// extra result-set handling; idStore is 0 when the module was built without a store.
        /// </summary>
        public List<DeductionReasonStoreType> StoreTypes(long idStore)
        {
            return CustomDataService
                .ExecStoredProc("usp_deduction_reason_store_type_list",
                                new[]
                                    {
                                        CustomDataService.CreateNullableSqlParameter("@id_store",
                                                                                     System.Data.SqlDbType.BigInt,
                                                                                     idStore)
                                    })
                .AsCustomDataServiceReader<GenericCollectionDataLoader<DeductionReasonStoreType>>().Collection;
        }

        public void Save(BusinessObject.DeductionReason reason)
        {
            // @id is InputOutput: the current Id goes in, and the procedure's value can be read
            // back after execution.
            var id = CustomDataService.CreateNullableSqlParameter("@id", System.Data.SqlDbType.Int, reason.Id);
            id.Direction = System.Data.ParameterDirection.InputOutput;

            CustomDataService
                .ExecStoredProc("usp_deduction_reason_save",
                                new[]
                                    {
                                        id,
                                        CustomDataService.CreateNullableSqlParameter("@name",
                                                                                     System.Data.SqlDbType.VarChar,
                                                                                     reason.Name),
                                         CustomDataService.CreateNullableSqlParameter("@code",
                                                                                     System.Data.SqlDbType.Int,
                                                                                     reason.Code)


                                    })
                .AsNonQuery();

            // Written back into the caller's object, so the reason carries whatever key the
            // procedure left in @id; the cast requires an int there.
            reason.Id = (int) id.Value;
        }

        /// <summary>
        /// Sends the reason's goods kinds as a single varchar taken from GoodsKindsString; the name
        /// and code are not saved here.
        /// </summary>
        public void UpdateGoodsKinds(BusinessObject.DeductionReason reason)
        {
            CustomDataService
                .ExecStoredProc("usp_deduction_reason_goods_kinds_update",
                                new[]
                                    {
                                        CustomDataService.CreateNullableSqlParameter("@id",
                                                                                     System.Data.SqlDbType.Int,
                                                                                     reason.Id),
                                        CustomDataService.CreateNullableSqlParameter("@goods_kinds",
                                                                                     System.Data.SqlDbType.VarChar,
                                                                                     reason.GoodsKindsString)
                                    })
                .AsNonQuery();
        }

        public void Delete(BusinessObject.DeductionReason reason)
        {
            CustomDataService
                .ExecStoredProc("usp_deduction_reason_del_restore",
                                new[]
                                    {
                                        CustomDataService.CreateNullableSqlParameter("@id",
                                                                                     System.Data.SqlDbType.Int,
                                                                                     reason.Id),
                                        CustomDataService.CreateSqlParameter("@deleting",
                                                                                     System.Data.SqlDbType.Bit,
                                                                                     true)
                                    })
                .AsNonQuery();
        }

        public void Restore(BusinessObject.DeductionReason reason)
        {
            CustomDataService
                .ExecStoredProc("usp_deduction_reason_del_restore",
                                new[]
                                    {
                                        CustomDataService.CreateNullableSqlParameter("@id",
                                                                                     System.Data.SqlDbType.Int,
                                                                                     reason.Id),
                                        CustomDataService.CreateSqlParameter("@deleting",
                                                                                     System.Data.SqlDbType.Bit,
                                                                                     false)
                                    })
                .AsNonQuery();
        }

        public void Bind(BusinessObject.DeductionReason reason, DeductionReasonStoreType storeType, bool bind)
        {
            CustomDataService
                .ExecStoredProc("usp_deduction_reason_bind_store_type",
                                new[]
                                    {
                                        CustomDataService.CreateNullableSqlParameter("@id",
                                                                                     System.Data.SqlDbType.Int,
                                                                                     reason.Id),
                                        CustomDataService.CreateNullableSqlParameter("@id_store_type_global",
                                                                                     System.Data.SqlDbType.UniqueIdentifier,
                                                                                     storeType.IdStoretypeGlobal),
                                        CustomDataService.CreateSqlParameter("@bind",
                                                                                     System.Data.SqlDbType.Bit,
                                                                                     bind)
                                    })
                .AsNonQuery();
        }
    }
}
