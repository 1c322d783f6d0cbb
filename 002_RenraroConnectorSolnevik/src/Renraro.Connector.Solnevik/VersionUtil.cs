/*
 * Reads the executing assembly's version and compares dotted version strings using System.Version
 * ordering.
 */
using System;
using System.Reflection;

namespace Renraro.Connector.Solnevik
{
	public static class VersionUtil
	{
		public static string VersionAsString
		{
			get
			{
				var v = version;
				return $"{v.Major}.{v.Minor}.{v.Build}";
			}
		}
		
		public static Version VersionOfAssembly(Assembly assembly)
		{
			return assembly.GetName().Version;
		}
		
		private static Version version
		{
			get { return VersionOfAssembly(Assembly.GetExecutingAssembly()); }
		}
		
		/// <summary>
		/// Returns negative, zero or positive like CompareTo. A missing component counts as lower,
		/// so '4.5' is less than '4.5.0'. Unparseable strings throw.
		/// </summary>
		public static int CompareVersionStrings(string versionString1, string versionString2)
		{
			var version1 = new Version(versionString1);
			var version2 = new Version(versionString2);
			return version1.CompareTo(version2);
		}

	}
}
