using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

/// <summary>
/// Copies the built web root to a temporary folder with its own database, starts it with serve, and stops it at the end.
/// </summary>
public class SiteFixture : IDisposable
{
    public string Url;
    private string root;
    private string web;
    private Process serve;
    private int lastId = 100;

    public SiteFixture()
    {
        root = AppDomain.CurrentDomain.BaseDirectory;
        while (!File.Exists(Path.Combine(root, "serve"))) root = Path.GetDirectoryName(root.TrimEnd('/'));
        web = Path.Combine(Path.GetTempPath(), "storecart-" + Guid.NewGuid().ToString("N"));
        Copy(Path.Combine(root, "src/ShopCTemp"), web);
        Sql(File.ReadAllText(Path.Combine(web, "App_Data/schema.sql")));

        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        Url = "http://127.0.0.1:" + port;

        ProcessStartInfo psi = new ProcessStartInfo("bash", "serve \"" + web + "\"");
        psi.WorkingDirectory = root;
        psi.UseShellExecute = false;
        psi.EnvironmentVariables["PORT"] = port.ToString();
        serve = Process.Start(psi);
        for (int i = 0; i < 120 && new Browser(this).Send("/Login.aspx", null) != 200; i++) Thread.Sleep(1000);
    }

    private static void Copy(string from, string to)
    {
        Directory.CreateDirectory(to);
        foreach (string file in Directory.GetFiles(from))
        {
            if (!file.EndsWith(".db")) File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
        }
        foreach (string dir in Directory.GetDirectories(from))
        {
            if (Path.GetFileName(dir) != "obj") Copy(dir, Path.Combine(to, Path.GetFileName(dir)));
        }
    }

    /// <summary>
    /// Runs SQL on the site's database with sqlite3 and returns what it prints.
    /// </summary>
    public string Sql(string sql)
    {
        ProcessStartInfo psi = new ProcessStartInfo("sqlite3", "\"" + Path.Combine(web, "App_Data/EvreTix.db") + "\"");
        psi.UseShellExecute = false;
        psi.RedirectStandardInput = true;
        psi.RedirectStandardOutput = true;
        psi.StandardOutputEncoding = Encoding.UTF8;
        Process p = Process.Start(psi);
        StreamWriter input = new StreamWriter(p.StandardInput.BaseStream, new UTF8Encoding(false));
        input.Write(sql);
        input.Close();
        string output = p.StandardOutput.ReadToEnd().Trim();
        p.WaitForExit();
        Assert.Equal(0, p.ExitCode);
        return output;
    }

    public int NextId()
    {
        return ++lastId;
    }

    /// <summary>
    /// A shop owner with its store (ZL_CommonModel and ZL_Store_Info rows); returns the owner's UserID.
    /// </summary>
    public int NewShop()
    {
        int id = NextId();
        Sql("insert into ZL_User (UserID,UserName) values (" + id + ",'shop" + id + "');"
            + "insert into ZL_CommonModel (GeneralID,Inputer,TableName) values (" + id + ",'shop" + id + "','ZL_Store_Info');"
            + "insert into ZL_Store_Info (UserID,StoreName) values (" + id + ",'店铺" + id + "');");
        return id;
    }

    /// <summary>
    /// A product on sale in that shop: 10.00 each, stock 10, quota 100, 2 points; set changes its columns.
    /// </summary>
    public int NewProduct(int shop, string set)
    {
        int id = NextId();
        Sql("insert into ZL_UserShop (ID,UserID,Proname,LinPrice,Stock,Sales,Quota,Rateset,Integral) values (" + id + "," + shop + ",'商品" + id + "',10,10,1,100,4,2);"
            + (set == "" ? "" : "update ZL_UserShop set " + set + " where ID=" + id + ";"));
        return id;
    }

    /// <summary>
    /// A new member of group 2, signed in through Login.aspx.
    /// </summary>
    public Browser SignIn()
    {
        Browser browser = new Browser(this);
        browser.UserName = "u" + NextId();
        Sql("insert into ZL_User (UserName,GroupID) values ('" + browser.UserName + "',2);");
        browser.Send("/Login.aspx", "UserName=" + browser.UserName);
        return browser;
    }

    public void Dispose()
    {
        Process.Start("kill", "-TERM " + serve.Id).WaitForExit();
        serve.WaitForExit(30000);
        Directory.Delete(web, true);
    }
}

[CollectionDefinition("site")]
public class SiteCollection : ICollectionFixture<SiteFixture>
{
}

/// <summary>
/// An HTTP client with its own cookies; Send keeps the last reply's Location (sent as raw UTF-8) and body.
/// </summary>
public class Browser
{
    public CookieContainer Cookies = new CookieContainer();
    public string UserName;
    public string Location;
    public string Body;
    private SiteFixture site;

    public Browser(SiteFixture site)
    {
        this.site = site;
    }

    public int Send(string path, string form)
    {
        HttpWebRequest request = (HttpWebRequest)WebRequest.Create(site.Url + path);
        request.AllowAutoRedirect = false;
        request.CookieContainer = Cookies;
        if (form != null)
        {
            byte[] data = Encoding.UTF8.GetBytes(form);
            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded";
            using (Stream stream = request.GetRequestStream()) stream.Write(data, 0, data.Length);
        }
        HttpWebResponse response;
        try
        {
            response = (HttpWebResponse)request.GetResponse();
        }
        catch (WebException e)
        {
            if (e.Response == null) return 0;
            response = (HttpWebResponse)e.Response;
        }
        using (response)
        {
            Location = response.Headers["Location"];
            if (Location != null) Location = Encoding.UTF8.GetString(Encoding.GetEncoding("iso-8859-1").GetBytes(Location));
            Body = new StreamReader(response.GetResponseStream(), Encoding.UTF8).ReadToEnd();
            return (int)response.StatusCode;
        }
    }
}
