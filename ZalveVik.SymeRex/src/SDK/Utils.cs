using System;

namespace ZalveVik.SymeRex.SDK
{
    internal static class Utils
    {
        /// <summary>
        /// ZalveVik.Utils.strToDateTime that sets isDefaultDate when the date can't be parsed.
        /// </summary>
        public static DateTime strToDateTime(string date, ref bool isDefaultDate)
        {
            DateTime result = ZalveVik.Utils.strToDateTime(date, out bool success);
            if (!success)
                isDefaultDate = true;
            return result;
        }
    }
}
