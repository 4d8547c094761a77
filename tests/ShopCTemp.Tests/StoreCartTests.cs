using System.Net;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// The jobs of StoreCart.aspx, each through the started site.
/// </summary>
[Collection("site")]
public class StoreCartTests
{
    private SiteFixture site;

    public StoreCartTests(SiteFixture site)
    {
        this.site = site;
    }

    private string CartOf(Browser browser)
    {
        return site.Sql("select Pronum||'|'||AllMoney from ZL_UserCart where Username='" + browser.UserName + "';");
    }

    private string LinesOf(Browser browser)
    {
        return site.Sql("select ProID||'|'||Pronum||'|'||Shijia||'|'||AllMoney from ZL_UserCartPro where Username='" + browser.UserName + "' order by id;");
    }

    /// <summary>
    /// Posts the page back with its own __VIEWSTATE, pressing Button1 with the given ticked line ids.
    /// </summary>
    private void Checkout(Browser browser, string idChk)
    {
        browser.Send("/StoreCart.aspx", null);
        string form = "Button1=" + WebUtility.UrlEncode("去结算") + "&DropDownList1=1&idChk=" + idChk;
        foreach (Match m in Regex.Matches(browser.Body, "name=\"(__VIEWSTATE|__EVENTVALIDATION|ShopID)\" [^>]*value=\"([^\"]*)\""))
        {
            form += "&" + m.Groups[1].Value + "=" + WebUtility.UrlEncode(m.Groups[2].Value);
        }
        browser.Send("/StoreCart.aspx", form);
    }

    [Fact]
    public void SignInGateRedirectsToLoginWithReturnUrl()
    {
        Browser browser = new Browser(site);
        Assert.Equal(302, browser.Send("/StoreCart.aspx?ID=1&Pronum=1", null));
        Assert.Equal("/Login.aspx?ReturnUrl=%2fStoreCart.aspx%3fID%3d1%26Pronum%3d1", browser.Location);
    }

    [Fact]
    public void CartViewShowsShopNameItemCountAndPoints()
    {
        int shop = site.NewShop();
        int p1 = site.NewProduct(shop, "");
        int p2 = site.NewProduct(shop, "Integral=5");
        Browser browser = site.SignIn();
        browser.Send("/StoreCart.aspx?ID=" + p1 + "," + p2 + "&Pronum=3,1", null);
        Assert.Equal(200, browser.Send("/StoreCart.aspx", null));
        Assert.Contains(">店铺" + shop + "</span>", browser.Body);
        Assert.Contains("<span id=\"Allnum\">2</span>", browser.Body);
        Assert.Contains("<span id=\"allscore\">11</span>", browser.Body);
        Assert.Contains("<td>30.00 (30)</td>", browser.Body);
    }

    [Fact]
    public void AddToCartMakesTheCartAndRaisesALineAddedAgain()
    {
        int shop = site.NewShop();
        int p1 = site.NewProduct(shop, "");
        int p2 = site.NewProduct(shop, "LinPrice=2.5");
        Browser browser = site.SignIn();
        Assert.Equal(302, browser.Send("/StoreCart.aspx?ID=" + p1 + "," + p2 + "&Pronum=3,2", null));
        Assert.Contains("message=系统消息：加入购物车成功!", browser.Location);
        Assert.NotNull(browser.Cookies.GetCookies(new System.Uri(site.Url))["Shopby"]);
        Assert.Equal("5|35.0", CartOf(browser));
        Assert.Equal(p1 + "|3|10.0|30.0\n" + p2 + "|2|2.5|5.0", LinesOf(browser));

        browser.Send("/StoreCart.aspx?ID=" + p1 + "&Pronum=1", null);
        Assert.Equal("6|45.0", CartOf(browser));
        Assert.Equal(p1 + "|4|10.0|40.0\n" + p2 + "|2|2.5|5.0", LinesOf(browser));
    }

    [Fact]
    public void DeleteRemovesTheLineAndLowersTheCart()
    {
        int shop = site.NewShop();
        int p1 = site.NewProduct(shop, "");
        int p2 = site.NewProduct(shop, "");
        Browser browser = site.SignIn();
        browser.Send("/StoreCart.aspx?ID=" + p1 + "," + p2 + "&Pronum=3,1", null);
        string cid = site.Sql("select id from ZL_UserCartPro where ProID=" + p1 + ";");
        Assert.Equal(200, site.SignIn().Send("/StoreCart.aspx?menu=del&cid=" + cid, null));
        Assert.Equal("4|40.0", CartOf(browser));
        Assert.Equal(302, browser.Send("/StoreCart.aspx?menu=del&cid=" + cid, null));
        Assert.Contains("message=删除购物车内商品ID:" + cid + "成功!", browser.Location);
        Assert.Equal(p2 + "|1|10.0|10.0", LinesOf(browser));
        Assert.Equal("1|10.0", CartOf(browser));
    }

