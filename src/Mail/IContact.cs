using System;
using System.Collections;

namespace Priveren.Web.Mail
{
	/// <summary>
	/// A contact, or a group when DistributionList is true. A group's Recipients hold
	/// WgsRecipient items.
	/// </summary>
	public interface IContact
	{
		int Id
		{
			get;
		}

		string DisplayName
		{
			get;
		}

		string EmailAddress
		{
			get;
		}

		bool DistributionList
		{
			get;
		}

		ArrayList Recipients
		{
			get;
		}

		string[] getRecipientEmailAddresses();
	}
}
