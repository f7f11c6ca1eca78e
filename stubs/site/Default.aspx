<%@ Page Language="C#" %>
<%-- Stand-in for SharePoint's web part page: creates the web parts, puts them in a zone and connects them as SharePoint's web part manager does. --%>
<script runat="server">
    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);
        SharePointProject1.ConnectableWebPart.ConnectableWebPart provider = new SharePointProject1.ConnectableWebPart.ConnectableWebPart { ID = "provider" };
        SharePointProject1.ConnectionConsumer.ConnectionConsumer consumer = new SharePointProject1.ConnectionConsumer.ConnectionConsumer { ID = "consumer" };
        Zone.Controls.Add(new SharePointProject1.WebPart1.HelloWorld { ID = "hello" });
        Zone.Controls.Add(provider);
        Zone.Controls.Add(consumer);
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
    }
</script>
<html>
<body>
    <form runat="server">
        <asp:PlaceHolder ID="Zone" runat="server" />
    </form>
</body>
</html>
