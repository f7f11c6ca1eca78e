<%@ Control Language="C#" Inherits="SharePointProject1.ConnectableWebPart.ConnectableWebPartUserControl, SharePointProject1" %>
<asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" OnSelectedIndexChanged="GridView1_SelectedIndexChanged">
    <Columns>
        <asp:BoundField DataField="ID" HeaderText="ID" />
        <asp:BoundField DataField="Title" HeaderText="Title" />
        <asp:CommandField ShowSelectButton="true" />
    </Columns>
</asp:GridView>
