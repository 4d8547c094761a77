using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using EvreTix.Common;
using EvreTix.Model;
using EvreTix.SQLDAL;

namespace EvreTix.BLL
{
    /// <summary>
    /// 会员 ZL_User
    /// </summary>
    public class B_User
    {
        /// <summary>
        /// 未登录时转到登录页，登录后返回url
        /// </summary>
        public static void CheckIsLogged(string url)
        {
            if (!HttpContext.Current.Request.IsAuthenticated)
            {
                HttpContext.Current.Response.Redirect(FormsAuthentication.LoginUrl + "?ReturnUrl=" + HttpUtility.UrlEncode(url));
            }
        }

        public bool CheckLogin()
        {
            return HttpContext.Current.Request.IsAuthenticated;
        }

        public M_UserInfo GetLogin()
        {
            return GetUserByName(HttpContext.Current.User.Identity.Name);
        }

        public M_UserInfo GetUserByName(string userName)
        {
            DataTable dt = SqlHelper.ExecuteTable(CommandType.Text, "select * from ZL_User where UserName=@UserName", new SqlParameter("@UserName", userName));
            M_UserInfo info = new M_UserInfo();
            if (dt.Rows.Count > 0)
            {
                info.UserID = DataConverter.CLng(dt.Rows[0]["UserID"]);
                info.UserName = dt.Rows[0]["UserName"].ToString();
                info.GroupID = DataConverter.CLng(dt.Rows[0]["GroupID"]);
            }
            return info;
        }

        /// <summary>
        /// 根据会员ID（逗号分隔）取得会员名，逗号分隔
        /// </summary>
        public string GetUserNameByIDS(string ids)
        {
            DataTable dt = SqlHelper.ExecuteTable(CommandType.Text, "select UserName from ZL_User where UserID in (" + ids + ")");
            string names = "";
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                names += (i > 0 ? "," : "") + dt.Rows[i]["UserName"].ToString();
            }
            return names;
        }
    }
}
