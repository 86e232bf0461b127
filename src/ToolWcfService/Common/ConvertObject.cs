/*
 * Maps three paging request types, one from the tool entity layer and two from service references,
 * onto Learun.Util.Pagination with shared defaults. A null input yields null, page 0 becomes 1,
 * more than 500 rows drops to 100, and an empty sort column becomes CreateDate. A sort column for
 * which SQLInjectionHelper.ValidData returns true is replaced by CreateDate. The overloads differ
 * only in how they handle sort direction and in the ordercount exception of the first.
 */
using System;
using TALBEREN.Application.ToolEntity.Common;
using Learun.Util;
using zbs_Client_References.ICyteVexDataApiServiceReference;
using zbs_Client_References.ICyteVexOrderApiServiceReference;

namespace TALBEREN.Application.ToolWcfService.Common
{
    public static class ConvertObject
    {
        public static Learun.Util.Pagination ComparePage(TALBEREN.Application.ToolEntity.Common.Pagination pagination)
        {
            Learun.Util.Pagination page = new Learun.Util.Pagination();
            if (pagination == null)
            {
                return null;
            }
            if (pagination.Page == 0)
            {
                page.page = 1;
            }
            else
            {
                page.page = pagination.Page;
            }
            // Rows of 600 give 100, while 500 passes through as 500; zero or negative values are
            // left unchanged.
            if (pagination.Rows > 500)
            {
                page.rows = 100;
            }
            else
            {
                page.rows = pagination.Rows;
            }

            if (string.IsNullOrEmpty(pagination.Sidx))
            {
                page.sidx = "CreateDate";
            }
            else
            {
                page.sidx = pagination.Sidx;
                // The comparison ignores case, so "OrderCount" keeps the caller's value and skips
                // the ValidData check entirely.
                if (pagination.Sidx.ToLower() != "ordercount")
                {
                    // When ValidData returns true the caller's column is discarded for CreateDate;
                    // otherwise it stays.
                    if (!SQLInjectionHelper.ValidData(pagination.Sidx))
                    {
                        page.sidx = pagination.Sidx;
                    }
                    else
                    {
                        page.sidx = "CreateDate";
                    }
                }
            }
            // Sord "ASC" gives "asc", while "Asc " with a trailing space and an empty Sord both
            // give "desc".
            page.sord = pagination.Sord.IsEmpty() ? "desc" : (pagination.Sord?.ToLower() == "asc") ? "asc" : "desc";
            return page;
        }
        public static Learun.Util.Pagination ComparePage(zbs_Client_References.ICyteVexDataApiServiceReference.Pagination pagination)
        {
            if (pagination == null)
            {
                return null;
            }
            Learun.Util.Pagination page = new Learun.Util.Pagination();
            if (pagination.Page == 0)
            {
                page.page = 1;
            }
            else
            {
                page.page = pagination.Page;
            }
            if (pagination.Rows > 500)
            {
                page.rows = 100;
            }
            else
            {
                page.rows = pagination.Rows;
            }

            if (string.IsNullOrEmpty(pagination.Sidx))
            {
                page.sidx = "CreateDate";
            }
            else
            {
                page.sidx = pagination.Sidx;
                // Unlike the first overload, every non-empty Sidx goes through ValidData,
                // including ordercount.
                if (SQLInjectionHelper.ValidData(pagination.Sidx))
                {
                    page.sidx = "CreateDate";
                }
            }
            // An empty Sord leaves sord empty rather than defaulting to desc; any other value not
            // equal to asc, ignoring case, becomes desc.
            page.sord = string.IsNullOrEmpty(pagination.Sord) ? "" : (pagination.Sord.ToLower() == "asc" ? "asc" : "desc");
            return page;
        }
        public static Learun.Util.Pagination ComparePage(zbs_Client_References.ICyteVexOrderApiServiceReference.Pagination pagination)
        {
            if (pagination == null)
            {
                return null;
            }
            Learun.Util.Pagination page = new Learun.Util.Pagination();
            if (pagination.Page == 0)
            {
                page.page = 1;
            }
            else
            {
                page.page = pagination.Page;
            }
            if (pagination.Rows > 500)
            {
                page.rows = 100;
            }
            else
            {
                page.rows = pagination.Rows;
            }

            if (string.IsNullOrEmpty(pagination.Sidx))
            {
                page.sidx = "CreateDate";
            }
            else
            {
                page.sidx = pagination.Sidx;
                if (SQLInjectionHelper.ValidData(pagination.Sidx))
                {
                    page.sidx = "CreateDate";
                }
            }
            page.sord = string.IsNullOrEmpty(pagination.Sord) ? "" : (pagination.Sord.ToLower() == "asc" ? "asc" : "desc");
            return page;
        }
    }
}
