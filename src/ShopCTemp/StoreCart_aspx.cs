using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EvreTix.BLL;
using EvreTix.Common;
using EvreTix.Components;
using System.Globalization;

public partial class StoreCart : System.Web.UI.Page
{
    
    protected EvreTix.BLL.B_UserProduct bll = new EvreTix.BLL.B_UserProduct();
    protected B_User buser = new B_User();
    protected EvreTix.BLL.B_UserCartPro cartProBll = new EvreTix.BLL.B_UserCartPro();
    protected EvreTix.BLL.B_UserCart cartBll = new EvreTix.BLL.B_UserCart();
    protected B_Content contentBll = new B_Content();
    private int cartID;
    protected void Page_Load(object sender, EventArgs e)
    {
        B_User.CheckIsLogged(Request.RawUrl);
        EvreTix.Model.M_UserCart userCart = new EvreTix.Model.M_UserCart();
        EvreTix.Model.M_UserCartPro cartPro = new EvreTix.Model.M_UserCartPro();

        string userName = buser.GetLogin().UserName;
        string message = Request.QueryString["message"];
        string types = Request.QueryString["types"];
        string quotaMessage = "";
        string cartMessage = "";
        int cartid;
        int userid;
        int pronum;
        EvreTix.Model.M_UserInfo buserinfo = buser.GetUserByName(userName);
        int buserid = buserinfo.UserID;

        if (!string.IsNullOrEmpty(message))
        {
            Label1.Text = HttpUtility.HtmlEncode(message);
        }

        //加入购物车业务开始
        string[] Pids;
        if (!string.IsNullOrEmpty(Request["ID"]))
        {
            string pri = Request["ID"];
            Pids = pri.Split(',');
        }
        else
        {
            Pids = new string[0];
        }
        string[] proids = Pids;
        string[] Pnum;
        if (!string.IsNullOrEmpty(Request["Pronum"]))
        {
            string pnu = Request["Pronum"];
            Pnum = pnu.Split(',');
        }
        else
        {
            Pnum = new string[0];
        }
        string[] pronums = Pnum;

        if (!IsPostBack)
        {
            if (proids.Length > 0)
            {
                for (int k = 0; k < proids.Length && k < pronums.Length; k++)
                {
                    //得到当前商品的数量,和商品ID
                    int pronumk = DataConverter.CLng(pronums[k]);
                    int proidk = DataConverter.CLng(proids[k]);
                    if (pronumk >= 1 && proidk >= 1)
                    {//判断这个商品有没有被封锁,数量价格是否正常!
                        if (bll.GetProductByUid(proidk).Rows.Count >= 1)
                        {//有这个商品
                            EvreTix.Model.M_UserProduct proInfo = bll.GetproductByid(proidk);
                            if (HttpContext.Current.Request.Cookies["Shopby"] == null || HttpContext.Current.Request.Cookies["Shopby"]["OrderNo"] == null || HttpContext.Current.Request.Cookies["Shopby"]["OrderNo"] == "")
                            {
                                String aFinalNum = "CT" + Convert.ToString(System.DateTime.Now.Year) + Convert.ToString(System.DateTime.Now.Month) + Convert.ToString(System.DateTime.Now.Day) + Convert.ToString(System.DateTime.Now.Hour) + Convert.ToString(System.DateTime.Now.Minute) + Convert.ToString(System.DateTime.Now.Second) + Convert.ToString(System.DateTime.Now.Millisecond);
                                String numHash = EvreTix.Common.StringHelper.MD5A(aFinalNum, 10, 6);
                                string timeHash = EvreTix.Common.StringHelper.MD5A(System.DateTime.Now.ToString(), 5, 10);
                                string userHash = EvreTix.Common.StringHelper.MD5A(userName, 5, 10);
                                string orderNo = numHash + "-" + timeHash + "-" + userHash;
                                HttpContext.Current.Response.Cookies["Shopby"]["OrderNo"] = orderNo;
                                HttpContext.Current.Request.Cookies.Set(HttpContext.Current.Response.Cookies["Shopby"]);
                            }

                            string cartNo = HttpContext.Current.Request.Cookies["Shopby"]["OrderNo"];

                            DataTable dts = cartBll.FondCartno(cartNo);
                            System.DateTime Addtime1;
                            string username; string Cartid; string Getip = ""; string FarePrice; double AllMoney;

                            if (dts.Rows.Count < 1)
                            {//无此购物车则新建

                                userCart.id = 0;
                                userCart.Username = userName.ToString();
                                userCart.Cartid = cartNo;
                                userCart.Userid = buserid;
                                userCart.Addtime = System.DateTime.Now;
                                userCart.colonelTime = System.DateTime.Now;
                                userCart.Getip = getIP();

                                userCart.AllMoney = 0;
                                userCart.FarePrice = proInfo.FarePrice;
                                userCart.Pronum = 0;
                                cartBll.Add(userCart);

                                DataTable newCart = cartBll.FondCartno(cartNo);

                                cartid = DataConverter.CLng(newCart.Rows[0]["id"].ToString());
                                username = newCart.Rows[0]["Username"].ToString();
                                Cartid = newCart.Rows[0]["Cartid"].ToString();
                                userid = DataConverter.CLng(newCart.Rows[0]["Userid"].ToString());
                                Addtime1 = DataConverter.CDate(newCart.Rows[0]["Addtime"].ToString());
                                Getip = newCart.Rows[0]["Getip"].ToString();
                                FarePrice = newCart.Rows[0]["FarePrice"].ToString();
                                AllMoney = DataConverter.CDouble(newCart.Rows[0]["AllMoney"].ToString());
                                pronum = DataConverter.CLng(newCart.Rows[0]["Pronum"].ToString());
                            }
                            else
                            {
                                cartid = DataConverter.CLng(dts.Rows[0]["id"].ToString());
                                username = dts.Rows[0]["Username"].ToString();
                                Cartid = dts.Rows[0]["Cartid"].ToString();
                                userid = DataConverter.CLng(dts.Rows[0]["Userid"].ToString());
                                Addtime1 = DataConverter.CDate(dts.Rows[0]["Addtime"].ToString());
                                Getip = dts.Rows[0]["Getip"].ToString();
                                FarePrice = dts.Rows[0]["FarePrice"].ToString();
                                AllMoney = DataConverter.CDouble(dts.Rows[0]["AllMoney"].ToString());
                                pronum = DataConverter.CLng(dts.Rows[0]["Pronum"].ToString());
                            }

                            int buyNum = 0;
                            if (proInfo.Quota < pronumk)
                            {
                                buyNum = proInfo.Quota;
                                quotaMessage = "商品数量大于最高购买数量，系统自动将数量调整到" + buyNum + "! ";
                            }
                            else if (proInfo.DownQuota > pronumk)
                            {
                                buyNum = proInfo.DownQuota;
                                quotaMessage = "商品数量小于最低购买数量，系统自动将数量调整到" + buyNum + "! ";
                            }
                            else
                            {
                                buyNum = pronumk;
                            }
                            decimal ShiPrice = DataConverter.CDecimal(GetUserShiPrice(proInfo.ID.ToString()));
                            //入库及费用计算开始!
                            decimal AllMoneyNow = 0;
                            string[] stringaInfo = proInfo.Wholesalesinfo.Split(',');
                            string stringaInfo1 = stringaInfo[0];
                            string stringaInfo2 = stringaInfo[1];
                            string stringaInfo3 = stringaInfo[2];
                            string[] stringaInfo1s = stringaInfo1.Split('|');
                            string[] stringaInfo2s = stringaInfo2.Split('|');
                            string[] stringaInfo3s = stringaInfo3.Split('|');
                            double strbig = DataConverter.CDouble(stringaInfo1s[0]);
                            double strmid = DataConverter.CDouble(stringaInfo2s[0]);
                            double strsm = DataConverter.CDouble(stringaInfo3s[0]);
                            if (proInfo.Wholesales == 1)
                            {
                                if (buyNum < strsm)
                                { //小
                                    if (buyNum < strmid)
                                    { //中
                                        if (buyNum < strbig)
                                        { //大

                                            ShiPrice = DataConverter.CDecimal(ShiPrice);

                                        }
                                        else
                                        {
                                            ShiPrice = DataConverter.CDecimal(stringaInfo1s[1]);

                                        }

                                    }
                                    else
                                    {
                                        ShiPrice = DataConverter.CDecimal(stringaInfo2s[1]);
                                    }

                                }
                                else
                                {
                                    ShiPrice = DataConverter.CDecimal(stringaInfo3s[1]);
                                }

                            }
                            decimal proMoney = ShiPrice * buyNum;

                            switch (proInfo.Rateset)
                            {
                                case 1:    //会员优惠-8%
                                    AllMoneyNow = proMoney - (proMoney * (proInfo.Rate / 100));

                                    break;
                                case 2: //会员价格
                                    AllMoneyNow = proMoney;
                                    break;
                                case 3: //成本价格+加价比率
                                    AllMoneyNow = proMoney + (proMoney * (proInfo.Rate / 100));
                                    break;
                                case 4: //成本价格
                                    AllMoneyNow = proMoney;
                                    break;
                            }

                            bool inCart = false;
                            cartPro = cartProBll.GetSelect(proInfo.ID, cartid);
                            cartPro.Addtime = System.DateTime.Now;
                            cartPro.CartID = cartid;
                            cartPro.ProID = proInfo.ID;
                            cartPro.Shijia = DataConverter.CDouble(ShiPrice);
                            cartPro.Danwei = proInfo.ProUnit;
                            cartPro.Proname = proInfo.Proname;
                            cartPro.Username = userName;
                            cartPro.FarePrice = proInfo.FarePrice;
                            if (cartPro != null && cartPro.id > 0)
                            {

                                cartPro.AllMoney = cartPro.AllMoney + DataConverter.CDouble(AllMoneyNow);
                                cartPro.Pronum = cartPro.Pronum + buyNum;
                                inCart = true;
                            }
                            else
                            {
                                cartPro.AllMoney = DataConverter.CDouble(AllMoneyNow);
                                cartPro.Pronum = buyNum;
                            }


                            int stock = proInfo.Stock;
                            if (proInfo.Sales == 1)
                            {
                                if (proInfo.Stock <= 1 && stock < 1)
                                {
                                    if (proInfo.Allowed != 1)
                                    {
                                        cartMessage = "系统消息：加入购物车失败！缺货!系统不允许缺货时购买!";
                                    }
                                    else
                                    {
                                        if (proInfo.Wholesaleone == 1 && buyNum >= 1)
                                        {

                                            if (inCart == true)
                                            {
                                                cartProBll.Update(cartPro);
                                            }
                                            else
                                            {
                                                cartProBll.Add(cartPro);
                                            }
                                            bll.ProUpStock(proInfo.ID, stock);
                                            userCart.id = cartid; userCart.Username = username; userCart.Cartid = Cartid;
                                            userCart.Userid = userid; userCart.Addtime = Addtime1; userCart.Getip = getIP();
                                            userCart.FarePrice = cartPro.FarePrice; userCart.AllMoney = AllMoney + DataConverter.CDouble(AllMoneyNow);
                                            userCart.Pronum = pronum + buyNum; cartBll.Update(userCart);
                                            cartMessage = "系统消息：" + quotaMessage + "加入购物车成功!";
                                        }
                                        else if (proInfo.Wholesales == 1 && buyNum >= strbig)
                                        {

                                            if (inCart == true)
                                            {
                                                cartProBll.Update(cartPro);
                                            }
                                            else
                                            {
                                                cartProBll.Add(cartPro);
                                            }
                                            bll.ProUpStock(proInfo.ID, stock);
                                            userCart.id = cartid; userCart.Username = username; userCart.Cartid = Cartid;
                                            userCart.Userid = userid; userCart.Addtime = Addtime1; userCart.Getip = getIP();
                                            userCart.FarePrice = cartPro.FarePrice; userCart.AllMoney = AllMoney + DataConverter.CDouble(AllMoneyNow);
                                            userCart.Pronum = pronum + buyNum;
                                            cartBll.Update(userCart);
                                            cartMessage = "系统消息：" + quotaMessage + "批发加入购物车成功!";
                                        }
                                        else
                                        {
                                            cartMessage = "系统消息：加入购物车失败!系统不允许单独购买!或者购买数量少于一!";
                                        }
                                    }
                                }
                                else
                                {
                                    if (inCart == true)
                                    {
                                        cartProBll.Update(cartPro);
                                    }
                                    else
                                    {
                                        cartProBll.Add(cartPro);
                                    }
                                    bll.ProUpStock(proInfo.ID, stock);
                                    userCart.id = cartid; userCart.Username = username; userCart.Cartid = Cartid; userCart.Userid = userid;
                                    userCart.Addtime = Addtime1; userCart.Getip = getIP(); userCart.FarePrice = cartPro.FarePrice;
                                    userCart.AllMoney = AllMoney + DataConverter.CDouble(AllMoneyNow);
                                    userCart.Pronum = pronum + buyNum;
                                    userCart.colonelTime = System.DateTime.Now;
                                    cartBll.Update(userCart);
                                    cartMessage = "系统消息：" + quotaMessage + "加入购物车成功!";


                                }


                            }
                            else
                            {
                                cartMessage = "此商品已经停止了销售!";
                            }




                        }

                    }

                }//..........................循环完成...........

                Response.Redirect("StoreCart.aspx?types=" + Request.QueryString["types"] + "&SID=" + Request.QueryString["SID"] + "&FareID=" + Request.QueryString["FareID"] + "&message=" + cartMessage + "");




            }
        }


        //加入购物车业务完成!!!!!

        if (Request.Cookies["Shopby"] != null && !string.IsNullOrEmpty(Request.Cookies["Shopby"]["OrderNo"]))
        {
            int iPageCurrent;
            if (Request.Form["DropDownList1"] != null)
            {//第几页
                iPageCurrent = Convert.ToInt32(Request.Form["DropDownList1"]);
            }
            else
            {
                iPageCurrent = Convert.ToInt32(Request.QueryString["CurrentPage"]);
            }
            if (iPageCurrent <= 0)
            {
                iPageCurrent = 1;
            }

            string cartNo = System.Web.HttpContext.Current.Request.Cookies["Shopby"]["OrderNo"];




            //使用DataTable获取记录数开始
            System.Data.DataTable cartTable = cartBll.FondCartno(cartNo); if (cartTable.Rows.Count > 0)
            {
                int listCartID = DataConverter.CLng(cartTable.Rows[0]["id"]);
                getscore(listCartID);
                DataTable cartPros = cartProBll.GetCartProCartID(listCartID);
                string shopSql = "select UserID from ZL_UserShop where ID in (SELECT Proid FROM ZL_UserCartPro where CartID=" + listCartID + " ) group by UserID";

                DataTable shops = EvreTix.SQLDAL.SqlHelper.ExecuteTable(CommandType.Text, shopSql);
                PagedDataSource pager = new PagedDataSource();
                pager.DataSource = shops.DefaultView;
                pager.AllowPaging = true;
                pager.PageSize =10;
                pager.CurrentPageIndex = iPageCurrent - 1;
                product.DataSource = pager; product.DataBind();
                Allnum.Text = cartPros.DefaultView.Count.ToString();

                int pn = pager.PageCount;
                int prevPage = iPageCurrent - 1;
                int nextPage = iPageCurrent + 1;
                if (pn <= iPageCurrent)
                {
                    nextPage = pn;
                    Downpage.Enabled = false;
                }
                else
                {
                    Downpage.Enabled = true;
                }
                if (prevPage <= 0)
                {
                    prevPage = 0;
                    Nextpage.Enabled = false;
                }
                else
                {
                    Nextpage.Enabled = true;
                }
                Toppage.Text = "<a href=?Currentpage=0>首页</a>";
                Nextpage.Text = "<a href=?Currentpage=" + prevPage.ToString() + ">上一页</a>";
                Downpage.Text = "<a href=?Currentpage=" + nextPage.ToString() + ">下一页</a>";
                Endpage.Text = "<a href=?Currentpage=" + pn.ToString() + ">尾页</a>";

                Nowpage.Text = iPageCurrent.ToString();
                PageSize.Text = pn.ToString();
                pagess.Text = pager.PageSize.ToString();
                if (!this.Page.IsPostBack)
                {
                    for (int w = 1; w <= pn; w++)
                    {
                        DropDownList1.Items.Add(w.ToString());
                    }
                }



                int proCount = cartPros.Rows.Count;
                double AllMoney2 = 0;
                double FarePrice = 0;
                for (int k = 0; k < proCount; k++)
                {
                    DataConverter.CLng(cartPros.Rows[k]["Pronum"].ToString());
                    AllMoney2 = AllMoney2 + Convert.ToDouble(cartPros.Rows[k]["AllMoney"]);
                }

                AllMoney2 = Math.Round(AllMoney2, 2) + FarePrice;
                string AllMoneym = AllMoney2.ToString();

                if (AllMoneym.IndexOf(".") == -1)
                {
                    AllMoneym = AllMoneym + ".00";
                }
            }
        }
        //使用DataTable获取记录数完成


        if (!IsPostBack)
        {
            string menu;
            int cid;
            menu = Request.QueryString["menu"];
            cid = DataConverter.CLng(Request.QueryString["cid"]);
        switch (menu)
        {
            case "del"://删除
                EvreTix.Model.M_UserCartPro delCartPro = cartProBll.GetCartProByid(cid);

                EvreTix.Model.M_UserCart delCart = cartBll.GetCartByid(delCartPro.CartID);
                if (delCart.Userid != buserid) break;
                int leftPronum = delCart.Pronum - delCartPro.Pronum;
                if (leftPronum < 0) leftPronum = 0;
                EvreTix.Model.M_UserCart updateCart = new EvreTix.Model.M_UserCart();
                updateCart.id = delCart.id;
                updateCart.Username = delCart.Username;
                updateCart.Cartid = delCart.Cartid;
                updateCart.Userid = delCart.Userid;
                updateCart.Addtime = delCart.Addtime;
                updateCart.Getip = getIP();
                updateCart.colonelTime = System.DateTime.Now;
                updateCart.AllMoney = delCart.AllMoney - delCartPro.AllMoney;
                updateCart.Pronum = leftPronum;

                cartBll.Update(updateCart);


                cartProBll.DeleteByID(cid);
                message = "删除购物车内商品ID:" + cid + "成功!";
                Response.Redirect("StoreCart.aspx?types=" + Request.QueryString["types"] + "&SID=" + Request.QueryString["SID"] + "&message=" + message + "");
                break;
            case "edit":
                break;
            case "editok":
                message = "修改购物车内商品ID:" + cid + "成功!";
                Response.Redirect("StoreCart.aspx?types=" + Request.QueryString["types"] + "&SID=" + Request.QueryString["SID"] + "&message=" + message + "");
                break;
        }
        }
    }


