// Stand-in for the mail server's address book, which is not part of this code: it reads the
// folders, public contacts, contacts and groups of an XML file, as the file is at each call.
using System;
using System.Collections;
using System.Xml;
using Priveren.Web.Mail;

namespace Priveren.Web.Stubs
{
	/// <summary>
	/// Folder ids above zero name a &lt;folder id="..."&gt; of the file; any other id reads its
	/// &lt;public&gt; contacts.
	/// </summary>
	public class XmlContactSource : IContactSource
	{
		private string _path;

		public XmlContactSource(string path)
		{
			_path = path;
		}

		private XmlNodeList Entries(int folderId)
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(_path);
			string folder = folderId > 0 ? "folder[@id='" + folderId + "']" : "public";
			return doc.DocumentElement.SelectNodes(folder + "/*");
		}

		public IContact getContact(int contactId, int folderId)
		{
			foreach (IContact contact in getContacts(folderId))
			{
				if (contact.Id == contactId)
					return contact;
			}
			return null;
		}

		public ArrayList getContacts(int folderId)
		{
			ArrayList contacts = new ArrayList();
			foreach (XmlElement entry in Entries(folderId))
			{
				contacts.Add(new XmlContact(entry));
			}
			return contacts;
		}

		public ArrayList getPublicContacts()
		{
			return getContacts(0);
		}
	}

	/// <summary>
	/// A &lt;contact&gt; or a &lt;group&gt; with &lt;member&gt; entries. A missing id reads as -1.
	/// </summary>
	public class XmlContact : IContact
	{
		private XmlElement _entry;

		public XmlContact(XmlElement entry)
		{
			_entry = entry;
		}

		public int Id
		{
			get
			{
				return _entry.HasAttribute("id") ? int.Parse(_entry.GetAttribute("id")) : -1;
			}
		}

		public string DisplayName
		{
			get
			{
				return _entry.GetAttribute("name");
			}
		}

		public string EmailAddress
		{
			get
			{
				return _entry.GetAttribute("address");
			}
		}

		public bool DistributionList
		{
			get
			{
				return _entry.Name == "group";
			}
		}

		public ArrayList Recipients
		{
			get
			{
				ArrayList recipients = new ArrayList();
				foreach (XmlElement member in _entry.SelectNodes("member"))
				{
					recipients.Add(new WgsRecipient(member.GetAttribute("name"), member.GetAttribute("address")));
				}
				return recipients;
			}
		}

		public string[] getRecipientEmailAddresses()
		{
			ArrayList recipients = Recipients;
			if (recipients.Count == 0)
				return null;
			string[] addresses = new string[recipients.Count];
			for (int i = 0; i < addresses.Length; i++)
			{
				addresses[i] = ((WgsRecipient)recipients[i]).Address;
			}
			return addresses;
		}
	}
}
