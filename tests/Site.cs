using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;

namespace Cylaza.Sysatro.CAS.Tests
{
	/// <summary>A browser's session on the running site (SITE_URL, set by scripts/site.sh test).</summary>
	public class Site
	{
		private readonly HttpClient objClient = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() })
		{ BaseAddress = new Uri(Environment.GetEnvironmentVariable("SITE_URL") ?? "http://127.0.0.1:8080") };

		public string Get(string Path)
		{
			return objClient.GetStringAsync(Path).Result;
		}

		/// <summary>
		/// Opens the page and posts it back as a click on btnLogin with these fields; Async as the update
		/// panel does. Returns the final address and the reply.
		/// </summary>
		public Tuple<string, string> PostBack(string Path, Dictionary<string, string> Fields, bool Async)
		{
			foreach (Match objHidden in Regex.Matches(Get(Path), "<input type=\"hidden\" name=\"(__\\w+)\" id=\"\\w+\" value=\"([^\"]*)\""))
				Fields[objHidden.Groups[1].Value] = objHidden.Groups[2].Value;
			Fields["__EVENTTARGET"] = "btnLogin";
			if (Async)
			{
				Fields["ScriptManager1"] = "Updatepanel1|btnLogin";
				Fields["__ASYNCPOST"] = "true";
			}
			HttpRequestMessage objRequest = new HttpRequestMessage(HttpMethod.Post, Path) { Content = new FormUrlEncodedContent(Fields) };
			if (Async)
				objRequest.Headers.Add("X-MicrosoftAjax", "Delta=true");
			HttpResponseMessage objResponse = objClient.SendAsync(objRequest).Result;
			return Tuple.Create(objResponse.RequestMessage.RequestUri.AbsolutePath, objResponse.Content.ReadAsStringAsync().Result);
		}

		public Tuple<string, string> SignIn(string UserName, string Password)
		{
			return PostBack("Login.aspx", new Dictionary<string, string> { { "txtUserName", UserName }, { "txtPassword", Password } }, false);
		}

		public string Unlock(string Path, string Password, bool Async = true)
		{
			return PostBack(Path, new Dictionary<string, string> { { "txtPassword", Password } }, Async).Item2;
		}
	}
}
