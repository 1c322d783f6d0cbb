/*
 * Extension methods that convert a DateTime between UTC and the machine's local time zone via
 * ToLocalTime and ToUniversalTime.
 */
using System;

namespace Renraro.Connector.Solnevik
{
	public static class TimeZoneUtil
	{
		public static DateTime ConvertUtcDateToLocalTime(this DateTime utcDateTime)
		{
			return utcDateTime.ToLocalTime();
		}

		public static DateTime ConvertLocalDateToUtc(this DateTime dateTime)
		{
			return dateTime.ToUniversalTime();
		}

	}
}
