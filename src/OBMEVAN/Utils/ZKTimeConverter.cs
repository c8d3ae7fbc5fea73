/*
 * Converts between DateTime and a packed integer that counts seconds as if every month had 31 days
 * and every year 12 such months, starting from 2000. Example: 2001-02-03 04:05:06 encodes to
 * ((((1*12+1)*31+2)*24+4)*60+5)*60+6 = 35006706.
 */
using System;

namespace OBMEVAN.Utils
{
    public class ZKTimeConverter
    {
        public static DateTime DecodePullSDKAttZKTime(UInt32 t)
        {
            UInt32 second, minute, hour, day, month, year;
            DateTime result;
            second = t % 60;
            t = t / 60;

            minute = t % 60;
            t = t / 60;

            hour = t % 24;
            t = t / 24;

            day = t % 31 + 1;
            t = t / 31;

            month = t % 12 + 1;
            t = t / 12;

            year = t + 2000;

            // Packed values naming a day the month lacks, such as February 31, make the
            // constructor throw, and a fixed fallback date is returned instead.
            try
            {
                result = new DateTime((int)year, (int)month,
(int)day, (int)hour, (int)minute, (int)second);
            }
            catch (System.Exception)
            {
                result = new DateTime(1970, 1, 1, 1, 1, 1);
            }

            return result;
        }

        public static int EncodePullSDKAttZKTime(DateTime t)
        {
            // Only the year modulo 100 is kept, while decoding always adds 2000.
            return (((((t.Year % 100) * 12 + t.Month - 1) * 31 + t.Day - 1) *
                24 + t.Hour) * 60 + t.Minute) * 60 + t.Second;
        }
    }
}
