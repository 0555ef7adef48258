// Box stand-in: a stand-in for the networked edge-blending set-top boxes (box 1 = the master
// "主控", the others = channel boxes "通道"), for running and testing the PC console on one
// machine. It is NOT the real device firmware. It was written from what the console in src/
// sends and parses (see shared/notes/protocol.md), and every answer comes from real files.
//
// Box k (k = 1..N) listens on 127.0.0.(k+1): TCP 22791 (0xEA commands) and 22891 (0xEC adjust
// frames, read and logged only). Its board paths "/x/y" map onto <root>/box<k>/x/y, and it never
// touches anything outside that folder. One UDP socket on <udp-ip>:22591 answers the console's
// "mergeareuexist" discovery request with one datagram per box, 50 ms after the request.
//
//   mono box.exe [--boxes 3] [--root ./boxroot] [--udp 127.0.0.1] [--log FILE]
//                [--restart-seconds 5] [--volume sd0] [--packet-size 65536] [--mergeapp-port 22891] [--parent PID]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

namespace BoxStub
{
    static class Program
    {
        public const int UdpPort = 22591, TcpPort = 22791;
        public static int MergeappPort = 22891, RestartSeconds = 5, PacketSize = 65536;
        public static string Volume = "sd0";

        static int Main(string[] args)
        {
            int boxes = 3;
            string root = "./boxroot", udpIp = "127.0.0.1", logFile = null;
            int parentPid = 0;
            for (int i = 0; i < args.Length; i++)
            {
                string v = i + 1 < args.Length ? args[i + 1] : null;
                switch (args[i])
                {
                    case "--boxes": boxes = int.Parse(v); i++; break;
                    case "--root": root = v; i++; break;
                    case "--udp": udpIp = v; i++; break;
                    case "--log": logFile = v; i++; break;
                    case "--restart-seconds": RestartSeconds = int.Parse(v); i++; break;
                    case "--volume": Volume = v; i++; break;
                    case "--packet-size": PacketSize = int.Parse(v); i++; break;
                    case "--mergeapp-port": MergeappPort = int.Parse(v); i++; break;
                    case "--parent": parentPid = int.Parse(v); i++; break;    // exit when that process (a test run) is gone
                    default:
                        Console.Error.WriteLine("usage: box.exe [--boxes N(1-254)] [--root DIR] [--udp IP] [--log FILE] [--restart-seconds S] [--volume NAME] [--packet-size BYTES] [--mergeapp-port PORT] [--parent PID]");
                        return 2;
                }
            }
            if (boxes < 1 || boxes > 254 || PacketSize < 1 || PacketSize > 1024 * 1024 || Volume.Contains("/"))
            {
                Console.Error.WriteLine("box: bad --boxes, --packet-size or --volume");
                return 2;
            }
            if (parentPid != 0)
                new System.Threading.Thread(() => { while (Directory.Exists("/proc/" + parentPid)) System.Threading.Thread.Sleep(500); Environment.Exit(0); }) { IsBackground = true }.Start();
            Log.Open(logFile);
            root = Path.GetFullPath(root).TrimEnd('/');
            Log.Line("box stand-in: " + boxes + " boxes under " + root + ", udp " + udpIp + ":" + UdpPort + ", tcp " + TcpPort + "/" + MergeappPort);
            var all = new List<Box>();
            for (int k = 1; k <= boxes; k++)
            {
                var b = new Box(k, root + "/box" + k);
                b.Start();
                all.Add(b);
                Log.Line(b.Name + (k == 1 ? " master" : " channel") + " ip " + b.Ip + " mac " + b.Mac + " root " + b.Root);
            }
            var udp = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            udp.Bind(new IPEndPoint(IPAddress.Parse(udpIp), UdpPort));
            var buf = new byte[2048];
            while (true)
            {
                EndPoint from = new IPEndPoint(IPAddress.Any, 0);
                int n;
                try { n = udp.ReceiveFrom(buf, ref from); }
                catch (SocketException) { continue; }
                string req = Encoding.ASCII.GetString(buf, 0, n);
                if (!req.StartsWith("mergeareuexist"))
                {
                    Log.Line("udp " + n + " bytes from " + from + " ignored (not mergeareuexist)");
                    continue;
                }
                // A box on a LAN answers some tens of milliseconds later: after the console's countdown step that follows its request.
                Thread.Sleep(50);
                var said = new List<string>();
                foreach (var b in all)
                {
                    if (b.Silent) { said.Add("(" + b.Name + " restarting)"); continue; }
                    // id 3 (dual channel): no boardId/extFlag token, and a system value other than c56.
                    string reply = "mergeiamexist;mac=" + b.Mac + ";ip=" + b.Ip + ";system=boxstub\0";
                    try { udp.SendTo(Encoding.ASCII.GetBytes(reply), from); said.Add(b.Name); }
                    catch (SocketException e) { said.Add("(" + b.Name + " send failed: " + e.Message + ")"); }
                }
                Log.Line("udp mergeareuexist from " + from + ": answered " + string.Join(" ", said));
            }
        }
    }

    static class Log
    {
        static readonly object Gate = new object();
        static StreamWriter file;

        public static void Open(string path)
        {
            if (path != null)
                file = new StreamWriter(new FileStream(path, FileMode.Append, FileAccess.Write, FileShare.ReadWrite), new UTF8Encoding(false)) { AutoFlush = true };
        }

