// Stand-in for the game's server: a plain HTTP server on 127.0.0.1. It answers the version check (GET service/?ver=)
// with its own address as API and asset host, and each "api/<Name>/" MsgPack service with the answer a test handed it,
// else with that service's own Response class, empty (result 0, userId and session set, lists empty). LoginService
// registers new device keys and logs known ones in. The store receipt services (GooglePlayVerify, iTunesRegistReceipt)
// are refused (status ErrorShopSC) unless a test answers them itself. The asset folder serves a blank manifest and the
// bundles a test hands it. It records what each service was sent.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Threading;
using MsgPack;

namespace Zentenix.GameServer
{
	public class StandInServer : IDisposable
	{
		/// <summary>
		/// One line per request, when set.
		/// </summary>
		public Action<string> Log;

		readonly object gate = new object();
		readonly int requestedPort;
		readonly string usersFile;
		readonly Dictionary<string, string> users = new Dictionary<string, string>();
		readonly Dictionary<string, object> answers = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
		readonly Dictionary<string, int> results = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
		readonly Dictionary<string, byte[]> assets = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);
		readonly List<KeyValuePair<string, Dictionary<string, object>>> received = new List<KeyValuePair<string, Dictionary<string, object>>>();
		readonly ObjectPacker packer = new ObjectPacker();
		Dictionary<string, Type> responseTypes;
		int scannedAssemblies = -1;
		HttpListener listener;
		Thread thread;

