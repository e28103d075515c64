/*
 * Enforces a 90-second cooldown between reward views. GetRemainTimeUntilCanShow measures the time
 * since lastWatch_dateTime, updates the remaining seconds and the show flag, and returns an mm:ss
 * string. GetRemainTimeRate reads the last computed remaining time as a fraction of the cooldown.
 */
using System;
using UnityEngine;

namespace Ad_Reward
{
    struct RewardData
    {
        public bool b_isQuestReward;
        public bool b_canShow;

        public const float COOLTIME = 90.0f;
        public float remainTimeUntilCanShow;
        public DateTime lastWatch_dateTime;

        public float GetRemainTimeRate()
        {
            return remainTimeUntilCanShow / COOLTIME;
        }

        public string GetRemainTimeUntilCanShow()
        {
            TimeSpan timeInterval = DateTime.Now - this.lastWatch_dateTime;

            if (timeInterval.TotalSeconds > COOLTIME)
            {
                this.b_canShow = true;
                this.remainTimeUntilCanShow = 0;
            }
            else
            {
                this.remainTimeUntilCanShow = COOLTIME - (float)timeInterval.TotalSeconds;
            }

            // The seconds are truncated, so 75.6 s left becomes 75 and formats as "01:15".
            timeInterval = new TimeSpan(0, 0, 0, (int)remainTimeUntilCanShow);

            return string.Format("{0:00}:{1:00}", timeInterval.Minutes, timeInterval.Seconds);
        }
    }
}
