// Stand-in for the cloud sync server: answers project/query|import|importcheck|seq over HTTP and the sync frames over TCP on 127.0.0.1, from the users and projects it is given.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using VeldeVo.TORMEZO.CloudCommon.CommonClass;
using VeldeVo.TORMEZO.CloudCommon.EnumObject;
using VeldeVo.TORMEZO.CloudSynchronous;
using VeldeVo.TORMEZO.CloudSynchronous.DotNetty.Model;
using static VeldeVo.TORMEZO.CloudSynchronous.DataResolve.ModelDal;
using SockResult = VeldeVo.TORMEZO.CloudSynchronous.EnumObject.OperResult;

namespace SyncServer
{
    /// <summary>A row change held by the server: rows for Insert/Update, the data key for Delete.</summary>
    public class Change
    {
        public int Version;
        public string Table;
        public OperType Type;
        public List<object> Row;
        public string DataKey;
    }

    public class Project
    {
        /// <summary>0 until the project's database has been imported.</summary>
        public int Version;
        public byte[] Database;
        /// <summary>Last number issued per sequence type.</summary>
        public Dictionary<SeqType, int> Seq = new Dictionary<SeqType, int>();
        public List<Change> Changes = new List<Change>();
    }

    public class SyncServer : IDisposable
    {
        /// <summary>userId => token</summary>
        public Dictionary<string, string> Users = new Dictionary<string, string>();
        /// <summary>proGuid => project</summary>
        public Dictionary<string, Project> Projects = new Dictionary<string, Project>();
        public int HttpPort { get; }
        public int TcpPort { get; }
        public string RootUrl { get { return "http://127.0.0.1:" + HttpPort + "/"; } }

        private readonly HttpListener _http = new HttpListener();
        private readonly TcpListener _tcp;
        private int _taskId;

        public SyncServer(int httpPort = 0, int tcpPort = 0)
        {
            _tcp = new TcpListener(IPAddress.Loopback, tcpPort);
            _tcp.Start();
            TcpPort = ((IPEndPoint)_tcp.LocalEndpoint).Port;
            if (httpPort == 0)
            {
                var free = new TcpListener(IPAddress.Loopback, 0);
                free.Start();
                httpPort = ((IPEndPoint)free.LocalEndpoint).Port;
                free.Stop();
            }
            HttpPort = httpPort;
            _http.Prefixes.Add(RootUrl);
            _http.Start();
            new Thread(() => Loop(() => { var c = _http.GetContext(); ThreadPool.QueueUserWorkItem(_ => Answer(c)); })) { IsBackground = true }.Start();
            new Thread(() => Loop(() => { var c = _tcp.AcceptTcpClient(); new Thread(() => Serve(c)) { IsBackground = true }.Start(); })) { IsBackground = true }.Start();
        }

