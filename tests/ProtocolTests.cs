/*
 * Drives the console's TCP file and command protocol end to end, with the test itself playing one
 * box. Peer listens on the box's address, reads whole frames from the console and writes
 * hand-built replies in whatever splits a test chooses. Open fakes a discovery reply, accepts the
 * console's connection and selects the group, so it must run before any frame is exchanged. Frame,
 * List, SystemCallReply and Packet build replies with the 8-byte header the console parses. Send
 * reaches the form's private sender methods by reflection on the UI thread, answering any message
 * box they raise.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

/// <summary>The console's frame parsing and senders, against a box the test plays itself on 127.0.0.9.</summary>
public class ProtocolTests
{
    /// <summary>
    /// Every test uses the same address and MAC, so the discovery reply, the master check and the
    /// listener agree; only the group name varies per test.
    /// </summary>
    const string Ip = "127.0.0.9", Mac = "02:00:00:00:09:09";

    /// <summary>The test's own box: the console connects to it as to any discovered box.</summary>
    sealed class Peer : IDisposable
    {
        /// <summary>
        /// Fixed port that the console connects to once discovery has named this address.
        /// </summary>
        readonly TcpListener listener = new TcpListener(IPAddress.Parse(Ip), 22791);
        /// <summary>
        /// The accepted connection; it stays null until Accept succeeds, which Dispose allows for.
        /// </summary>
        Socket s;

        public Peer()
        {
            // Set before Start so a new listener can bind the port while connections from an
            // earlier test are still closing.
            listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            listener.Start();
        }

        public void Accept()
        {
            // Accepting asynchronously bounds the wait: if the console never connects within 20
            // seconds the assertion fails instead of blocking the test forever.
            var r = listener.BeginAcceptSocket(null, null);
            Assert.True(r.AsyncWaitHandle.WaitOne(20000), "the console connects");
            s = listener.EndAcceptSocket(r);
            // NoDelay sends each small reply at once, and the receive timeout makes Exact fail
            // after 20 seconds of silence rather than hang.
            s.NoDelay = true;
            s.ReceiveTimeout = 20000;
        }

        /// <summary>The next frame from the console with this command code (earlier ones are skipped).</summary>
        public byte[] Next(byte cmd)
        {
            // Frames with other commands, such as the console's own periodic queries, are read in
            // full and dropped; the loop ends only on a match or when Exact throws.
            while (true)
            {
                var h = Exact(8);
                // Bytes 4 to 7 of the header hold the payload length; the returned array is header
                // plus payload, so callers read payload fields 8 bytes further in.
                var f = h.Concat(Exact(BitConverter.ToInt32(h, 4))).ToArray();
                if (f[1] == cmd) return f;
            }
        }

        byte[] Exact(int n)
        {
            var b = new byte[n];
            // Receive may return fewer bytes than asked, so it is repeated until n bytes have
            // arrived; a return of zero means the console closed the socket.
            for (int o = 0; o < n; )
            {
                int k = s.Receive(b, o, n - o, SocketFlags.None);
                if (k <= 0) throw new IOException("console closed the connection");
                o += k;
            }
            return b;
        }

        /// <summary>Each argument is one TCP write, a little apart.</summary>
        public void Write(params byte[][] writes)
        {
            // The 200 ms pause keeps the writes apart in time, so the console's reader meets the
            // splits and joins as a test built them.
            foreach (var w in writes) { s.Send(w); Thread.Sleep(200); }
        }

        public void Dispose() { if (s != null) s.Close(); listener.Stop(); }
    }

    /// <summary>The console with a group whose master is the peer: discovered, connected, selected, on the given page.</summary>
    static App Open(Peer peer, string page = "pictureBox_file")
    {
        // A random eight-hex-digit suffix gives each call its own group, so the Single lookup
        // below finds exactly one node.
        string group = "pt" + Guid.NewGuid().ToString("N").Substring(0, 8);
        var app = new App("[proj]\r\n[2x2x0x4x0," + group + "]\r\n0," + Mac + "\r\n");
        try
        {
            // Discovery comes before Accept because the reply is what leads the console to
            // connect.
            Discover(app);
            peer.Accept();
            var tree = app.C<TreeView>("TreeView_machinegroup");
            // Selecting the node makes the peer the group's master, which the next assertion reads
            // from the form's g_szMasterIp field.
            Ui.Run(() => tree.SelectedNode = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == group));
            Assert.Equal(Ip, app.Get("g_szMasterIp"));
            // Click returns the texts of the message boxes it answered, so an empty result means
            // the page opened without complaint.
            Assert.Empty(app.Click(page));
            return app;
        }
        catch { app.Dispose(); throw; }
    }

    /// <summary>A discovery reply from the peer (again: it keeps the peer's row alive).</summary>
    static void Discover(App app)
    {
        // The NUL-terminated ASCII reply is handed straight to the form's UDP handler rather than
        // sent over the network.
        app.Call("udp_EvtGetValues", (object)Encoding.ASCII.GetBytes("mergeiamexist;mac=" + Mac + ";ip=" + Ip + ";system=peer\0"));
    }

    /// <summary>
    /// Byte 0 is 0xEA, byte 1 the command, byte 2 the direction (1 here; Packet overrides it), byte
    /// 3 zero and bytes 4 to 7 the payload length; a 16-byte payload gives a 24-byte frame.
    /// </summary>
    static byte[] Frame(byte cmd, byte[] payload)
    {
        var f = new byte[8 + payload.Length];
        f[0] = 0xEA; f[1] = cmd; f[2] = 1;
        BitConverter.GetBytes(payload.Length).CopyTo(f, 4);
        payload.CopyTo(f, 8);
        return f;
    }

    /// <summary>A GetList reply; a negative size marks a folder.</summary>
    static byte[] List(params object[] nameSize)
    {
        // Payload starts with four bytes whose third is the entry count as one byte; each entry is
        // 12 bytes (its own length in bytes 0 and 1, a folder flag in byte 2, the size in bytes 8
        // to 11, clamped to 0 for folders) plus the NUL-terminated UTF-8 name, so "a.mp4" makes an
        // 18-byte entry.
        var p = new List<byte> { 0, 0, (byte)(nameSize.Length / 2), 0 };
        for (int i = 0; i < nameSize.Length; i += 2)
        {
            var name = Encoding.UTF8.GetBytes(nameSize[i] + "\0");
            int size = (int)nameSize[i + 1];
            var e = new byte[12 + name.Length];
            BitConverter.GetBytes((short)e.Length).CopyTo(e, 0);
            e[2] = (byte)(size < 0 ? 1 : 0);
            BitConverter.GetBytes(Math.Max(size, 0)).CopyTo(e, 8);
            name.CopyTo(e, 12);
            p.AddRange(e);
        }
        return Frame(0xA0, p.ToArray());
    }

    static byte[] SystemCallReply(string cmd, string output)
    {
        // Payload: four zero bytes, the command length in bytes 4 and 5, the output length in
        // bytes 6 and 7, then the command text directly followed by the output text.
        byte[] c = Encoding.UTF8.GetBytes(cmd), o = Encoding.UTF8.GetBytes(output), p = new byte[8 + c.Length + o.Length];
        BitConverter.GetBytes((short)c.Length).CopyTo(p, 4);
        BitConverter.GetBytes((short)o.Length).CopyTo(p, 6);
        c.CopyTo(p, 8);
        o.CopyTo(p, 8 + c.Length);
        return Frame(0xAA, p);
    }

    /// <summary>
    /// The 16-byte payload holds the handle in bytes 2 and 3, the 64-bit offset as high then low
    /// 32-bit halves, then the size; a shorter payload, as for the transfer end, carries only the
    /// handle.
    /// </summary>
    static byte[] Packet(byte cmd, byte dir, short handle, long offset, int size, int payload = 16)
    {
        var p = new byte[payload];
        BitConverter.GetBytes(handle).CopyTo(p, 2);
        if (payload >= 16)
        {
            BitConverter.GetBytes((int)(offset >> 32)).CopyTo(p, 4);
            BitConverter.GetBytes((int)offset).CopyTo(p, 8);
            BitConverter.GetBytes(size).CopyTo(p, 12);
        }
        var f = Frame(cmd, p);
        f[2] = dir;
        return f;
    }

    static string Board(App app, string list = "listView_boardfile") { return string.Join(" | ", FilePageTests.Rows(app, list)); }

    /// <summary>
    /// The GetList request carries the path from payload byte 2 (frame byte 10) with its trailing
    /// NUL, so the comparison proves which folder the console asked for.
    /// </summary>
    static void Refresh(App app, Peer peer, string path)
    {
        var tb = app.C<TextBox>("textBox_boardfile_path");
        Ui.Run(() => tb.Text = path);
        Assert.Empty(app.Click("button_refresh"));
        var req = peer.Next(0xA0);
        Assert.Equal(path + "\0", Encoding.UTF8.GetString(req, 10, req.Length - 10));
    }

    [Fact]
    public void Receive_AReplySplitOverWrites_AndRepliesJoinedInOneWrite_AreEachHandled()
    {
        using (var peer = new Peer())
        using (var app = Open(peer))
        {
            Refresh(app, peer, "/data/video");
            var a = List("clips", -1, "a.mp4", 1000);
            // The 48-byte reply goes out as 12, 15 and 21 bytes: the first write holds the whole
            // header but only the 4-byte count, the second stops inside the first entry.
            peer.Write(a.Take(12).ToArray(), a.Skip(12).Take(15).ToArray(), a.Skip(27).ToArray());
            // A folder shows as a directory row without size; 1000 bytes shows as 1000b.
            Ui.Wait(() => Board(app) == "目录 clips  | 文件 a.mp4 1000b", 20000, "the reply split over three writes");

            var data = SystemCallReply("df | grep /data\0", "/data   100.0M 40.0M 60.0M 4096");
            var media = SystemCallReply("df | grep /mnt/media_rw/\0", "/mnt/media_rw/sd0 8.0G 1.0G 7.0G 4096");
            var b = List("b.mp4", 2048);
            // One write carries two complete df replies plus the first 3 bytes of the next header;
            // the rest of that header and its payload come in the second write.
            peer.Write(data.Concat(media).Concat(b.Take(3)).ToArray(), b.Skip(3).ToArray());
            // 2048 >> 10 = 2, so this size shows as 2k while 1000 bytes showed as 1000b.
            Ui.Wait(() => Board(app) == "文件 b.mp4 " + (2048 >> 10) + "k", 20000, "the reply whose header ends in the next write");
            // Each df reply fills one storage row with the first two sizes of its output; the
            // third and fourth fields are not shown.
            Assert.Equal("内部存贮 100.0M 40.0M | 外部存贮 8.0G 1.0G", Board(app, "listView_machine_size"));
        }
    }

    [Fact]
    public void Receive_ABadFrameLength_StopsReadingThatBox()
    {
        using (var peer = new Peer())
        using (var app = Open(peer))
        {
            Refresh(app, peer, "/data/video");
            // A header whose length bytes give a value close to int.MaxValue, sent right after a
            // good frame.
            var bad = new byte[] { 0xEA, 0xA0, 1, 0, 0xF0, 0xFF, 0xFF, 0x7F };
            peer.Write(List("a.mp4", 1).Concat(bad).ToArray());
            // The good frame before the bad header is still shown.
            Ui.Wait(() => Board(app) == "文件 a.mp4 1b", 20000, "the frame before the bad length");
            peer.Write(List("b.mp4", 1));
            // The later valid reply must change nothing, because the console has stopped reading
            // this connection.
            Thread.Sleep(1000);
            Assert.Equal("文件 a.mp4 1b", Board(app));
        }
    }

    [Fact]
    public void Upload_ShowsTheShareOfTheFileTheBoxAsksFor_AndEndsWhenTheBoxSaysSo()
    {
        using (var peer = new Peer())
        using (var app = Open(peer))
        {
            var combo = app.C<ComboBox>("comboBox_boardfile_path");
            // Choosing the second preset makes the console list that folder; the request is taken
            // off the stream so Next(0xA1) below finds the upload.
            Assert.Empty(Ui.Answer(() => combo.SelectedIndex = 1));
            peer.Next(0xA0);
            // A varying byte pattern, so a part sent from the wrong offset fails the content
            // check.
            var data = Enumerable.Range(0, 1000).Select(i => (byte)(i * 7)).ToArray();
            string local = Path.Combine(app.Dir, "p.mp4");
            File.WriteAllBytes(local, data);
            Discover(app);
            Assert.Empty(FilePageTests.Pick(app, "button_selectfile", local));
            Assert.Empty(app.Click("button_upload"));

            // The upload request has the file size at frame bytes 22 to 25, the lowercase hex MD5
            // at 26 to 57 and the NUL-terminated target path from 58.
            var put = peer.Next(0xA1);
            Assert.Equal(data.Length, BitConverter.ToInt32(put, 22));
            string md5 = string.Concat(MD5.Create().ComputeHash(data).Select(x => x.ToString("x2")));
            Assert.Equal(md5, Encoding.ASCII.GetString(put, 26, 32));
            Assert.Equal("/data/video/p.mp4\0", Encoding.UTF8.GetString(put, 58, put.Length - 58));
            // The reply puts handle 7 at frame bytes 12 and 13 and 500 at bytes 14 to 17; every
            // later packet uses that handle.
            var info = Frame(0xA1, new byte[50]);
            BitConverter.GetBytes((short)7).CopyTo(info, 12);
            BitConverter.GetBytes(500).CopyTo(info, 14);
            peer.Write(info);
            // The peer pulls the file in two 500-byte requests; the console answers each with the
            // offset at frame bytes 16 to 19 and the data from byte 24, and the progress row shows
            // offset*100/length of the part asked for, so 0% then 500*100/1000 = 50%.
            foreach (int offset in new[] { 0, 500 })
            {
                peer.Write(Packet(0xA3, 0, 7, offset, 500));
                var sent = peer.Next(0xA3);
                Assert.Equal(offset, BitConverter.ToInt32(sent, 16));
                Assert.Equal(data.Skip(offset).Take(500), sent.Skip(24));
                Assert.Equal(local + " " + (offset * 100 / data.Length) + "%", Board(app, "listView_uploadfile"));
            }
            // A 4-byte end packet with direction 1; the console then relists the target folder and
            // drops the upload row.
            peer.Write(Packet(0xA4, 1, 7, 0, 0, 4));
            Assert.Equal("/data/video\0", Encoding.UTF8.GetString(peer.Next(0xA0), 10, 12));
            Assert.Equal("", Board(app, "listView_uploadfile"));
        }
    }

    /// <summary>Calls a sender on the UI thread, answering message boxes; returns its result and their texts.</summary>
    static Tuple<int, List<string>> Send(App app, string sender, params object[] args)
    {
        // The senders are private instance methods of server.Server, found by name and invoked on
        // the form instance app.F.
        var m = typeof(server.Server).GetMethod(sender, BindingFlags.NonPublic | BindingFlags.Instance);
        int result = 0;
        // Running inside Ui.Answer means a message box raised by the sender is answered and its
        // text returned instead of blocking the test.
        var texts = Ui.Answer(() => result = (int)m.Invoke(app.F, args));
        return Tuple.Create(result, texts);
    }

    [Fact]
    public void Senders_ToAnUnknownBoxReturnTheirFailureValue_AndTheAdjustSenderSaysWhenTheBoxHasNoAdjustLink()
    {
        using (var peer = new Peer())
        using (var app = Open(peer))
        {
            const string nobody = "127.0.0.77";
            var calls = new Dictionary<string, object[]>
            {
                { "SocketFileLoadList", new object[] { nobody, (byte)0, "/data", 0 } },
                { "SocketFilePut", new object[] { nobody, 1L, new string('0', 32), "x", (byte)0, "/data/video/x\0" } },
                { "SocketFileGet", new object[] { nobody, (byte)0, "/data/merge/merge_setup.txt\0", null } },
                { "SocketInterSendSendPacket", new object[] { nobody, 0L, 1, new byte[1] } },
                { "SocketInterSendTransferEnd", new object[] { nobody, (short)1, (byte)0 } },
                { "SocketGetprop", new object[] { nobody, "persist.merge.build.myclient" } },
                { "SocketSystemCall", new object[] { nobody, "df\0" } },
                { "SocketRestartApp", new object[] { nobody, true } },
                { "SocketSceneSetup", new object[] { nobody, (ushort)0, "x\0" } },
                { "SocketSceneUse", new object[] { nobody, (ushort)0 } },
                { "SocketPlayerStart", new object[] { nobody, (byte)0, "/data/video/x" } },
                { "SocketSendDebugCmd", new object[] { nobody, 0, (byte)103, 0 } },
            };
            // Each sender must fail quietly toward an address no box answers on: result 0 and no
            // message box.
            foreach (var c in calls)
            {
                var r = Send(app, c.Key, c.Value);
                Assert.True(r.Item1 == 0 && r.Item2.Count == 0, c.Key + " returned " + r.Item1 + " " + string.Join("|", r.Item2));
            }
            // The receive-packet sender's failure value is -1 rather than 0.
            Assert.Equal(-1, Send(app, "SocketInterSendRecvPacket", nobody, 0L).Item1);

            // Toward the connected peer the debug command still returns 0 and raises exactly one
            // message box.
            var toPeer = Send(app, "SocketSendDebugCmd", Ip, 0, (byte)103, 0);
            Assert.Equal(0, toPeer.Item1);
            Assert.Equal(new[] { "连接失败，请重启PC控制台或者重启板卡！" }, toPeer.Item2);
            // A positive result means the frame was sent; the loop then checks it arrived,
            // skipping 0xAA frames whose command text at frame bytes 16 to 18 differs.
            Assert.True(Send(app, "SocketSystemCall", Ip, "df\0").Item1 > 0);
            while (Encoding.UTF8.GetString(peer.Next(0xAA), 16, 3) != "df\0") { }   // after the group's own df queries
        }
    }
}