		/// <param name="port">0 picks a free port.</param>
		/// <param name="usersFile">Optional JSON file (device key to userId) kept across runs.</param>
		public StandInServer(int port = 0, string usersFile = null)
		{
			requestedPort = port;
			this.usersFile = usersFile;
			if (!string.IsNullOrEmpty(usersFile) && File.Exists(usersFile))
			{
				users = JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(usersFile));
			}
		}

		public int Port { get; private set; }
		public string BaseUrl { get { return "http://127.0.0.1:" + Port + "/"; } }
		/// <summary>The client's service_url (version check).</summary>
		public string ServiceUrl { get { return BaseUrl + "service/"; } }
		public string AssetUrl { get { return BaseUrl + "asset/"; } }

		public void Start()
		{
			if (listener != null)
			{
				return;
			}
			for (int attempt = 0; ; attempt++)
			{
				int port = requestedPort != 0 ? requestedPort : FreePort();
				var l = new HttpListener();
				l.Prefixes.Add("http://127.0.0.1:" + port + "/");
				try
				{
					l.Start();
					listener = l;
					Port = port;
					break;
				}
				catch (HttpListenerException)
				{
					l.Close();
					if (requestedPort != 0 || attempt >= 5)
					{
						throw;
					}
				}
			}
			thread = new Thread(Serve) { IsBackground = true, Name = "GameServer stand-in" };
			thread.Start();
		}

		public void Stop()
		{
			if (listener == null)
			{
				return;
			}
			listener.Stop();
			listener.Close();
			thread.Join(2000);
			listener = null;
		}

		public void Dispose()
		{
			Stop();
		}

		/// <summary>
		/// The answer for the named service (e.g. "GetScoutInfo"): its Response object, or a field map
		/// (IDictionary&lt;string, object&gt;), answered every time it is asked; userId and session are set
		/// on the copy sent. null clears it.
		/// </summary>
		public void SetAnswer(string name, object answer)
		{
			lock (gate)
			{
				if (answer == null) answers.Remove(name); else answers[name] = answer;
			}
		}

		/// <summary>Serves these bytes (say, AssetBundle.Build's) for the asset at this path below the asset folder, e.g. "operation/spec/errorcode".</summary>
		public void SetAsset(string path, byte[] bytes)
		{
			lock (assets)
			{
				assets[path.Trim('/')] = bytes;
			}
		}

		/// <summary>The "result" the named service answers with (ProtocolManager's resultCode).</summary>
		public void SetResult(string name, int result)
		{
			lock (gate) { results[name] = result; }
		}

		/// <summary>
		/// The requests the named service got, oldest first, as field maps (numbers as long, lists as
		/// List&lt;object&gt;, byte[] as byte[]). The version check is recorded as "service" with its "ver".
		/// </summary>
		public List<Dictionary<string, object>> Received(string name)
		{
			var list = new List<Dictionary<string, object>>();
			lock (gate)
			{
				foreach (var r in received)
				{
					if (string.Equals(r.Key, name, StringComparison.OrdinalIgnoreCase)) list.Add(r.Value);
				}
			}
			return list;
		}

		/// <summary>The names of all requests so far, in order.</summary>
		public List<string> ReceivedNames()
		{
			var list = new List<string>();
			lock (gate)
			{
				foreach (var r in received) list.Add(r.Key);
			}
			return list;
		}

		/// <summary>Registers a device key (as LoginService with create=1 does) and returns its userId.</summary>
		public string Register(string key)
		{
			lock (gate)
			{
				string userId;
				if (users.TryGetValue(key, out userId))
				{
					return userId;
				}
				userId = (100001 + users.Count).ToString();
				users[key] = userId;
				if (!string.IsNullOrEmpty(usersFile))
				{
					File.WriteAllText(usersFile, JsonSerializer.Serialize(users));
				}
				return userId;
			}
		}

		/// <summary>The userId of a registered device key, or null.</summary>
		public string UserIdOf(string key)
		{
			lock (gate)
			{
				string userId;
				return key != null && users.TryGetValue(key, out userId) ? userId : null;
			}
		}

		static int FreePort()
		{
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			return port;
		}

		void Serve()
		{
			while (true)
			{
				HttpListenerContext context;
				try
				{
					context = listener.GetContext();
				}
				catch (Exception)
				{
					return;	// stopped
				}
				try
				{
					Handle(context);
				}
				catch (Exception e)
				{
					Say("error: " + e);
					try { Reply(context, 500, "text/plain", Encoding.UTF8.GetBytes(e.Message)); } catch (Exception) { }
				}
			}
		}

		void Handle(HttpListenerContext context)
		{
			HttpListenerRequest request = context.Request;
			string path = request.Url.AbsolutePath;
			byte[] asset;
			if (request.HttpMethod == "GET" && path.StartsWith("/service", StringComparison.Ordinal))
			{
				AnswerVersion(context);
			}
			else if (request.HttpMethod == "POST" && path.StartsWith("/api/", StringComparison.Ordinal))
			{
				AnswerApi(context, path.Substring("/api/".Length).Trim('/'));
			}
			else if (request.HttpMethod == "GET" && path.StartsWith("/asset/", StringComparison.Ordinal) && IsManifest(path))
			{
				// The manifest bundle is a blank one (the engine stand-in reads it as listing nothing); other bundles are
				// those a test set (SetAsset), and 404 for the rest.
				Say("GET " + path + " -> 200 (blank manifest)");
				Reply(context, 200, "application/octet-stream", new byte[0]);
			}
			else if (request.HttpMethod == "GET" && path.StartsWith("/asset/", StringComparison.Ordinal) && (asset = Asset(path)) != null)
			{
				Say("GET " + path + " -> 200");
				Reply(context, 200, "application/octet-stream", asset);
			}
			else
			{
				Say(request.HttpMethod + " " + path + " -> 404");
				Reply(context, 404, "text/plain", Encoding.UTF8.GetBytes("not served by the stand-in"));
			}
		}

		/// <summary>The bytes set for the asset whose path (below the asset folder, without case) ends the request's, or null.</summary>
		byte[] Asset(string path)
		{
			lock (assets)
			{
				foreach (var asset in assets)
				{
					if (path.EndsWith("/" + asset.Key, StringComparison.OrdinalIgnoreCase))
					{
						return asset.Value;
					}
				}
			}
			return null;
		}

		/// <summary>The client's manifest bundle names (SystemSetting.SingleManifestNameDefault / ...Encryption).</summary>
		static bool IsManifest(string path)
		{
			string name = path.Substring(path.LastIndexOf('/') + 1);
			return name == "SingleManifest" || name == "EncryptionManifest";
		}

		/// <summary>
		/// GET service/?ver=v: the JSON VersionCheckSequence parses. The version is the client's own,
		/// and the API, match API and asset URLs point back at this server.
		/// </summary>
		void AnswerVersion(HttpListenerContext context)
		{
			string ver = context.Request.QueryString["ver"] ?? string.Empty;
			Record("service", new Dictionary<string, object> { { "ver", ver } });
			var info = new Dictionary<string, object>
			{
				{ "result", 0 }, { "version", ver },
				{ "api_url", BaseUrl }, { "match_api_url", BaseUrl }, { "asset_url", AssetUrl },
				{ "timeout_api", 60 }, { "timeout_api_max", 180 },
				{ "timeout_asset", 60 }, { "timeout_asset_max", 180 },
				{ "timeout_http", 60 }, { "timeout_http_max", 180 },
				{ "maintenance", 0 }, { "apple_mode", 0 }, { "web_mode", 0 }, { "asset_ver", "1" },
				{ "localnotification_mode", 1 }, { "eventskip_mode", 1 }, { "matchpreview_mode", 1 },
				{ "charge_mode", 1 }, { "service_mode", 0 },
			};
			Say("GET service/?ver=" + ver);
			Reply(context, 200, "application/json", Encoding.UTF8.GetBytes(JsonSerializer.Serialize(info)));
		}

		/// <summary>
		/// POST api/Name/: MsgPack body (gzip when the client gzips), Hash-Val = uppercase hex SHA-1 of
		/// the plain body followed by the Session-Id header, as ProtocolManager computes it.
		/// </summary>
		void AnswerApi(HttpListenerContext context, string name)
		{
			HttpListenerRequest request = context.Request;
			byte[] body;
			using (var ms = new MemoryStream())
			{
				request.InputStream.CopyTo(ms);
				body = ms.ToArray();
			}
			if (body.Length >= 2 && body[0] == 0x1f && body[1] == 0x8b)
			{
				body = Gunzip(body);
			}

			string session = request.Headers["Session-Id"];
			byte[] hashed = body;
			if (session != null)
			{
				byte[] sessionBytes = Encoding.UTF8.GetBytes(session);
				hashed = new byte[body.Length + sessionBytes.Length];
				Buffer.BlockCopy(body, 0, hashed, 0, body.Length);
				Buffer.BlockCopy(sessionBytes, 0, hashed, body.Length, sessionBytes.Length);
			}
			string hash = Convert.ToHexString(SHA1.HashData(hashed));
			if (!string.Equals(hash, request.Headers["Hash-Val"], StringComparison.OrdinalIgnoreCase))
			{
				Say("POST api/" + name + "/ -> 400 (Hash-Val)");
				Reply(context, 400, "text/plain", Encoding.UTF8.GetBytes("Hash-Val does not match the body"));
				return;
			}

			Dictionary<string, object> fields;
			try
			{
				fields = packer.Unpack<Dictionary<string, object>>(body);
			}
			catch (Exception e)
			{
				Say("POST api/" + name + "/ -> 400 (" + e.Message + ")");
				Reply(context, 400, "text/plain", Encoding.UTF8.GetBytes("body is not a MsgPack map: " + e.Message));
				return;
			}

			object answer = Answer(name, fields, request.Headers["User-Id"], session);
			byte[] reply = packer.Pack(answer);
			string acceptEncoding = request.Headers["Accept-Encoding"] ?? string.Empty;
			if (acceptEncoding.Contains("gzip"))
			{
				reply = Gzip(reply);
			}
			Say("POST api/" + name + "/ -> 200 result=" + Get(answer, "result") + " status=" + Get(answer, "status"));
			Reply(context, 200, "application/octet-stream", reply);
		}

		object Answer(string name, Dictionary<string, object> fields, string userId, string session)
		{
			Record(name, fields);
			object status = null;
			if (string.Equals(name, "LoginService", StringComparison.OrdinalIgnoreCase))
			{
				// A known key logs in with its userId, create=1 registers a new one, and an unknown key
				// with create=0 gets the "not registered" status, on which the client registers.
				string key = Field(fields, "key") as string;
				userId = UserIdOf(key);
				if (userId == null && !string.IsNullOrEmpty(key) && Convert.ToInt64(Field(fields, "create") ?? 0L) == 1)
				{
					userId = Register(key);
				}
				session = userId == null ? null : Guid.NewGuid().ToString("N");
				if (userId == null)
				{
					status = (int)ProtocolStatusCode.LOGIN_NOT_REGIST;
				}
			}
			else if (IsReceipt(name))
			{
				// No store takes payment here: a receipt is refused unless the test answers it itself.
				lock (gate)
				{
					if (!answers.ContainsKey(name)) status = (int)ProtocolStatusCode.ErrorShopSC;
				}
			}

			object answer = MakeAnswer(name);
			if (string.Equals(name, "ExecMultiApi", StringComparison.OrdinalIgnoreCase))
			{
				SetApiResponse(answer, fields, userId, session);
			}
			Set(answer, "userId", userId);
			Set(answer, "session", session);
			if (status != null)
			{
				Set(answer, "status", status);
			}
			lock (gate)
			{
				int code;
				if (results.TryGetValue(name, out code)) Set(answer, "result", code);
			}
			return answer;
		}

		/// <summary>
		/// The test's answer, else the service's own Response class with lists empty and its nested
		/// data classes present, else (the class is not in this process) a field map with result 0.
		/// </summary>
		object MakeAnswer(string name)
		{
			object given;
			lock (gate)
			{
				answers.TryGetValue(name, out given);
			}
			var map = given as IDictionary<string, object>;
			if (map != null)
			{
				var copy = new Dictionary<string, object>(map);
				if (!copy.ContainsKey("result")) copy["result"] = 0;
				return copy;
			}
			if (given != null)
			{
				// A copy (through the packer), so what is set on it below never changes the test's object.
				return Fill(packer.Unpack(given.GetType(), packer.Pack(given)), 0);
			}
			Type type = ResponseType(name);
			object answer = type != null ? Empty(type, 0) : new Dictionary<string, object> { { "result", 0 } };
			if (string.Equals(name, "GetGameDateTime", StringComparison.OrdinalIgnoreCase))
			{
				// The server's clock: the client parses it with DateTime.Parse.
				Set(answer, "gameDateTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
			}
			return answer;
		}

		/// <summary>ExecMultiApi: each ApiInfo{apiName, apiParam} is answered as its own service.</summary>
		void SetApiResponse(object answer, Dictionary<string, object> fields, string userId, string session)
		{
			var subAnswers = new List<KeyValuePair<string, byte[]>>();
			var requests = Field(fields, "apiRequest") as IList;
			if (requests != null)
			{
				foreach (var item in requests)
				{
					var api = item as IDictionary;
					string apiName = api == null ? null : api["apiName"] as string;
					byte[] apiParam = api == null ? null : api["apiParam"] as byte[];
					if (apiName == null || apiParam == null)
					{
						continue;
					}
					string subName = apiName.Trim('/');
					if (subName.StartsWith("api/", StringComparison.Ordinal)) subName = subName.Substring(4);
					object sub = Answer(subName, packer.Unpack<Dictionary<string, object>>(apiParam), userId, session);
					subAnswers.Add(new KeyValuePair<string, byte[]>(apiName, packer.Pack(sub)));
				}
			}

			FieldInfo field = answer is IDictionary ? null : answer.GetType().GetField("apiResponse");
			IList list = field != null ? (IList)Activator.CreateInstance(field.FieldType) : new List<object>();
			Type itemType = field != null ? field.FieldType.GetGenericArguments()[0] : null;
			foreach (var sub in subAnswers)
			{
				object info = itemType != null ? Activator.CreateInstance(itemType) : new Dictionary<string, object>();
				Set(info, "apiName", sub.Key);
				Set(info, "apiParam", sub.Value);
				list.Add(info);
			}
			Set(answer, "apiResponse", list);
		}

		/// <summary>The services that have the server check a store receipt and credit the purchase (IAPHelper.CoDeliver).</summary>
		static bool IsReceipt(string name)
		{
			return string.Equals(name, "GooglePlayVerify", StringComparison.OrdinalIgnoreCase)
				|| string.Equals(name, "iTunesRegistReceipt", StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// A new Response: lists empty rather than null, and fields of the client's own data classes
		/// (UserInfo, TeamInfo...) present with their defaults, so code that reads them does not fail.
		/// </summary>
		static object Empty(Type type, int depth)
		{
			return Fill(Activator.CreateInstance(type), depth);
		}

		/// <summary>Gives the object's null lists and nested data classes empty values (the test's own stay).</summary>
		static object Fill(object o, int depth)
		{
			Type type = o.GetType();
			foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				Type t = f.FieldType;
				if (f.IsInitOnly || f.GetValue(o) != null)
				{
					continue;
				}
				if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
				{
					f.SetValue(o, Activator.CreateInstance(t));
				}
				else if (depth < 3 && t.IsClass && !t.IsAbstract && !t.IsArray && t.Assembly == type.Assembly
					&& t.GetConstructor(Type.EmptyTypes) != null)
				{
					f.SetValue(o, Empty(t, depth + 1));
				}
			}
			return o;
		}

		Type ResponseType(string name)
		{
			lock (gate)
			{
				Assembly[] loaded = AppDomain.CurrentDomain.GetAssemblies();
				if (responseTypes == null || (responseTypes.Count == 0 && loaded.Length != scannedAssemblies))
				{
					responseTypes = ScanServices();
					scannedAssemblies = AppDomain.CurrentDomain.GetAssemblies().Length;
				}
				Type type;
				return responseTypes.TryGetValue(name, out type) ? type : null;
			}
		}

		/// <summary>
		/// Service name to its nested Response class, for every ProtocolServiceBase subclass in the
		/// client's assembly (Zentenix), when that assembly is in this process or beside it.
		/// </summary>
		static Dictionary<string, Type> ScanServices()
		{
			var map = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
			try { Assembly.Load("Zentenix"); } catch (Exception) { }
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				if (a.IsDynamic || a.GetName().Name != "Zentenix")
				{
					continue;
				}
				Type[] types;
				try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types; }
				foreach (Type t in types)
				{
					if (t == null || !t.IsClass || t.IsAbstract) continue;
					Type response = t.GetNestedType("Response");
					if (response == null) continue;
					for (Type b = t.BaseType; b != null; b = b.BaseType)
					{
						if (b.Name == "ProtocolServiceBase")
						{
							map[t.Name] = response;
							break;
						}
					}
				}
			}
			return map;
		}

		static object Field(Dictionary<string, object> fields, string name)
		{
			object value;
			return fields != null && fields.TryGetValue(name, out value) ? value : null;
		}

		static object Get(object target, string name)
		{
			var map = target as IDictionary<string, object>;
			if (map != null)
			{
				object value;
				return map.TryGetValue(name, out value) ? value : null;
			}
			FieldInfo f = target.GetType().GetField(name, BindingFlags.Public | BindingFlags.Instance);
			return f != null ? f.GetValue(target) : null;
		}

		static void Set(object target, string name, object value)
		{
			var map = target as IDictionary<string, object>;
			if (map != null)
			{
				map[name] = value;
				return;
			}
			FieldInfo f = target.GetType().GetField(name, BindingFlags.Public | BindingFlags.Instance);
			if (f == null || f.IsInitOnly)
			{
				return;
			}
			if (value != null && !f.FieldType.IsInstanceOfType(value))
			{
				value = Convert.ChangeType(value, f.FieldType);
			}
			f.SetValue(target, value);
		}

		void Record(string name, Dictionary<string, object> fields)
		{
			lock (gate)
			{
				received.Add(new KeyValuePair<string, Dictionary<string, object>>(name, fields));
			}
		}

		void Say(string line)
		{
			Action<string> log = Log;
			if (log != null) log(line);
		}

		static void Reply(HttpListenerContext context, int code, string contentType, byte[] body)
		{
			HttpListenerResponse response = context.Response;
			response.StatusCode = code;
			response.ContentType = contentType;
			response.ContentLength64 = body.Length;
			response.OutputStream.Write(body, 0, body.Length);
			response.Close();
		}

		static byte[] Gzip(byte[] data)
		{
			using (var ms = new MemoryStream())
			{
				using (var gz = new GZipStream(ms, CompressionLevel.Fastest, true))
				{
					gz.Write(data, 0, data.Length);
				}
				return ms.ToArray();
			}
		}

		static byte[] Gunzip(byte[] data)
		{
			using (var input = new GZipStream(new MemoryStream(data), CompressionMode.Decompress))
			using (var ms = new MemoryStream())
			{
				input.CopyTo(ms);
				return ms.ToArray();
			}
		}
	}
}
