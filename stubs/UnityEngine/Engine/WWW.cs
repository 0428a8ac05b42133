// Stand-in for the Unity engine (UnityEngine.WWW, WWWForm): plain .NET code so the client runs without the engine.
// Real HTTP through System.Net.Http.HttpClient to the address given (GET, or POST when there is a body), and
// file:// reads. A coroutine can `yield return` it: it waits until the request is done.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction, IDisposable
	{
		static readonly HttpClient s_Client = new HttpClient(new SocketsHttpHandler { AutomaticDecompression = DecompressionMethods.None, UseCookies = false })
		{
			Timeout = Timeout.InfiniteTimeSpan,
		};

		readonly object m_Lock = new object();
		readonly CancellationTokenSource m_Cancel = new CancellationTokenSource();
		readonly string m_Url;
		volatile bool m_IsDone;
		float m_Progress;
		string m_Error;
		byte[] m_Bytes = new byte[0];
		string m_Text;
		Dictionary<string, string> m_ResponseHeaders = new Dictionary<string, string>();
		Texture2D m_Texture;
		AssetBundle m_AssetBundle;

		public WWW(string url) : this(url, null, null)
		{
		}

		public WWW(string url, byte[] postData) : this(url, postData, null)
		{
		}

		public WWW(string url, WWWForm form) : this(url, form.data, form.headers)
		{
		}

		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			m_Url = url;
			Uri uri = new Uri(url);
			if (uri.IsFile)
			{
				ReadFile(uri.LocalPath);
				return;
			}
			var request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, uri);
			if (postData != null)
			{
				request.Content = new ByteArrayContent(postData);
				request.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
			}
			if (headers != null)
			{
				foreach (var pair in headers)
				{
					if (request.Content != null && pair.Key.StartsWith("Content-", StringComparison.OrdinalIgnoreCase))
					{
						request.Content.Headers.Remove(pair.Key);
						request.Content.Headers.TryAddWithoutValidation(pair.Key, pair.Value);
					}
					else
					{
						request.Headers.TryAddWithoutValidation(pair.Key, pair.Value);
					}
				}
			}
			Task.Run(() => Send(request));
		}

		WWW(string url, string error)
		{
			m_Url = url;
			m_Error = error;
			m_Progress = 1f;
			m_IsDone = true;
		}

		/// <summary>The cache holds nothing (see Caching), so the bundle is downloaded from the address.</summary>
		public static WWW LoadFromCacheOrDownload(string url, Hash128 hash, uint crc)
		{
			// Hash and crc are ignored: there is no cache lookup and no CRC check, whereas Unity
			// checks a nonzero crc against the downloaded bundle.
			return new WWW(url);
		}

		public string url
		{
			get { return m_Url; }
		}

		public bool isDone
		{
			get { return m_IsDone; }
		}

		/// <summary>Share of the answer received so far (0 to 1; 1 when done).</summary>
		public float progress
		{
			get { lock (m_Lock) { return m_Progress; } }
		}

		/// <summary>Null on success; else the status line ("404 Not Found") or the transfer error.</summary>
		public string error
		{
			get { lock (m_Lock) { return m_Error; } }
		}

		public byte[] bytes
		{
			get { lock (m_Lock) { return m_IsDone ? m_Bytes : new byte[0]; } }
		}

		public string text
		{
			get
			{
				lock (m_Lock)
				{
					if (!m_IsDone)
					{
						return string.Empty;
					}
					if (m_Text == null)
					{
						int start = (m_Bytes.Length >= 3 && m_Bytes[0] == 0xEF && m_Bytes[1] == 0xBB && m_Bytes[2] == 0xBF) ? 3 : 0;
						m_Text = Encoding.UTF8.GetString(m_Bytes, start, m_Bytes.Length - start);
					}
					return m_Text;
				}
			}
		}

		/// <summary>Response headers with upper-case names; "STATUS" holds the status line ("HTTP/1.1 200 OK").</summary>
		public Dictionary<string, string> responseHeaders
		{
			get { lock (m_Lock) { return m_ResponseHeaders; } }
		}

		/// <summary>The answer read as an image (a blank texture of the image's size).</summary>
		public Texture2D texture
		{
			get
			{
				if (m_Texture == null)
				{
					m_Texture = new Texture2D(2, 2);
					m_Texture.LoadImage(bytes);
				}
				return m_Texture;
			}
		}

		/// <summary>A download that succeeded reads as the bundle its bytes hold (AssetBundle.Build), else as a blank bundle.</summary>
		public AssetBundle assetBundle
		{
			get
			{
				lock (m_Lock)
				{
					if (m_AssetBundle == null && m_IsDone && m_Error == null)
					{
						m_AssetBundle = AssetBundle.FromBytes(m_Bytes);
					}
					return m_AssetBundle;
				}
			}
		}

		public override bool keepWaiting
		{
			get { return !m_IsDone; }
		}

		public void Dispose()
		{
			if (!m_IsDone)
			{
				m_Cancel.Cancel();
			}
		}

		async Task Send(HttpRequestMessage request)
		{
			try
			{
				using (request)
				using (var response = await s_Client.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, m_Cancel.Token).ConfigureAwait(false))
				{
					var headers = new Dictionary<string, string>();
					headers["STATUS"] = string.Format("HTTP/{0}.{1} {2} {3}", response.Version.Major, response.Version.Minor, (int)response.StatusCode, response.ReasonPhrase);
					foreach (var header in response.Headers)
					{
						headers[header.Key.ToUpperInvariant()] = string.Join(", ", header.Value);
					}
					foreach (var header in response.Content.Headers)
					{
						headers[header.Key.ToUpperInvariant()] = string.Join(", ", header.Value);
					}
					lock (m_Lock)
					{
						m_ResponseHeaders = headers;
					}
					long? length = response.Content.Headers.ContentLength;
					var body = new MemoryStream();
					using (var stream = await response.Content.ReadAsStreamAsync(m_Cancel.Token).ConfigureAwait(false))
					{
						var buffer = new byte[16384];
						int read;
						while ((read = await stream.ReadAsync(buffer, 0, buffer.Length, m_Cancel.Token).ConfigureAwait(false)) > 0)
						{
							body.Write(buffer, 0, read);
							if (length.HasValue && length.Value > 0)
							{
								lock (m_Lock)
								{
									m_Progress = Math.Min(0.99f, (float)body.Length / length.Value);
								}
							}
						}
					}
					string error = null;
					int status = (int)response.StatusCode;
					if (status >= 400)
					{
						error = status + " " + response.ReasonPhrase;
					}
					Finish(body.ToArray(), error);
				}
			}
			catch (OperationCanceledException)
			{
				Finish(new byte[0], "aborted");
			}
			catch (HttpRequestException e)
			{
				Finish(new byte[0], Describe(e));
			}
			catch (Exception e)
			{
				Finish(new byte[0], e.Message);
			}
		}

		static string Describe(HttpRequestException e)
		{
			switch (e.HttpRequestError)
			{
				case HttpRequestError.ResponseEnded:
					return "Empty reply from server";
				case HttpRequestError.NameResolutionError:
					return "Cannot resolve destination host";
				case HttpRequestError.ConnectionError:
					return "Cannot connect to destination host";
			}
			return e.Message;
		}

		void ReadFile(string path)
		{
			if (File.Exists(path))
			{
				Finish(File.ReadAllBytes(path), null);
			}
			else
			{
				Finish(new byte[0], "Couldn't open file " + path);
			}
		}

		void Finish(byte[] body, string error)
		{
			lock (m_Lock)
			{
				m_Bytes = body;
				m_Error = error;
				m_Progress = 1f;
				m_IsDone = true;
			}
		}

		/// <summary>Escapes a string for a URL the way the engine does: UTF-8, space as '+', other reserved bytes as lower-case %xx.</summary>
		public static string EscapeURL(string s)
		{
			if (s == null)
			{
				return null;
			}
			const string forbidden = "@&;:<>=?\"'/\\!#%+$,{}|^[]`";
			var sb = new StringBuilder();
			foreach (byte b in Encoding.UTF8.GetBytes(s))
			{
				if (b == ' ')
				{
					sb.Append('+');
				}
				else if (b < 32 || b > 126 || forbidden.IndexOf((char)b) >= 0)
				{
					sb.Append('%').Append(b.ToString("x2"));
				}
				else
				{
					sb.Append((char)b);
				}
			}
			return sb.ToString();
		}
	}

	/// <summary>Form fields sent url-encoded (name=value&amp;...).</summary>
	public class WWWForm
	{
		readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value)
		{
			m_Fields.Add(new KeyValuePair<string, string>(fieldName, value));
		}

		public byte[] data
		{
			get
			{
				var sb = new StringBuilder();
				foreach (var pair in m_Fields)
				{
					if (sb.Length > 0)
					{
						sb.Append('&');
					}
					sb.Append(WWW.EscapeURL(pair.Key)).Append('=').Append(WWW.EscapeURL(pair.Value));
				}
				return Encoding.UTF8.GetBytes(sb.ToString());
			}
		}

		public Dictionary<string, string> headers
		{
			get
			{
				var result = new Dictionary<string, string>();
				result["Content-Type"] = "application/x-www-form-urlencoded";
				return result;
			}
		}
	}
}
