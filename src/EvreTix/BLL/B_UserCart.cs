using System.Data;
using System.Data.SqlClient;
using EvreTix.Common;
using EvreTix.Model;
using EvreTix.SQLDAL;

namespace EvreTix.BLL
{
    /// <summary>
    /// 购物车 ZL_UserCart
    /// </summary>
    public class B_UserCart
    {
        private const string Fields = "Username=@Username,Cartid=@Cartid,Userid=@Userid,Addtime=@Addtime,colonelTime=@colonelTime,Getip=@Getip,AllMoney=@AllMoney,FarePrice=@FarePrice,Pronum=@Pronum";

        public DataTable FondCartno(string cartno)
        {
            return SqlHelper.ExecuteTable(CommandType.Text, "select * from ZL_UserCart where Cartid=@Cartid", new SqlParameter("@Cartid", cartno));
        }

        public void Add(M_UserCart model)
        {
            SqlHelper.ExecuteNonQuery(CommandType.Text, "insert into ZL_UserCart (Username,Cartid,Userid,Addtime,colonelTime,Getip,AllMoney,FarePrice,Pronum) values (@Username,@Cartid,@Userid,@Addtime,@colonelTime,@Getip,@AllMoney,@FarePrice,@Pronum)", GetParameters(model));
        }

        public void Update(M_UserCart model)
        {
            SqlHelper.ExecuteNonQuery(CommandType.Text, "update ZL_UserCart set " + Fields + " where id=@id", GetParameters(model));
        }

        public M_UserCart GetCartByid(int id)
        {
            DataTable dt = SqlHelper.ExecuteTable(CommandType.Text, "select * from ZL_UserCart where id=@id", new SqlParameter("@id", id));
            M_UserCart model = new M_UserCart();
            if (dt.Rows.Count > 0)
            {
                DataRow dr = dt.Rows[0];
                model.id = DataConverter.CLng(dr["id"]);
                model.Username = dr["Username"].ToString();
                model.Cartid = dr["Cartid"].ToString();
                model.Userid = DataConverter.CLng(dr["Userid"]);
                model.Addtime = DataConverter.CDate(dr["Addtime"]);
                model.colonelTime = DataConverter.CDate(dr["colonelTime"]);
                model.Getip = dr["Getip"].ToString();
                model.AllMoney = DataConverter.CDouble(dr["AllMoney"]);
                model.FarePrice = dr["FarePrice"].ToString();
                model.Pronum = DataConverter.CLng(dr["Pronum"]);
            }
            return model;
        }

        private SqlParameter[] GetParameters(M_UserCart model)
        {
            return new SqlParameter[] {
                new SqlParameter("@id", model.id),
                new SqlParameter("@Username", model.Username),
                new SqlParameter("@Cartid", model.Cartid),
                new SqlParameter("@Userid", model.Userid),
                new SqlParameter("@Addtime", model.Addtime),
                new SqlParameter("@colonelTime", model.colonelTime),
                new SqlParameter("@Getip", model.Getip),
                new SqlParameter("@AllMoney", model.AllMoney),
                new SqlParameter("@FarePrice", model.FarePrice),
                new SqlParameter("@Pronum", model.Pronum) };
        }
    }
}
