namespace EvreTix.Model
{
    /// <summary>
    /// 店铺商品 ZL_UserShop
    /// </summary>
    public class M_UserProduct
    {
        public int ID { get; set; }
        public int UserID { get; set; }
        public string Proname { get; set; }
        public string ProUnit { get; set; }
        public string Thumbnails { get; set; }
        public int ProClass { get; set; }
        public double ShiPrice { get; set; }
        public double LinPrice { get; set; }
        public string FestPeriod { get; set; }
        public double FestlPrice { get; set; }
        public int bookDay { get; set; }
        public double BookPrice { get; set; }
        public string UserPrice { get; set; }
        public int UserType { get; set; }
        public int Quota { get; set; }
        public int DownQuota { get; set; }
        public int Stock { get; set; }
        public int Sales { get; set; }
        public int Allowed { get; set; }
        public int Wholesaleone { get; set; }
        public int Wholesales { get; set; }
        public string Wholesalesinfo { get; set; }
        public int Rateset { get; set; }
        public decimal Rate { get; set; }
        public int Integral { get; set; }
        public string FarePrice { get; set; }
    }
}
