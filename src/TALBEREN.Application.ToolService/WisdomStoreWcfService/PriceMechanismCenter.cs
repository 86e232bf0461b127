/*
 * Manages V2 price systems, called saves: the system-recommended ones and those a customer owns. A
 * save's tree is its price-add category rows (mains), the gold-type price rows under each main,
 * and the fee interval rows under each gold row. Creating a save and restoring defaults both copy
 * a whole tree from a system or referenced save with fresh GUID keys inside one transaction.
 * Deletion removes fees, golds, mains and then the save, children before parents. Read methods
 * load the tree through GetAllAddPriceGolds, which stamps each gold row with its category ID, base
 * gold type and ordered fees, and the completeness checks build on that. A customer's active save
 * is stored on ClientCustomerMainEntity.
 */
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.DataBase.Repository;
using Learun.Util;
using Learun.Util.Common;
using TALBEREN.Application.ToolEntity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace TALBEREN.Application.ToolService.WisdomStoreWcfService
{
    /// <summary>
    /// 商城V2价格机制（价格体系、加价品类、成色金价与工费区间）
    /// </summary>
    public partial class PriceMechanismCenter
    {
        /// <summary>
        /// 自定义价格体系上限
        /// </summary>
        public const int MaxCustomSaveCount = 3;

        /// <summary>
        /// Each call builds a new repository from a new factory. Methods that need a transaction
        /// call BeginTrans on it and keep the returned repository for every later write.
        /// </summary>
        private IRepository Db()
        {
            return new RepositoryFactory().BaseRepository("WisdomStore");
        }

        #region 价格体系
        /// <summary>
        /// 获取客户可用的价格体系（系统推荐 + 客户自定义）
        /// </summary>
        /// <param name="customerId">客户ID</param>
        public Task<List<AddPriceSaveModel>> GetAddPriceSave(string customerId)
        {
            // System saves (SystemMark 1) are returned to every customer together with the
            // caller's own. The query runs synchronously, and the Task is already completed when
            // returned.
            var list = Db().FindList<ClientV2AddPriceSaveEntity>(t => t.SystemMark == 1 || t.CustomerId == customerId)
                .Select(ToModel)
                .ToList();
            return Task.FromResult(list);
        }

        /// <summary>
        /// 按ID获取价格体系
        /// </summary>
        public AddPriceSaveModel GetAddPriceSaveById(string addPriceSaveId)
        {
            var entity = Db().FindEntity<ClientV2AddPriceSaveEntity>(t => t.AddPriceSaveId == addPriceSaveId);
            // Returns null for an unknown ID.
            return entity == null ? null : ToModel(entity);
        }

        /// <summary>
        /// 获取价格体系引用的系统体系
        /// </summary>
        public AddPriceSaveModel GetReferenceAddPriceSave(string addPriceSaveId)
        {
            var save = Db().FindEntity<ClientV2AddPriceSaveEntity>(t => t.AddPriceSaveId == addPriceSaveId);
            // Returns null when the save is missing or references nothing. Only one level is
            // followed, and the referenced save is returned without looking at its own
            // ReferenceId.
            if (save == null || save.ReferenceId.IsEmpty())
            {
                return null;
            }
            return GetAddPriceSaveById(save.ReferenceId);
        }

        /// <summary>
        /// 生成新的价格体系：复制系统推荐体系（排序最前）的加价品类、成色金价与区间
        /// </summary>
        /// <returns>新价格体系ID</returns>
        public string GenerateAddPrice(GenerateAddPriceInput input, string customerId)
        {
            var db = Db();
            // Picks the system save with the lowest SortCode, with a null SortCode sorted last
            // through int.MaxValue. SortCodes 2, null and 1 choose the save with 1.
            var source = db.FindList<ClientV2AddPriceSaveEntity>(t => t.SystemMark == 1)
                .OrderBy(t => t.SortCode ?? int.MaxValue).FirstOrDefault();
            if (source == null)
            {
                throw new ExceptionApi(EnumCode.数据操作错误, "没有可引用的系统价格体系！");
            }
            // ReferenceId records the source save so GetReferenceAddPriceSave can find it later.
            // New customer saves start with SortCode 0 and SystemMark 0.
            var save = new ClientV2AddPriceSaveEntity
            {
                AddPriceSaveId = Guid.NewGuid().ToString(),
                CustomerId = customerId,
                SaveName = input.SaveName,
                SystemMark = 0,
                SortCode = 0,
                ReferenceId = source.AddPriceSaveId,
                CreateDate = DateTime.Now
            };
            // The returned transactional repository replaces db, so the save row and the whole
            // copied tree are written in one transaction. A failure while copying leaves no
            // partial save behind.
            db = db.BeginTrans();
            try
            {
                db.Insert(save);
                CopyPrices(db, source.AddPriceSaveId, save.AddPriceSaveId, customerId);
                db.Commit();
            }
            catch
            {
                // Rollback then a bare rethrow keeps the original exception and stack for the
                // caller.
                db.Rollback();
                throw;
            }
            return save.AddPriceSaveId;
        }

        /// <summary>
        /// 修改价格体系名称
        /// </summary>
        public bool UpdateSaveName(UpdateSaveNameInput input)
        {
            var db = Db();
            var save = db.FindEntity<ClientV2AddPriceSaveEntity>(t => t.AddPriceSaveId == input.AddPriceSaveId);
            // Returns false for an unknown ID. The single update needs no transaction, and false
            // is also returned when Update reports no affected row.
            if (save == null)
            {
                return false;
            }
            save.SaveName = input.SaveName;
            save.ModifyDate = DateTime.Now;
            return db.Update(save) > 0;
        }

        /// <summary>
        /// 删除价格体系及其加价品类、成色金价、区间
        /// </summary>
        public void DeleteAddPriceSave(string addPriceSaveId)
        {
            // All reads and deletes share one transaction.
            var db = Db().BeginTrans();
            try
            {
                // IDs are collected before any delete, because once the mains are gone the golds
                // and fees could no longer be found through them. Deleting children first leaves
                // no orphaned rows. An unknown save ID finds nothing, so every delete has nothing
                // to match.
                var mainIds = db.FindList<ClientV2AddPriceMainEntity>(t => t.AddPriceSaveId == addPriceSaveId).Select(t => t.ClientAddPriceId).ToList();
                var goldIds = db.FindList<ClientV2AddPriceGoldsEntity>(t => mainIds.Contains(t.ClientAddPriceId)).Select(t => t.ClientAddPriceGoldId).ToList();
                db.Delete<ClientAddPriceFeesEntity>(t => goldIds.Contains(t.ClientAddPriceGoldId));
                db.Delete<ClientV2AddPriceGoldsEntity>(t => mainIds.Contains(t.ClientAddPriceId));
                db.Delete<ClientV2AddPriceMainEntity>(t => t.AddPriceSaveId == addPriceSaveId);
                db.Delete<ClientV2AddPriceSaveEntity>(t => t.AddPriceSaveId == addPriceSaveId);
                db.Commit();
            }
            catch
            {
                db.Rollback();
                throw;
            }
        }

        /// <summary>
        /// 恢复默认：按引用的系统体系重置各成色金价与区间
        /// </summary>
        /// <returns>价格体系ID</returns>
        public string RestoreDefault(RestoreDefaultInput input, AddPriceSaveModel referenceMode)
        {
            var db = Db();
            // The save row is read before the transaction begins and is kept; only its tree is
            // removed, in the same child-first order as DeleteAddPriceSave.
            var save = db.FindEntity<ClientV2AddPriceSaveEntity>(t => t.AddPriceSaveId == input.AddPriceSaveId);
            db = db.BeginTrans();
            try
            {
                var mainIds = db.FindList<ClientV2AddPriceMainEntity>(t => t.AddPriceSaveId == input.AddPriceSaveId).Select(t => t.ClientAddPriceId).ToList();
                var goldIds = db.FindList<ClientV2AddPriceGoldsEntity>(t => mainIds.Contains(t.ClientAddPriceId)).Select(t => t.ClientAddPriceGoldId).ToList();
                db.Delete<ClientAddPriceFeesEntity>(t => goldIds.Contains(t.ClientAddPriceGoldId));
                db.Delete<ClientV2AddPriceGoldsEntity>(t => mainIds.Contains(t.ClientAddPriceId));
                db.Delete<ClientV2AddPriceMainEntity>(t => t.AddPriceSaveId == input.AddPriceSaveId);
                // Copies the reference save's tree into this same save ID. The copied mains take
                // the save's CustomerId, which is null when the save row was not found.
                CopyPrices(db, referenceMode.AddPriceSaveId, input.AddPriceSaveId, save?.CustomerId);
                // ModifyDate is touched only when the save row exists. The input ID is returned
                // either way.
                if (save != null)
                {
                    save.ModifyDate = DateTime.Now;
                    db.Update(save);
                }
                db.Commit();
            }
            catch
            {
                db.Rollback();
                throw;
            }
            return input.AddPriceSaveId;
        }

        /// <summary>
        /// 价格体系是否设置完整：每个加价品类都有成色金价，且每个成色金价都已按其金价类型设置
        /// </summary>
        /// <param name="addPriceSaveId">价格体系ID</param>
        /// <param name="four9ToThree9Mark">四九转三九客户（不计投资金条二共口）</param>
        public bool IsCompleteSetup(string addPriceSaveId, bool four9ToThree9Mark)
        {
            // An empty save ID is never complete.
            if (addPriceSaveId.IsEmpty())
            {
                return false;
            }
            // With four9ToThree9Mark set, the golds and the mains of this one price-add ID are
            // removed from both sides of the check, so their missing settings do not count.
            var golds = GetAllAddPriceGolds(addPriceSaveId)
                .Where(t => !(four9ToThree9Mark && t.PriceAddId == "ab71decb-957c-472f-a16a-99bc3a07b641"))
                .ToList();
            var mains = GetAddPriceMainList(addPriceSaveId)
                .Where(t => !(four9ToThree9Mark && t.PriceAddId == "ab71decb-957c-472f-a16a-99bc3a07b641"))
                .ToList();
            // Incomplete when the save has no mains or a main has no gold row. Mains A and B with
            // gold rows only under A give false.
            if (!mains.Any() || mains.Any(m => !golds.Any(g => g.ClientAddPriceId == m.ClientAddPriceId)))
            {
                return false;
            }
            // After that, every remaining gold row must pass IsGoldSet.
            return golds.All(IsGoldSet);
        }

        /// <summary>
        /// 启用价格体系
        /// </summary>
        public bool EnableMode(string customerId, string addPriceSaveId)
        {
            var db = Db();
            // Creates a customer row holding only the save settings when none exists; otherwise it
            // updates the active save and sets the mark to 1. The given ID is written as is,
            // without looking up the save.
            var customer = db.FindEntity<ClientCustomerMainEntity>(t => t.CustomerId == customerId);
            if (customer == null)
            {
                customer = new ClientCustomerMainEntity { CustomerId = customerId, ShopGoldPriceV2SetId = addPriceSaveId, ShopGoldPriceV2SetMark = 1, EnabledMark = 1, CreateDate = DateTime.Now };
                return db.Insert(customer) > 0;
            }
            customer.ShopGoldPriceV2SetId = addPriceSaveId;
            customer.ShopGoldPriceV2SetMark = 1;
            return db.Update(customer) > 0;
        }

        /// <summary>
        /// 获取客户启用的价格体系（未启用时为排序最前的系统推荐体系）
        /// </summary>
        /// <param name="customerId">客户ID</param>
        /// <param name="isCache">是否读缓存</param>
        public ClientCustomerMainEntity GetMode(string customerId, bool isCache = true)
        {
            var db = Db();
            // Never returns null. An unknown customer gives a new, unsaved entity carrying only
            // the customer ID.
            var customer = db.FindEntity<ClientCustomerMainEntity>(t => t.CustomerId == customerId)
                ?? new ClientCustomerMainEntity { CustomerId = customerId };
            // When no save is set, the first system save by SortCode (nulls last) is filled in on
            // the returned object only and not written back. The ID stays null only if no system
            // save exists.
            if (customer.ShopGoldPriceV2SetId.IsEmpty())
            {
                customer.ShopGoldPriceV2SetId = db.FindList<ClientV2AddPriceSaveEntity>(t => t.SystemMark == 1)
                    .OrderBy(t => t.SortCode ?? int.MaxValue).FirstOrDefault()?.AddPriceSaveId;
            }
            return customer;
        }
        #endregion

        #region 加价品类与成色金价
        /// <summary>
        /// 价格体系的加价品类
        /// </summary>
        public List<ClientV2AddPriceMainEntity> GetAddPriceMainList(string addPriceSaveId)
        {
            return Db().FindList<ClientV2AddPriceMainEntity>(t => t.AddPriceSaveId == addPriceSaveId).OrderBy(t => t.SortCode).ToList();
        }

        /// <summary>
        /// 价格体系的全部成色金价（带加价品类ID、基础金价名称与区间）
        /// </summary>
        public List<ClientV2AddPriceGoldsEntity> GetAllAddPriceGolds(string addPriceSaveId)
        {
            // Loads the tree level by level, with one query each for mains, golds, fees and all
            // gold-type settings, and joins them in memory, so the query count does not grow with
            // the number of rows.
            var db = Db();
            var mains = db.FindList<ClientV2AddPriceMainEntity>(t => t.AddPriceSaveId == addPriceSaveId).ToList();
            var mainIds = mains.Select(t => t.ClientAddPriceId).ToList();
            var golds = db.FindList<ClientV2AddPriceGoldsEntity>(t => mainIds.Contains(t.ClientAddPriceId)).ToList();
            var goldIds = golds.Select(t => t.ClientAddPriceGoldId).ToList();
            var fees = db.FindList<ClientAddPriceFeesEntity>(t => goldIds.Contains(t.ClientAddPriceGoldId)).ToList();
            var goldTypes = db.FindList<CommonV2GoldTypePriceAddEntity>().ToList();
            foreach (var gold in golds)
            {
                // First rather than FirstOrDefault is safe here, because each gold row was
                // selected through a main of this save, so a matching main always exists.
                gold.PriceAddId = mains.First(m => m.ClientAddPriceId == gold.ClientAddPriceId).PriceAddId;
                // The base gold type is matched by price-add ID and gold type ID, ignoring case,
                // and it is null when no setting matches.
                gold.GoldTypePriceBase = FindGoldType(goldTypes, gold.PriceAddId, gold.GoldTypeId)?.GoldTypePriceBase;
                // Fees are attached sorted by SortCode, which later interval lists rely on for
                // their order.
                gold.AddPriceFees = fees.Where(f => f.ClientAddPriceGoldId == gold.ClientAddPriceGoldId).OrderBy(f => f.SortCode).ToList();
            }
            return golds;
        }

        /// <summary>
        /// 金价设置品类列表（价格体系的加价品类，带是否设置完整）
        /// </summary>
        public List<BuyCategoryModel> GetProductCategorys(string addPriceSaveId, bool four9ToThree9Mark)
        {
            // Builds the same rows as GetProductCategorysToC: one BuyCategoryModel per main, using
            // the gold rows loaded here.
            var golds = GetAllAddPriceGolds(addPriceSaveId);
            return GetBuyCategorys(addPriceSaveId, golds);
        }

        /// <summary>
        /// 顾客端金价品类列表
        /// </summary>
        public List<BuyCategoryModel> GetProductCategorysToC(string addPriceSaveId)
        {
            return GetBuyCategorys(addPriceSaveId, GetAllAddPriceGolds(addPriceSaveId));
        }

        /// <summary>
        /// 系统加价品类
        /// </summary>
        public List<CommonV2PriceAddEntity> GetCommonV2PriceAddList()
        {
            // Disabled categories (EnabledMark 0) are excluded. The overload taking an ID list
            // filters this result further.
            return Db().FindList<CommonV2PriceAddEntity>(t => t.EnabledMark != 0).OrderBy(t => t.SortCode).ToList();
        }

        /// <summary>
        /// 品类子集：价格体系中某加价品类的各成色金价
        /// </summary>
        public List<CategorySubsetOutput> GetCategorySubset(CategorySubsetInput input)
        {
            // Gold type names come from a separate load of all gold-type settings.
            // GoldTypePriceBase is the value GetAllAddPriceGolds already stamped, and only gold
            // rows of the requested category are kept.
            var goldTypes = Db().FindList<CommonV2GoldTypePriceAddEntity>().ToList();
            return GetAllAddPriceGolds(input.AddPriceSaveId)
                .Where(t => t.PriceAddId == input.PriceAddId)
                .Select(t => new CategorySubsetOutput
                {
                    ClientAddPriceGoldId = t.ClientAddPriceGoldId,
                    ClientAddPriceId = t.ClientAddPriceId,
                    PriceAddId = t.PriceAddId,
                    GoldTypeId = t.GoldTypeId,
                    GoldTypeName = FindGoldType(goldTypes, t.PriceAddId, t.GoldTypeId)?.GoldTypeName,
                    GoldTypePriceBase = t.GoldTypePriceBase,
                    GoldPriceCategory = t.GoldPriceCategory,
                    GoldPriceUnitA = t.GoldPriceUnitA,
                    GoldPriceUnitB = t.GoldPriceUnitB,
                    PriceAddMode = t.PriceAddMode,
                    IsCompleteSetup = IsGoldSet(t)
                })
                .ToList();
        }

        /// <summary>
        /// 价格机制详情
        /// </summary>
        public PriceMechanismOutput GetPriceMechanism(PriceMechanismInput input)
        {
            var db = Db();
            var gold = db.FindEntity<ClientV2AddPriceGoldsEntity>(t => t.ClientAddPriceGoldId == input.ClientAddPriceGoldId);
            // Returns null for an unknown gold ID. A missing main leaves PriceAddId null, and the
            // gold type lookup then runs with a null category ID.
            if (gold == null)
            {
                return null;
            }
            var main = db.FindEntity<ClientV2AddPriceMainEntity>(t => t.ClientAddPriceId == gold.ClientAddPriceId);
            var goldType = FindGoldType(db.FindList<CommonV2GoldTypePriceAddEntity>().ToList(), main?.PriceAddId, gold.GoldTypeId);
            var fees = db.FindList<ClientAddPriceFeesEntity>(t => t.ClientAddPriceGoldId == gold.ClientAddPriceGoldId).OrderBy(t => t.SortCode).ToList();
            var output = new PriceMechanismOutput();
            // Mapper fills the output from the gold row first; the assignments after it override
            // the joined fields.
            CommonMethod.Mapper(gold, ref output);
            output.PriceAddId = main?.PriceAddId;
            output.GoldTypeName = goldType?.GoldTypeName;
            output.GoldTypePriceBase = goldType?.GoldTypePriceBase;
            // An empty GoldWeightJson gives an empty list. Otherwise the text is converted with
            // ToList<GoldWeightItem>.
            output.CostGramWeightList = gold.GoldWeightJson.IsEmpty() ? new List<GoldWeightItem>() : gold.GoldWeightJson.ToList<GoldWeightItem>();
            // The same ordered fee rows are split by FeeCategoryId 1, 2 and 3 into three lists, as
            // Intervals does in DataCenterV2.
            output.CostLaborList = ToIntervals(fees, 1);
            output.CostRateList = ToIntervals(fees, 2);
            output.CostAccessoriesList = ToIntervals(fees, 3);
            return output;
        }

        /// <summary>
        /// 修改价格机制：保存成色金价（为空的字段不改）并以新区间替换原区间
        /// </summary>
        /// <returns>成色金价设置主键</returns>
        public string UpdatePriceMechanism(ClientV2AddPriceGoldsEntity entity, List<PriceMechanismIntervalModel> intervals)
        {
            var db = Db();
            var gold = db.FindEntity<ClientV2AddPriceGoldsEntity>(t => t.ClientAddPriceGoldId == entity.ClientAddPriceGoldId);
            if (gold == null)
            {
                throw new ExceptionApi(EnumCode.数据操作错误, "价格机制不存在！");
            }
            // The parent main ID and the gold type are saved before mapping and restored after it,
            // so the caller's entity cannot move the row to another main or gold type.
            var keep = gold.ClientAddPriceId;
            var goldTypeId = gold.GoldTypeId;
            CommonMethod.Mapper(entity, ref gold);
            gold.ClientAddPriceId = keep;
            gold.GoldTypeId = goldTypeId;
            gold.ModifyDate = DateTime.Now;
            // Updating the gold row and replacing its fees share one transaction, so a failed
            // insert leaves both as they were.
            db = db.BeginTrans();
            try
            {
                db.Update(gold);
                // All old fee rows are deleted first, so an empty intervals list leaves the gold
                // row with no fees.
                db.Delete<ClientAddPriceFeesEntity>(t => t.ClientAddPriceGoldId == gold.ClientAddPriceGoldId);
                // Intervals without a SortCode are numbered 1, 2, 3 and so on among themselves.
                // SortCodes null, 5, null become 1, 5, 2, because a given SortCode does not
                // advance the counter.
                int sort = 0;
                foreach (var item in intervals)
                {
                    db.Insert(new ClientAddPriceFeesEntity
                    {
                        ClientAddPriceFeeId = Guid.NewGuid().ToString(),
                        ClientAddPriceGoldId = gold.ClientAddPriceGoldId,
                        FeeCategoryId = item.FeeCategoryId,
                        FeeCategoryMode = item.FeeCategoryMode,
                        Nickname = item.Nickname,
                        StartValue = item.StartValue,
                        EndValue = item.EndValue,
                        AddValue = item.AddValue,
                        Note = item.Note,
                        SortCode = item.SortCode ?? ++sort,
                        CreateDate = DateTime.Now
                    });
                }
                db.Commit();
            }
            catch
            {
                db.Rollback();
                throw;
            }
            return gold.ClientAddPriceGoldId;
        }

        /// <summary>
        /// 保存全局金价：修改已有成色金价的金价设置，补入未设置的成色金价
        /// </summary>
        public void UpdateGlobalGoldPrice(List<ClientV2AddPriceGoldsEntity> updateList, List<ClientV2AddPriceGoldsEntity> addList)
        {
            var db = Db().BeginTrans();
            try
            {
                // Only the three gold price fields and ModifyDate change on existing rows. IDs
                // that are not found are skipped without error.
                foreach (var item in updateList)
                {
                    var gold = db.FindEntity<ClientV2AddPriceGoldsEntity>(t => t.ClientAddPriceGoldId == item.ClientAddPriceGoldId);
                    if (gold == null)
                    {
                        continue;
                    }
                    gold.GoldPriceCategory = item.GoldPriceCategory;
                    gold.GoldPriceUnitA = item.GoldPriceUnitA;
                    gold.GoldPriceUnitB = item.GoldPriceUnitB;
                    gold.ModifyDate = DateTime.Now;
                    db.Update(gold);
                }
                // Rows without a main ID are skipped. The others are inserted as given, after a
                // new key and creation time are written onto the caller's objects, so callers can
                // read the new IDs afterwards.
                foreach (var item in addList.Where(t => t.ClientAddPriceId.IsNotEmpty()))
                {
                    item.ClientAddPriceGoldId = Guid.NewGuid().ToString();
                    item.CreateDate = DateTime.Now;
                    db.Insert(item);
                }
                db.Commit();
            }
            catch
            {
                db.Rollback();
                throw;
            }
        }

        /// <summary>
        /// 实时金价：价格体系的成色金价设置（金价设置值按金价类型取）
        /// </summary>
        /// <param name="addPriceSaveId">价格体系ID</param>
        /// <param name="priceAddIds">只取这些加价品类（为空取全部）</param>
        public List<RealTimeGoldPriceOutput> GetRealTimeGoldPrice(string addPriceSaveId, List<string> priceAddIds = null)
        {
            var db = Db();
            // All price-add categories, enabled or not, and all gold-type settings are loaded once
            // for in-memory lookups.
            var priceAdds = db.FindList<CommonV2PriceAddEntity>().ToList();
            var goldTypes = db.FindList<CommonV2GoldTypePriceAddEntity>().ToList();
            return GetAllAddPriceGolds(addPriceSaveId)
                .Where(t => priceAddIds == null || priceAddIds.Contains(t.PriceAddId))
                .Select(t =>
                {
                    var goldType = FindGoldType(goldTypes, t.PriceAddId, t.GoldTypeId);
                    var priceAdd = priceAdds.FirstOrDefault(p => p.BuyCategoryId == t.PriceAddId);
                    // PriceAddName joins the category name and the gold type name, and a missing
                    // name adds nothing, because C# concatenation treats null as empty.
                    // GoldPriceUnit takes UnitB when GoldPriceCategory is 2 and UnitA otherwise,
                    // or 0 if that one is null. SortCode is the category order times 100 plus the
                    // gold type order, so category 3 and gold type 7 give 307 and rows group by
                    // category first.
                    return new RealTimeGoldPriceOutput
                    {
                        PriceAddId = t.PriceAddId,
                        PriceAddName = priceAdd?.BuyCategoryName + goldType?.GoldTypeName,
                        GoldTypeId = t.GoldTypeId,
                        GoldTypeName = goldType?.GoldTypeName,
                        GoldTypePriceBase = t.GoldTypePriceBase,
                        GoldPriceCategory = t.GoldPriceCategory,
                        GoldPriceUnit = (t.GoldPriceCategory == 2 ? t.GoldPriceUnitB : t.GoldPriceUnitA) ?? 0,
                        PriceNameMark = t.PriceNameMark,
                        PriceAddMode = t.PriceAddMode,
                        SortCode = (priceAdd?.SortCode ?? 0) * 100 + (goldType?.SortCode ?? 0)
                    };
                })
                .OrderBy(t => t.SortCode)
                .ToList();
        }
        #endregion

        #region 私有
        /// <summary>
        /// Shared conversion for the list and single save lookups.
        /// </summary>
        private static AddPriceSaveModel ToModel(ClientV2AddPriceSaveEntity entity)
        {
            var model = new AddPriceSaveModel();
            CommonMethod.Mapper(entity, ref model);
            return model;
        }

        /// <summary>
        /// Set means category 2 with UnitB present, or category 1 with UnitA present; any other
        /// category, including null, is not set. Category 1 with only UnitB present is not set.
        /// </summary>
        private static bool IsGoldSet(ClientV2AddPriceGoldsEntity gold)
        {
            return gold.GoldPriceCategory == 2 ? gold.GoldPriceUnitB.HasValue : gold.GoldPriceCategory == 1 && gold.GoldPriceUnitA.HasValue;
        }

        /// <summary>
        /// Both IDs are compared ignoring case. Null and empty gold type IDs count as equal, while
        /// a null price-add ID matches only a setting whose price-add ID is null.
        /// </summary>
        private static CommonV2GoldTypePriceAddEntity FindGoldType(List<CommonV2GoldTypePriceAddEntity> goldTypes, string priceAddId, string goldTypeId)
        {
            return goldTypes.FirstOrDefault(g => string.Equals(g.PriceAddId, priceAddId, StringComparison.OrdinalIgnoreCase)
                && string.Equals(g.GoldTypeId ?? "", goldTypeId ?? "", StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Keeps the order of the incoming fees, which callers have already sorted by SortCode.
        /// </summary>
        private static List<PriceMechanismIntervalModel> ToIntervals(List<ClientAddPriceFeesEntity> fees, int feeCategoryId)
        {
            return fees.Where(t => t.FeeCategoryId == feeCategoryId).Select(t =>
            {
                var model = new PriceMechanismIntervalModel();
                CommonMethod.Mapper(t, ref model);
                return model;
            }).ToList();
        }

        /// <summary>
        /// Yields one row per main of the save, in main SortCode order. Each row's category name
        /// and CategoryId come from an exact-case lookup, and CategoryId falls back to 0 when the
        /// category is missing.
        /// </summary>
        private List<BuyCategoryModel> GetBuyCategorys(string addPriceSaveId, List<ClientV2AddPriceGoldsEntity> golds)
        {
            var priceAdds = Db().FindList<CommonV2PriceAddEntity>().ToList();
            return GetAddPriceMainList(addPriceSaveId).Select(m =>
            {
                var priceAdd = priceAdds.FirstOrDefault(p => p.BuyCategoryId == m.PriceAddId);
                var mainGolds = golds.Where(g => g.ClientAddPriceId == m.ClientAddPriceId).ToList();
                // SortCode falls back to the category's order when the main has none.
                // PriceNameMark is 1 if any gold row under the main has it, and a main with no
                // gold rows is never complete.
                return new BuyCategoryModel
                {
                    ClientAddPriceId = m.ClientAddPriceId,
                    AddPriceSaveId = m.AddPriceSaveId,
                    PriceAddId = m.PriceAddId,
                    BuyCategoryName = priceAdd?.BuyCategoryName,
                    CategoryId = priceAdd?.CategoryId ?? 0,
                    SortCode = m.SortCode ?? priceAdd?.SortCode,
                    GoldTypeIdMark = priceAdd?.GoldTypeIdMark,
                    PriceNameMark = mainGolds.Any(g => g.PriceNameMark == 1) ? 1 : 0,
                    IsCompleteSetup = mainGolds.Any() && mainGolds.All(IsGoldSet)
                };
            }).ToList();
        }

        /// <summary>
        /// 复制价格体系的加价品类、成色金价与区间（新主键）
        /// </summary>
        private static void CopyPrices(IRepository db, string fromSaveId, string toSaveId, string customerId)
        {
            // Walks the source tree main by main, querying golds per main and fees per gold. Each
            // copy gets a new GUID and is linked to its newly inserted parent, so source and copy
            // share no keys. The caller owns the transaction on db.
            var mains = db.FindList<ClientV2AddPriceMainEntity>(t => t.AddPriceSaveId == fromSaveId).ToList();
            foreach (var main in mains)
            {
                var golds = db.FindList<ClientV2AddPriceGoldsEntity>(t => t.ClientAddPriceId == main.ClientAddPriceId).ToList();
                var newMain = new ClientV2AddPriceMainEntity();
                CommonMethod.Mapper(main, ref newMain);
                newMain.ClientAddPriceId = Guid.NewGuid().ToString();
                newMain.AddPriceSaveId = toSaveId;
                // Copied mains take the target customer in place of the source's.
                newMain.CustomerId = customerId;
                newMain.CreateDate = DateTime.Now;
                db.Insert(newMain);
                foreach (var gold in golds)
                {
                    var fees = db.FindList<ClientAddPriceFeesEntity>(t => t.ClientAddPriceGoldId == gold.ClientAddPriceGoldId).ToList();
                    var newGold = new ClientV2AddPriceGoldsEntity();
                    CommonMethod.Mapper(gold, ref newGold);
                    newGold.ClientAddPriceGoldId = Guid.NewGuid().ToString();
                    newGold.ClientAddPriceId = newMain.ClientAddPriceId;
                    newGold.CreateDate = DateTime.Now;
                    // Copied golds get a new creation time and no modification time.
                    newGold.ModifyDate = null;
                    db.Insert(newGold);
                    foreach (var fee in fees)
                    {
                        // Only a fee's key and parent link are reset; unlike mains and golds,
                        // CreateDate is not assigned here.
                        var newFee = new ClientAddPriceFeesEntity();
                        CommonMethod.Mapper(fee, ref newFee);
                        newFee.ClientAddPriceFeeId = Guid.NewGuid().ToString();
                        newFee.ClientAddPriceGoldId = newGold.ClientAddPriceGoldId;
                        db.Insert(newFee);
                    }
                }
            }
        }
        #endregion
    }

    public partial class PriceMechanismCenter
    {
        /// <summary>
        /// 客户可用的附加费（金料类别）列表：公共项与客户自有项
        /// </summary>
        /// <param name="customerId">门店客户ID</param>
        public List<CommonV2PriceAddModel> GetCommonV2PriceAddList(string customerId)
        {
            // The customer filter is sent to StoreCommonPriceAddBLL as JSON. PriceAddId and
            // PriceAddName are carried into BuyCategoryId and BuyCategoryName, together with
            // PriceMechanismId.
            return new StoreCommonPriceAddBLL().GetList(new { CustomerId = customerId }.ToJson())
                .Select(t => new CommonV2PriceAddModel { BuyCategoryId = t.PriceAddId, BuyCategoryName = t.PriceAddName, PriceMechanismId = t.PriceMechanismId })
                .ToList();
        }
    }
}
