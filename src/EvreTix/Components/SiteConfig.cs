using System.Configuration;

namespace EvreTix.Components
{
    public static class SiteConfig
    {
        public static class SiteOption
        {
            /// <summary>
            /// 上传目录（Web.config appSettings UploadDir）
            /// </summary>
            public static string UploadDir
            {
                get { return ConfigurationManager.AppSettings["UploadDir"]; }
            }
        }
    }
}
