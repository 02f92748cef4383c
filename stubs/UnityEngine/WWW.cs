// Stand-in for the Unity engine: WWW reads a file or an http address, printing
// `fetch <address> ok|failed`; a failure, or no network, leaves `error` set.
using System;
using System.IO;
using System.Net.Http;

namespace UnityEngine
{
	public class WWW
	{
		public readonly string url;
		public string error;
		public bool isDone { get; private set; }

		public WWW(string url)
		{
			this.url = url;
			try
			{
				// The device's connection, as the host sets it.
				if (Application.internetReachability == NetworkReachability.NotReachable)
					error = "Cannot connect to destination host";
				else if (url.StartsWith("http://") || url.StartsWith("https://"))
				{
					using (var client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) })
						client.GetByteArrayAsync(url).GetAwaiter().GetResult();
				}
				else
					File.ReadAllBytes(url.StartsWith("file://") ? new Uri(url).LocalPath : url);
			}
			catch (Exception e) { error = e.Message; }
			isDone = true;
			Engine.Print("fetch " + url + (error == null ? " ok" : " failed"));
		}

		// The fetched image (named after its file); empty when the fetch failed.
		public Texture2D texture
		{
			get { return new Texture2D(8, 8) { name = error == null ? Path.GetFileNameWithoutExtension(new Uri(url, UriKind.RelativeOrAbsolute).IsAbsoluteUri ? new Uri(url).LocalPath : url) : "" }; }
		}
	}
}
