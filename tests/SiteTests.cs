/*
 * Checks that the running site serves a web form, a page in a subfolder and the contacts web
 * service's description, each found by a marker in its response.
 */
using System;
using System.Net.Http;
using Xunit;

namespace Priveren.Web.Client.Tests
{
	[Collection("Site")]
	public class SiteTests
	{
		private readonly SiteFixture _site;

		public SiteTests(SiteFixture site)
		{
			_site = site;
		}

		[Fact]
		public void TheSiteServesItsPages()
		{
			HttpClient client = _site.NewClient();
			Assert.Contains("name=\"Form1\"", client.GetStringAsync("SpellCheck.aspx").Result);
			Assert.Contains("<span id=\"Label1\">", client.GetStringAsync("CustomStyleBar/CustomStyleBar.aspx").Result);
			Assert.Contains("GetContacts", client.GetStringAsync("ContactsXML.asmx").Result);
		}
	}
}
