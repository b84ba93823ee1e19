<%@ Page Language="C#" %>
<%@ Import Namespace="System.Web.Security" %>
<script runat="server">
	// Stand-in for signing in to the mail server, which is not part of this code: it checks no
	// password. It issues a forms ticket for the user name with the roles as its UserData and puts
	// the address-book stand-in into the session. An empty user name signs nobody in.
	private void SignIn_Click(object sender, EventArgs e)
	{
		if (UserName.Text.Length == 0)
			return;
		FormsAuthenticationTicket ticket = new FormsAuthenticationTicket(1, UserName.Text, DateTime.Now, DateTime.Now.AddMinutes(30), false, UserRoles.Text);
		Response.Cookies.Add(new HttpCookie(FormsAuthentication.FormsCookieName, FormsAuthentication.Encrypt(ticket)));
		Session["contactSource"] = new Priveren.Web.Stubs.XmlContactSource(Server.MapPath("~/App_Data/Contacts.xml"));
		Message.Text = "Signed in as " + Server.HtmlEncode(UserName.Text);
	}
</script>
<html>
	<head>
		<title>Sign in</title>
	</head>
	<body>
		<form id="Form1" method="post" runat="server">
			User name <asp:TextBox id="UserName" runat="server" />
			Roles <asp:TextBox id="UserRoles" runat="server" Text="Admin|User" />
			<asp:Button id="SignInButton" runat="server" Text="Sign in" OnClick="SignIn_Click" />
			<asp:Label id="Message" runat="server" />
		</form>
	</body>
</html>