    public string getIP()
    {
        string IP = string.Empty;
        IP = HttpContext.Current.Request.ServerVariables["HTTP_X_FORWARDED_FOR"];
        if (IP == null || IP == string.Empty)
        {
            IP = HttpContext.Current.Request.ServerVariables["REMOTE_ADDR"];
        }
        if (IP == null || IP == string.Empty)
        {
            IP = HttpContext.Current.Request.UserHostAddress;
        }
        if (IP == null || IP == string.Empty)
        {
            return "0.0.0.0";
        }
        return IP;
    }

    public string getproimg(string proid)
    {
        int id = DataConverter.CLng(proid);
        EvreTix.Model.M_UserProduct proInfo = bll.GetproductByid(id);
        return getproimgs(proInfo.Thumbnails);
    }
    //购物车商品图 显示默认图
    public string getproimgs(string pic)
    {
        string img = "";

        if (!string.IsNullOrEmpty(pic))
        {
            pic = pic.ToLower();
        }
        if (!string.IsNullOrEmpty(pic))
        {
            if (pic.IndexOf(".gif") > -1 || pic.IndexOf(".jpg") > -1 || pic.IndexOf(".png") > -1)
            {



                string uploadDir = SiteConfig.SiteOption.UploadDir.Replace("/", "") + "/";
                if (pic.StartsWith("http://", true, CultureInfo.CurrentCulture) || pic.StartsWith("/", true, CultureInfo.CurrentCulture) || pic.StartsWith(uploadDir, true, CultureInfo.CurrentCulture))
                {
                    img = "<img src=../../" + pic + " width=60 height=45>";
                }
                else
                {
                    img = "<img src=../../" + SiteConfig.SiteOption.UploadDir + "/" + pic + " width=60 height=45>";
                }
            }
            else
            {
                img = "<img src=../../UploadFiles/nopic.gif width=60 height=45>";
            }
        }
        else
        {
            img = "<img src=../../UploadFiles/nopic.gif width=60 height=45>";
        }
        return img;
    }



