using System;
using System.ComponentModel;
using System.Threading;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using Priveren.Web.Common;
using System.Globalization;
using Priveren.Web.Resources;
using Priveren.Web.Mail;

namespace Priveren.Web.Client
{
	/// <summary>
	/// Summary description for Global.
	/// </summary>
	public class Global : System.Web.HttpApplication
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public Global()
		{
			InitializeComponent();
		}	

		protected void Application_Start(Object sender, EventArgs e)
		{
			Application["ComponentArtWebUI_AppKey"] = "This edition of ComponentArt Web.UI is licensed for Priveren Web Messaging application only.";

			//Load resources in memory
			ResourceText.InitializeResources();
		}

		protected void Session_Start(Object sender, EventArgs e)
		{

		}

		/// <summary>
		/// The language is chosen per request: the CulturePref cookie wins, then the
		/// DefaultLanguage setting, then en-US if reading the setting throws. A name that is not a
		/// valid culture, such as a mistyped cookie, gives en-US too.
		/// </summary>
		protected void Application_BeginRequest(Object sender, EventArgs e)
		{
			//Set culture
			string defaultLanguage = string.Empty; 
			if (Request.Cookies["CulturePref"] != null)
			{
				defaultLanguage = Request.Cookies["CulturePref"].Value;
			}
			else
			{
				//Check the default language setting
				try
				{
					defaultLanguage = AppSettings.GetSetting("DefaultLanguage");
				}
				catch
				{
                    defaultLanguage = "en-US";
				}
			}

			try
			{
				System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.CreateSpecificCulture(defaultLanguage);
			}
			catch(ArgumentException)
			{
				System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.CreateSpecificCulture("en-US");
			}
			// The UI culture follows the same choice, so resource lookups and number and date
			// formatting use one language.
			System.Threading.Thread.CurrentThread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentCulture;			
		}

		protected void Application_EndRequest(Object sender, EventArgs e)
		{

		}

		/// <summary>
		/// Rebuilds the user from the forms ticket. A missing, undecryptable or expired ticket
		/// leaves the request anonymous. Roles are the ticket's UserData split on '|'; for example
		/// "Admin|User" gives two roles.
		/// </summary>
		protected void Application_AuthenticateRequest(Object sender, EventArgs e)
		{
			//Get forms authentication ticket from the cookie
			String cookieName  = FormsAuthentication.FormsCookieName;
			HttpCookie authCookie = Context.Request.Cookies[cookieName];

			if(authCookie == null)
				return;

			FormsAuthenticationTicket authTicket = null;
			try
			{
				authTicket  = FormsAuthentication.Decrypt(authCookie.Value);
			}
			catch(Exception)
			{
				return;
			}

			if (authTicket == null || authTicket.Expired)
			{
				return;
			}

			//Create a generic principal
			String[] roles = authTicket.UserData.Split('|');
			FormsIdentity id = new FormsIdentity(authTicket);            
			Context.User = new System.Security.Principal.GenericPrincipal(id, roles);

		}

		protected void Application_Error(Object sender, EventArgs e)
		{
			//Show uncaught exceptions on the error page
			Exception ex = Server.GetLastError();
			// Unwraps one level, since ASP.NET wraps page exceptions in HttpUnhandledException.
			Exception inner = ex.InnerException != null ? ex.InnerException : ex;

			string errorInfo = @"<p/>If you encounter this error again, please provide the following information to your network administrator to assist in trouble-shooting.<p/>" +
				@"<strong>Message:</strong><br>{0}<p/>" +
				@"<strong>StackTrace:</strong><br>{1}";

			// Built before the try so the fallback below can reuse the same text.
			errorInfo = String.Format(errorInfo,inner.Message,inner.StackTrace);
			try
			{
				//Figure out what sort of exception we have
                if (inner is Priveren.Web.Common.CustomException)
				{
                    //It's in our hands now...
					// A CustomException goes to Error.aspx unchanged. Any other exception is
					// wrapped with the message and stack trace text.
					Session["LastException"] = inner;
					Server.Transfer("Error.aspx");
				}
				else
				{
					//We need to show a locally cached error page and inform the user
					//that he/she has discovered a bug in Priveren Web Messaging.
					CustomException except = new CustomException(errorInfo);
					Session["LastException"] = except;
					Server.Transfer("Error.aspx");
				}
			}
			catch(ThreadAbortException)
			{
				// Server.Transfer ends the response by aborting the thread, which is not a failure.
				throw;
			}
			catch(Exception)
			{
				// If anything above fails, it falls back to the generic wrapped message.
				CustomException except = new CustomException(errorInfo);
				Session["LastException"] = except;
				Server.Transfer("Error.aspx");
			}
		}

		protected void Session_End(Object sender, EventArgs e)
		{

		}

		protected void Application_End(Object sender, EventArgs e)
		{

		}
			
		#region Web Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
