/*
 * Small extension helpers: case-insensitive enum parsing with a fallback, element-wise list
 * cloning, and formatting of an optional duration in seconds.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Renraro.Connector.Solnevik
{
	public static class Util
	{
		/// <summary>
		/// Any parse failure, including null or an unknown name, yields default(T), which for an
		/// enum is the value 0.
		/// </summary>
		public static T ToEnum<T>(this string value)
		{
			T result;
			try {
				result = (T)Enum.Parse(typeof(T), value, true);
			}
			catch {
				result = default(T);
			}
			return result;
		}
		
		public static List<T> Clone<T>(this List<T> listToClone) where T : ICloneable
		{
			return listToClone.Select(item => (T)item.Clone()).ToList();
		}
		
		/// <summary>
		/// Example: 1.234 seconds gives '1.23 s'; null gives '- s'.
		/// </summary>
		public static string TimeSpanToTotalSecondsRounded(TimeSpan? timeSpan)
		{
			string result = timeSpan == null ? "-" : (Math.Round(timeSpan.Value.TotalSeconds, 2).ToString("0.00", CultureInfo.InvariantCulture));
			return result + " s";
		}

	}
}