    public string getProUnit(string proid)
    {
        int id = DataConverter.CLng(proid);
        EvreTix.Model.M_UserProduct proInfo = bll.GetproductByid(id);
        return proInfo.ProUnit;
    }


    //是否打折 显示价格jiage
    public string getjiage(string type, string proid)
    {
        int id = DataConverter.CLng(proid);

        EvreTix.Model.M_UserProduct proInfo = bll.GetproductByid(id);
        string d = "";
        if (type == "1")
        {
            d = Math.Round(proInfo.ShiPrice, 2).ToString();
        }
        else if (type == "2")
        {
            d = Math.Round(DataConverter.CDecimal(GetUserShiPrice(proid)), 2).ToString();
        }

        if (d.IndexOf(".") == -1)
        {
            d = d + ".00";
        }
        return d;
    }
    // newstype 特价商品显示字匹
    public string formatnewstype(string proid)
    {
        int id = DataConverter.CLng(proid);
        EvreTix.Model.M_UserProduct proInfo = bll.GetproductByid(id);
        int newstype;

        string text = "";

        newstype = proInfo.ProClass;
        if (newstype == 2)
        {
            text = "<font color=red>特价</font>";
        }
        else if (newstype == 1)
        {
            text = "<font color=blue>正常</font>";
        }
        return text;
    }
    //计算商品总价
    public string getprojia(string cid)
    {
        int id = DataConverter.CLng(cid);
        string d = "";
        EvreTix.Model.M_UserCartPro cartPro = cartProBll.GetCartProByid(id);
        d = Math.Round((cartPro.Shijia * cartPro.Pronum), 2).ToString();
        if (d.IndexOf(".") == -1)
        {
            d = d + ".00";
        }
        return d;
    }
    //计算商品总价
    public string getprojias(string price, string num)
    {
        return (Convert.ToDouble(price) * Convert.ToInt32(num)).ToString();
    }


