/*
 * Manages a four-level area hierarchy shown as the cascading list boxes Area_1 to Area_4. Choosing
 * an item in one box loads its children from DatabaseProvider into the next box and clears the
 * deeper ones. Each selection handler records the state the buttons later read: LevelID and HeadID
 * give the level and parent for a new area, and NowLevelID minus one names the box whose selected
 * item edit and delete act on. Adding inserts the record built by GetInfo and rebinds the affected
 * box, editing renames the selected item, and deleting removes it and replays a selection handler
 * so the dependent boxes stay in step.
 */
using System;
using System.Data;
using Sample.Web.UI.Compatibility;
using System.Web;
using System.Web.Profile;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using BrineRio.Entity;
using BrineRio.Data;
using BrineRio.Common;
using BrineRio.Web.UI;

namespace BrineRio.Admin
{
    public class System_Area_Manage : AdminPage, IRequiresSessionState
    {
        protected ManageHeader ManageHeader1;
        protected ListBox Area_1;
        protected ListBox Area_2;
        protected ListBox Area_3;
        protected ListBox Area_4;
        protected Button btnEdit;
        protected Button btnDelete;
        /// <summary>
        /// Holds one more than the number of the box whose selected item edit and delete act on;
        /// selecting in Area_4 sets it to 5, so Area_4 itself becomes the target.
        /// </summary>
        protected HiddenField NowLevelID;
        /// <summary>
        /// Parent id for a new area, taken from the item selected in the box above; "0" marks a
        /// top-level area.
        /// </summary>
        protected Label HeadID;
        /// <summary>
        /// Level a new area is inserted at; after a non-top-level add it also names the box that is
        /// rebound.
        /// </summary>
        protected Label LevelID;
        protected Label lblName;
        protected TextBox txtName;
        protected CheckBox IsFirst;
        protected Sample.Web.UI.Compatibility.RequiredFieldValidator RequiredFieldValidator1;
        protected Button btnAddSubmit;
        protected Button btnEditSubmit;
        protected UserControl PageBottom1;
        protected HtmlForm form1;

        protected HttpApplication ApplicationInstance
        {
            get { return base.Context.ApplicationInstance; }
        }
        protected DefaultProfile Profile
        {
            get { return (DefaultProfile)base.Context.Profile; }
        }
        /// <summary>
        /// A login is checked first, and level 1 is bound only on the first request, so postbacks
        /// keep the loaded boxes and their selections.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            base.IsLogin();
            if (!Page.IsPostBack)
            {
                BindData();
            }
        }
        private void BindData()
        {
            DataView dv = DatabaseProvider.GetInstance().GetAreaByLevel("1").DefaultView;

            Area_1.DataSource = dv;
            Area_1.DataTextField = "Name";
            Area_1.DataValueField = "id";
            Area_1.DataBind();
            
        }
        /// <summary>
        /// The box is found by building its ID from AreaLevel, so AreaLevel must be "1" to "4";
        /// passing an empty DataView clears that box.
        /// </summary>
        private void BindListData(string AreaLevel, DataView dv)
        {
            ListBox obj = (ListBox)Page.FindControl("Area_" + AreaLevel);
            obj.DataSource = dv;
            obj.DataTextField = "Name";
            obj.DataValueField = "id";
            obj.DataBind();

        }
        /// <summary>
        /// 改变按钮状态
        /// </summary>
        /// <param name="Status"></param>
        private void ChangeButtonStatus(bool Status)
        {
            btnEdit.Enabled = Status;
            btnDelete.Enabled = Status;
        }
        /// <summary>
        /// 格式化添加界面
        /// </summary>
        private void FormatAddStatus()
        {
            txtName.Text = "";
            btnAddSubmit.Visible = true;
            btnEditSubmit.Visible = false;
        }
        /// <summary>
        /// Example: choosing id 15 in Area_1 fills Area_2 with its children and empties Area_3 and
        /// Area_4. It also sets LevelID and NowLevelID to 2 and HeadID to 15, so a new area goes
        /// under 15 and edit or delete act on Area_1.
        /// </summary>
        protected void Area_1_SelectedIndexChanged(object sender, EventArgs e)
        {
            DataView dv = DatabaseProvider.GetInstance().GetAreaByHeadID(Area_1.SelectedValue).DefaultView;
            BindListData("2", dv);
            BindListData("3", new DataView());
            BindListData("4", new DataView());
            LevelID.Text = "2";
            NowLevelID.Value = "2";
            HeadID.Text = Area_1.SelectedValue;
            ChangeButtonStatus(true);
            FormatAddStatus();
        }
        protected void Area_2_SelectedIndexChanged(object sender, EventArgs e)
        {
            DataView dv = DatabaseProvider.GetInstance().GetAreaByHeadID(Area_2.SelectedValue).DefaultView;
            BindListData("3", dv);
            BindListData("4", new DataView());
            LevelID.Text = "3";
            NowLevelID.Value = "3";
            HeadID.Text = Area_2.SelectedValue;
            ChangeButtonStatus(true);
            FormatAddStatus();
        }
        protected void Area_3_SelectedIndexChanged(object sender, EventArgs e)
        {
            DataView dv = DatabaseProvider.GetInstance().GetAreaByHeadID(Area_3.SelectedValue).DefaultView;
            BindListData("4", dv);
            LevelID.Text = "4";
            NowLevelID.Value = "4";
            HeadID.Text = Area_3.SelectedValue;
            ChangeButtonStatus(true);
            FormatAddStatus();
        }
        /// <summary>
        /// Area_4 has no child box, so only NowLevelID moves; LevelID and HeadID keep the values
        /// set by the Area_3 selection, and the Delete button keeps its state.
        /// </summary>
        protected void Area_4_SelectedIndexChanged(object sender, EventArgs e)
        {
            NowLevelID.Value = "5";
            btnEdit.Enabled = true;
            FormatAddStatus();
        }
        /// <summary>
        /// With IsFirst checked, the area is forced to level 1 under head 0 and the page reloads
        /// from scratch. Otherwise the box at LevelID is rebound with the children of HeadID, so
        /// the new item shows up.
        /// </summary>
        protected void btnAddSubmit_Click(object sender, EventArgs e)
        {
            if(IsFirst.Checked)
            {
                LevelID.Text = "1";
                NowLevelID.Value = "1";
                HeadID.Text = "0";
            }
            DatabaseProvider.GetInstance().InsertArea(GetInfo());
            if (IsFirst.Checked)
            {
                Response.Redirect("System_Area_Manage.aspx");
            }
            else
            {
                ListBox ObjParent = (ListBox)Page.FindControl("Area_" + LevelID.Text);
                DataView dv = DatabaseProvider.GetInstance().GetAreaByHeadID(HeadID.Text).DefaultView;
                ObjParent.DataSource = dv;
                ObjParent.DataBind();
            }
            txtName.Text = "";
        }
        /// <summary>
        /// Renames the selected item of the target box by its id in the database, then puts the
        /// form back in add mode.
        /// </summary>
        protected void btnEditSubmit_Click(object sender, EventArgs e)
        {
            ListBox ObjParent = (ListBox)Page.FindControl("Area_" + (int.Parse(NowLevelID.Value) - 1).ToString());
            string Name = utils.CheckStr(txtName.Text);
            DatabaseProvider.GetInstance().UpdateArea(ObjParent.SelectedValue, Name);
            ObjParent.SelectedItem.Text = txtName.Text;
            txtName.Text = "";
            btnAddSubmit.Visible = true;
            btnEditSubmit.Visible = false;
            IsFirst.Visible = true;
        }

