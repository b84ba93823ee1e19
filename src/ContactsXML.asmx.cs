using System.Collections;
using System.Data.SqlClient;
using System.ComponentModel;
using System.Web;
using System.Xml.Serialization;
using System.Web.Services;


namespace Priveren.Web.Client
{
	/// <summary>
	/// Summary description for ContactsXML.
	/// </summary>
	public class ContactsXML : System.Web.Services.WebService
	{
		public ContactsXML()
		{
			//CODEGEN: This call is required by the ASP.NET Web Services Designer
			InitializeComponent();
		}

		#region Component Designer generated code
		
		//Required by the Web Services Designer 
		private IContainer components = null;
				
		private void InitializeComponent()
		{
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);		
		}
		
		#endregion


		/// <summary>
		/// EnableSession is required because the contact source comes from the caller's session.
		/// XmlInclude lets the serializer write ContactInfo items held in the untyped ArrayList.
		/// </summary>
		[WebMethod(EnableSession=true)]
		[XmlInclude(typeof(Priveren.Web.Client.ContactInfo))]
		public ArrayList GetContacts(long lFolderID, long lGroupID, long lContactsOnly)
		{
			Priveren.Web.Client.ContactList contList = new ContactList();
			contList.HTMLEncode = false;
			contList.CreateGroupAddressString = false;
			// The session must already hold a "contactSource" of type IContactSource. An object of
			// another type makes this cast throw.
			contList.ContactSource = (Priveren.Web.Mail.IContactSource)Session["contactSource"];

			return contList.GetContacts(lFolderID, lGroupID, lContactsOnly);
		}
	}
}
