using System;
using System.Configuration;

namespace Priveren.Web.Common
{
	public class AppSettings
	{
		/// <summary>
		/// Reads an appSettings value of Web.config. A missing setting throws.
		/// </summary>
		public static string GetSetting(string name)
		{
			string value = ConfigurationManager.AppSettings[name];
			if (value == null)
				throw new CustomException("The setting " + name + " is missing.");
			return value;
		}
	}
}
