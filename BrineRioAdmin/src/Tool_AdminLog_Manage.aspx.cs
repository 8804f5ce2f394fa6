/*
 * Lists, searches and deletes admin log entries. Rows come from DatabaseProvider either in full
 * (BindData) or filtered by admin name, IP and date range (btnSearch_Click). TranslateLog then
 * rewrites each row's Type and Record codes into display text before the grid binds them. Deletion
 * works either by a date range or by the IDs held in the CheckedIDS hidden field, depending on the
 * checkbox. The checkbox handler also switches the delete button's client-side check and the date
 * panel, so the two controls must stay in step.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using BrineRio.Entity;
using BrineRio.Data;
using BrineRio.Common;

namespace BrineRio.Admin
{
    public partial class Tool_AdminLog_Manage : BrineRio.Web.UI.AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, postbacks included, before any data is loaded.
            IsLogin();

            if (!IsPostBack)
            {
                BindData();
            }
        }


        /// <summary>
        ///  初始数据绑定
        /// </summary>
        private void BindData()
        {
            DataTable dt = DatabaseProvider.GetInstance().GetAdminLog();
            GridViewShow.DataSource = TranslateLog(dt).DefaultView;
            GridViewShow.DataBind();
        }

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            string userName = txtAdminName.Text;
            string ip = txtIp.Text;
            string startTime = txtStartDate.Text;
            string endTime = txtEndDate.Text;
            // Hides the delete-by-date inputs during a search; the checkbox itself is left as it
            // is.
            PanelDate.Visible = false;

            DataTable dt = DatabaseProvider.GetInstance().GetAdminLogSearch(userName, ip, startTime, endTime);
            GridViewShow.DataSource = TranslateLog(dt).DefaultView;
            GridViewShow.DataBind();
        }

        protected void btnDel_Click(object sender, EventArgs e)
        {
            // The checkbox picks the delete mode; the client-side selection check is only attached
            // when it is unchecked.
            if (cbDelByTime_disable.Checked)
            {

                string startTime = txtDelStartDate.Text;
                string endTime = txtDelEndDate.Text;

                DatabaseProvider.GetInstance().DeleteAdminLogByDate(startTime, endTime);

                // After a delete the grid shows the full log again, dropping any active search
                // filter.
                BindData();

            }
            else
            {
                // Passes the hidden field's value through unchanged.
                string delIDS = CheckedIDS.Value;
                DatabaseProvider.GetInstance().DeleteAdminLog(delIDS);

                BindData();
            }
        }

        protected void cbDelByTime_disable_CheckedChanged(object sender, EventArgs e)
        {
            if (cbDelByTime_disable.Checked)
            {
                // Clears the client confirmation so a date-range delete can post without rows
                // being selected in the grid.
                btnDel.OnClientClick = "";
                PanelDate.Visible = true;
            }
            else
            {
                btnDel.OnClientClick = "return CheckSelect();";
                PanelDate.Visible = false;
            }
        }

        /// <summary>
        /// 记录转换
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        private DataTable TranslateLog(DataTable dt)
        {
            System.Configuration.AppSettingsReader settingReader = null;
            try
            {
                // Works on a copy, so the untouched original can be returned by the outer catch if
                // setup fails.
                DataTable dtNew = dt.Copy();
                string logType = "";

                settingReader = new AppSettingsReader();
                // The LogKeyFile app setting holds a virtual path that is mapped to a file and
                // loaded into a code-to-text Hashtable.
                logType = settingReader.GetValue("LogKeyFile", "".GetType()).ToString();
                Hashtable ht = utils.GetAdminLog(Server.MapPath(logType));
                foreach (DataRow dr in dtNew.Rows)
                {
                    try
                    {
                        // A missing code gives a null Hashtable value, and its ToString throws;
                        // the catch then keeps the stored text.
                        dr["Type"] = ht[dr["Type"].ToString().Trim()].ToString();
                    }
                    catch
                    {
                        //已经是中文的则不替换
                    }

                    try
                    {
                        string recordKey = "";
                        string record = "";
                        // Only the first segment is a lookup key; the rest is rejoined with ":".
                        // "K:a:b" becomes ht["K"] + ":a:b", and "K" with no colon becomes ht["K"]
                        // + ":".
                        string[] strRecord = dr["Record"].ToString().Split(':');
                        recordKey = strRecord[0];
                        //for法处理中间含：的情况
                        for (int i = 1; i < strRecord.Length; i++)
                        {
                            if (record != "")
                                record += ":";
                            record += strRecord[i];

                        }

                        dr["Record"] = ht[recordKey].ToString() + ":" + record;
                    }
                    catch
                    {
                        //已经是中文的则不替换
                    }
                }

                return dtNew;
            }
            catch
            {
                // Any failure before or during the loop returns the original table unchanged.
                return dt;
            }
            finally
            {
                settingReader = null;
                GC.Collect();
            }
        }
    }
}
