// Stand-in for the EvreTix sign-in service (not rebuilt here): signs in, without a password, a UserName that ZL_User holds.
using System.Web;
using System.Web.Security;
using EvreTix.BLL;

public class LoginStandIn : IHttpHandler
{
    public bool IsReusable
    {
        get { return true; }
    }

    public void ProcessRequest(HttpContext context)
    {
        string userName = context.Request["UserName"];
        if (!string.IsNullOrEmpty(userName) && new B_User().GetUserByName(userName).UserID > 0)
        {
            FormsAuthentication.RedirectFromLoginPage(userName, false);
            return;
        }
        context.Response.ContentType = "text/html";
        context.Response.Write("<form method=\"post\">UserName <input name=\"UserName\" /><input type=\"hidden\" name=\"ReturnUrl\" value=\""
            + HttpUtility.HtmlAttributeEncode(context.Request["ReturnUrl"]) + "\" /><input type=\"submit\" value=\"登录\" /></form>");
    }
}
