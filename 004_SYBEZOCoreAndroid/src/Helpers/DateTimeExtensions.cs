/*
 * Converts between .NET DateTime and Java Date through milliseconds since the Unix epoch, and
 * shifts a Date by the offset difference between two Java time zones.
 */
using System;
using Java.Text;
using Java.Util;
using TimeZone = Java.Util.TimeZone;

namespace SYBEZO.Core.Android.Helpers
{
    public static class DateTimeExtensions
    {
        public static Date ToNativeDate(this DateTime date)
        {
            var epoch = new DateTime(year: 1970, month: 1, day: 1, hour: 0, minute: 0, second: 0, kind: DateTimeKind.Utc);
            // ToUniversalTime makes Local and Utc inputs give the same instant; an Unspecified
            // input is treated as local, and the cast drops fractional milliseconds.
            long millis = (long)date.ToUniversalTime().Subtract(epoch).TotalMilliseconds;
            return new Date(millis);
        }

        public static DateTime ToDateTime(this Date date)
        {
            long millis = date.Time;

            // The result always has Kind Utc.
            DateTime dtDateTime = new DateTime(1970, 1, 1, 0, 0, 0, 0, System.DateTimeKind.Utc);
            dtDateTime = dtDateTime.AddMilliseconds(millis);

            return dtDateTime;
        }

        public static Date ConvertTimeZone(this Date date, TimeZone fromTZ, TimeZone toTZ)
        {
            long fromOffset = 0;
            if (fromTZ.InDaylightTime(date))
            {
                fromOffset = fromTZ.DSTSavings;
            }
            long fromDstOffset = fromTZ.RawOffset + fromOffset;

            long toOffset = 0;
            if (toTZ.InDaylightTime(date))
            {
                toOffset = toTZ.DSTSavings;
            }
            long toDstOffset = toTZ.RawOffset + toOffset;

            // The instant itself moves: going from UTC to a zone at +3,600,000 ms outside daylight
            // time adds one hour, and DST is tested at the original instant in both zones.
            return new Date(date.Time + (toDstOffset - fromDstOffset));
        }
    }
}
