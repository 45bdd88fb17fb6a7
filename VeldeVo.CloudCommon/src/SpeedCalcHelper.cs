/*
 * Tracks transfer progress for one session and formats it for display. Start records a baseline,
 * GetCurrentSpeed is polled with the running byte count, and Finish computes totals from the
 * baseline. The instantaneous speed is resampled at most about once a second from a Stopwatch. The
 * average uses wall-clock time from Start to Finish, so time spent after Stop still counts toward
 * it. All speeds are in MB/s (1 MB = 1048576 bytes), and the *ToShow strings are refreshed as side
 * effects of these calls.
 */
using System;
using System.Diagnostics;
using VeldeVo.Log;

namespace VeldeVo.CloudCommon
{
    /// <summary>
    ///     网络速度计算辅助类
    /// </summary>
    public class SpeedCalcHelper
    {
        /// <summary>
        ///     上一次文件流长度
        /// </summary>
        private long _lastTotalSize;

        /// <summary>
        ///     计时器
        /// </summary>
        private Stopwatch _stopWatch;

        /// <summary>
        ///     开始时间
        /// </summary>
        private DateTime _startTime;

        /// <summary>
        ///     开始长度
        /// </summary>
        private long _startLength;

        /// <summary>
        ///     真实平均速度
        /// </summary>
        public float AverageSpeed { get; set; }

        /// <summary>
        ///     用掉的秒数
        /// </summary>
        public long TotalSecondTimes { get; set; }

        /// <summary>
        ///     已经用掉的时间
        /// </summary>
        public string TotalUsedTimesToShow { get; set; }

        /// <summary>
        ///     真实实时速度
        /// </summary>
        private float CurrentSpeed { get; set; }

        /// <summary>
        ///     预期完成时间
        /// </summary>
        public string ExpectedFinishTime { get; set; }

        /// <summary>
        ///     实时速度
        /// </summary>
        public string CurrentSpeedToShow { get; set; }

        /// <summary>
        ///     平均速度
        /// </summary>
        public string AverageSpeedToShow { get; set; }

        /// <summary>
        ///     总大小
        /// </summary>
        public string TotalSizeToShow { get; set; }

        /// <summary>
        ///     是否已经启动
        /// </summary>
        private bool _start = true;


        public SpeedCalcHelper()
        {
            _stopWatch = new Stopwatch();
            CurrentSpeed = 0;
        }

        public float GetCurrentSpeed(long currentLength, long totalLength)
        {
            // Stopping, reading and resuming leaves the measured interval running, so elapsed time
            // keeps adding up across calls until a sample is taken at 281.
            _stopWatch.Stop();
            double time = _stopWatch.Elapsed.TotalMilliseconds;
            _stopWatch.Start();
            // ReSharper disable CompareOfFloatsByEqualityOperator
            if (time >= 1000 || CurrentSpeed < 1e-3)
            // ReSharper restore CompareOfFloatsByEqualityOperator
            {
                // This is the number of bytes since the last sample. It is negative when the
                // counter resets for a new file, and the negative case falls to the zero branch.
                float length = currentLength - _lastTotalSize;
                //两种情况
                //1.刚开始传输，length等于0
                //2.处理完当前的包文件，开始下一个文件的传输。传输最后，currentLength可能会比较小
                if (length > 0 && _start)
                {
                    // For example, 2097152 bytes over 1000 ms gives 2097152*1000/1048576/1000 = 2
                    // MB/s. A near-zero time on an early sample can produce a huge or infinite
                    // value, which the formatting helpers turn into an empty string.
                    double speed = length * 1000f / 1024f / 1024f / time;
                    CurrentSpeed = (float) speed;
                }
                else
                {
                    CurrentSpeed = 0.0f;
                }
                // Resetting both the byte baseline and the stopwatch makes each sample cover only
                // the interval since the previous one.
                _lastTotalSize = currentLength;
                _stopWatch.Restart();
            }
            else if (!_start)
            {
                // While stopped and between samples, the last speed is not reused, so the display
                // drops to zero.
                CurrentSpeed = 0.0f;
            }
            // The ETA and the speed text are refreshed on every call, even between samples, using
            // the latest count with the held speed.
            ExpectedFinishTime = GetExpectedFinishTime(currentLength, totalLength, CurrentSpeed);
            CurrentSpeedToShow = GetSpeedToShow(CurrentSpeed);
            return CurrentSpeed;
        }

