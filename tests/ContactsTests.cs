/*
 * Runs against the site that SiteFixture serves. SignIn posts the sign-in form with a name and the
 * roles Admin and User, and the client's cookie container keeps the resulting cookie for later
 * requests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Xml;
using Xunit;

namespace Priveren.Web.Client.Tests
{
	/// <summary>
	/// Signing in at the stand-in, then the contacts service and the signed-in user, as the site
	/// serves them.
	/// </summary>
	[Collection("Site")]
	public class ContactsTests
	{
		private readonly SiteFixture _site;

		public ContactsTests(SiteFixture site)
		{
			_site = site;
			// Writes Probe.aspx into the site folder before any request. The page prints the user
			// name, the Admin check and the User check, separated by "|".
			File.WriteAllText(Path.Combine(_site.Root, "site", "Probe.aspx"),
				"<%@ Page Language=\"C#\" %><%= User.Identity.Name %>|<%= User.IsInRole(\"Admin\") %>|<%= User.IsInRole(\"User\") %>");
		}

		private HttpClient SignIn(string name)
		{
			HttpClient client = _site.NewClient();
			string page = client.GetStringAsync("SignIn.aspx").Result;
			SiteFixture.PostBack(client, "SignIn.aspx", page, "", "UserName", name, "UserRoles", "Admin|User", "SignInButton", "Sign in");
			return client;
		}

		[Fact]
		public void GetContactsReturnsTheAddressBookRows()
		{
			Dictionary<string, string> query = new Dictionary<string, string> { { "lFolderID", "1" }, { "lGroupID", "20" }, { "lContactsOnly", "0" } };
			// The service answers with one child element per row under the root, and each row is
			// flattened to id, name, address, type and folder id.
			string xml = SignIn("ann").PostAsync("ContactsXML.asmx/GetContacts", new FormUrlEncodedContent(query)).Result.Content.ReadAsStringAsync().Result;
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(xml);
			List<string> rows = new List<string>();
			foreach (XmlElement row in doc.DocumentElement.ChildNodes)
				rows.Add(row["id"].InnerText + " " + row["displayname"].InnerText + " " + row["emailaddress"].InnerText + " " + row["contacttype"].InnerText + " " + row["folderid"].InnerText);
			// Folder 1's rows come back with folder id 1, and the group appears as a G row whose
			// address column holds its member count. The member row, with id 0 and folder 0, comes
			// last.
			Assert.Equal(new[]
			{
				"11 Ann Lee ann@example.org M 1",
				"-2 Bob Roe bob@example.org C 1",
				"-3 Cy Doe cy@example.org C 1",
				"21 Friends 1 G 1",
				"0 Dee Fox dee@example.org M 0"
			}, rows);
		}

		[Fact]
		public void TheTicketGivesTheUserAndRoles()
		{
			HttpClient client = SignIn("ann");
			Assert.Equal("ann|True|True", client.GetStringAsync("Probe.aspx").Result);
			// A client with no cookie and a sign-in with an empty name both leave the request
			// anonymous, so neither role check passes.
			Assert.Equal("|False|False", _site.NewClient().GetStringAsync("Probe.aspx").Result);
			Assert.Equal("|False|False", SignIn("").GetStringAsync("Probe.aspx").Result);

			HttpRequestMessage garbled = new HttpRequestMessage(HttpMethod.Get, "Probe.aspx");
			// A made-up value under the auth cookie name, one that the site never issued, is also
			// read as no user.
			garbled.Headers.Add("Cookie", ".PRIVERENAUTH=0123456789ABCDEF0123456789ABCDEF0123456789ABCDEF0123456789ABCDEF");
			Assert.Equal("|False|False", _site.NewClient().SendAsync(garbled).Result.Content.ReadAsStringAsync().Result);
		}
	}
}
