<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="StoreCart_aspx.cs" Inherits="StoreCart" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>我的购物车</title>
</head>
<body>
<form id="form1" runat="server">
<p><asp:Label ID="Label1" runat="server"></asp:Label></p>
<asp:Repeater ID="product" runat="server" OnItemDataBound="product_ItemDataBound">
    <ItemTemplate>
        <table border="1">
            <tr><td colspan="9">店铺：<asp:Label ID="L_Shop" runat="server"></asp:Label><input type="hidden" name="ShopID" value="<%# GetUserShopIDByUserID(Eval("UserID").ToString()) %>" /></td></tr>
            <tr><td>选择</td><td>图片</td><td>商品名称</td><td>市场价</td><td>会员价</td><td>实价</td><td>数量</td><td>小计</td><td>操作</td></tr>
            <asp:Repeater ID="cartinfo" runat="server">
                <ItemTemplate>
                    <tr>
                        <td><input type="checkbox" name="idChk" value="<%# Eval("id") %>" /></td>
                        <td><%# getproimg(Eval("ProID").ToString()) %></td>
                        <td><%# Eval("Proname") %> <%# formatnewstype(Eval("ProID").ToString()) %></td>
                        <td><%# getjiage("1", Eval("ProID").ToString()) %></td>
                        <td><%# getjiage("2", Eval("ProID").ToString()) %></td>
                        <td><%# shijia(Eval("Shijia").ToString()) %></td>
                        <td><%# Eval("Pronum") %><%# getProUnit(Eval("ProID").ToString()) %></td>
                        <td><%# getprojia(Eval("id").ToString()) %> (<%# getprojias(Eval("Shijia").ToString(), Eval("Pronum").ToString()) %>)</td>
                        <td><input type="hidden" name="StoreID" value="<%# GetUserShopID(Eval("ProID").ToString()) %>" /><a href="StoreCart.aspx?menu=del&cid=<%# Eval("id") %>">删除</a></td>
                    </tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
    </ItemTemplate>
</asp:Repeater>
<p>共 <asp:Label ID="Allnum" runat="server"></asp:Label> 件商品，可得积分 <asp:Label ID="allscore" runat="server"></asp:Label></p>
<p>
    <asp:Label ID="Toppage" runat="server"></asp:Label>
    <asp:Label ID="Nextpage" runat="server"></asp:Label>
    <asp:Label ID="Downpage" runat="server"></asp:Label>
    <asp:Label ID="Endpage" runat="server"></asp:Label>
    第 <asp:Label ID="Nowpage" runat="server"></asp:Label>/<asp:Label ID="PageSize" runat="server"></asp:Label> 页，每页 <asp:Label ID="pagess" runat="server"></asp:Label> 个店铺
    转到 <asp:DropDownList ID="DropDownList1" runat="server" AutoPostBack="true"></asp:DropDownList> 页
</p>
<asp:Button ID="Button1" runat="server" Text="去结算" OnClick="Button1_Click" />
</form>
</body>
</html>