        public static void Line(string s)
        {
            s = DateTime.Now.ToString("HH:mm:ss.fff") + " " + s.Replace("\r", "\\r").Replace("\n", "\\n").Replace("\0", "\\0");
            lock (Gate)
            {
                Console.Out.WriteLine(s);
                Console.Out.Flush();
                if (file != null) file.WriteLine(s);
            }
        }
    }

    /// <summary>One simulated box: its address, MAC, folder, listeners and open connections.</summary>
    class Box
    {
        public readonly int K;
        public readonly string Name, Mac, Root;
        public readonly IPAddress Ip;
        public readonly Dictionary<int, string> Scenes = new Dictionary<int, string>();
        readonly object gate = new object();
        readonly List<TcpListener> listeners = new List<TcpListener>();
        readonly List<Socket> conns = new List<Socket>();
        long silentUntil;
        static int lastHandle;

        public Box(int k, string root)
        {
            K = k;
            Name = "box" + k;
            Ip = IPAddress.Parse("127.0.0." + (k + 1));
            Mac = "02:00:00:00:00:" + k.ToString("x2");
            Root = root;
            foreach (var d in new[] { "data/video", "data/picture", "data/upgrade", "data/merge", "data/property" })
                Directory.CreateDirectory(Root + "/" + d);
            foreach (var d in new[] { "video", "picture", "upgrade", "merge" })
                Directory.CreateDirectory(Root + "/storage/" + Program.Volume + "/" + d);
            // Properties live in files, as persist.* properties do on the board (/data/property).
            if (k == 1) Seed("persist.midenex.merge.useType", "110");     // channel boxes keep the console's default (dual channel)
            Seed("persist.merge.build.myclient", "box-stub-1.0");
            if (!File.Exists(Root + "/data/myclient")) File.WriteAllText(Root + "/data/myclient", "box-stub-1.0 player\n");   // the box's player program, a plain file here
        }

        void Seed(string key, string value)
        {
            string p = Root + "/data/property/" + key;
            if (!File.Exists(p)) File.WriteAllText(p, value + "\n");
        }

        public bool Silent { get { return DateTime.UtcNow.Ticks < Interlocked.Read(ref silentUntil); } }

        public static short NextHandle()
        {
            return (short)(Interlocked.Increment(ref lastHandle) % 32767 + 1);
        }

        public void Start()
        {
            lock (gate)
            {
                Listen(Program.TcpPort, s => new Conn(this, s).Serve());
                Listen(Program.MergeappPort, ServeMergeapp);
            }
        }

