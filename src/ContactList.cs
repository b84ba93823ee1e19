/*
 * Builds a list of ContactInfo records for one contact folder from an IContactSource, or for the
 * public contacts when the folder id is not positive. Each record is tagged "C" for a plain
 * contact, "M" for a member of the selected group, or "G" for a distribution list. When a group id
 * is given, that group's recipients are used twice: to mark matching listed contacts, and to
 * append recipients that match no listed contact. ContactInfo refines each address and can
 * HTML-encode the name and address. ContactSource must be set before GetContacts, which otherwise
 * returns null.
 */
using System;
using System.Web;
using System.Collections;
using Priveren.Web.Mail;
using Priveren.Web.Common;

namespace Priveren.Web.Client
{

	public class ContactList
	{
		private IContactSource _cs;
		private bool _bHTMLEncode = true;

		private bool _CreateGroupAddressString = true;
		public bool HTMLEncode
		{
			get
			{
				return _bHTMLEncode;
			}
			set
			{
				_bHTMLEncode = value;
			}
		}
		public bool CreateGroupAddressString
		{
			get
			{
				return _CreateGroupAddressString;
			}
			set
			{
				_CreateGroupAddressString = value;
			}
		}
		public IContactSource ContactSource
		{
			get
			{
				return _cs;
			}
			set
			{
				_cs = value;
			}
		}
		#region public function
		public ContactList()
		{

		}

		/// <summary>
		/// The group itself (item.Id equal to lGroupID) is left out of the result. An lContactsOnly
		/// of 1 stops listed contacts from being tagged "M", but unmatched group recipients are
		/// still appended at the end.
		/// </summary>
		public ArrayList GetContacts(long lFolderID, long lGroupID, long lContactsOnly)
		{
			string sType = string.Empty;
			string sEmailAddress = string.Empty;
			ArrayList alContacts = new ArrayList();
			ArrayList alContactsInGroup = null;
			if (_cs == null) return null;
			
			IContact  CompleteGroupContact = null;
			
			if (lGroupID > 0)
			{
				CompleteGroupContact = _cs.getContact((int)lGroupID, (int)lFolderID);
				if (CompleteGroupContact != null)
				{
					alContactsInGroup = CompleteGroupContact.Recipients;
				}
			}
			
			// Contacts whose Id is -1 get ids counting down from -2, so the first gets "-2" and
			// the next "-3", which keeps them distinct from one another.
			int count = -2;
			ArrayList al = lFolderID > 0 ? _cs.getContacts((int)lFolderID) : _cs.getPublicContacts();
			
			for (int i = 0 ; i < al.Count; i++) 
			{
				IContact item = (IContact)al[i];
				if((item != null) && (item.Id != lGroupID))
				{
					sEmailAddress = "";
					if(!item.DistributionList)
					{
						sEmailAddress = Utility.RefineEmailAddress(item.EmailAddress);
						sType = "C";
						if ((lContactsOnly != 1) && (IsInGroup(item.DisplayName, sEmailAddress, alContactsInGroup)))
						{
							sType = "M";
						}
					}
					else
					{
						// A distribution list's address is either its refined recipient addresses
						// joined by "; ", for example "a@x; b@y", or, when
						// CreateGroupAddressString is off, just the recipient count as text, for
						// example "3".
						string[] sGroupRecipients= item.getRecipientEmailAddresses();
						if(sGroupRecipients == null)
						{
							sEmailAddress="";
						}
						else if(_CreateGroupAddressString)
						{
							for (int j=0; j<sGroupRecipients.Length; j++ )
							{
								sEmailAddress += Utility.RefineEmailAddress(sGroupRecipients[j]);
								if (j != sGroupRecipients.Length-1)
								{
									sEmailAddress += "; ";
								}
							}
						}
						else
							sEmailAddress = Convert.ToString(sGroupRecipients.Length);
						
						sType = "G";
					}
					// Entries with an empty address are dropped: contacts without an address, and
					// lists whose recipients are null or empty.
					if (sEmailAddress.Length > 0)
					{
						int id;
						if (item.Id != -1)
						{
							id = item.Id;
						}
						else
							id = count--;
		
						alContacts.Add(new ContactInfo(id.ToString(),item.DisplayName,sEmailAddress,sType,lFolderID.ToString(),_bHTMLEncode));
					}
				}
			}
		
			// Without a selected group there is nothing to merge, so the folder's list is returned
			// as it stands.
			if (alContactsInGroup == null) return alContacts;
		
			foreach(WgsRecipient resp in alContactsInGroup) 
			{
				bool bIsInList = false;
				for(int c=0 ; c<alContacts.Count; c++)
				{
					ContactInfo cItem = (ContactInfo)alContacts[c];
					// Listed contacts hold HTML-encoded text when HTMLEncode is on, so it is decoded
					// before the compare.
					string sItemName = _bHTMLEncode ? HttpUtility.HtmlDecode(cItem.displayname) : cItem.displayname;
					string sItemAddress = _bHTMLEncode ? HttpUtility.HtmlDecode(cItem.emailaddress) : cItem.emailaddress;
					// A recipient matches a listed contact when the names are equal ignoring case
					// and the lowercased, refined addresses are equal.
					if (string.Compare(resp.Name, sItemName, true) == 0 && (sItemAddress.ToLower() == Utility.RefineEmailAddress(resp.Address.ToLower())))
					{
						bIsInList = true;
						break;
					}
				}

				if (!bIsInList)
				{
					// Recipients missing from the folder are appended as members with id "0" and
					// folder id "0".
					alContacts.Add(new ContactInfo("0", resp.Name, resp.Address, "M" , "0", _bHTMLEncode));
				}
			}
			return alContacts;
		}
		#endregion

		#region private functions

		/// <summary>
		/// Uses the same name-and-address rule as the merge loop; returns false for a null or empty
		/// recipient list.
		/// </summary>
		private bool IsInGroup(string sDisplayName, string sEmailAddress , ArrayList alContactsInGroup)
		{
			if (alContactsInGroup == null || alContactsInGroup.Count == 0) return false;
			foreach(WgsRecipient resp in alContactsInGroup) 
			{
				if (string.Compare(resp.Name, sDisplayName, true) == 0 && (Utility.RefineEmailAddress(resp.Address.ToLower()) == sEmailAddress.ToLower()))
					return true;
			}
			return false;
		}


		#endregion
	}

	/// <summary>
	/// Plain record with public fields; the constructor always refines the address and encodes both
	/// texts when asked to.
	/// </summary>
	public class ContactInfo
	{
		public string id;

		public string displayname;

		public string emailaddress;

		public string contacttype;

		public string folderid;

		public ContactInfo()
		{
		}

		public ContactInfo(string _id, string _displayname, string _emailaddress , string _contacttype, string _folderid, bool bEncodeHTML )
		{
			id = _id;
			// This is needed here because we are assiging the contact to a java script variable
			// which is in single quotes and will break the object if the displayname or the email
			// contains single quote, and also to encode the HTML characters.
			// Places where plain-text strings are required, like recipients, turn the encoding off.
			if (bEncodeHTML) 
			{
				displayname = System.Web.HttpUtility.HtmlEncode(_displayname);
				emailaddress = System.Web.HttpUtility.HtmlEncode(Utility.RefineEmailAddress(_emailaddress));
			}
			else
			{
				displayname = _displayname;
				emailaddress = Utility.RefineEmailAddress(_emailaddress);
			}
			contacttype = _contacttype;
			folderid = _folderid;
		}
	}

}
