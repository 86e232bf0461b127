/*
 * Query layer for store client login accounts (CustomerMainEntity) on the WisdomStore connection.
 * Each method parses queryJson into a JObject, and an empty string yields an empty object, which
 * means no filters. GetList and GetStoreAccountList start from an always-true predicate and AND in
 * one clause per non-empty key, so the repository does the filtering. GetResCustomer and
 * GetStoreAccountList project the rows into response models for callers.
 */
using Learun.DataBase.Repository;
using Learun.Util;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 门店客户端账号
    /// </summary>
    public class CustomerMainBLL : CustomerMainIBLL
    {
        /// <summary>
        /// A new repository is opened on every call, so separate calls share no transaction.
        /// </summary>
        private IRepository BaseRepository()
        {
            return new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName);
        }

        public IEnumerable<CustomerMainEntity> GetList(string queryJson)
        {
            // JObject.Parse throws on malformed JSON. A missing key reads as null through the ?.
            // operator.
            JObject queryParam = queryJson.IsEmpty() ? new JObject() : JObject.Parse(queryJson);
            // The always-true seed lets each condition be chained with And. If no key is set,
            // every account is returned.
            Expression<Func<CustomerMainEntity, bool>> expression = LinqExtensions.True<CustomerMainEntity>();

            string storeCustomerId = queryParam["StoreCustomerId"]?.ToString();
            if (storeCustomerId.IsNotEmpty())
            {
                expression = expression.And(t => t.StoreCustomerId == storeCustomerId);
            }
            string customerId = queryParam["CustomerId"]?.ToString();
            if (customerId.IsNotEmpty())
            {
                expression = expression.And(t => t.CustomerId == customerId);
            }
            string enCode = queryParam["EnCode"]?.ToString();
            if (enCode.IsNotEmpty())
            {
                expression = expression.And(t => t.EnCode == enCode);
            }
            string loginName = queryParam["LoginName"]?.ToString();
            if (loginName.IsNotEmpty())
            {
                expression = expression.And(t => t.LoginName == loginName);
            }
            string enabledMark = queryParam["EnabledMark"]?.ToString();
            if (enabledMark.IsNotEmpty())
            {
                // The mark is converted to an int before the lambda captures it. For example, "0"
                // matches only accounts whose EnabledMark is 0.
                int mark = enabledMark.ToInt();
                expression = expression.And(t => t.EnabledMark == mark);
            }
            return BaseRepository().FindList(expression);
        }

        public CustomerMainEntity GetEntity(string keyValue)
        {
            return BaseRepository().FindEntity<CustomerMainEntity>(keyValue);
        }

        public CustomerMainEntity GetEntityByField(Expression<Func<CustomerMainEntity, bool>> condition)
        {
            return BaseRepository().FindEntity(condition);
        }

        /// <summary>
        /// Unlike GetList, this method has no emptiness check on StoreCustomerId, so the equality
        /// filter is applied even when the key is absent.
        /// </summary>
        public IEnumerable<ResCustomerLogin> GetResCustomer(string queryJson)
        {
            JObject queryParam = queryJson.IsEmpty() ? new JObject() : JObject.Parse(queryJson);
            string storeCustomerId = queryParam["StoreCustomerId"]?.ToString();
            // UserId is filled from StoreCustomerId. Nickname falls back to LoginName when
            // UserName is empty.
            return BaseRepository().FindList<CustomerMainEntity>(t => t.StoreCustomerId == storeCustomerId)
                .Select(t => new ResCustomerLogin
                {
                    UserId = t.StoreCustomerId,
                    StoreCustomerId = t.StoreCustomerId,
                    CustomerId = t.CustomerId,
                    EnCode = t.EnCode,
                    CustomerEnCode = t.CustomerEnCode,
                    LoginName = t.LoginName,
                    Nickname = t.UserName.IsEmpty() ? t.LoginName : t.UserName,
                    Mobile = t.Mobile,
                    ShowGoldWeightMark = t.ShowGoldWeightMark
                }).ToList();
        }

        /// <summary>
        /// Lists store accounts as ResStoreAccountInfo, filtered by StoreCustomerId, EnCode and
        /// EnabledMark, and paged when pagination is given.
        /// </summary>
        public IEnumerable<ResStoreAccountInfo> GetStoreAccountList(string queryJson, Pagination pagination)
        {
            JObject queryParam = queryJson.IsEmpty() ? new JObject() : JObject.Parse(queryJson);
            Expression<Func<CustomerMainEntity, bool>> expression = LinqExtensions.True<CustomerMainEntity>();

            // 门店客户ID：账号本身，或其所属客户下的全部门店账号
            string storeCustomerId = queryParam["StoreCustomerId"]?.ToString();
            if (storeCustomerId.IsNotEmpty())
            {
                // The id matches either the account itself or the accounts grouped under it. For
                // example, "A" returns store account A plus every account whose CustomerId is "A".
                expression = expression.And(t => t.StoreCustomerId == storeCustomerId || t.CustomerId == storeCustomerId);
            }
            string enCode = queryParam["EnCode"]?.ToString();
            if (enCode.IsNotEmpty())
            {
                expression = expression.And(t => t.EnCode == enCode);
            }
            string enabledMark = queryParam["EnabledMark"]?.ToString();
            if (enabledMark.IsNotEmpty())
            {
                int mark = enabledMark.ToInt();
                expression = expression.And(t => t.EnabledMark == mark);
            }
            // A null pagination returns all matches. Otherwise the repository's paged FindList
            // overload does the paging.
            IEnumerable<CustomerMainEntity> list = pagination == null
                ? BaseRepository().FindList(expression)
                : BaseRepository().FindList(expression, pagination);
            return list.Select(t => new ResStoreAccountInfo
            {
                StoreCustomerId = t.StoreCustomerId,
                CustomerId = t.CustomerId,
                EnCode = t.EnCode,
                LoginName = t.LoginName,
                UserName = t.UserName,
                Mobile = t.Mobile,
                EnabledMark = t.EnabledMark,
                Attributes = t.Attributes,
                CreateDate = t.CreateDate,
                ShowGoldWeightMark = t.ShowGoldWeightMark,
                CustomerEnCode = t.CustomerEnCode
            }).ToList();
        }
    }
}
