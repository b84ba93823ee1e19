using System;

namespace Priveren.Web.Common
{
	public class Utility
	{
		/// <summary>
		/// Gives the address alone, trimmed: "Ann Lee &lt;ann@example.org&gt;" gives
		/// "ann@example.org". A plain address, a list or a number comes back as it is; null gives "".
		/// </summary>
		public static string RefineEmailAddress(string sEmailAddress)
		{
			if (sEmailAddress == null)
				return string.Empty;
			int start = sEmailAddress.IndexOf('<');
			int end = sEmailAddress.IndexOf('>', start + 1);
			if (start >= 0 && end > start)
				return sEmailAddress.Substring(start + 1, end - start - 1).Trim();
			return sEmailAddress.Trim();
		}
	}
}
