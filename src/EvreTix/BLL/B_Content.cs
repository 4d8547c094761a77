using System.Data;
using System.Data.SqlClient;
using EvreTix.SQLDAL;

namespace EvreTix.BLL
{
    public class B_Content
    {
        /// <summary>
        /// 会员店铺（ZL_Store_表）的内容ID，没有时返回"0"
        /// </summary>
        public string GetGeneralID(string userName)
        {
            DataTable dt = SqlHelper.ExecuteTable(CommandType.Text, "select GeneralID from ZL_CommonModel where Inputer=@Inputer and TableName like 'ZL_Store_%'", new SqlParameter("@Inputer", userName));
            if (dt.Rows.Count < 1)
            {
                return "0";
            }
            return dt.Rows[0]["GeneralID"].ToString();
        }
    }
}