        void Listen(int port, Action<Socket> serve)
        {
            var l = new TcpListener(Ip, port);
            l.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            l.Start();
            listeners.Add(l);
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        Socket s = l.AcceptSocket();
                        s.NoDelay = true;
                        lock (gate) conns.Add(s);
                        Log.Line(Name + " connected from " + s.RemoteEndPoint + " on port " + port);
                        new Thread(() =>
                        {
                            try { serve(s); }
                            catch (Exception e) { if (!(e is SocketException || e is ObjectDisposedException)) Log.Line(Name + " connection error: " + e.Message); }
                            lock (gate) conns.Remove(s);
                            s.Close();
                            Log.Line(Name + " connection on port " + port + " closed");
                        }) { IsBackground = true }.Start();
                    }
                }
                catch (Exception) { /* listener stopped */ }
            }) { IsBackground = true }.Start();
        }

        /// <summary>RestartApp: drop every connection and listener, stay silent, then come back.</summary>
        public void Restart(int flag)
        {
            lock (gate)
            {
                if (Silent) return;
                Interlocked.Exchange(ref silentUntil, DateTime.UtcNow.AddSeconds(Program.RestartSeconds).Ticks);
                foreach (var l in listeners) l.Stop();
                listeners.Clear();
                foreach (var s in conns) { try { s.Shutdown(SocketShutdown.Both); } catch (Exception) { } s.Close(); }
                conns.Clear();
            }
            Log.Line(Name + " RestartApp (flag " + flag + "): connections closed, silent for " + Program.RestartSeconds + " s");
            new Thread(() =>
            {
                Thread.Sleep(Program.RestartSeconds * 1000);
                try { Start(); Log.Line(Name + " back after restart"); }
                catch (Exception e) { Log.Line(Name + " could not come back after restart: " + e.Message); }
            }) { IsBackground = true }.Start();
        }

        void ServeMergeapp(Socket s)
        {
            var h = new byte[8];
            while (Conn.ReadExact(s, h, 0, 8))
            {
                int len = BitConverter.ToInt32(h, 4);
                if (len < 0 || len > 1 << 20) { Log.Line(Name + " adjust frame with bad length " + len + ", closing"); return; }
                if (len > 0 && !Conn.ReadExact(s, new byte[len], 0, len)) return;
                if (h[0] != 0xEC) { Log.Line(Name + " adjust port: frame marker 0x" + h[0].ToString("X2") + " ignored"); continue; }
                string key = h[1] >= 32 && h[1] < 127 ? " '" + (char)h[1] + "'" : "";
                Log.Line(Name + " Adjust mode " + h[2] + " key " + h[1] + key + " param " + h[3]);
            }
        }

        /// <summary>
        /// Maps a board path onto this box's folder. Returns null (refused) when the path climbs
        /// above "/", escapes the folder, or passes through a symbolic link (a final link is
        /// allowed when finalLinkOk, so rm and mv act on the link itself).
        /// </summary>
        public string Map(string boardPath, bool finalLinkOk = false)
        {
            if (boardPath == null || boardPath.IndexOf('\0') >= 0 || boardPath.IndexOf('\\') >= 0) return null;
            var parts = new List<string>();
            foreach (string seg in boardPath.Split('/'))
            {
                if (seg == "" || seg == ".") continue;
                if (seg == "..") { if (parts.Count == 0) return null; parts.RemoveAt(parts.Count - 1); continue; }
                parts.Add(seg);
            }
            string full = Path.GetFullPath(parts.Count == 0 ? Root : Root + "/" + string.Join("/", parts)).TrimEnd('/');
            if (full != Root && !full.StartsWith(Root + "/")) return null;
            string cur = Root;
            for (int i = 0; i < parts.Count; i++)
            {
                cur += "/" + parts[i];
                if ((i < parts.Count - 1 || !finalLinkOk) && IsLink(cur)) return null;
            }
            return full;
        }

        public static bool IsLink(string p)
        {
            try { return (File.GetAttributes(p) & FileAttributes.ReparsePoint) != 0; }
            catch (Exception) { return false; }
        }
    }

    /// <summary>An open transfer: an upload (PutFile) being pulled, or a download (GetFile) being served.</summary>
    class Transfer
    {
        public bool Upload;
        public string BoardPath, Local, Md5;
        public long Length, Done;
        public FileStream Part; // upload only: <file>.part, renamed into place when complete
    }

    /// <summary>One TCP connection on port 22791: reads 0xEA frames and answers them.</summary>
    class Conn
    {
        readonly Box box;
        readonly Socket s;
        readonly Dictionary<short, Transfer> transfers = new Dictionary<short, Transfer>();

        public Conn(Box b, Socket sock) { box = b; s = sock; }

        public static bool ReadExact(Socket s, byte[] buf, int off, int count)
        {
            while (count > 0)
            {
                int n = s.Receive(buf, off, count, SocketFlags.None);
                if (n <= 0) return false;
                off += n;
                count -= n;
            }
            return true;
        }

        public void Serve()
        {
            try
            {
                var h = new byte[8];
                while (ReadExact(s, h, 0, 8))
                {
                    int len = BitConverter.ToInt32(h, 4);
                    if (len < 0 || len > 16 << 20) { Log.Line(box.Name + " frame with bad length " + len + ", closing"); return; }
                    var f = new byte[8 + len];
                    Array.Copy(h, f, 8);
                    if (!ReadExact(s, f, 8, len)) return;
                    if (f[0] == 0xEC) { Log.Line(box.Name + " Adjust (on 22791) mode " + f[2] + " key " + f[1] + " param " + f[3]); continue; }
                    if (f[0] != 0xEA) { Log.Line(box.Name + " frame marker 0x" + f[0].ToString("X2") + " ignored"); continue; }
                    Handle(f, len);
                }
            }
            finally
            {
                foreach (var t in transfers.Values) Close(t, false);
            }
        }

        void Handle(byte[] f, int len)
        {
            string n = box.Name;
            switch (f[1])
            {
                case 0xA0: GetList(f, len); break;
                case 0xA1: PutFile(f, len); break;
                case 0xA2: GetFile(f, len); break;
                case 0xA3: if (f[2] == 0) SendPacket(f, len); else ReceivePacket(f, len); break;
                case 0xA4: TransferEnd(f); break;
                case 0xA8: GetProp(f, len); break;
                case 0xAA: SystemCall(f, len); break;
                case 0xAB: box.Restart(f[3]); break;
                case 0x14:
                    {
                        int scene = (ushort)I16(f, 8);
                        string text = CStr(f, 10, len - 2);
                        lock (box.Scenes) box.Scenes[scene] = text;
                        Log.Line(n + " SceneSetup " + scene + " (" + Encoding.UTF8.GetByteCount(text) + " bytes): " + text);
                        break;
                    }
                case 0x15:
                    {
                        int scene = (ushort)I16(f, 8);
                        string text;
                        bool have;
                        lock (box.Scenes) have = box.Scenes.TryGetValue(scene, out text);
                        string sceneFile = box.Root + "/data/merge/merge_scene.txt";
                        Log.Line(n + " SceneUse " + scene + ": shows " + (have ? "the scene set by SceneSetup (" + Encoding.UTF8.GetByteCount(text) + " bytes)"
                            : File.Exists(sceneFile) ? "scene " + scene + " of /data/merge/merge_scene.txt (" + new FileInfo(sceneFile).Length + " bytes)"
                            : "nothing (no such scene, no /data/merge/merge_scene.txt)"));
                        break;
                    }
                case 0x01:
                    {
                        string p = CStr(f, 10, len - 2);
                        string local = box.Map(p);
                        Log.Line(n + " PlayerStart player" + f[3] + " " + p + ": " + (local == null ? "refused (outside the box)"
                            : File.Exists(local) ? "plays it (" + new FileInfo(local).Length + " bytes)" : "no such file, nothing played"));
                        break;
                    }
                case 0xE6: Log.Line(n + " RemoteCtrl " + CStr(f, 8, len)); break;
                default: Log.Line(n + " command 0x" + f[1].ToString("X2") + " (" + len + " payload bytes) ignored"); break;
            }
        }

        // ---- GetList (0xA0): entries of a real folder -------------------------------------------

        void GetList(byte[] f, int len)
        {
            string p = CStr(f, 10, len - 2);
            string local = box.Map(p);
            if (local == null || !Directory.Exists(local))
            {
                Send(Frame(0xA0, 1, 1, 4)); // error status, 0 entries: the console still counts the answer
                Log.Line(box.Name + " GetList " + p + ": " + (local == null ? "refused (outside the box)" : "no such folder"));
                return;
            }
            var body = new MemoryStream();
            int count = 0;
            var all = new DirectoryInfo(local).GetFileSystemInfos().OrderBy(e => e.Name, StringComparer.Ordinal).ToList();
            foreach (var e in all)
            {
                byte[] name = Encoding.UTF8.GetBytes(e.Name + "\0");
                int elen = 12 + name.Length;
                if (12 + body.Length + elen > 32767) break; // the console indexes entries with an int16
                bool link = (e.Attributes & FileAttributes.ReparsePoint) != 0;
                bool dir = !link && e is DirectoryInfo;
                long size = link ? -1 : dir ? 0 : ((FileInfo)e).Length;
                var ent = new byte[elen];
                PutI16(ent, 0, elen);
                ent[2] = (byte)(dir ? 1 : 0);
                PutI64(ent, 4, size);
                Array.Copy(name, 0, ent, 12, name.Length);
                body.Write(ent, 0, elen);
                count++;
            }
            int total = all.Count;
            byte[] r = Frame(0xA0, 1, 0, 4 + (int)body.Length);
            PutI16(r, 10, count);
            body.ToArray().CopyTo(r, 12);
            Send(r);
            Log.Line(box.Name + " GetList " + p + ": " + count + " entries" + (count < total ? " (" + (total - count) + " left out, reply kept under 32 KiB)" : ""));
        }

        // ---- PutFile (0xA1): the box pulls the console's file ------------------------------------

        void PutFile(byte[] f, int len)
        {
            if (len < 50) { Send(Frame(0xA1, 1, 1, 50)); Log.Line(box.Name + " PutFile: request too short (" + len + " bytes)"); return; }
            long length = I64(f, 18);
            string md5 = Encoding.ASCII.GetString(f, 26, 32).ToLowerInvariant();
            string p = CStr(f, 58, len - 50);
            string local = box.Map(p);
            if (local == null || local == box.Root || Directory.Exists(local) || length < 0)
            {
                Send(Frame(0xA1, 1, 1, 50));
                Log.Line(box.Name + " PutFile " + p + ": refused (" + (local == null ? "outside the box" : length < 0 ? "bad length" : "is a folder") + ")");
                return;
            }
            try
            {
                if (File.Exists(local) && new FileInfo(local).Length == length && Md5(local) == md5)
                {
                    Send(FileInfoFrame(0xA1, 0, 0, length, md5));
                    Log.Line(box.Name + " PutFile " + p + ": same file already there (" + length + " bytes), nothing to transfer");
                    return;
                }
                Directory.CreateDirectory(Path.GetDirectoryName(local));
                var t = new Transfer { Upload = true, BoardPath = p, Local = local, Md5 = md5, Length = length };
                t.Part = new FileStream(local + ".part", FileMode.Create, FileAccess.Write);
                short h = Box.NextHandle();
                transfers[h] = t;
                Send(FileInfoFrame(0xA1, h, Program.PacketSize, length, md5));
                Log.Line(box.Name + " PutFile " + p + ": " + length + " bytes announced, handle " + h);
                if (length == 0) FinishUpload(h, t, 0, null);
                else RequestPacket(h, 0, (int)Math.Min(Program.PacketSize, length));
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                Send(Frame(0xA1, 1, 2, 50));
                Log.Line(box.Name + " PutFile " + p + " failed: " + e.Message);
            }
        }

        void RequestPacket(short h, long offset, int want)
        {
            byte[] r = Frame(0xA3, 0, 0, 16);
            PutI16(r, 10, h);
            PutI64(r, 12, offset);
            PutI32(r, 20, want);
            Send(r);
        }

        /// <summary>Data from the console (0xA3, byte2 = 1) for an upload.</summary>
        void ReceivePacket(byte[] f, int len)
        {
            short h = (short)I16(f, 10);
            long offset = I64(f, 12);
            int n = I32(f, 20);
            Transfer t;
            if (!transfers.TryGetValue(h, out t) || !t.Upload)
            {
                Log.Line(box.Name + " data packet for unknown handle " + h + " ignored");
                return;
            }
            if (n <= 0 || n > len - 16 || offset != t.Done || t.Done + n > t.Length)
            {
                FinishUpload(h, t, 2, "bad packet (offset " + offset + ", " + n + " bytes, expected offset " + t.Done + ")");
                return;
            }
            try { t.Part.Write(f, 24, n); }
            catch (IOException e) { FinishUpload(h, t, 3, e.Message); return; }
            t.Done += n;
            if (t.Done < t.Length) RequestPacket(h, t.Done, (int)Math.Min(Program.PacketSize, t.Length - t.Done));
            else FinishUpload(h, t, 0, null);
        }

        /// <summary>Ends an upload with one GetPacketEnd (byte2 = 1) and puts the file in place when it is whole.</summary>
        void FinishUpload(short h, Transfer t, byte status, string why)
        {
            transfers.Remove(h);
            t.Part.Close();
            string part = t.Local + ".part";
            if (status == 0)
            {
                string got = Md5(part);
                if (got != t.Md5) { status = 4; why = "md5 " + got + " does not match " + t.Md5; }
            }
            try
            {
                if (status == 0)
                {
                    if (File.Exists(t.Local)) File.Delete(t.Local);
                    File.Move(part, t.Local);
                }
                else File.Delete(part);
            }
            catch (IOException e) { status = 3; why = e.Message; }
            byte[] r = Frame(0xA4, 1, status, 4);
            PutI16(r, 10, h);
            Send(r);
            Log.Line(box.Name + " PutFile " + t.BoardPath + (status == 0 ? " " + t.Length + " bytes written" : " failed (status " + status + "): " + why));
        }

        // ---- GetFile (0xA2): the console pulls a box file -----------------------------------------

        void GetFile(byte[] f, int len)
        {
            string p = CStr(f, 10, len - 2);
            string local = box.Map(p);
            if (local == null || !File.Exists(local))
            {
                Send(Frame(0xA2, 1, 1, 50));
                Log.Line(box.Name + " GetFile " + p + ": " + (local == null ? "refused (outside the box)" : "no such file"));
                return;
            }
            long length = new FileInfo(local).Length;
            string md5 = Md5(local);
            short h = Box.NextHandle();
            if (length > 0) transfers[h] = new Transfer { BoardPath = p, Local = local, Md5 = md5, Length = length };
            Send(FileInfoFrame(0xA2, h, Program.PacketSize, length, md5));
            Log.Line(box.Name + " GetFile " + p + ": " + length + " bytes, md5 " + md5 + ", handle " + h);
        }

        /// <summary>A packet request from the console (0xA3, byte2 = 0) for a download.</summary>
        void SendPacket(byte[] f, int len)
        {
            short h = (short)I16(f, 10);
            long offset = I64(f, 12);
            int want = I32(f, 20);
            Transfer t;
            if (!transfers.TryGetValue(h, out t) || t.Upload || offset < 0 || offset >= t.Length)
            {
                byte[] e = Frame(0xA4, 0, 1, 4);
                PutI16(e, 10, h);
                Send(e);
                Log.Line(box.Name + " packet request handle " + h + " offset " + offset + ": no such transfer or offset, answered GetPacketEnd status 1");
                return;
            }
            int n = (int)Math.Min(Math.Min(want > 0 ? want : Program.PacketSize, 1024 * 1024), t.Length - offset);
            byte[] r = Frame(0xA3, 1, 0, 16 + n);
            try
            {
                using (var fs = new FileStream(t.Local, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    fs.Seek(offset, SeekOrigin.Begin);
                    int got = 0, k;
                    while (got < n && (k = fs.Read(r, 24 + got, n - got)) > 0) got += k;
                    if (got < n) throw new IOException("file shrank to " + (offset + got) + " bytes");
                }
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                transfers.Remove(h);
                byte[] end = Frame(0xA4, 0, 3, 4);
                PutI16(end, 10, h);
                Send(end);
                Log.Line(box.Name + " GetFile " + t.BoardPath + " failed: " + e.Message);
                return;
            }
            PutI16(r, 10, h);
            PutI64(r, 12, offset);
            PutI32(r, 20, n);
            Send(r);
            t.Done += n;
            if (offset + n == t.Length) Log.Line(box.Name + " GetFile " + t.BoardPath + " " + t.Length + " bytes sent");
        }

        void TransferEnd(byte[] f)
        {
            short h = (short)I16(f, 10);
            Transfer t;
            if (!transfers.TryGetValue(h, out t))
            {
                Log.Line(box.Name + " TransferEnd handle " + h + " code " + f[3] + ": no open transfer");
                return;
            }
            transfers.Remove(h);
            Close(t, true);
            Log.Line(box.Name + " TransferEnd handle " + h + " code " + f[3] + ": " + (t.Upload ? "PutFile " + t.BoardPath + " aborted, nothing written"
                : "GetFile " + t.BoardPath + " closed after " + t.Done + " of " + t.Length + " bytes"));
        }

        void Close(Transfer t, bool quiet)
        {
            if (!t.Upload) return;
            t.Part.Close();
            try { File.Delete(t.Local + ".part"); } catch (IOException) { }
            if (!quiet) Log.Line(box.Name + " PutFile " + t.BoardPath + " dropped (connection closed), nothing written");
        }

        // ---- GetProp (0xA8): values from <box>/data/property/<key> -------------------------------

        void GetProp(byte[] f, int len)
        {
            int k = Math.Max(0, Math.Min(f[8], len - 2));
            string key = Encoding.UTF8.GetString(f, 10, k).Replace("\0", "");
            byte[] value = new byte[0];
            if (key.Length > 0 && key.All(c => char.IsLetterOrDigit(c) || c == '.' || c == '_' || c == '-'))
            {
                string file = box.Root + "/data/property/" + key;
                if (File.Exists(file))
                {
                    value = Encoding.UTF8.GetBytes(File.ReadAllText(file).Trim());
                    if (value.Length > 255) Array.Resize(ref value, 255);
                }
            }
            byte[] r = Frame(0xA8, 1, 0, 2 + k + value.Length);
            r[8] = (byte)k;
            r[9] = (byte)value.Length;
            Array.Copy(f, 10, r, 10, k);
            value.CopyTo(r, 10 + k);
            Send(r);
            Log.Line(box.Name + " GetProp " + key + " = " + (value.Length == 0 ? "(empty)" : Encoding.UTF8.GetString(value)));
        }

        // ---- SystemCall (0xAA): rm, mv, mkdir, cd, df | grep; carried out inside the box folder ---

        void SystemCall(byte[] f, int len)
        {
            int c = I16(f, 12);
            if (c <= 0 || 16 + c > 8 + len) { Log.Line(box.Name + " SystemCall with bad command length " + c + " ignored"); return; }
            string cmd = Encoding.UTF8.GetString(f, 16, c).TrimEnd('\0');
            var effects = new List<string>();
            var output = new StringBuilder();
            int status = new Shell(box, output, effects).Run(cmd);
            byte[] o = Encoding.UTF8.GetBytes(output.ToString());
            if (o.Length > 32767 - 8 - c) Array.Resize(ref o, Math.Max(0, 32767 - 8 - c));
            byte[] r = Frame(0xAA, 1, 0, 8 + c + o.Length);
            PutI32(r, 8, status);
            PutI16(r, 12, c);
            PutI16(r, 14, o.Length);
            Array.Copy(f, 16, r, 16, c); // the command echoed byte for byte, NUL included
            o.CopyTo(r, 16 + c);
            Send(r);
            Log.Line(box.Name + " SystemCall " + cmd + " => status " + status + (effects.Count > 0 ? "; " + string.Join("; ", effects) : "") + (o.Length > 0 ? "; output: " + output.ToString().TrimEnd() : ""));
        }

        // ---- frames -------------------------------------------------------------------------------

        void Send(byte[] frame)
        {
            lock (s) s.Send(frame); // one send call per frame: the console reads the header from the first read
        }

        static byte[] Frame(byte cmd, byte dir, byte err, int payload)
        {
            var f = new byte[8 + payload];
            f[0] = 0xEA;
            f[1] = cmd;
            f[2] = dir;
            f[3] = err;
            PutI32(f, 4, payload);
            return f;
        }

        /// <summary>The 50-byte file-info reply of PutFile and GetFile: version, status, handle, packet size, length, md5.</summary>
        static byte[] FileInfoFrame(byte cmd, short handle, int packetSize, long length, string md5)
        {
            byte[] r = Frame(cmd, 1, 0, 50);
            PutI16(r, 12, handle);
            PutI32(r, 14, packetSize);
            PutI64(r, 18, length);
            Encoding.ASCII.GetBytes(md5, 0, 32, r, 26);
            return r;
        }

        static void PutI16(byte[] b, int o, int v) { b[o] = (byte)v; b[o + 1] = (byte)(v >> 8); }
        static void PutI32(byte[] b, int o, int v) { PutI16(b, o, v); PutI16(b, o + 2, v >> 16); }
        // 64-bit: high word LE at +0, low word LE at +4, as the console's SetU8toLong64Buffer reads it.
        static void PutI64(byte[] b, int o, long v) { PutI32(b, o, (int)(v >> 32)); PutI32(b, o + 4, (int)v); }
        static int I16(byte[] b, int o) { return o + 2 <= b.Length ? (short)(b[o] | b[o + 1] << 8) : 0; }
        static int I32(byte[] b, int o) { return o + 4 <= b.Length ? BitConverter.ToInt32(b, o) : 0; }
        static long I64(byte[] b, int o) { return ((long)I32(b, o) << 32) | (uint)I32(b, o + 4); }

        /// <summary>UTF-8 text at b[o..o+max), cut at the first NUL.</summary>
        static string CStr(byte[] b, int o, int max)
        {
            max = Math.Max(0, Math.Min(max, b.Length - o));
            int z = Array.IndexOf(b, (byte)0, o, max);
            return Encoding.UTF8.GetString(b, o, (z < 0 ? o + max : z) - o);
        }

        public static string Md5(string path)
        {
            using (var md5 = MD5.Create())
            using (var fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                return string.Concat(md5.ComputeHash(fs).Select(x => x.ToString("x2")));
        }
    }

    /// <summary>
    /// The few shell forms the console sends, done with System.IO (never a real shell):
    /// "cmd ; cmd", words in '…' (with '\'' for a quote), "…" or bare, and cd, mkdir [-p],
    /// rm [-rf], mv A B, df [| grep TEXT]. Every path is mapped through Box.Map.
    /// </summary>
    class Shell
    {
        readonly Box box;
        readonly StringBuilder output;
        readonly List<string> effects;
        string cwd = "/";

        public Shell(Box b, StringBuilder o, List<string> e) { box = b; output = o; effects = e; }

        public int Run(string line)
        {
            List<string> toks;
            if (!Tokenize(line, out toks)) { output.Append("sh: syntax error: unterminated quoted string\n"); return 2; }
            int status = 0;
            var cmd = new List<string>();
            for (int i = 0; i <= toks.Count; i++)
            {
                if (i < toks.Count && toks[i] != ";\u0001") { cmd.Add(toks[i]); continue; }
                if (cmd.Count > 0) status = Pipeline(cmd);
                cmd.Clear();
            }
            return status;
        }

        // Operators are returned as ";\u0001" and "|\u0001" so that a quoted ";" stays a word.
        static bool Tokenize(string s, out List<string> toks)
        {
            toks = new List<string>();
            var w = new StringBuilder();
            bool inWord = false;
            for (int i = 0; i < s.Length; i++)
            {
                // Only quotes, backslash, ';', '|' and whitespace are special here, unlike sh. '$'
                // and '*' stay literal, with no variable expansion or globbing. '&', '>' and '<'
                // stay part of a word, where sh reads them as operators.
                char ch = s[i];
                if (ch == '\'')
                {
                    int end = s.IndexOf('\'', i + 1);
                    if (end < 0) return false;
                    w.Append(s, i + 1, end - i - 1);
                    i = end;
                    inWord = true;
                }
                else if (ch == '"')
                {
                    for (i++; i < s.Length && s[i] != '"'; i++)
                    {
                        if (s[i] == '\\' && i + 1 < s.Length && "\"\\$`".IndexOf(s[i + 1]) >= 0) i++;
                        w.Append(s[i]);
                    }
                    if (i >= s.Length) return false;
                    inWord = true;
                }
                else if (ch == '\\' && i + 1 < s.Length) { w.Append(s[++i]); inWord = true; }
                else if (ch == ';' || ch == '|' || char.IsWhiteSpace(ch))
                {
                    if (inWord) { toks.Add(w.ToString()); w.Clear(); inWord = false; }
                    if (!char.IsWhiteSpace(ch)) toks.Add(ch + "\u0001");
                }
                else { w.Append(ch); inWord = true; }
            }
            if (inWord) toks.Add(w.ToString());
            return true;
        }

        int Pipeline(List<string> toks)
        {
            var stages = new List<List<string>> { new List<string>() };
            foreach (var t in toks)
                if (t == "|\u0001") stages.Add(new List<string>());
                else stages[stages.Count - 1].Add(t);
            var first = stages[0];
            if (first.Count == 0) { output.Append("sh: syntax error\n"); return 2; }
            if (stages.Count > 1 && first[0] != "df") { output.Append("sh: pipes only after df here\n"); return 2; }
            switch (first[0])
            {
                case "cd": return Cd(first);
                case "mkdir": return Mkdir(first);
                case "rm": return Rm(first);
                case "mv": return Mv(first);
                case "df":
                    {
                        var lines = Df();
                        for (int i = 1; i < stages.Count; i++)
                        {
                            // Every word starting with '-' is dropped from a grep stage, so its
                            // options do nothing here. TEXT is matched as a plain substring,
                            // whereas grep reads it as a basic regular expression and honours its
                            // options.
                            var g = stages[i].Where(a => !a.StartsWith("-")).ToList();
                            if (stages[i].Count == 0 || stages[i][0] != "grep" || g.Count != 2) { output.Append("sh: only 'grep TEXT' may follow df\n"); return 2; }
                            lines = lines.Where(l => l.Contains(g[1])).ToList(); // fixed-string match
                        }
                        foreach (var l in lines) output.Append(l).Append('\n');
                        return stages.Count > 1 && lines.Count == 0 ? 1 : 0;
                    }
                default:
                    output.Append("sh: " + first[0] + ": not found\n");
                    return 127;
            }
        }

        string Abs(string p) { return p.StartsWith("/") ? p : (cwd == "/" ? "/" : cwd + "/") + p; }

        int Fail(string msg) { output.Append(msg).Append('\n'); return 1; }

        int Cd(List<string> a)
        {
            string target = Abs(a.Count > 1 ? a[1] : "/");
            string local = box.Map(target);
            if (local == null) return Fail("cd: " + target + ": Permission denied (outside the box)");
            if (!Directory.Exists(local)) return Fail("cd: " + target + ": No such file or directory");
            cwd = "/" + local.Substring(box.Root.Length).TrimStart('/');
            return 0;
        }

        int Mkdir(List<string> a)
        {
            bool parents = a.Contains("-p");
            int status = 0;
            // Only the exact word "-p" turns on parents, so a combined flag such as "-pv" is
            // dropped without it, unlike mkdir. With -p, a path that is an existing plain file
            // counts as success here, where mkdir -p fails with File exists.
            foreach (var arg in a.Skip(1).Where(x => !x.StartsWith("-")))
            {
                string bp = Abs(arg), local = box.Map(bp);
                if (local == null) status = Fail("mkdir: " + bp + ": Permission denied (outside the box)");
                else if (Directory.Exists(local) || File.Exists(local)) { if (!parents) status = Fail("mkdir: " + bp + ": File exists"); }
                else if (!parents && !Directory.Exists(Path.GetDirectoryName(local))) status = Fail("mkdir: " + bp + ": No such file or directory");
                else { Directory.CreateDirectory(local); effects.Add("created folder " + bp); }
            }
            return status;
        }

        int Rm(List<string> a)
        {
            string opts = string.Concat(a.Skip(1).Where(x => x.StartsWith("-")));
            bool recursive = opts.IndexOfAny(new[] { 'r', 'R' }) >= 0, force = opts.Contains("f");
            int status = 0;
            // Any word beginning with '-' is treated as an option and never as a path, "--"
            // included. So a file whose name starts with '-' cannot be removed, whereas rm takes
            // the words after "--" as paths.
            foreach (var arg in a.Skip(1).Where(x => !x.StartsWith("-")))
            {
                string bp = Abs(arg), local = box.Map(bp, true);
                try
                {
                    if (local == null || local == box.Root) status = Fail("rm: " + bp + ": Permission denied (outside the box or the box root)");
                    else if (Box.IsLink(local)) { File.Delete(local); effects.Add("removed link " + bp); }
                    else if (Directory.Exists(local))
                    {
                        if (!recursive) status = Fail("rm: " + bp + ": Is a directory");
                        else { DeleteTree(local); effects.Add("removed folder " + bp); }
                    }
                    else if (File.Exists(local)) { File.Delete(local); effects.Add("removed " + bp); }
                    else if (!force) status = Fail("rm: " + bp + ": No such file or directory");
                    else effects.Add(bp + " absent");
                }
                catch (Exception e) when (e is IOException || e is UnauthorizedAccessException) { status = Fail("rm: " + bp + ": " + e.Message); }
            }
            return status;
        }

        /// <summary>Deletes a folder without following links: a link inside is removed, never entered.</summary>
        static void DeleteTree(string dir)
        {
            foreach (var e in new DirectoryInfo(dir).GetFileSystemInfos())
            {
                if ((e.Attributes & FileAttributes.ReparsePoint) == 0 && e is DirectoryInfo) DeleteTree(e.FullName);
                else File.Delete(e.FullName);
            }
            Directory.Delete(dir, false);
        }

        int Mv(List<string> a)
        {
            // Words beginning with '-' are dropped here, so options such as -n or -i have no
            // effect. An existing destination file is always replaced, unlike mv with those
            // options.
            var args = a.Skip(1).Where(x => !x.StartsWith("-")).ToList();
            if (args.Count != 2) return Fail("mv: expects SOURCE DEST");
            string sbp = Abs(args[0]), dbp = Abs(args[1]);
            string src = box.Map(sbp, true), dst = box.Map(dbp);
            if (src == null || dst == null || src == box.Root) return Fail("mv: " + sbp + " -> " + dbp + ": Permission denied (outside the box)");
            bool srcDir = Directory.Exists(src) && !Box.IsLink(src);
            if (!srcDir && !File.Exists(src) && !Box.IsLink(src)) return Fail("mv: " + sbp + ": No such file or directory");
            if (Directory.Exists(dst)) { dst += "/" + Path.GetFileName(src); dbp = dbp.TrimEnd('/') + "/" + Path.GetFileName(src); }
            if (dst == src) return 0;
            if (srcDir && dst.StartsWith(src + "/")) return Fail("mv: cannot move " + sbp + " into itself");
            try
            {
                if (srcDir)
                {
                    // A folder moved onto an existing folder of the same name always fails here.
                    // mv, by contrast, replaces the target when it is an empty directory, since
                    // rename does.
                    if (Directory.Exists(dst) || File.Exists(dst)) return Fail("mv: " + dbp + ": exists");
                    Directory.Move(src, dst);
                }
                else
                {
                    if (Directory.Exists(dst)) return Fail("mv: " + dbp + ": Is a directory");
                    if (File.Exists(dst)) File.Delete(dst);
                    File.Move(src, dst);
                }
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException) { return Fail("mv: " + e.Message); }
            effects.Add("moved " + sbp + " to " + dbp);
            return 0;
        }

        /// <summary>toolbox-style df lines: /data, and /mnt/media_rw/VOL for each folder under storage/.</summary>
        List<string> Df()
        {
            var lines = new List<string> { "Filesystem               Size     Used     Free   Blksize" };
            var mounts = new List<KeyValuePair<string, string>> { new KeyValuePair<string, string>("/data", box.Root + "/data") };
            if (Directory.Exists(box.Root + "/storage"))
                foreach (var d in new DirectoryInfo(box.Root + "/storage").GetDirectories().OrderBy(d => d.Name, StringComparer.Ordinal))
                    mounts.Add(new KeyValuePair<string, string>("/mnt/media_rw/" + d.Name, d.FullName));
            foreach (var m in mounts)
            {
                DriveInfo drive = DriveOf(m.Value);
                if (drive == null) continue;
                long total = drive.TotalSize, free = drive.AvailableFreeSpace;
                lines.Add(string.Format("{0,-20} {1,8} {2,8} {3,8} {4,8}", m.Key, Human(total), Human(total - drive.TotalFreeSpace), Human(free), 4096));
            }
            return lines;
        }

        /// <summary>The mounted drive holding path: the mount point that is its longest prefix.</summary>
        static DriveInfo DriveOf(string path)
        {
            DriveInfo best = null;
            int bestLen = -1;
            try
            {
                foreach (var d in DriveInfo.GetDrives())
                {
                    string r = d.RootDirectory.FullName.TrimEnd('/') + "/";
                    if ((path + "/").StartsWith(r) && r.Length > bestLen && d.IsReady) { best = d; bestLen = r.Length; }
                }
                return best ?? new DriveInfo(path);
            }
            catch (Exception) { return best; }
        }

        static string Human(long bytes)
        {
            double v = bytes / 1024.0;
            string units = "KMGT";
            int u = 0;
            while (v >= 1024 && u < units.Length - 1) { v /= 1024; u++; }
            return v.ToString("0.0", System.Globalization.CultureInfo.InvariantCulture) + units[u];
        }
    }
}
