using System.Data;
using System.Data.SqlClient;
using EvreTix.Common;
using EvreTix.Model;
using EvreTix.SQLDAL;

namespace EvreTix.BLL
{
    /// <summary>
    /// 购物车商品 ZL_UserCartPro
    /// </summary>
    public class B_UserCartPro
    {
        private const string Fields = "CartID=@CartID,ProID=@ProID,Addtime=@Addtime,Shijia=@Shijia,Danwei=@Danwei,Proname=@Proname,Username=@Username,FarePrice=@FarePrice,AllMoney=@AllMoney,Pronum=@Pronum";

        /// <summary>
        /// 购物车中的某商品，没有时返回新实例
        /// </summary>
        public M_UserCartPro GetSelect(int proid, int cartid)
        {
            return GetModel(SqlHelper.ExecuteTable(CommandType.Text, "select * from ZL_UserCartPro where ProID=@ProID and CartID=@CartID", new SqlParameter("@ProID", proid), new SqlParameter("@CartID", cartid)));
        }

        public void Add(M_UserCartPro model)
        {
            SqlHelper.ExecuteNonQuery(CommandType.Text, "insert into ZL_UserCartPro (CartID,ProID,Addtime,Shijia,Danwei,Proname,Username,FarePrice,AllMoney,Pronum) values (@CartID,@ProID,@Addtime,@Shijia,@Danwei,@Proname,@Username,@FarePrice,@AllMoney,@Pronum)", GetParameters(model));
        }

        public void Update(M_UserCartPro model)
        {
            SqlHelper.ExecuteNonQuery(CommandType.Text, "update ZL_UserCartPro set " + Fields + " where id=@id", GetParameters(model));
        }

        public M_UserCartPro GetCartProByid(int id)
        {
            return GetModel(SqlHelper.ExecuteTable(CommandType.Text, "select * from ZL_UserCartPro where id=@id", new SqlParameter("@id", id)));
        }

        public void DeleteByID(int id)
        {
            SqlHelper.ExecuteNonQuery(CommandType.Text, "delete from ZL_UserCartPro where id=@id", new SqlParameter("@id", id));
        }

        public DataTable GetCartProCartID(int cartid)
        {
            return SqlHelper.ExecuteTable(CommandType.Text, "select * from ZL_UserCartPro where CartID=@CartID", new SqlParameter("@CartID", cartid));
        }

        /// <summary>
        /// 购物车中商品的ID，逗号分隔
        /// </summary>
        public string GetProductIDByCarID(int cartid)
        {
            DataTable dt = GetCartProCartID(cartid);
            string ids = "";
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                ids += (i > 0 ? "," : "") + dt.Rows[i]["ProID"].ToString();
            }
            return ids;
        }

        private M_UserCartPro GetModel(DataTable dt)
        {
            M_UserCartPro model = new M_UserCartPro();
            if (dt.Rows.Count > 0)
            {
                DataRow dr = dt.Rows[0];
                model.id = DataConverter.CLng(dr["id"]);
                model.CartID = DataConverter.CLng(dr["CartID"]);
                model.ProID = DataConverter.CLng(dr["ProID"]);
                model.Addtime = DataConverter.CDate(dr["Addtime"]);
                model.Shijia = DataConverter.CDouble(dr["Shijia"]);
                model.Danwei = dr["Danwei"].ToString();
                model.Proname = dr["Proname"].ToString();
                model.Username = dr["Username"].ToString();
                model.FarePrice = dr["FarePrice"].ToString();
                model.AllMoney = DataConverter.CDouble(dr["AllMoney"]);
                model.Pronum = DataConverter.CLng(dr["Pronum"]);
            }
            return model;
        }

        private SqlParameter[] GetParameters(M_UserCartPro model)
        {
            return new SqlParameter[] {
                new SqlParameter("@id", model.id),
                new SqlParameter("@CartID", model.CartID),
                new SqlParameter("@ProID", model.ProID),
                new SqlParameter("@Addtime", model.Addtime),
                new SqlParameter("@Shijia", model.Shijia),
                new SqlParameter("@Danwei", model.Danwei),
                new SqlParameter("@Proname", model.Proname),
                new SqlParameter("@Username", model.Username),
                new SqlParameter("@FarePrice", model.FarePrice),
                new SqlParameter("@AllMoney", model.AllMoney),
                new SqlParameter("@Pronum", model.Pronum) };
        }
    }
}
