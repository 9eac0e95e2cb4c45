// Stand-in for the vendor's web services (ktag, kessv2, updates, prot, Kv2prot, analytics), plain,
// for running the project's code here: a SOAP 1.1 document/literal server on 127.0.0.1 that answers
// the operations KSuiteService's wrapper classes call. The update lists and file chunks come from a
// files folder, analytics sessions are kept in memory, the licence server always refuses.
// Usage: mono WebServicesStub.exe PORT FILES_FOLDER   (runs until killed)
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Linq;

namespace WebServicesStub
{
    internal class Call
    {
        public string Service;   // last URL path segment without extension: ktag, kessv2, updates, ...
        public XElement Op;      // the wrapped request element <op xmlns=ns>...</op>

        public string Parameter(string name)
        {
            XElement e = Op.Elements().FirstOrDefault(x => x.Name.LocalName == name);
            return e == null ? "" : e.Value;
        }
        public int IntegerParameter(string name)
        {
            int v;
            return int.TryParse(Parameter(name), NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : 0;
        }
    }

    internal static class Program
    {
        // The answer the licence server gives to every request it refuses (wrappers read != 0 / < 0).
        private const int REFUSED = -1;
        // kessv2's "subscription expired" (KV2_ERR_ABB_SCAD).
        private const int ABB_EXPIRED = -2;
        // The update code for a locked list (L_ERR_UPD_LOCKED / KV2_ERR_UPD_LOCKED).
        private const int UPD_LOCKED = -105;
        // The update code for a list that can't be opened (LAUN_ERR_OPEN_UPD and its twins).
        private const int OPEN_UPD = -102;
        // The 1-byte error arrays the wrappers read: 1 service error, 2 can't open, 5 locked.
        private static readonly byte[] ERR_WBS = { 1 };
        private static readonly byte[] ERR_OPEN = { 2 };
        private static readonly byte[] ERR_LOCKED = { 5 };
        // Name of the optional file in a package folder that holds the package version.
        private const string VERSION_FILE = "version.txt";

        private static string s_files;
        private static readonly object s_lock = new object();
        private static readonly HashSet<string> s_registered = new HashSet<string>();
        private static readonly Dictionary<long, List<string>> s_sessions = new Dictionary<long, List<string>>();
        private static long s_lastSession;
        private static readonly Random s_random = new Random();

        // Operation name -> handler. Each returns { result (null for void), outName1, outValue1, ... }.
        private static readonly Dictionary<string, Func<Call, object[]>> Ops = new Dictionary<string, Func<Call, object[]>>
        {
            // connectivity / device login: a seed is given, every signature and OTP is refused
            { "getseed", c => Reply(NextSeed()) },
            { "auth", c => Reply(REFUSED) },
            { "authxcore", c => Reply(REFUSED) },
            { "gpt", c => Reply(REFUSED, "data", c.Parameter("data")) },
            { "seed_key", c => Reply(REFUSED, "data_out", c.Parameter("data_out")) },
            // subscriptions and licence file
            { "get_abb", c => Reply("") },
            { "has_kess_abb", c => Reply(ABB_EXPIRED) },
            { "get_subscription_info", c => Reply(REFUSED) },
            { "checkcfg", c => Reply((long)REFUSED) },
            { "getcfg", c => Reply(ERR_WBS) },
            { "remcfg", c => Reply(REFUSED) },
            { "checkcfgxcore", c => Reply((long)REFUSED) },
            { "getcfgxcore", c => Reply(ERR_WBS) },
            { "remcfgxcore", c => Reply(REFUSED) },
            { "istosdownloadenabled", c => Reply(0L) },
            { "isgosdownloadenabled", c => Reply(0L) },
            { "getvagfilelenabb", c => Reply((long)ABB_EXPIRED) },
            { "getvagfileabb", c => Reply(ERR_WBS, "md5", c.Parameter("md5")) },
            { "getVRfileabb", c => Reply(REFUSED, "VRfile", c.Parameter("VRfile"), "VRname", c.Parameter("VRname"), "family", c.IntegerParameter("family")) },
            { "pck_d1", c => Reply(REFUSED, "CPK_S1", c.Parameter("CPK_S1")) },
            { "pck_d2", c => Reply(REFUSED, "CPK_S2", c.Parameter("CPK_S2")) },
            // update lists and files: plain on updates and for the suite lists, behind the OTP elsewhere
            { "getinfofilelength", c => c.Service == "updates" ? Reply(ListLength(c.Parameter("cat_prd"))) : Reply((long)UPD_LOCKED) },
            { "getupdinfo", c => c.Service == "updates" ? Reply(ListOrError(c.Parameter("cat_prd"))) : Reply(ERR_LOCKED) },
            { "getfile", c => c.Service == "updates" ? GetFile(c, c.Parameter("sezione"), c.Parameter("nomefile"), c.IntegerParameter("len"), c.IntegerParameter("off"), c.Parameter("cat_prd"))
                                                     : Reply(ERR_WBS, "md5", c.Parameter("md5")) },
            { "getksuiteinfofilelength", c => Reply(ListLength(SuitePackage(c))) },
            { "getksuiteupdinfo", c => Reply(ListOrError(SuitePackage(c))) },
            // sign-in
            { "usr_registered", c => { lock (s_lock) return Reply(s_registered.Contains(c.Parameter("id_sn")) ? 0 : 1); } },
            { "register_user", c => { lock (s_lock) s_registered.Add(c.Parameter("id_sn")); return Reply(0); } },
            { "check_email", c => Reply(Regex.IsMatch(c.Parameter("email"), @"^[^@\s]+@[^@\s]+\.[^@\s]+$") ? 0 : REFUSED) },
            { "get_registered_user_id_by_device_sn", c => Reply(REFUSED) },
            { "get_registered_user_data", c => Reply(REFUSED) },
            { "get_registered_user_logo_image", c => Reply(REFUSED) },
            // reports: accepted
            { "sendata1", c => Reply(0) },
            { "sendata2", c => Reply(0) },
            { "sendata3", c => Reply(0) },
            { "sendverinfo", c => Reply(0) },
            { "sendverinfoxcore", c => Reply(0) },
            { "slf", c => Reply(0) },
            { "sendsetuplog", c => Reply(0) },
            { "sfbk", c => Reply(null) },
            // analytics
            { "StartSession", StartSession },
            { "RecordDeviceAction", c => Record(c.Parameter("i_sessionID"), "action " + c.Parameter("i_deviceSerialNumber") + " " + c.Parameter("i_actionDescription") + " plugin=" + c.Parameter("i_pluginID")) },
            { "EndSession", c => Record(c.Parameter("i_sessionID"), "end") },
        };