        public static void Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.WriteLine("SyncServer <userId> <token> <proGuid> [httpPort] [tcpPort]");
                return;
            }
            using (var server = new SyncServer(args.Length > 3 ? int.Parse(args[3]) : 0, args.Length > 4 ? int.Parse(args[4]) : 0))
            {
                server.Users[args[0]] = args[1];
                server.Projects[args[2]] = new Project();
                Console.WriteLine("serverRootPath " + server.RootUrl + ", sync socket 127.0.0.1:" + server.TcpPort + "; Enter stops.");
                Console.ReadLine();
            }
        }

        private static void Loop(Action accept)
        {
            try { while (true) accept(); }
            catch (Exception) { }
        }

        #region HTTP
        private void Answer(HttpListenerContext context)
        {
            var request = context.Request;
            string param;
            byte[] file = null;
            if ((request.ContentType ?? "").StartsWith("multipart/"))
            {
                var content = new StreamContent(request.InputStream);
                content.Headers.ContentType = MediaTypeHeaderValue.Parse(request.ContentType);
                var parts = content.ReadAsMultipartAsync().Result.Contents;
                param = parts.First(p => p.Headers.ContentDisposition.Name.Trim('"') == "param").ReadAsStringAsync().Result;
                file = parts.FirstOrDefault(p => p.Headers.ContentDisposition.Name.Trim('"') == "file")?.ReadAsByteArrayAsync().Result;
            }
            else
                param = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
            var response = Answer(request.Url.AbsolutePath.Trim('/'), JObject.Parse(param), file);
            if (response == null)
                context.Response.StatusCode = 404;
            else
            {
                var body = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(response));
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(body, 0, body.Length);
            }
            context.Response.Close();
        }

        private ResponseBase Answer(string path, JObject request, byte[] file)
        {
            string token;
            Project project;
            ResponseBase response;
            lock (this)
            {
                if (!Users.TryGetValue((string)request["UserID"] ?? "", out token) || token != (string)request["Token"])
                    response = new ResponseBase { OperResult = OperResult.TokenException };
                else if (!Projects.TryGetValue((string)request["ProGuid"] ?? "", out project))
                    response = new ResponseBase { OperResult = OperResult.Failed };
                else switch (path)
                {
                    case "project/query":
                        response = new QueryResponse { proVer = project.Version, serverIp = "127.0.0.1", port = TcpPort };
                        break;
                    case "project/import":
                        if (file != null)
                        {
                            project.Database = file;
                            project.Version = Math.Max(project.Version, 1);
                        }
                        response = new ImportResponse { OperResult = file == null ? OperResult.Failed : OperResult.Success, taskId = ++_taskId };
                        break;
                    case "project/importcheck":
                        response = new ImportCheckResponse { execStatus = project.Database != null ? ExecStatus.Sucessful : ExecStatus.Failed, percent = 100 };
                        break;
                    case "project/seq":
                        var type = request["SeqType"].ToObject<SeqType>();
                        int seq;
                        project.Seq.TryGetValue(type, out seq);
                        project.Seq[type] = ++seq;
                        response = new SequenceResponse { Data = seq };
                        break;
                    default:
                        return null;
                }
            }
            response.TimeStamp = (string)request["TimeStamp"];
            return response;
        }
        #endregion

        #region TCP
        private class Session
        {
            public Project Project;
            public int LocalVer;
            public List<Change> Pending = new List<Change>();
        }

        /// <summary>Frames: 4-byte big-endian length, 4-byte big-endian RequestType, UTF-8 JSON.</summary>
        private void Serve(TcpClient client)
        {
            using (client)
            {
                var stream = client.GetStream();
                var session = new Session();
                try
                {
                    byte[] frame;
                    while ((frame = Read(stream, 4)) != null && (frame = Read(stream, IPAddress.NetworkToHostOrder(BitConverter.ToInt32(frame, 0)))) != null)
                    {
                        var type = (RequestType)IPAddress.NetworkToHostOrder(BitConverter.ToInt32(frame, 0));
                        object reply;
                        lock (this) reply = Handle(session, type, Encoding.UTF8.GetString(frame, 4, frame.Length - 4));
                        var body = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(reply));
                        var output = new MemoryStream();
                        output.Write(BitConverter.GetBytes(IPAddress.HostToNetworkOrder(body.Length + 4)), 0, 4);
                        output.Write(BitConverter.GetBytes(IPAddress.HostToNetworkOrder((int)type)), 0, 4);
                        output.Write(body, 0, body.Length);
                        stream.Write(output.ToArray(), 0, (int)output.Length);
                    }
                }
                catch (IOException) { }
            }
        }

        private static byte[] Read(Stream stream, int count)
        {
            var data = new byte[count];
            for (int read = 0, n; read < count; read += n)
                if ((n = stream.Read(data, read, count - read)) == 0) return null;
            return data;
        }

        private object Handle(Session session, RequestType type, string json)
        {
            switch (type)
            {
                case RequestType.STAR:
                    var start = JsonConvert.DeserializeObject<StartAsyncRequest>(json);
                    // Refused: unknown user or project, or a local version the server never issued.
                    if (!Users.ContainsKey(start.userId ?? "") || !Projects.TryGetValue(start.proGuid ?? "", out session.Project) || start.localVer > session.Project.Version)
                        return new StartAsyncResponse { operResult = SockResult.FAILED };
                    session.LocalVer = start.localVer;
                    return new StartAsyncResponse
                    {
                        syncId = Guid.NewGuid().ToString(),
                        tableNameList = session.Project.Changes.Where(c => c.Version > start.localVer).Select(c => c.Table).Distinct().ToList(),
                        data = (start.constraintTableInfo ?? new List<ConstraintTableInfo>()).Where(t => t.isUpdate)
                            .Select(t => new ServerTableInfo { tableName = t.tableName, fields = t.columns }).ToList()
                    };
                case RequestType.DOWN:
                    var down = JsonConvert.DeserializeObject<DownDataRequest>(json);
                    return new DownDataResponse<Dictionary<OperType, List<List<object>>>>
                    {
                        tableName = down.tableName,
                        data = Since(session, down.tableName).Where(c => c.Type != OperType.Delete)
                            .GroupBy(c => c.Type).ToDictionary(g => g.Key, g => g.Select(c => c.Row).ToList())
                    };
                case RequestType.DELE:
                    var dele = JsonConvert.DeserializeObject<DownDataRequest>(json);
                    return new DownDataResponse<List<string>>
                    {
                        tableName = dele.tableName,
                        data = Since(session, dele.tableName).Where(c => c.Type == OperType.Delete).Select(c => c.DataKey).ToList()
                    };
                case RequestType.UPUP:
                    var up = JsonConvert.DeserializeObject<DataResolveRequest<Dictionary<int, List<List<object>>>>>(json);
                    foreach (var rows in up.data ?? new Dictionary<int, List<List<object>>>())
                        session.Pending.AddRange(rows.Value.Select(r => new Change { Table = up.tableName, Type = (OperType)rows.Key, Row = r }));
                    return new CompleteAsyncResponse();
                case RequestType.UPDE:
                    var del = JsonConvert.DeserializeObject<DataResolveRequest<List<string>>>(json);
                    session.Pending.AddRange(del.data.Select(k => new Change { Table = del.tableName, Type = OperType.Delete, DataKey = k }));
                    return new CompleteAsyncResponse();
                case RequestType.DONE:
                    if (session.Pending.Count > 0)
                    {
                        session.Project.Version++;
                        session.Pending.ForEach(c => c.Version = session.Project.Version);
                        session.Project.Changes.AddRange(session.Pending);
                        session.Pending.Clear();
                    }
                    return new CompleteAsyncResponse { proVer = session.Project.Version };
                default:
                    session.Pending.Clear();
                    return new CompleteAsyncResponse();
            }
        }

        private static IEnumerable<Change> Since(Session session, string table)
        {
            return session.Project.Changes.Where(c => c.Version > session.LocalVer && string.Equals(c.Table, table, StringComparison.OrdinalIgnoreCase));
        }
        #endregion

        public void Dispose()
        {
            _tcp.Stop();
            _http.Close();
        }
    }
}
