/*
 * Read-only page that lists the saved addresses of one member, named by the query string id.
 * BindData runs only on the first request, HTML-encodes the name into lblName and copies it into
 * CheckedIDS. FormatState turns flag columns into localized labels.
 */
namespace BrineRio.Admin
{
    using System;
    using System.Data;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using BrineRio.Common;
    using BrineRio.Control;
    using BrineRio.Data;
    using BrineRio.Entity;
    using BrineRio.Web.UI;

    public partial class User_UserAddress_List : AdminPage
    {
        /// <summary>
        /// Filled by BindData, and reset to empty when anything in the lookup fails.
        /// </summary>
        string strRequestID = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                BindData();
            }
        }

        private void BindData()
        {
            try
            {
                // A missing id makes ToString throw, so the catch blanks the id and the grid stays
                // unbound.
                strRequestID = Request.QueryString["id"].ToString();

                DataTable dt = DatabaseProvider.GetInstance().GetUserAddressByName(strRequestID);
                // Only the displayed copy is encoded; the raw value is what gets queried and
                // stored.
                lblName.Text = HttpUtility.HtmlEncode(strRequestID);
                GridViewShow.DataSource = dt.DefaultView;
                GridViewShow.DataBind();
            }
            catch
            {
                strRequestID = "";
            }
            // This sits outside the try, so CheckedIDS is written on both success and failure.
            CheckedIDS.Value = strRequestID;
        }

        /// <summary>
        /// IsDefault treats every value but "1" as not default. NickName maps "1", "2" and anything
        /// else to the three IsSex labels.
        /// </summary>
        public string FormatState(string strKey, string strValue)
        {
            string strResult = "";
            switch (strKey)
            {
                case "IsDefault":
                    if (strValue == "1")
                    {
                        strResult = Resources.Resource.IsDefault_1;
                    }
                    else
                    {
                        strResult = Resources.Resource.IsDefault_0;
                    }
                    break;
                case "NickName":
                    if (strValue == "1")
                    {
                        strResult = Resources.Resource.IsSex_1;
                    }
                    else if (strValue == "2") strResult = Resources.Resource.IsSex_2;
                    else strResult = Resources.Resource.IsSex_0; 
                    break;
                default:
                    strResult = "";
                    break;
            }

            return strResult;
        }
    }
}