    //格式化数值
    public string shijia(string jiage)
    {
        double price = DataConverter.CDouble(jiage);
        string priceText = Math.Round(price, 2).ToString();
        if (priceText.IndexOf(".") == -1)
        {
            priceText = priceText + ".00";
        }
        return priceText;
    }

    //得到积分
    protected void getscore(int id)
    {
        int score = 0;
        DataTable cartProDt = cartProBll.GetCartProCartID(id);
        for (int i = 0; i < cartProDt.Rows.Count; i++)
        {
            //取得数量
            int num = DataConverter.CLng(cartProDt.Rows[i]["Pronum"]);
            int proid = DataConverter.CLng(cartProDt.Rows[i]["ProID"]);
            //取出对应积分.
            EvreTix.Model.M_UserProduct proInfo = bll.GetproductByid(proid);
            score += proInfo.Integral * num;
        }
        allscore.Text = score.ToString();
    }




    protected void Button1_Click(object sender, EventArgs e)
    {

        if (string.IsNullOrEmpty(Request.Form["idChk"]))
        {
            ClientScript.RegisterStartupScript(this.GetType(), "info", "alert('请先选定要付款的商品!!!');", true);
        }
        else
        {
            if (bll.CheckIsOneShop(cartProBll.GetProductIDByCarID(cartID)))
            {
                Response.Cookies["Store"]["ID"] = Request.Form["idChk"];
                Response.Redirect("ConfirmStoreCart.aspx?types=" + Request.QueryString["types"] + "&SID=" + Request.Form["ShopID"]);
            }
            else
            {
                ClientScript.RegisterStartupScript(this.GetType(), "", "alert('购物车中不能存在不同商家的商品，请先删除购物车中其他商家的商品！');location.href=location.href;", true);
            }
        }
    }