        /// <summary>
        /// Replays a box's selection handler so that the boxes below it are rebound after that box
        /// changes.
        /// </summary>
        private void SelectArea(int level)
        {
            switch (level)
            {
                case 1: Area_1_SelectedIndexChanged(Area_1, EventArgs.Empty); break;
                case 2: Area_2_SelectedIndexChanged(Area_2, EventArgs.Empty); break;
                case 3: Area_3_SelectedIndexChanged(Area_3, EventArgs.Empty); break;
                case 4: Area_4_SelectedIndexChanged(Area_4, EventArgs.Empty); break;
            }
        }

        /// <summary>
        /// int.Parse throws if LevelID or HeadID does not hold an integer.
        /// </summary>
        private Area GetInfo()
        {
            Area entity = new Area();
            entity.Name= utils.CheckStr(txtName.Text);
            entity.Level = int.Parse(LevelID.Text);
            entity.HeadID = int.Parse(HeadID.Text);
            return entity;
        }
        /// <summary>
        /// Does nothing while LevelID is "1". Otherwise it switches the form to edit mode and loads
        /// the selected item's text for renaming.
        /// </summary>
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            if (LevelID.Text != "1")
            {
                btnAddSubmit.Visible = false;
                btnEditSubmit.Visible = true;
                IsFirst.Visible = false;
                ListBox ObjParent = (ListBox)Page.FindControl("Area_" + (int.Parse(NowLevelID.Value) - 1).ToString());
                txtName.Text = ObjParent.SelectedItem.Text;
            }

        }
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            ListBox ObjParent = (ListBox)Page.FindControl("Area_" + (int.Parse(NowLevelID.Value) - 1).ToString());
            // The position is kept before removal so that a neighbouring item can be selected
            // afterwards.
            int index = ObjParent.SelectedIndex;
            if (LevelID.Text != "1")
            {
                DatabaseProvider.GetInstance().DeleteArea("0," + ObjParent.SelectedValue);
                ObjParent.Items.RemoveAt(index);
                // Example: removing index 2 of five items selects the new index 1, and removing
                // index 0 selects the item that moved up to 0. That box's handler is then replayed
                // to reload its children.
                if (ObjParent.Items.Count > 0)
                {
                    if (index == 0)
                    {
                        ObjParent.Items[0].Selected = true;
                    }
                    else
                    {
                        ObjParent.Items[index - 1].Selected = true;
                    }
                    SelectArea(int.Parse(NowLevelID.Value) - 1);
                }
                else if (int.Parse(NowLevelID.Value) - 1 > 1)
                {
                    // An emptied box below level 1 is refreshed by replaying the handler of the
                    // box above it, which rebinds this box from the database.
                    SelectArea(int.Parse(NowLevelID.Value) - 2);
                }
                else
                {
                    // Area_1 itself is now empty, so every lower box is cleared, the add state
                    // goes back to the top level, and edit and delete are disabled.
                    BindListData("2", new DataView());
                    BindListData("3", new DataView());
                    BindListData("4", new DataView());
                    LevelID.Text = "1";
                    HeadID.Text = "0";
                    ChangeButtonStatus(false);
                }
            }
        }
    }
}
