/*
 * Checks whether a string has the dotted shape of an IPv4 address.
 */
using System.Text.RegularExpressions;

namespace OBMEVAN.Utils
{
	public class RegexServer
	{
		public RegexServer()
		{
		}



		public static bool IsIPAddress(string ip)
		{
			if (ip == null || ip == string.Empty || ip.Length < 7 || ip.Length > 15)
				return false;

			// Checks shape only: four dot-separated groups of one to three digits, 7 to 15
			// characters in all.
			string regexStr = "^\\d{1,3}[\\.]\\d{1,3}[\\.]\\d{1,3}[\\.]\\d{1,3}$";

			Regex regex = new Regex(regexStr, RegexOptions.IgnoreCase);
			return regex.IsMatch(ip);
		}
	}
}