        private static int Main(string[] args)
        {
            int port;
            if (args.Length < 2 || !int.TryParse(args[0], out port))
            {
                Console.Error.WriteLine("usage: mono WebServicesStub.exe PORT FILES_FOLDER");
                return 2;
            }
            s_files = Path.GetFullPath(args[1]);
            string prefix = "http://127.0.0.1:" + port + "/";
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            Console.WriteLine("listening on " + prefix);
            while (true)
            {
                HttpListenerContext ctx = listener.GetContext();
                ThreadPool.QueueUserWorkItem(_ => Serve(ctx));
            }
        }

        private static void Serve(HttpListenerContext ctx)
        {
            try
            {
                byte[] body;
                if (ctx.Request.HttpMethod != "POST")
                {
                    // connectivity probe
                    body = Encoding.ASCII.GetBytes("OK");
                    ctx.Response.ContentType = "text/plain";
                }
                else
                {
                    string text;
                    using (StreamReader sr = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
                        text = sr.ReadToEnd();
                    body = Encoding.UTF8.GetBytes(Answer(ctx.Request.Url.AbsolutePath, text));
                    ctx.Response.ContentType = "text/xml; charset=utf-8";
                }
                ctx.Response.StatusCode = 200;
                ctx.Response.ContentLength64 = body.Length;
                ctx.Response.OutputStream.Write(body, 0, body.Length);
                ctx.Response.Close();
            }
            catch (Exception ex)
            {
                Console.WriteLine("error: " + ex.Message);
                try { ctx.Response.Abort(); } catch (Exception) { }
            }
        }

        private static string Answer(string path, string request)
        {
            XNamespace soap = "http://schemas.xmlsoap.org/soap/envelope/";
            XElement bodyElement = XDocument.Parse(request).Root.Elements().First(e => e.Name.LocalName == "Body");
            Call call = new Call();
            call.Op = bodyElement.Elements().First();
            call.Service = Path.GetFileNameWithoutExtension(path).ToLowerInvariant();
            string op = call.Op.Name.LocalName;
            XNamespace ns = call.Op.Name.Namespace;

            object[] reply;
            Func<Call, object[]> handler;
            if (Ops.TryGetValue(op, out handler))
            {
                reply = handler(call);
                Console.WriteLine("{0} {1} -> {2}", call.Service, op, Show(reply[0]));
            }
            else
            {
                // Not an operation the wrappers call: an empty answer, never a fault.
                reply = Reply(null);
                Console.WriteLine("{0} {1}: unknown operation, empty answer", call.Service, op);
            }

            XElement response = new XElement(ns + (op + "Response"));
            if (reply[0] != null)
                response.Add(new XElement(ns + (op + "Result"), Text(reply[0])));
            for (int i = 1; i + 1 < reply.Length; i += 2)
                response.Add(new XElement(ns + (string)reply[i], Text(reply[i + 1])));
            XDocument doc = new XDocument(new XElement(soap + "Envelope",
                new XAttribute(XNamespace.Xmlns + "soap", soap.NamespaceName),
                new XElement(soap + "Body", response)));
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?>" + doc.ToString(SaveOptions.DisableFormatting);
        }

        private static object[] Reply(object result, params object[] outs)
        {
            object[] reply = new object[outs.Length + 1];
            reply[0] = result;
            outs.CopyTo(reply, 1);
            return reply;
        }

        private static string Text(object value)
        {
            byte[] bytes = value as byte[];
            if (bytes != null)
                return Convert.ToBase64String(bytes);
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        private static string Show(object value)
        {
            byte[] bytes = value as byte[];
            if (bytes != null)
                return bytes.Length == 1 ? "error byte " + bytes[0] : bytes.Length + " bytes";
            return value == null ? "(void)" : Text(value);
        }

        private static long NextSeed()
        {
            lock (s_lock)
                return s_random.Next(1, int.MaxValue);
        }

        // ----- update lists and files -----

        // ktag and kessv2 have one suite list each, chosen by the service: the package ids the
        // device classes give to its files.
        private static string SuitePackage(Call c)
        {
            return c.Service == "ktag" ? "KSuiteKTag" : "KSuiteKess";
        }

        // files-folder/<package>, or null when the name isn't a plain folder name or it is missing.
        private static string PackageFolder(string package)
        {
            if (string.IsNullOrEmpty(package) || package.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || package == "." || package == "..")
                return null;
            string dir = Path.Combine(s_files, package);
            return Directory.Exists(dir) ? dir : null;
        }

        // The list the wrappers' parse_data reads: "PROD;<package>;<version>", then for every file
        // of the package folder "Type;PathFileName;MD5;Size;CRC32hex" (MD5 of the whole file in
        // uppercase hex, as MD5Comp.Compare checks it).
        private static byte[] UpdateList(string package)
        {
            string dir = PackageFolder(package);
            if (dir == null)
                return null;
            string versionFile = Path.Combine(dir, VERSION_FILE);
            string version = File.Exists(versionFile) ? File.ReadAllText(versionFile).Trim() : "1.00.00";
            StringBuilder sb = new StringBuilder();
            sb.Append("PROD;" + package + ";" + version + "\r\n");
            foreach (string file in Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal))
            {
                string name = Path.GetFileName(file);
                if (name == VERSION_FILE)
                    continue;
                byte[] data = File.ReadAllBytes(file);
                sb.AppendFormat("F;{0};{1};{2};{3:X8}\r\n", name, Md5Hex(data), data.Length, Crc32(data));
            }
            return Encoding.ASCII.GetBytes(sb.ToString());
        }

        private static long ListLength(string package)
        {
            byte[] list = UpdateList(package);
            return list == null ? OPEN_UPD : list.Length;
        }

        private static byte[] ListOrError(string package)
        {
            return UpdateList(package) ?? ERR_OPEN;
        }

        // The chunk [off, off + len) of files-folder/<package>/<nomefile> and its MD5 in the ref md5.
        private static object[] GetFile(Call c, string section, string name, int len, int off, string package)
        {
            string dir = PackageFolder(package);
            if (dir == null || name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || name == ".." || !File.Exists(Path.Combine(dir, name)))
                return Reply(ERR_WBS, "md5", c.Parameter("md5"));
            byte[] data = File.ReadAllBytes(Path.Combine(dir, name));
            if (off < 0 || len <= 0 || off >= data.Length)
                return Reply(ERR_WBS, "md5", c.Parameter("md5"));
            byte[] chunk = new byte[Math.Min(len, data.Length - off)];
            Array.Copy(data, off, chunk, 0, chunk.Length);
            return Reply(chunk, "md5", Md5Hex(chunk));
        }

        private static string Md5Hex(byte[] data)
        {
            using (MD5 md5 = MD5.Create())
                return BitConverter.ToString(md5.ComputeHash(data)).Replace("-", "");
        }

        private static uint Crc32(byte[] data)
        {
            uint crc = 0xFFFFFFFF;
            foreach (byte b in data)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++)
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
            }
            return ~crc;
        }

        // ----- analytics -----

        private static object[] StartSession(Call c)
        {
            long id;
            string what = string.Format("start os={0} screen={1}x{2} ksuite={3}x{4} version={5}",
                c.Parameter("i_clientOperatingSystem"), c.Parameter("i_screenWidth"), c.Parameter("i_screenHeight"),
                c.Parameter("i_KSuiteWidth"), c.Parameter("i_KSuiteHeight"), c.Parameter("i_KSuiteVersion"));
            lock (s_lock)
            {
                id = ++s_lastSession;
                s_sessions[id] = new List<string> { what };
            }
            Console.WriteLine("session {0}: {1}", id, what);
            return Reply(id);
        }

        private static object[] Record(string sessionID, string what)
        {
            long id;
            long.TryParse(sessionID, out id);
            lock (s_lock)
            {
                if (!s_sessions.ContainsKey(id))
                    s_sessions[id] = new List<string>();
                s_sessions[id].Add(what);
            }
            Console.WriteLine("session {0}: {1}", id, what);
            return Reply(null);
        }
    }
}
