/*
 * Static helpers that check whether text looks numeric and build a timestamp followed by random
 * digits.
 */
using System;
using System.Text.RegularExpressions;

namespace SoltaRa.Class
{
    public class FunctionTools
    {
        //是否为数字
        public static bool IsNumeric(string value)
        {
            return Regex.IsMatch(value, @"^[+-]?\d*[.]?\d*$");   
        }

        public static string random()
        {
            string date = DateTime.Now.ToString("yyyyMMddHHmmss");
            Random r = new Random();
            // The upper bound is exclusive, so the range is 100000–999998. Six digits follow the
            // 14-digit timestamp, giving 20 characters.
            int number = r.Next(100000,999999);
            string str_number = number.ToString();
            return date + str_number;
        }
    }
}
