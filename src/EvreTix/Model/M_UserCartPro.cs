using System;

namespace EvreTix.Model
{
    /// <summary>
    /// 购物车商品 ZL_UserCartPro
    /// </summary>
    public class M_UserCartPro
    {
        public int id { get; set; }
        public int CartID { get; set; }
        public int ProID { get; set; }
        public DateTime Addtime { get; set; }
        public double Shijia { get; set; }
        public string Danwei { get; set; }
        public string Proname { get; set; }
        public string Username { get; set; }
        public string FarePrice { get; set; }
        public double AllMoney { get; set; }
        public int Pronum { get; set; }
    }
}
