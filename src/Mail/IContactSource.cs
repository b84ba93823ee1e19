using System;
using System.Collections;

namespace Priveren.Web.Mail
{
	/// <summary>
	/// The address book of the signed-in user. The lists hold IContact items.
	/// </summary>
	public interface IContactSource
	{
		IContact getContact(int contactId, int folderId);

		ArrayList getContacts(int folderId);

		ArrayList getPublicContacts();
	}
}
