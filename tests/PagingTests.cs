/*
 * Drives Paging.aspx through postbacks. The rows query sets the table size and ten rows show per
 * page, and Rows pulls the row numbers out of the grid cells.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

namespace Priveren.Web.Client.Tests
{
	/// <summary>
	/// The Pager on the example page, as the site serves it.
	/// </summary>
	[Collection("Site")]
	public class PagingTests
	{
		private readonly SiteFixture _site;

		public PagingTests(SiteFixture site)
		{
			_site = site;
		}

		private static string Rows(string html)
		{
			return string.Join(",", Regex.Matches(html, @"<td>Row (\d+)</td>").Cast<Match>().Select(m => m.Groups[1].Value));
		}

		[Fact]
		public void EveryControlOfThePagerShowsTheRightRows()
		{
			HttpClient client = _site.NewClient();
			string url = "Paging.aspx?rows=23";
			string first = client.GetStringAsync(url).Result;
			Assert.Equal("1,2,3,4,5,6,7,8,9,10", Rows(first));
			Assert.Contains("<span id=\"Pager1_Page_lblPage\">Page</span>", first);
			Assert.Contains("<span id=\"Pager1_Page_PageCount\">3</span>", first);

			// Next moves to page 2. The posted scrollTop comes back in the hidden input, and a
			// script writes scrollY into that input, so the scroll place survives the postback.
			string next = SiteFixture.PostBack(client, url, first, "Pager1$Page$Next", "RetainScrollPos1$scrollTop", "240");
			Assert.Equal("11,12,13,14,15,16,17,18,19,20", Rows(next));
			Assert.Contains("<input name=\"RetainScrollPos1$scrollTop\" id=\"RetainScrollPos1_scrollTop\" type=\"hidden\" value=\"240\" />", next);
			Assert.Contains("document.Form1.RetainScrollPos1_scrollTop.value = scrollY;", next);

			// A page number link, the selector set to 3 and Last all reach page 3, which over 23
			// rows holds only 21 to 23.
			Assert.Equal("21,22,23", Rows(SiteFixture.PostBack(client, url, next, "Pager1$Page$3")));
			Assert.Equal("21,22,23", Rows(SiteFixture.PostBack(client, url, first, "Pager1$Page$PageSelector", "Pager1$Page$PageSelector", "3")));
			Assert.Equal("21,22,23", Rows(SiteFixture.PostBack(client, url, first, "Pager1$Page$Last")));
			// Two clicks on the first column's header sort it descending as text, so page 1 reads
			// 9 down to 3, then 23, 22, 21.
			Assert.Equal("9,8,7,6,5,4,3,23,22,21", Rows(SiteFixture.PostBack(client, url, SiteFixture.PostBack(client, url, first, "Grid1$ctl00$ctl01"), "Grid1$ctl00$ctl01")));
		}

		[Fact]
		public void DataSensitiveRulesHideWhatCannotBeUsed()
		{
			HttpClient client = _site.NewClient();
			string single = client.GetStringAsync("Paging.aspx?rows=5").Result;
			// Five rows fill one page, so the selector, the page count and the number links are
			// left out.
			Assert.DoesNotContain("PageSelector", single);
			Assert.DoesNotContain("PageCount", single);
			Assert.DoesNotContain("Pager1_Page_1", single);

			string first = client.GetStringAsync("Paging.aspx?rows=23").Result;
			// First and Previous are hidden on page 1, and Next and Last are hidden on the last
			// page.
			Assert.DoesNotContain("Pager1_Page_First", first);
			Assert.DoesNotContain("Pager1_Page_Previous", first);
			string last = SiteFixture.PostBack(client, "Paging.aspx?rows=23", first, "Pager1$Page$Last");
			Assert.Contains("Pager1_Page_Previous", last);
			Assert.DoesNotContain("Pager1_Page_Next", last);
			Assert.DoesNotContain("Pager1_Page_Last", last);
			// Posting the last-page state with rows=5 still shows the one existing page instead of
			// an empty one.
			Assert.Equal("1,2,3,4,5", Rows(SiteFixture.PostBack(client, "Paging.aspx?rows=5", last, "")));

			string none = client.GetStringAsync("Paging.aspx?rows=0").Result;
			// No page link is rendered for an empty table.
			Assert.DoesNotMatch("Pager1_Page_-?\\d", none);
		}

		[Fact]
		public void TheCulturePrefCookieChoosesTheLanguage()
		{
			HttpClient client = _site.NewClient();
			HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, "Paging.aspx?rows=23");
			request.Headers.Add("Cookie", "CulturePref=de-DE");
			string german = client.SendAsync(request).Result.Content.ReadAsStringAsync().Result;
			Assert.Contains(">Seite</span>", german);
			Assert.Contains(">Weiter</a>", german);

			request = new HttpRequestMessage(HttpMethod.Get, "Paging.aspx?rows=23");
			request.Headers.Add("Cookie", "CulturePref=xx-nowhere");
			// An unknown culture name falls back to the English texts.
			Assert.Contains(">Next</a>", client.SendAsync(request).Result.Content.ReadAsStringAsync().Result);
		}

		[Fact]
		public void AnErrorInAPageShowsTheErrorPage()
		{
			string error = _site.NewClient().GetStringAsync("Paging.aspx?rows=abc").Result;
			Assert.Contains("<title>Error</title>", error);
			// A rows value that is not a number fails to parse, and the error page shows the
			// exception's message.
			Assert.Contains("<strong>Message:</strong><br>Input string was not in a correct format.", error);
		}
	}
}
