using System;

namespace EvreTix.Model
{
    /// <summary>
    /// 购物车 ZL_UserCart
    /// </summary>
    public class M_UserCart
    {
        public int id { get; set; }
        public string Username { get; set; }
        public string Cartid { get; set; }
        public int Userid { get; set; }
        public DateTime Addtime { get; set; }
        public DateTime colonelTime { get; set; }
        public string Getip { get; set; }
        public double AllMoney { get; set; }
        public string FarePrice { get; set; }
        public int Pronum { get; set; }
    }
}
