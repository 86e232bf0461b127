/*
 * Converts each selected customer's existing price-add settings into a new named sale-price scheme
 * and saves them in pages of twenty customers. Customers come from ClientV2AddPriceMainBLL: either
 * everyone except the excluded login names, or only the listed login names. For each page the
 * method loads the old price-add rows, their batch fee ranges and the shop search settings, then
 * builds one save per customer whose main rows are copied from a shared template. A hard-coded
 * mapping table, joined to those main rows, decides which gold rows and fee rows are created. Each
 * page is written with SaveBatch and the collecting lists are reset before the next page, and any
 * exception is caught and recorded on the returned result.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolService.WisdomStore;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.DataBase.Repository;
using Learun.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;

namespace TALBEREN.Application.ToolWcfService
{
   public partial class ZJCommonInfo
    {
        /// <summary>
        /// 添加加金价方案
        /// </summary>
        public ResEntity TransfAccountAddPriceGold(ReqAccountTransfModel data)
        {
            // Upper bound of the weight range given to every accessory fee row built further down,
            // whose range always runs from 0 to this value.
            int IncomeEaringsMaxGoldWeight = 9999;
            // Returned to the caller on every path; Msg is set here only when validation fails,
            // and the catch block reports errors through Error.
            ResValueEntity<string> output = new ResValueEntity<string>();
            try
            {
                // Both the request object and its SaveName are required, because SaveName becomes
                // the name of every save created for every customer in the run. Returning early
                // here also keeps the catch block from serializing a null request.
                if (data == null || data.SaveName.IsEmpty())
                {
                    output.Msg = "请求数据或名称不能为空！";
                    return output;
                }
                // Each row maps an old price-add id (OldPriceAddId) to a new price-add id plus one
                // gold type. An old id can feed several new ids, and a new id can repeat with
                // different GoldTypeId values. Rows with an empty GoldTypeId produce gold rows
                // with an empty gold type. Every row has GoldTypeIdMark 1, so the join below
                // always copies GoldTypeId as it stands.
                List<AddPriceGoldModel> addPriceGolds = new List<AddPriceGoldModel>()
                {
                    new(){OldPriceAddId = "13E84753-7210-434D-A11F-CD8F72AB07E9",  PriceAddId = "064cc2dd-0b62-4537-8abb-5bdc291a93f6",  PriceAddName = "18K金", GoldTypeIdMark = 1,  GoldTypeId = "", GoldTypePriceAddName = "", SortCode = 90},
                    new(){OldPriceAddId = "8B06D35C-B666-4C64-BB70-0EEEB3AB9C38",  PriceAddId = "0e27b574-1dc5-4e88-86b6-37d32ad2fca2",  PriceAddName = "精品黄金", GoldTypeIdMark = 1,  GoldTypeId = "757a4843-cb4e-4790-ad3e-df9bc762fce9", GoldTypePriceAddName = "足金999", SortCode = 72},
                    new(){OldPriceAddId = "612AB89F-1E01-4A9D-9A50-814495AFB8DC",  PriceAddId = "0e27b574-1dc5-4e88-86b6-37d32ad2fca2",  PriceAddName = "精品黄金", GoldTypeIdMark = 1,  GoldTypeId = "93ba8aac-5f13-4d3c-8e41-448189de4f12", GoldTypePriceAddName = "足金999.9", SortCode = 73},
                    new(){OldPriceAddId = "2258E51C-9EB1-4363-9708-ED1A92E78761",  PriceAddId = "0e27b574-1dc5-4e88-86b6-37d32ad2fca2",  PriceAddName = "精品黄金", GoldTypeIdMark = 1,  GoldTypeId = "60e752f4-5180-432a-a1a7-44f2d1971fcc", GoldTypePriceAddName = "足金999.99", SortCode = 74},
                    new(){OldPriceAddId = "87E15BA9-B3FC-4C35-B802-53866D4B6BCB",  PriceAddId = "13866051-4424-4888-b67d-7c3ce940f997",  PriceAddName = "礼品", GoldTypeIdMark = 1,  GoldTypeId = "75a338f5-0cce-4815-bc13-137efe216164", GoldTypePriceAddName = "足金", SortCode = 171},
                    new(){OldPriceAddId = "87E15BA9-B3FC-4C35-B802-53866D4B6BCB",  PriceAddId = "13866051-4424-4888-b67d-7c3ce940f997",  PriceAddName = "礼品", GoldTypeIdMark = 1,  GoldTypeId = "757a4843-cb4e-4790-ad3e-df9bc762fce9", GoldTypePriceAddName = "足金999", SortCode = 172},
                    new(){OldPriceAddId = "8B06D35C-B666-4C64-BB70-0EEEB3AB9C38",  PriceAddId = "317be886-9185-4d69-91f2-eb27de00bd44",  PriceAddName = "足金999", GoldTypeIdMark = 1,  GoldTypeId = "", GoldTypePriceAddName = "", SortCode = 1},
                    new(){OldPriceAddId = "5235E0F6-2772-484D-88BD-97646FBDE868",  PriceAddId = "3526195a-ee15-49fb-bb87-648bc468fdd3",  PriceAddName = "摆件", GoldTypeIdMark = 1,  GoldTypeId = "75a338f5-0cce-4815-bc13-137efe216164", GoldTypePriceAddName = "足金", SortCode = 161},
                    new(){OldPriceAddId = "5235E0F6-2772-484D-88BD-97646FBDE868",  PriceAddId = "3526195a-ee15-49fb-bb87-648bc468fdd3",  PriceAddName = "摆件", GoldTypeIdMark = 1,  GoldTypeId = "757a4843-cb4e-4790-ad3e-df9bc762fce9", GoldTypePriceAddName = "足金999", SortCode = 162},
                    new(){OldPriceAddId = "5235E0F6-2772-484D-88BD-97646FBDE868",  PriceAddId = "3526195a-ee15-49fb-bb87-648bc468fdd3",  PriceAddName = "摆件", GoldTypeIdMark = 1,  GoldTypeId = "93ba8aac-5f13-4d3c-8e41-448189de4f12", GoldTypePriceAddName = "足金999.9", SortCode = 163},
                    new(){OldPriceAddId = "BBC4D3C3-3A8E-4090-8482-B2661927ACFC",  PriceAddId = "3eeb217f-6024-4f9f-8fb7-1bdb46172c47",  PriceAddName = "投资金条", GoldTypeIdMark = 1,  GoldTypeId = "93ba8aac-5f13-4d3c-8e41-448189de4f12", GoldTypePriceAddName = "足金999.9", SortCode = 111},
                    new(){OldPriceAddId = "270D007E-DD16-46D4-93C6-9E35EA12D396",  PriceAddId = "3eeb217f-6024-4f9f-8fb7-1bdb46172c47",  PriceAddName = "投资金条", GoldTypeIdMark = 1,  GoldTypeId = "482b8931-0f1a-43a9-9aa0-b4e295a1878a", GoldTypePriceAddName = "足铂999", SortCode = 115},
                    new(){OldPriceAddId = "DF63F11A-EE87-466A-94E0-AB94EB668466",  PriceAddId = "45eb76f9-c003-4f16-94f4-236dc2ac8af7",  PriceAddName = "螺钿", GoldTypeIdMark = 1,  GoldTypeId = "757a4843-cb4e-4790-ad3e-df9bc762fce9", GoldTypePriceAddName = "足金999", SortCode = 82},
                    new(){OldPriceAddId = "DF63F11A-EE87-466A-94E0-AB94EB668466",  PriceAddId = "45eb76f9-c003-4f16-94f4-236dc2ac8af7",  PriceAddName = "螺钿", GoldTypeIdMark = 1,  GoldTypeId = "93ba8aac-5f13-4d3c-8e41-448189de4f12", GoldTypePriceAddName = "足金999.9", SortCode = 83},
                    new(){OldPriceAddId = "87E15BA9-B3FC-4C35-B802-53866D4B6BCB",  PriceAddId = "50713463-af03-420b-a995-4a56a039c178",  PriceAddName = "珍珠", GoldTypeIdMark = 1,  GoldTypeId = "", GoldTypePriceAddName = "", SortCode = 300},
                    new(){OldPriceAddId = "87E15BA9-B3FC-4C35-B802-53866D4B6BCB",  PriceAddId = "5fc94616-7b5c-42b9-8f9e-6f3eecb8c0bc",  PriceAddName = "包装盒", GoldTypeIdMark = 1,  GoldTypeId = "", GoldTypePriceAddName = "", SortCode = 400},
                    new(){OldPriceAddId = "93AD5161-6AC7-4218-B3B1-1DD899EA3082",  PriceAddId = "6147f8ca-01f2-47a4-9446-a29796fdc3ea",  PriceAddName = "K红",GoldTypeIdMark = 1,  GoldTypeId = "", GoldTypePriceAddName = "", SortCode = 200},
                    new(){OldPriceAddId = "2258E51C-9EB1-4363-9708-ED1A92E78761",  PriceAddId = "61ebcd3f-1d85-4272-8c08-44293e6098c1",  PriceAddName = "足金999.99", GoldTypeIdMark = 1,  GoldTypeId = "", GoldTypePriceAddName = "", SortCode = 30},
                    new(){OldPriceAddId = "93AD5161-6AC7-4218-B3B1-1DD899EA3082",  PriceAddId = "6203f0a6-60e2-419a-9888-d8f71a359997",  PriceAddName = "黄金黄", GoldTypeIdMark = 1,  GoldTypeId = "", GoldTypePriceAddName = "", SortCode = 230},
                    new(){OldPriceAddId = "1C8B6C53-C418-4D0D-93FF-95B39574186D",  PriceAddId = "6c124cbc-9f4b-4cf6-ba7a-026a70d0547a",  PriceAddName = "5G黄金", GoldTypeIdMark = 1,  GoldTypeId = "75a338f5-0cce-4815-bc13-137efe216164", GoldTypePriceAddName = "足金", SortCode = 51},
                    new(){OldPriceAddId = "1C8B6C53-C418-4D0D-93FF-95B39574186D",  PriceAddId = "6c124cbc-9f4b-4cf6-ba7a-026a70d0547a",  PriceAddName = "5G黄金", GoldTypeIdMark = 1,  GoldTypeId = "757a4843-cb4e-4790-ad3e-df9bc762fce9", GoldTypePriceAddName = "足金999", SortCode = 52},
                    new(){OldPriceAddId = "CB29F741-4B28-47A5-8FF9-4481BDB305D5",  PriceAddId = "6c3f939f-c81b-47de-9d96-ed1eaf9aefba",  PriceAddName = "金镶玉", GoldTypeIdMark = 1,  GoldTypeId = "75a338f5-0cce-4815-bc13-137efe216164", GoldTypePriceAddName = "足金", SortCode = 141},
                    new(){OldPriceAddId = "CB29F741-4B28-47A5-8FF9-4481BDB305D5",  PriceAddId = "6c3f939f-c81b-47de-9d96-ed1eaf9aefba",  PriceAddName = "金镶玉", GoldTypeIdMark = 1,  GoldTypeId = "757a4843-cb4e-4790-ad3e-df9bc762fce9", GoldTypePriceAddName = "足金999", SortCode = 142},
                    new(){OldPriceAddId = "87E15BA9-B3FC-4C35-B802-53866D4B6BCB",  PriceAddId = "6ee8d471-0f21-4f6d-b040-4a16bfca85bf",  PriceAddName = "引流爆款", GoldTypeIdMark = 1,  GoldTypeId = "", GoldTypePriceAddName = "", SortCode = 310},
                    new(){OldPriceAddId = "86D0FB1C-7CD5-42C7-BFF7-A3627C85054D",  PriceAddId = "76cb8774-8ae3-4b96-94fc-a2be142ac1eb",  PriceAddName = "铂金", GoldTypeIdMark = 1,  GoldTypeId = "", GoldTypePriceAddName = "", SortCode = 100},
                    new(){OldPriceAddId = "87E15BA9-B3FC-4C35-B802-53866D4B6BCB",  PriceAddId = "835523be-190f-467d-8ac5-d6d813696ab2",  PriceAddName = "工具", GoldTypeIdMark = 1,  GoldTypeId = "", GoldTypePriceAddName = "", SortCode = 410},
                    new(){OldPriceAddId = "5235E0F6-2772-484D-88BD-97646FBDE868",  PriceAddId = "a34fea96-c01b-4774-8f93-094ed05f8741",  PriceAddName = "硬金", GoldTypeIdMark = 1,  GoldTypeId = "75a338f5-0cce-4815-bc13-137efe216164", GoldTypePriceAddName = "足金", SortCode = 41},
                    new(){OldPriceAddId = "5235E0F6-2772-484D-88BD-97646FBDE868",  PriceAddId = "a34fea96-c01b-4774-8f93-094ed05f8741",  PriceAddName = "硬金", GoldTypeIdMark = 1,  GoldTypeId = "757a4843-cb4e-4790-ad3e-df9bc762fce9", GoldTypePriceAddName = "足金999", SortCode = 42},
                    new(){OldPriceAddId = "25F492FC-9A07-4008-BF16-C255D1F8249A",  PriceAddId = "a72a9fa3-784a-4a15-b60f-7198bd514d96",  PriceAddName = "特价大钻", GoldTypeIdMark = 1,  GoldTypeId = "", GoldTypePriceAddName = "", SortCode = 250},
                    new(){OldPriceAddId = "612AB89F-1E01-4A9D-9A50-814495AFB8DC",  PriceAddId = "ab71decb-957c-472f-a16a-99bc3a07b641",  PriceAddName = "足金999.9", GoldTypeIdMark = 1,  GoldTypeId = "", GoldTypePriceAddName = "", SortCode = 20},
                    new(){OldPriceAddId = "A642B6B6-9E5F-4761-B387-CDE93DFEA3BE",  PriceAddId = "b3ccc700-fe90-4414-9d66-355efad07145",  PriceAddName = "黄金镶嵌", GoldTypeIdMark = 1,  GoldTypeId = "75a338f5-0cce-4815-bc13-137efe216164", GoldTypePriceAddName = "足金", SortCode = 131},
                    new(){OldPriceAddId = "A642B6B6-9E5F-4761-B387-CDE93DFEA3BE",  PriceAddId = "b3ccc700-fe90-4414-9d66-355efad07145",  PriceAddName = "黄金镶嵌", GoldTypeIdMark = 1,  GoldTypeId = "757a4843-cb4e-4790-ad3e-df9bc762fce9", GoldTypePriceAddName = "足金999", SortCode = 132},
                    new(){OldPriceAddId = "93AD5161-6AC7-4218-B3B1-1DD899EA3082",  PriceAddId = "c19753b3-a5c2-4d78-b24e-ab27f63559bb",  PriceAddName = "K分色", GoldTypeIdMark = 1,  GoldTypeId = "", GoldTypePriceAddName = "", SortCode = 240},
                    new(){OldPriceAddId = "07E79260-AB57-415E-8EAD-D90B90BDF8E5",  PriceAddId = "d53bd4f9-04ca-441d-aaea-6e675f5eec3e",  PriceAddName = "工艺金条", GoldTypeIdMark = 1,  GoldTypeId = "757a4843-cb4e-4790-ad3e-df9bc762fce9", GoldTypePriceAddName = "足金999", SortCode = 122},
                    new(){OldPriceAddId = "07E79260-AB57-415E-8EAD-D90B90BDF8E5",  PriceAddId = "d53bd4f9-04ca-441d-aaea-6e675f5eec3e",  PriceAddName = "工艺金条", GoldTypeIdMark = 1,  GoldTypeId = "93ba8aac-5f13-4d3c-8e41-448189de4f12", GoldTypePriceAddName = "足金999.9", SortCode = 123},
                    new(){OldPriceAddId = "270D007E-DD16-46D4-93C6-9E35EA12D396",  PriceAddId = "d53bd4f9-04ca-441d-aaea-6e675f5eec3e",  PriceAddName = "工艺金条", GoldTypeIdMark = 1,  GoldTypeId = "482b8931-0f1a-43a9-9aa0-b4e295a1878a", GoldTypePriceAddName = "足铂999", SortCode = 125},
                    new(){OldPriceAddId = "2786544B-DBA4-440A-AB94-DB508428BA03",  PriceAddId = "f19ee730-e3da-436e-8ebe-94ac7edb5173",  PriceAddName = "成品配饰", GoldTypeIdMark = 1,  GoldTypeId = "75a338f5-0cce-4815-bc13-137efe216164", GoldTypePriceAddName = "足金", SortCode = 151},
                    new(){OldPriceAddId = "2786544B-DBA4-440A-AB94-DB508428BA03",  PriceAddId = "f19ee730-e3da-436e-8ebe-94ac7edb5173",  PriceAddName = "成品配饰", GoldTypeIdMark = 1,  GoldTypeId = "757a4843-cb4e-4790-ad3e-df9bc762fce9", GoldTypePriceAddName = "足金999", SortCode = 152},
                    new(){OldPriceAddId = "2786544B-DBA4-440A-AB94-DB508428BA03",  PriceAddId = "f19ee730-e3da-436e-8ebe-94ac7edb5173",  PriceAddName = "成品配饰", GoldTypeIdMark = 1,  GoldTypeId = "93ba8aac-5f13-4d3c-8e41-448189de4f12", GoldTypePriceAddName = "足金999.9", SortCode = 153},
                    new(){OldPriceAddId = "DE74E01B-A96D-4F37-AF96-EB5D5790CB8D",  PriceAddId = "f609198a-95ff-4aa0-a648-a176bdedf761",  PriceAddName = "古法金", GoldTypeIdMark = 1,  GoldTypeId = "75a338f5-0cce-4815-bc13-137efe216164", GoldTypePriceAddName = "足金", SortCode = 61},
                    new(){OldPriceAddId = "DE74E01B-A96D-4F37-AF96-EB5D5790CB8D",  PriceAddId = "f609198a-95ff-4aa0-a648-a176bdedf761",  PriceAddName = "古法金", GoldTypeIdMark = 1,  GoldTypeId = "757a4843-cb4e-4790-ad3e-df9bc762fce9", GoldTypePriceAddName = "足金999", SortCode = 62},
                    new(){OldPriceAddId = "DE74E01B-A96D-4F37-AF96-EB5D5790CB8D",  PriceAddId = "f609198a-95ff-4aa0-a648-a176bdedf761",  PriceAddName = "古法金", GoldTypeIdMark = 1,  GoldTypeId = "93ba8aac-5f13-4d3c-8e41-448189de4f12", GoldTypePriceAddName = "足金999.9", SortCode = 63},
                    new(){OldPriceAddId = "DE74E01B-A96D-4F37-AF96-EB5D5790CB8D",  PriceAddId = "f609198a-95ff-4aa0-a648-a176bdedf761",  PriceAddName = "古法金", GoldTypeIdMark = 1,  GoldTypeId = "60e752f4-5180-432a-a1a7-44f2d1971fcc", GoldTypePriceAddName = "足金999.99", SortCode = 74},
                    new(){OldPriceAddId = "93AD5161-6AC7-4218-B3B1-1DD899EA3082",  PriceAddId = "f8800b88-b432-4a12-b083-2415a0317a6e",  PriceAddName = "K白", GoldTypeIdMark = 1,  GoldTypeId = "", GoldTypePriceAddName = "", SortCode = 210},
                };
                // Starts empty so that later Select and Where calls are valid even if neither
                // branch yields any rows.
                IEnumerable<ClientCustomerMain> customers = new List<ClientCustomerMain>();
                ClientV2AddPriceMainBLL clientV2AddPriceBLL = new ClientV2AddPriceMainBLL();
                // IsAll selects every customer, and LoginNames then acts as an exclusion list.
                // Otherwise LoginNames is the inclusion list passed straight to the query.
                if (data.IsAll)
                {
                    customers = clientV2AddPriceBLL.GetCustomerList(1, 0, null);
                    if (data.LoginNames.IsNotEmptyList() && customers.IsNotEmptyList())
                    {
                        // Where is lazy, so the exclusion filter runs again each time customers is
                        // enumerated: once when the ids are taken below and once per page when the
                        // page's entities are picked.
                        customers = customers.Where(t => !data.LoginNames.Contains(t.LoginName));
                    }
                }
                else
                {
                    customers = clientV2AddPriceBLL.GetCustomerList(1,0, data.LoginNames);
                }
                // The paging below works on this id list; customer entities are looked up from
                // customers again for each page.
                List<string> customerIds = customers.Select(t => t.CustomerId).ToList();
               

                int pageSize = 20;
                // Worked example with 45 customers: remainder is 45 % 20 = 5, so totalPages is 2 +
                // 1 = 3. With exactly 40 customers the remainder is 0 and there are 2 full pages.
                // With no customers totalPages is 0, the loop never runs and nothing is saved.
                int remainder = customerIds.Count() % pageSize;
                int totalPages = customerIds.Count() / pageSize + (remainder > 0 ? 1 : 0);

                ZJDataInfoV2 dataV2 = new ZJDataInfoV2(client);
                StoreClientAddPriceBLL bLL = new StoreClientAddPriceBLL();
                StoreClientAddPriceBatchBLL addPriceBatchBLL = new StoreClientAddPriceBatchBLL();
                StoreClientShopSearchBLL shopSearchBLL = new StoreClientShopSearchBLL();

                // These four lists collect one page's output. They are handed to SaveBatch and
                // then replaced with new empty lists, so no page's rows are saved twice.
                List<ClientV2AddPriceSave> clientV2AddPrices = new List<ClientV2AddPriceSave>();
                List<ClientV2AddPriceGolds> addPriceGoldsV2 = new List<ClientV2AddPriceGolds>();
                // Gets every fee built in the page. The fees are also attached to their gold rows
                // through AddPriceFees, and this list is cleared after each save.
                List<ClientAddPriceFees> addPriceFees = new List<ClientAddPriceFees>();
                List<ClientCustomerMain> mains = new List<ClientCustomerMain>();
                // Loaded once for the whole run. The rows returned for the id list containing "0"
                // are projected into every customer's new save, providing its PriceAddId,
                // PriceAddName and SortCode values.
                var templateMains = clientV2AddPriceBLL.GetClientV2AddPriceMains(new List<string>() { "0" });
                string[] arrCustomerIds = null;
                for (int i = 0; i < totalPages; i++)
                {
                    // Only the last page can be short, and only when the count is not a multiple
                    // of 20. In the 45-customer example page index 2 copies 5 ids starting at 2 *
                    // 20 = 40.
                    if (remainder > 0 && (i + 1) == totalPages)
                    {
                        arrCustomerIds = new string[remainder];
                        customerIds.CopyTo(i * pageSize, arrCustomerIds, 0, remainder);
                    }
                    else
                    {
                        // A full page copies exactly pageSize ids starting at i * pageSize, so
                        // CopyTo never reads past the end of the list.
                        arrCustomerIds = new string[pageSize];
                        customerIds.CopyTo(i * pageSize, arrCustomerIds, 0, pageSize);
                    }

                    if (arrCustomerIds.IsNotEmptyList())
                    {
                        // Resolves the page's ids back to customer entities; the HashSet gives the
                        // foreach below the customers of this page.
                        HashSet<ClientCustomerMain> customerEntities = customers.Where(t => arrCustomerIds.Contains(t.CustomerId)).ToHashSet();


                        // Loads the old price-add rows of this page's customers. The filter is
                        // sent as JSON with the ids comma-joined and fromMark 3.
                        HashSet<ClientAddPriceEntity> clientAddPriceV75Entities = bLL.GetList(new
                        {
                            customerIds = string.Join(",", arrCustomerIds),
                            fromMark = 3
                        }.ToJson()).ToHashSet();

                        // A page whose customers have no old rows is skipped entirely, including
                        // its SaveBatch call, so none of those customers is marked or saved.
                        if (clientAddPriceV75Entities.IsNotEmptyList())
                        {
                            // Fetches the batch fee ranges of all old rows on the page in one
                            // call, leaving out empty ClientAddPriceIds, so that the loops below
                            // only filter in memory.
                            HashSet<ClientAddPriceBatchEntity> clientAddPriceBatchEntities = addPriceBatchBLL
                            .GetList(
                            new
                            {
                                ClientAddPriceIds = string.Join(",", clientAddPriceV75Entities.Select(t => t.ClientAddPriceId).Where(t=>t.IsNotEmpty()) ?? new string[0])
                            }.ToJson()).ToHashSet();

                            // Shop search settings are requested for the full customerIds list,
                            // not just this page. The lookup below narrows them by both customer
                            // and PriceAddId.
                            HashSet<ClientShopSearchEntity> clientShopSearchEntities = shopSearchBLL.GetWcfList(new
                            {
                                customerIds = string.Join(",", customerIds)
                            }.ToJson()).ToHashSet();

                            // Each customer on the page gets one new save. It is kept and the
                            // customer is marked only if the customer has at least one old row.
                            foreach (var item in customerEntities)
                            {
                                #region 售价方案

                                // A fresh GUID links this save to its main rows and to the
                                // customer's ShopGoldPriceV2SetId. The customer itself is recorded
                                // as the creator.
                                var clientV2AddPrice = new ClientV2AddPriceSave()
                                {
                                    AddPriceSaveId = Guid.NewGuid().ToString(),
                                    SaveName = data.SaveName,
                                    AppId = 1,
                                    SystemMark = 0,
                                    CustomerId = item.CustomerId,
                                    Note = "",
                                    SortCode = 1,
                                    VersionId = 1,
                                    EnabledMark = 1,
                                    CreateDate = DateTime.Now,
                                    CreateUserId = item.CustomerId,
                                    CreateUserName = item.UserName,
                                };
                                // Old rows of this customer only; an empty result leaves the
                                // customer out of the save and the update.
                                var addPriceV75Entities = clientAddPriceV75Entities.Where(t => t.CustomerId == item.CustomerId).ToList();
                                if (addPriceV75Entities.IsNotEmptyList())
                                {

                                    // Copies every template main into this customer's save, each
                                    // with a new ClientAddPriceId. These ids are what the gold
                                    // rows built by the join point back to.
                                    var addPriceMains = templateMains.Select(t => new ClientV2AddPriceMain()
                                    {
                                        AddPriceSaveId = clientV2AddPrice.AddPriceSaveId,
                                        ClientAddPriceId = Guid.NewGuid().ToString(),
                                        AppId = 1,
                                        CustomerId = item.CustomerId,
                                        PriceAddId = t.PriceAddId,
                                        PriceAddName = t.PriceAddName,
                                        SortCode = t.SortCode,
                                        CreateDate = DateTime.Now,
                                        CreateUserId = item.CustomerId,
                                        CreateUserName = item.UserName,
                                        CheckMark = 0

                                    }).ToList();
                                    // The save and its mains are queued even if no old row later
                                    // finds a shop search match, so a customer can be saved with
                                    // mains but no gold rows.
                                    clientV2AddPrice.AddPriceMains = addPriceMains;
                                    clientV2AddPrices.Add(clientV2AddPrice);


                                    // Each old row is converted on its own. One old row can yield
                                    // several gold rows, one for each mapping-table match against
                                    // the template mains.
                                    foreach (var addPriceEntity in addPriceV75Entities)
                                    {
                                        // Old rows with no shop search setting for the same
                                        // customer and PriceAddId are skipped, because the gold
                                        // rows need its mark and weight fields.
                                        ClientShopSearchEntity shopSearchEntity = clientShopSearchEntities.FirstOrDefault(t => t.CustomerId == item.CustomerId && t.PriceAddId == addPriceEntity.PriceAddId);

                                        if (shopSearchEntity != null)
                                        {
                                            // Collapses every value other than 2 into 1. This
                                            // changes the loaded entity, and that normalized value
                                            // drives FeeCategoryMode and the category choice
                                            // below.
                                            addPriceEntity.WorkFeeCategory = addPriceEntity.WorkFeeCategory == 2 ? 2 : 1;

                                            // Lazy filter over the mapping table; it runs when the
                                            // join below is enumerated.
                                            var addPriceGoldTypes = addPriceGolds.Where(t => t.OldPriceAddId == addPriceEntity.PriceAddId);

                                            // Batch fee ranges that belong to this old row;
                                            // without any, no gold rows or fees are made for it.
                                            var addPrice = clientAddPriceBatchEntities.Where(t => t.ClientAddPriceId == addPriceEntity.ClientAddPriceId);
                                            if (addPrice.IsNotEmptyList())
                                            {
                                                // An inner join on the new PriceAddId. Example: an
                                                // old id that maps to four rows sharing one new
                                                // PriceAddId, present once in the template, gives
                                                // four gold rows that all point to that main's
                                                // ClientAddPriceId and differ only in GoldTypeId and
                                                // SortCode. A new PriceAddId that is missing from
                                                // the template gives nothing. The query is lazy and
                                                // is enumerated once in the foreach below, so each
                                                // gold row gets a single GUID.
                                                var clientV2AddPriceGolds = addPriceMains.Join(addPriceGoldTypes, a => a.PriceAddId, b => b.PriceAddId, (a, b) =>
                                                new ClientV2AddPriceGolds
                                                {
                                                    ClientAddPriceGoldId = Guid.NewGuid().ToString(),
                                                    ClientAddPriceId = a.ClientAddPriceId,
                                                    AccessoryCategoryMode = 1,
                                                    FeeCategoryMode = addPriceEntity.WorkFeeCategory == 1 ? 3 : 1,
                                                    GoldTypeId = b.GoldTypeIdMark == 1 ? b.GoldTypeId : "",
                                                    PriceAddMode = addPriceEntity.AddPriceCategory.ToInt(),
                                                    GoldPriceCategory = addPriceEntity.GoldPriceCategory.ToInt(),
                                                    GoldPriceUnitA = addPriceEntity.GoldPriceUnitA,
                                                    GoldPriceUnitB = addPriceEntity.GoldPriceUnitB,
                                                    GroupGoldWeight = addPriceEntity.GroupGoldWeight,
                                                    PriceNameMark = shopSearchEntity.PriceAddMark.ToInt(),
                                                    GoldWeightMark = shopSearchEntity.GoldWeightMark.ToInt(),
                                                    GoldWeightJson = shopSearchEntity.GoldWeightJson,
                                                    FeeOpenMark = shopSearchEntity.FeePriceMark.ToInt(),
                                                    GoldWeightShopMark = shopSearchEntity.GoldWeightShopMark.ToInt(),
                                                    GoldPriceShopMark = shopSearchEntity.GoldPriceMark.ToInt(),
                                                    UserDefinedMark = 1,
                                                    SortCode = b.SortCode,
                                                    CreateDate = DateTime.Now
                                                }
                                                );

                                                // Picks which old batch categories become fee rows.
                                                // AddPriceCategory 1 with WorkFeeCategory 1 gives
                                                // {1}, 2 gives {2}, 3 gives {11, 12} or just {12}.
                                                // AddPriceCategory 1 with WorkFeeCategory 2, or any
                                                // other value, gives an empty set, so no batch
                                                // ranges are copied.
                                                List<int> AddPriceCategoryIds = new List<int>();
                                                if (addPriceEntity.AddPriceCategory == 1 && addPriceEntity.WorkFeeCategory == 1)//1倍加工费
                                                {
                                                    AddPriceCategoryIds.Add(1);
                                                }
                                                else if (addPriceEntity.AddPriceCategory == 2)//爆金区间加价
                                                {
                                                    AddPriceCategoryIds.Add(2);
                                                }
                                                else if (addPriceEntity.AddPriceCategory == 3)//按件加价
                                                {
                                                    if (addPriceEntity.WorkFeeCategory == 1)//1倍加工费
                                                    {
                                                        AddPriceCategoryIds.Add(11);
                                                    }

                                                    AddPriceCategoryIds.Add(12);//按件加价
                                                }

                                                List<ClientV2AddPriceGolds> newAddPriceGolds = new List<ClientV2AddPriceGolds>();
                                                // Every gold row gets its own copy of the fee rows,
                                                // each with a new id and the gold row's
                                                // ClientAddPriceGoldId, so the same ranges are
                                                // repeated per gold type.
                                                foreach (ClientV2AddPriceGolds clientV2AddPrice75 in clientV2AddPriceGolds)
                                                {
                                                    List<ClientAddPriceFees> fees = new List<ClientAddPriceFees>();
                                                    // Batch categories 1 and 11 become fee category 1;
                                                    // every other selected category becomes 3. Start,
                                                    // end and add values and the creation date come
                                                    // straight from the batch row.
                                                    fees = addPrice.Where(t => AddPriceCategoryIds.Contains(t.AddPriceCategory.ToInt())).Select(t => new ClientAddPriceFees()
                                                    {
                                                        ClientAddPriceFeeId = Guid.NewGuid().ToString(),
                                                        ClientAddPriceGoldId = clientV2AddPrice75.ClientAddPriceGoldId,
                                                        FeeCategoryId = t.AddPriceCategory == 1 || t.AddPriceCategory == 11 ? 1 : 3,
                                                        Nickname = t.AddPriceCategory == 1 || t.AddPriceCategory == 11 ? "精品工费" : "售价倍率",
                                                        FeeCategoryMode = 3,
                                                        StartValue = t.StartSearch,
                                                        EndValue = t.EndSearch,
                                                        AddValue = t.AddPriceValue,
                                                        Note = "",
                                                        SortCode = t.SortCode.ToInt(),
                                                        CreateDate = t.CreateDate,
                                                        ModifyDate = null
                                                    }).ToList();

                                                    // When no work-fee category was copied from the
                                                    // batch ranges, a single work-fee row with
                                                    // FeeCategoryMode 1 and range 0 to 0 is added. It
                                                    // carries the old row's AddWorkFeeValue, so each
                                                    // gold row ends up with one work-fee entry either
                                                    // way.
                                                    if (!(AddPriceCategoryIds.Contains(1) || AddPriceCategoryIds.Contains(11)))
                                                    {
                                                        fees.Add(new ClientAddPriceFees()
                                                        {
                                                            ClientAddPriceFeeId = Guid.NewGuid().ToString(),
                                                            ClientAddPriceGoldId = clientV2AddPrice75.ClientAddPriceGoldId,
                                                            FeeCategoryId = 1,
                                                            FeeCategoryMode = 1,
                                                            Nickname = "精品工费",
                                                            StartValue = 0,
                                                            EndValue = 0,
                                                            AddValue = addPriceEntity.AddWorkFeeValue,
                                                            Note = "",
                                                            SortCode = 1,
                                                            CreateDate = addPriceEntity.CreateDate,
                                                            ModifyDate = null
                                                        });
                                                    }

                                                    // Added for every gold row whatever the category: an
                                                    // accessory fee covering 0 up to
                                                    // IncomeEaringsMaxGoldWeight with the old row's
                                                    // AccessoryAddPrice.
                                                    fees.Add(
                                                        new ClientAddPriceFees()
                                                        {
                                                            ClientAddPriceFeeId = Guid.NewGuid().ToString(),
                                                            ClientAddPriceGoldId = clientV2AddPrice75.ClientAddPriceGoldId,
                                                            FeeCategoryId = 2,
                                                            Nickname = "件工费固定倍率",
                                                            FeeCategoryMode = 3,
                                                            StartValue = 0,
                                                            EndValue = IncomeEaringsMaxGoldWeight,
                                                            AddValue = addPriceEntity.AccessoryAddPrice,
                                                            Note = "",
                                                            SortCode = 1,
                                                            CreateDate = DateTime.Now,
                                                            ModifyDate = null
                                                        }
                                                        );

                                                    addPriceFees.AddRange(fees);
                                                    // The fee list is attached to its gold row as well
                                                    // as collected in addPriceFees, and only then is the
                                                    // gold row kept for saving.
                                                    clientV2AddPrice75.AddPriceFees = fees;
                                                    newAddPriceGolds.Add(clientV2AddPrice75);
                                                }

                                                // The gold rows are added to the page's batch only
                                                // after all of their fees are attached.
                                                addPriceGoldsV2.AddRange(newAddPriceGolds);
                                            }
                                        }
                                    }


                                    // Points the customer at the new save and sets the mark to 1.
                                    // The customer is queued for the same SaveBatch call that
                                    // writes the save.
                                    item.ShopGoldPriceV2SetId = clientV2AddPrice.AddPriceSaveId;
                                    item.ShopGoldPriceV2SetMark = 1;
                                    mains.Add(item);
                                }
                            }
                            // Writes the page's saves, gold rows and customer updates in one call.
                            // It sits inside the check for old rows, so pages without any old rows
                            // skip it.
                            clientV2AddPriceBLL.SaveBatch(clientV2AddPrices, addPriceGoldsV2, mains);
                            // Replacing the lists after each save keeps the next page from writing
                            // this page's rows again.
                            mains = new List<ClientCustomerMain>();
                            clientV2AddPrices = new List<ClientV2AddPriceSave>();
                            addPriceGoldsV2 = new List<ClientV2AddPriceGolds>();
                            addPriceFees = new List<ClientAddPriceFees>();
                            #endregion
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The original message is wrapped together with the serialized request so the
                // failing input is kept, along with this method's name. The exception is not
                // rethrown, so the caller still gets output back.
                output.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
            return output;
        }


    }
}
