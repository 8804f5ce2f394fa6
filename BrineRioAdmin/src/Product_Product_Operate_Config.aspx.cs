/*
 * Lets an admin switch the Add and Edit flags on or off for each child element of the
 * ProductOperate root in ProductOperate.config. BindData copies every child's ControlName,
 * TextName, Add and Edit attributes into a table and binds it to a repeater. btnConfirm_Click
 * reads posted fields named CheckBoxID_Add_ and CheckBoxID_Edit_ followed by each ControlName and
 * writes True or False back to the attributes. It then saves the file and rebinds, so the page
 * shows the stored state.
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

    using BrineRio.Web.UI;

    public partial class Product_Product_Operate_Config : AdminPage
    {
        #region 事件

        protected void Page_Load(object sender, EventArgs e)
        {
            // On postback the data is not bound here, because btnConfirm_Click rebinds after
            // saving.
            if (!IsPostBack)
            {
                BindData();
            }
        }
        #endregion

        #region 绑定数据
        /// <summary>
        /// 绑定数据
        /// </summary>
        public void BindData()
        {
            // The path is resolved relative to the page's folder, one level up into Config.
            string webConfig = Server.MapPath("../Config/ProductOperate.config");
            System.Xml.XmlDocument XmlFile = new System.Xml.XmlDocument();
            string XmlDocumentElement = "ProductOperate";
            XmlFile.Load(webConfig);
            System.Xml.XmlNode XmlNo = XmlFile.SelectSingleNode(XmlDocumentElement);
            DataTable dt = new DataTable();
            dt.Columns.Add("ControlName");
            dt.Columns.Add("Name");
            dt.Columns.Add("Add");
            dt.Columns.Add("Edit");
            // Every child node is expected to carry ControlName, TextName, Add and Edit
            // attributes. They are read in file order.
            for (int loop1 = 0; loop1 < XmlNo.ChildNodes.Count; loop1++)
            {
                DataRow dr = dt.NewRow();
                dr["ControlName"] = XmlNo.ChildNodes[loop1].Attributes["ControlName"].Value;
                dr["Name"] = XmlNo.ChildNodes[loop1].Attributes["TextName"].Value;
                // When Add is exactly "True", the cell holds True' checked='True'. Placed after a
                // single-quoted attribute value, this adds a checked attribute. Any other value is
                // passed through unchanged.
                if (XmlNo.ChildNodes[loop1].Attributes["Add"].Value == "True") dr["Add"] = XmlNo.ChildNodes[loop1].Attributes["Add"].Value + "' checked='" + XmlNo.ChildNodes[loop1].Attributes["Add"].Value + "'";
                else dr["Add"] = XmlNo.ChildNodes[loop1].Attributes["Add"].Value;
                if (XmlNo.ChildNodes[loop1].Attributes["Edit"].Value == "True") dr["Edit"] = XmlNo.ChildNodes[loop1].Attributes["Edit"].Value + "' checked='" + XmlNo.ChildNodes[loop1].Attributes["Edit"].Value + "'";
                else dr["Edit"] = XmlNo.ChildNodes[loop1].Attributes["Edit"].Value;
                dt.Rows.Add(dr);
            }
            rptProductConfig.DataSource = dt.DefaultView;
            rptProductConfig.DataBind();
        }

        #endregion

        #region 提交修改
        /// <summary>
        /// 提交修改
        /// </summary>
        protected void btnConfirm_Click(object sender, EventArgs e)
        {
            string webConfig = Server.MapPath("../Config/ProductOperate.config");
            System.Xml.XmlDocument XmlFile = new System.Xml.XmlDocument();
            string XmlDocumentElement = "ProductOperate";
            XmlFile.Load(webConfig);
            System.Xml.XmlNode XmlNo = XmlFile.SelectSingleNode(XmlDocumentElement);

            for (int loop3 = 0; loop3 < ((System.Xml.XmlElement)XmlNo).ChildNodes.Count; loop3++)
            {
                string a = ((System.Xml.XmlElement)XmlNo).ChildNodes[loop3].Attributes["ControlName"].Value;
                // An unchecked checkbox is not posted, so a missing field counts as unchecked. Any
                // non-empty trimmed value becomes "True".
                string add = Request.Form["CheckBoxID_Add_" + a] == null ? "" : Request.Form["CheckBoxID_Add_" + a].Trim();
                string edit = Request.Form["CheckBoxID_Edit_" + a] == null ? "" : Request.Form["CheckBoxID_Edit_" + a].Trim();
                ((System.Xml.XmlElement)XmlNo).ChildNodes[loop3].Attributes["Add"].Value = add == "" ? "False" : "True";
                ((System.Xml.XmlElement)XmlNo).ChildNodes[loop3].Attributes["Edit"].Value = edit == "" ? "False" : "True";
            }
            // Overwrites the config file on disk, so the process needs write access to it.
            XmlFile.Save(webConfig);
            lblShowSuccess.Visible = true;
            // Rebinding after the save makes the checkboxes reflect the values just written.
            BindData();
        }
        #endregion
    }
}
