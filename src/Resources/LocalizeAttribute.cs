using System;

namespace Priveren.Web.Resources
{
	/// <summary>
	/// Names the resource that a class's texts come from and how they are localized.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class LocalizeAttribute : Attribute
	{
		public enum LocalizeMode
		{
			Markup
		}

		private string _resourceBaseName;
		private LocalizeMode _mode;

		public string ResourceBaseName
		{
			get
			{
				return _resourceBaseName;
			}
			set
			{
				_resourceBaseName = value;
			}
		}

		public LocalizeMode Mode
		{
			get
			{
				return _mode;
			}
			set
			{
				_mode = value;
			}
		}
	}
}
