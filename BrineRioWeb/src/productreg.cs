/*
 * Records an out-of-stock registration for a product. The constructor reads the base config and
 * calls CheckLogin unless CanOutOfStock is "0". When act is "productreg", it builds an OutStock
 * from the request, inserts it and alerts with a link back to the product page.
 */
using System;
using System.Web;

using BrineRio.Entity;
using BrineRio.Data;
using BrineRio.Common;
using BrineRio.Web.UI;

namespace BrineRio.Web
{
    /// <summary>
    /// productreg 的摘要说明
    /// </summary>
    public class productreg : TplPage
    {
        public productreg()
        {

            BaseConfig config = DatabaseProvider.GetInstance().ReadBaseConfig();
            if (config.CanOutOfStock.Value == "0")
            {
                
            }
            else
            {

                this.CheckLogin();
            }

            string act = utils.BrineRioRequest("act", "1");
            if (act == "productreg")
            {
                this.RecordOutStock();
            }
        }

        private void RecordOutStock()
        {
            DatabaseProvider.GetInstance().InsertOutStock(this.GetInfo());


            // The link back is built as the virtual path plus "product.aspx?id=" and the cid, for
            // example product.aspx?id=15.
            utils.JsAlert("登记成功！", BaseConfig.VirtualPath + "product.aspx?id=" + this.cid.ToString());

        }

        /// <summary>
        /// Fills the entity from LoginID, the inherited cid and the form values. Count and date go
        /// through int.Parse and DateTime.Parse, so a missing or malformed value throws before
        /// InsertOutStock is reached.
        /// </summary>
        private OutStock GetInfo()
        {
            OutStock sender = new OutStock();
            sender.UserName = this.LoginID;
            sender.ProductID = int.Parse(this.cid.ToString());
            sender.Count = int.Parse(utils.BrineRioRequest("count", "1"));
            sender.Date = DateTime.Parse(utils.BrineRioRequest("date", "1"));
            sender.TrueName = utils.BrineRioRequest("truename", "1");
            sender.Telephone = utils.BrineRioRequest("Telephone", "1");
            sender.Address = utils.BrineRioRequest("address", "1");
            sender.Email = utils.BrineRioRequest("email", "1");
            sender.Remark = utils.BrineRioRequest("remark", "1");
            return sender;

        }

    }
}
