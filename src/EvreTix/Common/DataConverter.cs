using System;

namespace EvreTix.Common
{
    /// <summary>
    /// 数据类型转换，空值或无法转换时返回0（日期返回DateTime.MinValue）
    /// </summary>
    public static class DataConverter
    {
        public static int CLng(object input)
        {
            int result = 0;
            if (input != null) int.TryParse(input.ToString(), out result);
            return result;
        }

        public static double CDouble(object input)
        {
            double result = 0;
            if (input != null) double.TryParse(input.ToString(), out result);
            return result;
        }

        public static decimal CDecimal(object input)
        {
            decimal result = 0;
            if (input != null) decimal.TryParse(input.ToString(), out result);
            return result;
        }

        public static DateTime CDate(object input)
        {
            DateTime result = DateTime.MinValue;
            if (input != null) DateTime.TryParse(input.ToString(), out result);
            return result;
        }
    }
}