    private double GetUserShiPrice(string pid)
    {
        EvreTix.Model.M_UserProduct proInfo = bll.GetproductByid(EvreTix.Common.DataConverter.CLng(pid));
        double Price = 0;
        if (proInfo != null && proInfo.ID > 0)
        {
            string[] p; string[] up;
            p = proInfo.FestPeriod.Split('|');
            Price = EvreTix.Common.DataConverter.CDouble(proInfo.LinPrice);
            if (p != null && p.Length > 1)
            {
                if (EvreTix.Common.DataConverter.CDate(p[0]) <= System.DateTime.Now && EvreTix.Common.DataConverter.CDate(p[1]) >= System.DateTime.Now && proInfo.FestlPrice > 0)
                {
                    Price = proInfo.FestlPrice;
                }
                else
                {
                    if (System.DateTime.Now.AddDays(proInfo.bookDay) >= EvreTix.Common.DataConverter.CDate(p[0]) && System.DateTime.Now.AddDays(proInfo.bookDay) <= EvreTix.Common.DataConverter.CDate(p[1]) && proInfo.BookPrice > 0)
                    {
                        Price = proInfo.BookPrice;
                    }
                    else if (!string.IsNullOrEmpty(proInfo.UserPrice) && this.buser.CheckLogin() == true)
                    {
                        if (proInfo.UserType == 0 && EvreTix.Common.DataConverter.CDouble(proInfo.UserPrice) > 0)
                        {
                            Price = EvreTix.Common.DataConverter.CDouble(proInfo.UserPrice);
                        }
                        else
                        {
                            up = proInfo.UserPrice.Split(',');
                            if (up != null && up.Length > 0)
                            {
                                for (int i = 0; i < up.Length; i++)
                                {
                                    string[] Group = up[i].Split('|');
                                    if (Group != null && Group.Length > 1 && EvreTix.Common.DataConverter.CLng(Group[0]) == this.buser.GetLogin().GroupID && EvreTix.Common.DataConverter.CDouble(Group[1]) > 0)
                                    {
                                        Price = EvreTix.Common.DataConverter.CDouble(Group[1]);
                                    }
                                }
                            }
                            else
                            {
                                Price = EvreTix.Common.DataConverter.CDouble(proInfo.LinPrice);
                            }
                        }
                    }
                    else
                    {
                        Price = EvreTix.Common.DataConverter.CDouble(proInfo.LinPrice);
                    }
                }
            }
            else
            {
                Price = EvreTix.Common.DataConverter.CDouble(proInfo.LinPrice);
            }
        }
        return Price;
    }

