using System;
using System.Security.Cryptography;
using System.Text;

namespace EvreTix.Common
{
    public static class StringHelper
    {
        /// <summary>
        /// 取字符串MD5值（32位小写）从start开始的length位
        /// </summary>
        public static string MD5A(string input, int start, int length)
        {
            byte[] hash = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(input));
            StringBuilder sb = new StringBuilder();
            foreach (byte b in hash)
            {
                sb.Append(b.ToString("x2"));
            }
            return sb.ToString().Substring(start, length);
        }
    }
}