        /// <summary>
        /// Input is in MB/s. NaN, values under 1e-5, infinity and values above 100 give an empty
        /// string. For example, 0.5 becomes "512.00 KB/s" and 3.456 becomes "3.46 MB/s".
        /// </summary>
        public static string GetSpeedToShow(float speed)
        {
            if (float.IsNaN(speed) || speed < 1e-5)
            {
                return string.Empty;
            }
            if (float.IsInfinity(speed) || speed > 100)
            {
                return string.Empty;
            }
            // ReSharper disable once InvertIf
            if (speed < 1)
            {
                return (speed * 1024).ToString("f2") + " KB/s";
            }
            return speed.ToString("f2") + " MB/s";
        }

        public void Stop()
        {
            _start = false;
            _stopWatch.Stop();
        }

        /// <summary>
        /// This call must come before Finish, because Finish measures against the start time and
        /// length captured here.
        /// </summary>
        public void Start(long currentLength)
        {
            _lastTotalSize = currentLength;
            _start = true;
            _stopWatch.Restart();
            _startTime = DateTime.Now;
            _startLength = currentLength;
        }

        public void Finish(long totalLength)
        {
            long totalChange = totalLength - _startLength;
            TimeSpan span = DateTime.Now - _startTime;
            float time = (float) span.TotalMilliseconds;
            // For example, 10485760 bytes over 5000 ms gives 10485760*1000/1024/1024 = 10000, and
            // 10000/5000 = 2 MB/s.
            if (time > 0 && totalChange > 0)
            {
                // ReSharper disable once PossibleLossOfFraction
                AverageSpeed = (totalChange * 1000/1024/1024) / time;
            }
            else
            {
                AverageSpeed = 0;
            }
            _start = false;
            // The cast applies to time before the division, so 5400 ms becomes 5 whole seconds.
            TotalSecondTimes = (long) time/1000;
            TotalUsedTimesToShow = SecondTimeToString(TotalSecondTimes);
            AverageSpeedToShow = GetSpeedToShow(AverageSpeed);
            TotalSizeToShow = GetTotalSize(totalChange);
            _stopWatch.Stop();
        }

        /// <summary>
        /// For example, 125 seconds becomes "2分5秒", and 45 seconds becomes "45秒".
        /// </summary>
        private string SecondTimeToString(long second)
        {
            // ReSharper disable once InvertIf
            if (second < 60)
            {
                return string.Format("{0}秒", second);
            }
            long minute = second/60;
            // ReSharper disable once RedundantAssignment
            second = second%60;
            return string.Format("{0}分{1}秒", minute, second);
        }

        ~SpeedCalcHelper()
        {
            _stopWatch.Stop();
            _stopWatch = null;
        }

        private string GetExpectedFinishTime(long currentLength,long totalLength, float speed)
        {
            // ReSharper disable once CompareOfFloatsByEqualityOperator
            if (speed < 1e-5 || float.IsNaN(speed) || float.IsInfinity(speed))
            {
                return string.Empty;
            }
            try
            {
                // The remaining bytes are reduced to whole MB by integer division, then divided by
                // MB/s to give seconds. For example, 10 MB left at 2 MB/s gives 5 seconds.
                float leftTime = ((totalLength - currentLength)/1024/1024)/speed;
                if (float.IsNaN(leftTime) || float.IsInfinity(leftTime))
                {
                    return string.Empty;
                }
                var time = TimeSpan.FromSeconds(leftTime);
                if (time.TotalHours > 24)
                {
                    return "24:00:00";
                }
                if (time.TotalSeconds < 1)
                {
                    return "00:00:00";
                }
                // A span under a day prints as hh:mm:ss plus a fraction, which parses as a time of
                // day. Any parse failure is caught below and returns an empty string.
                return Convert.ToDateTime(time.ToString()).ToString("HH:mm:ss");
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof (SpeedCalcHelper),"Exception in GetExpectedFinishTime with error info:{0}",ex);
                return string.Empty;
            }
        }

        private string GetTotalSize(long totalLength)
        {
            // This test uses integer division, so a size of 1.5 GiB gives 1 and falls through to
            // the MB branch as "1536.00 MB".
            if (totalLength/1024/1024/1024 > 1)
            {
                return (totalLength/1024f/1024f/1024f).ToString("f2") + " GB";
            }
            if (totalLength/1024d/1024d > 1)
            {
                return (totalLength/1024f/1024f).ToString("f2") + " MB";
            }
            return (totalLength/1024f).ToString("f2") + " KB";
        }
    }
}
