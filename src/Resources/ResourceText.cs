using System;
using System.Globalization;
using System.Resources;

namespace Priveren.Web.Resources
{
	/// <summary>
	/// The strings of the Strings resource, loaded once at application start and read in the
	/// current UI culture.
	/// </summary>
	public class ResourceText
	{
		private static ResourceManager _resources;

		public static void InitializeResources()
		{
			ResourceManager resources = new ResourceManager("Priveren.Web.Resources.Strings", typeof(ResourceText).Assembly);
			resources.GetResourceSet(CultureInfo.InvariantCulture, true, true);
			_resources = resources;
		}

		public static string GetString(string key)
		{
			return _resources.GetString(key, CultureInfo.CurrentUICulture);
		}
	}
}
