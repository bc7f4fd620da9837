/*
 * Holds automatic-update timing: an on/off flag, last and next update times, an interval of one
 * day by default, and a time of day that falls back to NextUpdate's clock time when unset.
 */
using System;

namespace Obvorix.Data.UpdateServices
{
    public class Scheduling
    {
        private TimeSpan _updateTime;

        public bool? AutoUpdate { get; set; } = true;
        public DateTime LastUpdate { get; set; } = DateTime.MinValue;
        public TimeSpan UpdateInterval { get; set; } = TimeSpan.FromDays(1);
        public DateTime NextUpdate { get; set; } = DateTime.Now;
        public DateTime LastReqUpdate { get; set; } = DateTime.MinValue;
        public bool QAUpdate { get; set; } = true;
        public bool IsPackageFormateUpdated { get; set; }
        public TimeSpan UpdateTime
        {
            get
            {
                // Zero means unset, so a NextUpdate at 14:30:05 yields 14:30:05, which is then
                // cached; assigning TimeSpan.Zero makes the next read derive it again.
                if (_updateTime == TimeSpan.Zero)
                {
                    _updateTime = new TimeSpan(NextUpdate.Hour, NextUpdate.Minute, NextUpdate.Second);
                }
                return _updateTime;
            }
            set
            {
                _updateTime = value;
            }
        }
    }
}
