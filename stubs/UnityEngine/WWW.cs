// Stand-in for the Unity engine's WWW: a real HTTP GET (HttpClient, which honours http_proxy) done in the background.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW
	{
		static HttpClient client = new HttpClient();

		volatile bool done;
		string failure;
		byte[] data;
		Task request;

		public string url { get; private set; }
		public bool isDone { get { return done; } }
		public string error { get { return done ? failure : null; } }

		public WWW(string url)
		{
			this.url = url;
			request = Task.Run(async () =>
			{
				try
				{
					using (HttpResponseMessage response = await client.GetAsync(url))
					{
						data = await response.Content.ReadAsByteArrayAsync();
						if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
					}
				}
				catch (Exception e)
				{
					failure = e.Message;
				}
				done = true;
			});
		}

		// Frames run faster than real time here: the host lets a coroutine waiting on the download wait for it.
		internal bool Finish()
		{
			request.Wait();
			return true;
		}

		// A texture the size the PNG's IHDR chunk gives; anything else gives Unity's 8x8 "?" image size.
		public Texture2D texture
		{
			get
			{
				byte[] b = done ? data : null;
				if (b != null && b.Length >= 24 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G' && b[12] == 'I' && b[13] == 'H' && b[14] == 'D' && b[15] == 'R')
					return new Texture2D(BigEndian(b, 16), BigEndian(b, 20));
				return new Texture2D(8, 8);
			}
		}

		static int BigEndian(byte[] b, int i)
		{
			return (b[i] << 24) | (b[i + 1] << 16) | (b[i + 2] << 8) | b[i + 3];
		}
	}
}
