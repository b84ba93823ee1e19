/*
 * Tests ContactList.GetContacts against an in-memory address book. Rows flattens each returned
 * ContactInfo into id, name, address and type, so one string comparison checks every row and their
 * order.
 */
using System;
using System.Collections;
using Priveren.Web.Mail;
using Xunit;

namespace Priveren.Web.Client.Tests
{
	/// <summary>
	/// ContactList's rules, over a small contact source of the test's own.
	/// </summary>
	public class ContactListTests
	{
		private class Contact : IContact
		{
			public int Id { get; set; }
			public string DisplayName { get; set; }
			public string EmailAddress { get; set; }
			public bool DistributionList { get; set; }
			public ArrayList Recipients { get; set; }

			/// <summary>
			/// Gives null when Recipients was never set, as for the group with Id 4, in the same
			/// way that XmlContact gives null for a group with no members.
			/// </summary>
			public string[] getRecipientEmailAddresses()
			{
				if (Recipients == null)
					return null;
				string[] addresses = new string[Recipients.Count];
				for (int i = 0; i < addresses.Length; i++)
					addresses[i] = ((WgsRecipient)Recipients[i]).Address;
				return addresses;
			}
		}

		private class Source : IContactSource
		{
			public ArrayList Folder = new ArrayList();
			public ArrayList Public = new ArrayList();

			public IContact getContact(int contactId, int folderId)
			{
				// Ids above zero search Folder and all others search Public, the same split
				// XmlContactSource makes. getContacts ignores its id and returns Folder.
				foreach (IContact contact in folderId > 0 ? Folder : Public)
					if (contact.Id == contactId)
						return contact;
				return null;
			}

			public ArrayList getContacts(int folderId)
			{
				return Folder;
			}

			public ArrayList getPublicContacts()
			{
				return Public;
			}
		}

		private static Source AddressBook()
		{
			Source source = new Source();
			source.Folder.Add(new Contact { Id = 1, DisplayName = "Ann & Co", EmailAddress = "Ann & Co <ann&co@example.org>" });
			// Ids 2 and 4 never appear in the expected folder rows, so both the contact with a
			// null address and the group with no members are left out.
			source.Folder.Add(new Contact { Id = 2, DisplayName = "No Address", EmailAddress = null });
			source.Folder.Add(new Contact { Id = 3, DisplayName = "Team", DistributionList = true, Recipients = new ArrayList
			{
				new WgsRecipient("Ann & Co", "ann&co@example.org"),
				new WgsRecipient("Bob", "Bob <bob@example.org>")
			} });
			source.Folder.Add(new Contact { Id = 4, DisplayName = "Nobody", DistributionList = true });
			source.Public.Add(new Contact { Id = 9, DisplayName = "Help", EmailAddress = "help@example.org" });
			return source;
		}

		private static string Rows(ArrayList contacts)
		{
			string rows = "";
			foreach (ContactInfo c in contacts)
				rows += c.id + " " + c.displayname + " " + c.emailaddress + " " + c.contacttype + "; ";
			return rows;
		}

		[Fact]
		public void PageRowsAreEncodedAndGroupsCarryTheirAddresses()
		{
			ContactList list = new ContactList();
			list.ContactSource = AddressBook();
			// By default, names and addresses are HTML-encoded and the bracketed form is cut to
			// the bare address. A group row, typed G, lists its members' addresses joined by "; ".
			Assert.Equal("1 Ann &amp; Co ann&amp;co@example.org C; 3 Team ann&amp;co@example.org; bob@example.org G; ",
				Rows(list.GetContacts(1, 0, 0)));
		}

		[Fact]
		public void PlainRowsCountTheMembersOfAGroup()
		{
			ContactList list = new ContactList();
			list.ContactSource = AddressBook();
			list.HTMLEncode = false;
			list.CreateGroupAddressString = false;
			// With both switches off, nothing is encoded and the group's address column holds its
			// member count, 2.
			Assert.Equal("1 Ann & Co ann&co@example.org C; 3 Team 2 G; ", Rows(list.GetContacts(1, 0, 0)));
		}

		[Fact]
		public void ContactsOnlyTypesTheGroupsMembersAsContacts()
		{
			ContactList list = new ContactList();
			list.ContactSource = AddressBook();
			list.HTMLEncode = false;
			// Group id 3 returns that group's members. The member also found in the folder keeps
			// id 1 and the other gets 0. A last argument of 0 types both M, and 1 types the folder
			// one C.
			Assert.Equal("1 Ann & Co ann&co@example.org M; 0 Bob bob@example.org M; ", Rows(list.GetContacts(1, 3, 0)));
			Assert.Equal("1 Ann & Co ann&co@example.org C; 0 Bob bob@example.org M; ", Rows(list.GetContacts(1, 3, 1)));
			list.HTMLEncode = true;
			Assert.Equal("1 Ann &amp; Co ann&amp;co@example.org M; 0 Bob bob@example.org M; ", Rows(list.GetContacts(1, 3, 0)));
		}

		[Fact]
		public void FolderZeroReadsThePublicContacts()
		{
			ContactList list = new ContactList();
			list.ContactSource = AddressBook();
			// Folder 0 returns the single public contact.
			Assert.Equal("9 Help help@example.org C; ", Rows(list.GetContacts(0, 0, 0)));
		}

		[Fact]
		public void NoContactSourceGivesNull()
		{
			Assert.Null(new ContactList().GetContacts(1, 0, 0));
		}
	}
}
