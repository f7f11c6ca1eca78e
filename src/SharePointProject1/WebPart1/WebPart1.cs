/*
 * Minimal web part that renders the fixed text "Hello World" as a literal child control, with no
 * settings and no data access.
 */
using System.ComponentModel;
using System.Security.Permissions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Microsoft.SharePoint;

namespace SharePointProject1.WebPart1
{
    [ToolboxItemAttribute(false)]
    public class HelloWorld : WebPart
    {
        protected override void CreateChildControls()
        {
            this.Controls.Add(new LiteralControl("Hello World"));
        }
    }
}
