/*
 * Converts between Unix-second timestamps and times. NowTimestamp reads the client clock.
 * ToDateTime and ToString shift a timestamp by the current gap between the ServerTimeManager clock
 * and the client clock. The ToTimeSpan methods give how long ago a timestamp was on the client
 * clock, rounded up.
 */
using System;
using Util;

namespace Util
{
    public class Timestamp
    {
		public static string UtcTime()
		{
			return string.Format("{0:yyy-MM-dd hh:mm:ss}", DateTime.UtcNow);
		}
		
		/// <summary>
		/// 현재 사용자 컴퓨터의 시간으로 UNIX타임스템프를 얻어옴.
		/// GMT(UTC) : 1970 1.1
		/// </summary>
		/// <value>The now timestamp.</value>
		public static int NowTimestamp
		{
			get { return (int)DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds; }
		}

        public static DateTime ToDateTime(int timestamp)
        {
			//서버시간계산
			int TimeDifference = (int)(ServerTimeManager.Instance.GetServerDateTime() - DateTime.UtcNow).TotalSeconds;
			
			//서버시간 + 클라이언트 시간의 차이를 더한 것으로 진행
			return new DateTime(1970, 1, 1, 0, 0, 0, 0).AddSeconds(timestamp + TimeDifference);
        }

        public static string ToString(int timestamp)
        {
            return string.Format("{0:MMMM d H:mm}", Timestamp.ToDateTime(timestamp));
        }

        /// <summary>
        /// 일정 시간 초 단위로 타임스탬프를 얻음
        /// </summary>
        public static int ToTimeSpanSeconds(int timstamp)
        {
			// For a timestamp 90 s ago, the results are 90 seconds, 2 minutes, 1 hour and 1 day,
			// since every unit rounds up. A future timestamp gives zero or a negative number.
			return UnityEngine.Mathf.CeilToInt((float)TimeSpan.FromSeconds(Timestamp.NowTimestamp - timstamp).TotalSeconds);
        }

        /// <summary>
        /// 일정 시간 분 단위로 타임스탬프를 얻음
        /// </summary>
        public static int ToTimeSpanMinutes(int timstamp)
        {
			return UnityEngine.Mathf.CeilToInt((float)TimeSpan.FromSeconds(Timestamp.NowTimestamp - timstamp).TotalMinutes);
        }

        /// <summary>
        /// 일정 시간을 시 단위 타임스탬프로 얻음
        /// </summary>
        public static int ToTimeSpanHours(int timstamp)
        {
			return UnityEngine.Mathf.CeilToInt((float)TimeSpan.FromSeconds(Timestamp.NowTimestamp - timstamp).TotalHours);
        }

        /// <summary>
        /// 일정시간을 일 단위 타임스템프로 얻음
        /// </summary>
        public static int ToTimeSpanDays(int timstamp)
        {
			return UnityEngine.Mathf.CeilToInt((float)TimeSpan.FromSeconds(Timestamp.NowTimestamp - timstamp).TotalDays);
        }
    }
}