    [Fact]
    public void EditOkRedirectsWithItsMessageThatLabel1Shows()
    {
        Browser browser = site.SignIn();
        Assert.Equal(302, browser.Send("/StoreCart.aspx?menu=editok&cid=7", null));
        browser.Send("/" + browser.Location, null);
        Assert.Contains("<span id=\"Label1\">修改购物车内商品ID:7成功!</span>", browser.Body);
        browser.Send("/StoreCart.aspx?message=1%3C2", null);
        Assert.Contains("<span id=\"Label1\">1&lt;2</span>", browser.Body);
    }

    [Fact]
    public void CheckoutNeedsTickedLinesOfOneShop()
    {
        int shop = site.NewShop();
        int p1 = site.NewProduct(shop, "");
        Browser browser = site.SignIn();
        browser.Send("/StoreCart.aspx?ID=" + p1 + "&Pronum=1", null);
        string cid = site.Sql("select id from ZL_UserCartPro where ProID=" + p1 + ";");

        Checkout(browser, "");
        Assert.Contains("alert('请先选定要付款的商品!!!');", browser.Body);

        Checkout(browser, cid);
        Assert.Equal("/ConfirmStoreCart.aspx?types=&SID=" + shop, browser.Location);
        Assert.Equal("ID=" + cid, browser.Cookies.GetCookies(new System.Uri(site.Url))["Store"].Value);

        browser.Send("/StoreCart.aspx?ID=" + site.NewProduct(site.NewShop(), "") + "&Pronum=1", null);
        Checkout(browser, cid);
        Assert.Contains("alert('购物车中不能存在不同商家的商品，请先删除购物车中其他商家的商品！');", browser.Body);
    }

    [Fact]
    public void CartPagesTenShopsAPage()
    {
        string ids = "";
        string nums = "";
        for (int i = 0; i < 11; i++)
        {
            ids += (i > 0 ? "," : "") + site.NewProduct(site.NewShop(), "");
            nums += (i > 0 ? "," : "") + "1";
        }
        Browser browser = site.SignIn();
        browser.Send("/StoreCart.aspx?ID=" + ids + "&Pronum=" + nums, null);
        browser.Send("/StoreCart.aspx", null);
        Assert.Equal(10, Regex.Matches(browser.Body, "_L_Shop_").Count);
        Assert.Contains("<span id=\"PageSize\">2</span>", browser.Body);
        browser.Send("/StoreCart.aspx?CurrentPage=2", null);
        Assert.Single(Regex.Matches(browser.Body, "_L_Shop_"));
        Assert.Contains("<span id=\"Nowpage\">2</span>", browser.Body);
    }

    [Theory]
    [InlineData("Quota=5", 9, "系统消息：商品数量大于最高购买数量，系统自动将数量调整到5! 加入购物车成功!", "5|10.0|50.0")]
    [InlineData("DownQuota=3", 1, "系统消息：商品数量小于最低购买数量，系统自动将数量调整到3! 加入购物车成功!", "3|10.0|30.0")]
    [InlineData("ID=-ID", 1, "", "")]
    [InlineData("Sales=0", 1, "此商品已经停止了销售!", "")]
    [InlineData("FestPeriod='2000-01-01|2999-01-01',FestlPrice=6", 2, "系统消息：加入购物车成功!", "2|6.0|12.0")]
    [InlineData("FestPeriod=date('now','+10 days')||'|'||date('now','+20 days'),FestlPrice=6,bookDay=15,BookPrice=7", 2, "系统消息：加入购物车成功!", "2|7.0|14.0")]
    [InlineData("FestPeriod='2000-01-01|2000-01-02',UserType=1,UserPrice='1|8,2|9'", 2, "系统消息：加入购物车成功!", "2|9.0|18.0")]
    [InlineData("FestPeriod='2000-01-01|2000-01-02',UserPrice='8.5'", 2, "系统消息：加入购物车成功!", "2|8.5|17.0")]
    [InlineData("Wholesales=1,Wholesalesinfo='5|9,10|8,20|7'", 10, "系统消息：加入购物车成功!", "10|8.0|80.0")]
    [InlineData("Rateset=1,Rate=10", 2, "系统消息：加入购物车成功!", "2|10.0|18.0")]
    [InlineData("Rateset=3,Rate=10", 2, "系统消息：加入购物车成功!", "2|10.0|22.0")]
    [InlineData("Stock=0", 1, "系统消息：加入购物车失败！缺货!系统不允许缺货时购买!", "")]
    [InlineData("Stock=0,Allowed=1,Wholesaleone=1", 1, "系统消息：加入购物车成功!", "1|10.0|10.0")]
    [InlineData("Stock=0,Allowed=1,Wholesales=1,Wholesalesinfo='2|9,5|8,9|7'", 2, "系统消息：批发加入购物车成功!", "2|9.0|18.0")]
    [InlineData("Stock=0,Allowed=1", 1, "系统消息：加入购物车失败!系统不允许单独购买!或者购买数量少于一!", "")]
    public void AddToCartAppliesQuantityPriceRateAndStockRules(string set, int pronum, string message, string line)
    {
        int id = site.NewProduct(site.NewShop(), set);
        Browser browser = site.SignIn();
        browser.Send("/StoreCart.aspx?ID=" + id + "&Pronum=" + pronum, null);
        Assert.EndsWith("message=" + message, browser.Location);
        Assert.Equal(line == "" ? "" : id + "|" + line, LinesOf(browser));
    }
}