    protected void product_ItemDataBound(object sender, System.Web.UI.WebControls.RepeaterItemEventArgs e)
    {
        string cartNo = System.Web.HttpContext.Current.Request.Cookies["Shopby"]["OrderNo"];

        System.Data.DataTable cartTable = cartBll.FondCartno(cartNo);
        cartID = DataConverter.CLng(cartTable.Rows[0]["id"]);
        if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
        {
            System.Web.UI.WebControls.Label L_Shop = (System.Web.UI.WebControls.Label)e.Item.FindControl("L_Shop");//店铺名
            System.Web.UI.WebControls.Repeater cartinfo = (System.Web.UI.WebControls.Repeater)e.Item.FindControl("cartinfo");//购物车信息
            //获取店铺的ID
            System.Data.DataRowView drv = (System.Data.DataRowView)e.Item.DataItem;
            int shopUserID = DataConverter.CLng(drv["userID"].ToString());

            string nameSql = "select UserName from ZL_User where UserID=" + shopUserID + "";
            DataTable dtName = EvreTix.SQLDAL.SqlHelper.ExecuteTable(CommandType.Text, nameSql);
            string modelSql = "select TableName from ZL_CommonModel where Inputer=@Inputer And TableName like 'ZL_Store_%'";
            DataTable dtModel = EvreTix.SQLDAL.SqlHelper.ExecuteTable(CommandType.Text, modelSql, new System.Data.SqlClient.SqlParameter[] { new System.Data.SqlClient.SqlParameter("@Inputer", dtName.Rows[0]["UserName"].ToString()) });

            string storeSql = "select StoreName from " + dtModel.Rows[0]["TableName"].ToString() + " where UserID=" + shopUserID + "";
            DataTable dtStoreName = EvreTix.SQLDAL.SqlHelper.ExecuteTable(CommandType.Text, storeSql);
            L_Shop.Text = dtStoreName.Rows[0]["StoreName"].ToString();
            DataTable shopPros = EvreTix.SQLDAL.Sql.Sel("ZL_UserCartPro", "ProID in (select ID from ZL_UserShop where UserID=" + shopUserID + ")  and CartID=" + cartID + "", "");
            cartinfo.DataSource = shopPros;
            cartinfo.DataBind();
       
            int proCount = shopPros.Rows.Count;
            double AllMoney = 0;
            double FarePrice = 0;
            for (int k = 0; k < proCount; k++)
            {
                DataConverter.CLng(shopPros.Rows[k]["Pronum"].ToString());
                AllMoney = AllMoney + Convert.ToDouble(shopPros.Rows[k]["AllMoney"]);
            }

            AllMoney = Math.Round(AllMoney, 2) + FarePrice;
            string AllMoneym = AllMoney.ToString();
            if (AllMoneym.IndexOf(".") == -1)
            {
                AllMoneym = AllMoneym + ".00";
            }
        }
    }
    /// <summary>
    /// 根据产品获取其对应的商铺ID
    /// </summary>
    /// <param name="proid"></param>
    /// <returns></returns>
    public string GetUserShopID(string proid)
    {
        EvreTix.Model.M_UserProduct model = bll.GetproductByid(Convert.ToInt32(proid));
        if (model != null)
            return contentBll.GetGeneralID(buser.GetUserNameByIDS(model.UserID.ToString()));
        return "0";
    }
    public string GetUserShopIDByUserID(string userid)
    {
        return contentBll.GetGeneralID(buser.GetUserNameByIDS(userid));
    }
}
