<%@ Control Language="C#" Inherits="SharePointProject1.VisualWebPart1.VisualWebPart1UserControl, SharePointProject1" %>
<asp:GridView ID="GridView1" runat="server" />
<asp:Button ID="Button1" runat="server" Text="Button1" OnClick="Button1_Click" />
