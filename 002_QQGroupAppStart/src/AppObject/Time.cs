/*
 * Sets the machine's local clock through kernel32's SetLocalTime, copying each part of a DateTime
 * into a SYSTEMTIME.
 */
using System;
using System.Runtime.InteropServices;

namespace QQGroup.AppObject
{
    public class Time
    {
        /// <summary>
        /// The field order must match the Win32 SYSTEMTIME layout: eight 16-bit values, starting
        /// with the year.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct SYSTEMTIME
        {
            public ushort wYear, wMonth, wDayOfWeek, wDay, wHour, wMinute, wSecond, wMilliseconds;
        }

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool SetLocalTime(ref SYSTEMTIME time);

        /// <summary>
        /// 设置系统时间
        /// </summary>
        public static bool SetDate(DateTime date)
        {
            SYSTEMTIME st = new SYSTEMTIME
            {
                wYear = (ushort)date.Year, wMonth = (ushort)date.Month, wDayOfWeek = (ushort)date.DayOfWeek, wDay = (ushort)date.Day,
                wHour = (ushort)date.Hour, wMinute = (ushort)date.Minute, wSecond = (ushort)date.Second, wMilliseconds = (ushort)date.Millisecond
            };
            // Returns false when Windows refuses the change, for example without the right to set
            // the time; because SetLastError is on, the Win32 error can then be read.
            return SetLocalTime(ref st);
        }
    }
}
