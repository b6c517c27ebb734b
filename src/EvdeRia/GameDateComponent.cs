/*
 * Tracks whether the game was last opened on today's date by storing the login time in settings as
 * whole seconds from a local 1970-01-01 base. Login must run before IsSameDay: it caches the
 * stored time, then overwrites it with now, so IsSameDay compares today against the previous
 * login.
 */
using System;
using UnityEngine;
using UnityGameFramework.Runtime;

namespace EvdeRia
{
    public class GameDateComponent :GameFrameworkComponent
    {
        private const string SettingKey_LoginTime = "GameDateComponent_LoginDateTIme";
        private DateTime cachedLastLoginTime;

        public void Login() 
        {
            cachedLastLoginTime = GetLastLginDate();

            SetLocalLoginDate(DateTime.Now);
        }

        public  bool IsSameDay() 
        {
            if (DateTime.Now.Date== cachedLastLoginTime.Date)
            {
                return true;
            }

            return false;
        }
        private void SetLocalLoginDate(DateTime dateTime)
        {
            var startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 01, 01)); //当地于1970.01.01 00:00:00 +8点

            TimeSpan toNow = dateTime - startTime; //算当前时间

            int timeStampS= (int)Math.Round(toNow.TotalSeconds);

            GameEntry.Setting.SetInt(SettingKey_LoginTime, timeStampS);
        }

        private DateTime GetLastLginDate()
        {
            // With no stored value, the default 0 maps back to the 1970 base date, so IsSameDay is
            // false on a first run.
            int timeStamp = GameEntry.Setting.GetInt(SettingKey_LoginTime,0);

            return ConvertToDateTime(timeStamp);
        }


        private DateTime ConvertToDateTime(int timeStamp)
        {
            var startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 01, 01)); //当地于1970.01.01 00:00:00 +8点

            // Appending seven zeros multiplies the seconds by 10,000,000, the number of ticks per
            // second: 5 becomes 50000000 ticks, which is 5 seconds.
            long ticks = long.Parse(timeStamp + "0000000");
            TimeSpan toNow = new TimeSpan(ticks);

            return startTime.Add(toNow);
        }
    }

}
