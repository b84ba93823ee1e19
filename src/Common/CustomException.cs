using System;

namespace Priveren.Web.Common
{
	/// <summary>
	/// An error that the application raises and the error page shows.
	/// </summary>
	public class CustomException : Exception
	{
		public CustomException(string message) : base(message)
		{
		}
	}
}
