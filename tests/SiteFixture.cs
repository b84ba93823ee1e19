/*
 * The constructor blocks until the site answers, so tests can send requests at once. Each
 * NewClient gets its own cookie container, so sign-ins do not carry over between clients.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace Priveren.Web.Client.Tests
{
	/// <summary>
	/// Starts the site as the README does, with start.sh on a free loopback port, and stops it by
	/// its process id when the tests are done.
	/// </summary>
	public class SiteFixture : IDisposable
	{
		public readonly string Root;
		public readonly string BaseUrl;
		private readonly Process _site;

		public SiteFixture()
		{
			Root = AppDomain.CurrentDomain.BaseDirectory;
			// Walks up from the test binaries to the first folder that holds start.sh.
			while (!File.Exists(Path.Combine(Root, "start.sh")))
				Root = Path.GetDirectoryName(Root);
			// Port 0 lets the system pick a free port, which is read back and released so that the
			// site can bind it.
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			BaseUrl = "http://127.0.0.1:" + port + "/";

			ProcessStartInfo info = new ProcessStartInfo("bash", "start.sh");
			info.WorkingDirectory = Root;
			info.UseShellExecute = false;
			info.EnvironmentVariables["PORT"] = port.ToString();
			_site = Process.Start(info);

			using (HttpClient client = new HttpClient())
			{
				// Polls SpellCheck.aspx once a second. Connection failures are retried until three
				// minutes pass or the site process exits, and are then rethrown.
				for (DateTime until = DateTime.Now.AddMinutes(3); ; Thread.Sleep(1000))
				{
					try
					{
						if (client.GetAsync(BaseUrl + "SpellCheck.aspx").Result.StatusCode == HttpStatusCode.OK)
							break;
					}
					catch (AggregateException)
					{
						if (DateTime.Now > until || _site.HasExited)
							throw;
					}
				}
			}
		}

		public HttpClient NewClient()
		{
			return new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }) { BaseAddress = new Uri(BaseUrl) };
		}

		/// <summary>
		/// Posts the page back as a browser would, with its hidden fields and the given name-value pairs.
		/// </summary>
		public static string PostBack(HttpClient client, string url, string html, string target, params string[] fields)
		{
			Dictionary<string, string> form = new Dictionary<string, string>();
			// Copies every hidden field whose name begins with two underscores, such as the view
			// state, HTML-decoding its value.
			foreach (Match m in Regex.Matches(html, "name=\"(__\\w+)\" id=\"\\w+\" value=\"([^\"]*)\""))
				form[m.Groups[1].Value] = System.Net.WebUtility.HtmlDecode(m.Groups[2].Value);
			// The target and then the name-value pairs, given alternately in fields, overwrite any
			// copied field of the same name.
			form["__EVENTTARGET"] = target;
			for (int i = 0; i < fields.Length; i += 2)
				form[fields[i]] = fields[i + 1];
			return client.PostAsync(url, new FormUrlEncodedContent(form)).Result.Content.ReadAsStringAsync().Result;
		}

		public void Dispose()
		{
			// Sends kill to the site process, then waits up to 30 seconds for it to exit.
			Process.Start("kill", _site.Id.ToString()).WaitForExit();
			_site.WaitForExit(30000);
		}
	}

	[CollectionDefinition("Site")]
	public class SiteCollection : ICollectionFixture<SiteFixture>
	{
	}
}
