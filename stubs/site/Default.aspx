<%@ Page Language="C#" %>
<%@ Import Namespace="System.Collections.Generic" %>
<%@ Import Namespace="System.Reflection" %>
<%@ Import Namespace="System.Web.UI.WebControls.WebParts" %>
<%-- Stand-in for SharePoint's web part page: creates the web parts, puts them in a zone and connects them as SharePoint's web part manager does. --%>
<script runat="server">
    SharePointProject1.VisualWebPart1.VisualWebPart1 visual;

    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);
        // Application state stands in for SharePoint's personalization store.
        visual = new SharePointProject1.VisualWebPart1.VisualWebPart1 { ID = "visual", GridViewColumnslst = (List<string>)Application["GridViewColumnslst"] };
        SharePointProject1.ConnectableWebPart.ConnectableWebPart provider = new SharePointProject1.ConnectableWebPart.ConnectableWebPart { ID = "provider" };
        SharePointProject1.ConnectionConsumer.ConnectionConsumer consumer = new SharePointProject1.ConnectionConsumer.ConnectionConsumer { ID = "consumer" };
        Zone.Controls.Add(new SharePointProject1.WebPart1.HelloWorld { ID = "hello" });
        Zone.Controls.Add(provider);
        Zone.Controls.Add(consumer);
        Zone.Controls.Add(visual);
        consumer.TextBoxStringConsumer(provider.CitiesStringProvider());
        // Mono's WebPart cannot render its own frame, so the zone renders each part's child controls.
        Zone.SetRenderMethodDelegate(delegate(HtmlTextWriter writer, Control zone)
        {
            foreach (Control part in zone.Controls)
            {
                foreach (Control child in part.Controls)
                {
                    child.RenderControl(writer);
                }
            }
        });
        // The editor zone, standing in for SharePoint's tool pane, does for each editor part what ASP.NET's EditorZone does.
        foreach (EditorPart part in visual.CreateEditorParts())
        {
            typeof(EditorPart).GetField("webPartToEdit", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(part, visual);
            typeof(EditorPart).GetField("zone", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(part, EditorZone);
            EditorZone.Controls.Add(part);
            if (!IsPostBack)
            {
                part.SyncChanges();
            }
        }
    }

    protected void OK_Click(object sender, EventArgs e)
    {
        foreach (EditorPart part in EditorZone.Controls)
        {
            try
            {
                part.ApplyChanges();
            }
            catch (NotImplementedException)
            {
                // SetPersonalizationDirty: storing the personalization is the web part manager's part, done below.
            }
        }
        Application["GridViewColumnslst"] = visual.GridViewColumnslst;
    }
</script>
<html>
<body>
    <form runat="server">
        <asp:PlaceHolder ID="Zone" runat="server" />
        <asp:PlaceHolder ID="EditorZone" runat="server" />
        <asp:Button ID="OK" runat="server" Text="OK" OnClick="OK_Click" />
    </form>
</body>
</html>
