// Stand-in for the outside library Sample.Web.UI.Compatibility (the "validator compatibility"
// controls for partial-page updates), which no package registry serves. The pages only declare
// these validators and touch Visible / IsValid / Text; each one is the standard ASP.NET validator
// it stands for, so it validates on the server and in the browser exactly as that validator does.
using System.Web.UI;

namespace Sample.Web.UI.Compatibility
{
    /// <summary>必填验证</summary>
    [ToolboxData("<{0}:RequiredFieldValidator runat=\"server\" />")]
    public class RequiredFieldValidator : System.Web.UI.WebControls.RequiredFieldValidator
    {
    }

    /// <summary>正则表达式验证</summary>
    [ToolboxData("<{0}:RegularExpressionValidator runat=\"server\" />")]
    public class RegularExpressionValidator : System.Web.UI.WebControls.RegularExpressionValidator
    {
    }

    /// <summary>自定义验证（ServerValidate / ClientValidationFunction）</summary>
    [ToolboxData("<{0}:CustomValidator runat=\"server\" />")]
    public class CustomValidator : System.Web.UI.WebControls.CustomValidator
    {
    }

    /// <summary>比较验证</summary>
    [ToolboxData("<{0}:CompareValidator runat=\"server\" />")]
    public class CompareValidator : System.Web.UI.WebControls.CompareValidator
    {
    }
}
