<%@ Control Language="C#" Inherits="SharePointProject1.ConnectionConsumer.ConnectionConsumerUserControl, SharePointProject1" %>
<asp:GridView ID="GridView1" runat="server" />
