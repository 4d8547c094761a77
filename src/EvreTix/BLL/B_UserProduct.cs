using System.Data;
using System.Data.SqlClient;
using EvreTix.Common;
using EvreTix.Model;
using EvreTix.SQLDAL;

namespace EvreTix.BLL
{
    /// <summary>
    /// 店铺商品 ZL_UserShop
    /// </summary>
    public class B_UserProduct
    {
        public DataTable GetProductByUid(int id)
        {
            return SqlHelper.ExecuteTable(CommandType.Text, "select * from ZL_UserShop where ID=@ID", new SqlParameter("@ID", id));
        }

        /// <summary>
        /// 商品实体，没有时返回null
        /// </summary>
        public M_UserProduct GetproductByid(int id)
        {
            DataTable dt = GetProductByUid(id);
            if (dt.Rows.Count < 1)
            {
                return null;
            }
            DataRow dr = dt.Rows[0];
            M_UserProduct model = new M_UserProduct();
            model.ID = DataConverter.CLng(dr["ID"]);
            model.UserID = DataConverter.CLng(dr["UserID"]);
            model.Proname = dr["Proname"].ToString();
            model.ProUnit = dr["ProUnit"].ToString();
            model.Thumbnails = dr["Thumbnails"].ToString();
            model.ProClass = DataConverter.CLng(dr["ProClass"]);
            model.ShiPrice = DataConverter.CDouble(dr["ShiPrice"]);
            model.LinPrice = DataConverter.CDouble(dr["LinPrice"]);
            model.FestPeriod = dr["FestPeriod"].ToString();
            model.FestlPrice = DataConverter.CDouble(dr["FestlPrice"]);
            model.bookDay = DataConverter.CLng(dr["bookDay"]);
            model.BookPrice = DataConverter.CDouble(dr["BookPrice"]);
            model.UserPrice = dr["UserPrice"].ToString();
            model.UserType = DataConverter.CLng(dr["UserType"]);
            model.Quota = DataConverter.CLng(dr["Quota"]);
            model.DownQuota = DataConverter.CLng(dr["DownQuota"]);
            model.Stock = DataConverter.CLng(dr["Stock"]);
            model.Sales = DataConverter.CLng(dr["Sales"]);
            model.Allowed = DataConverter.CLng(dr["Allowed"]);
            model.Wholesaleone = DataConverter.CLng(dr["Wholesaleone"]);
            model.Wholesales = DataConverter.CLng(dr["Wholesales"]);
            model.Wholesalesinfo = dr["Wholesalesinfo"].ToString();
            model.Rateset = DataConverter.CLng(dr["Rateset"]);
            model.Rate = DataConverter.CDecimal(dr["Rate"]);
            model.Integral = DataConverter.CLng(dr["Integral"]);
            model.FarePrice = dr["FarePrice"].ToString();
            return model;
        }

        public void ProUpStock(int id, int stock)
        {
            SqlHelper.ExecuteNonQuery(CommandType.Text, "update ZL_UserShop set Stock=@Stock where ID=@ID", new SqlParameter("@Stock", stock), new SqlParameter("@ID", id));
        }

        /// <summary>
        /// 商品（ID逗号分隔）是否属于同一店铺
        /// </summary>
        public bool CheckIsOneShop(string proids)
        {
            DataTable dt = SqlHelper.ExecuteTable(CommandType.Text, "select count(distinct UserID) from ZL_UserShop where ID in (" + proids + ")");
            return DataConverter.CLng(dt.Rows[0][0]) == 1;
        }
    }
}
