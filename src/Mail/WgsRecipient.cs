using System;

namespace Priveren.Web.Mail
{
	/// <summary>
	/// A member of a group: a name and an address.
	/// </summary>
	public class WgsRecipient
	{
		private string _name;
		private string _address;

		public WgsRecipient(string name, string address)
		{
			_name = name;
			_address = address;
		}

		public string Name
		{
			get
			{
				return _name;
			}
		}

		public string Address
		{
			get
			{
				return _address;
			}
		}
	}
}
