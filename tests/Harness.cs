// Test harness: one UI thread for the whole run, the console form built as Program.Main builds it,
// modal message boxes read and answered, and the box stand-in (stubs/box) started on 127.0.0.x.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Ui
{
    static Control pump;

    static Ui()
    {
        var ready = new ManualResetEvent(false);
        Control p = null;   // the thread must not touch Ui's statics while this constructor runs
        var t = new Thread(() =>
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            p = new Control();
            p.CreateControl();
            ready.Set();
            Application.Run();
        });
        t.SetApartmentState(ApartmentState.STA);
        t.IsBackground = true;
        t.Start();
        ready.WaitOne();
        pump = p;
    }

    /// <summary>Runs f on the UI thread. A window left open blocks it: after 30 s every modal box
    /// is closed and the test fails with their texts instead of hanging the run.</summary>
    public static T Run<T>(Func<T> f)
    {
        if (!pump.InvokeRequired) return f();
        var r = pump.BeginInvoke(f);
        if (!r.AsyncWaitHandle.WaitOne(30000))
        {
            var texts = new List<string>();
            pump.BeginInvoke(new Action(() =>
            {
                foreach (var box in Application.OpenForms.OfType<Form>().Where(m => m.Modal).ToList()) { texts.Add(box.GetType().Name == "MessageBoxForm" ? Text(box) : box.Text); box.DialogResult = DialogResult.Cancel; }
            }));
            r.AsyncWaitHandle.WaitOne(5000);
            throw new TimeoutException("UI thread blocked by: " + string.Join(" | ", texts));
        }
        return (T)pump.EndInvoke(r);
    }
    public static void Run(Action a) { Run<object>(() => { a(); return null; }); }

    static Form Box() { return Application.OpenForms.OfType<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm" && f.Visible); }
    public static string Text(Form box) { return (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box); }

    /// <summary>Runs a on the UI thread, answers every message box it shows with answer(text)
    /// and returns their texts once a has returned.</summary>
    public static List<string> Answer(Action a, Func<string, DialogResult> answer = null, int ms = 20000)
    {
        var texts = new List<string>();
        var done = pump.BeginInvoke(a);
        var sw = Stopwatch.StartNew();
        while (!done.IsCompleted)
        {
            Assert.True(sw.ElapsedMilliseconds < ms, "UI action did not finish; messages: " + string.Join(" | ", texts));
            Run(() =>
            {
                var box = Box();
                if (box == null) return;
                texts.Add(Text(box));
                box.DialogResult = answer == null ? DialogResult.OK : answer(Text(box));
            });
            Thread.Sleep(50);
        }
        pump.EndInvoke(done);
        return texts;
    }

    /// <summary>Waits for a message box shown by the form on its own (timer, network reply), answers it.</summary>
    public static string WaitMessage(Func<string, bool> match, DialogResult answer = DialogResult.OK, int ms = 20000)
    {
        string text = null;
        Wait(() => Run(() =>
        {
            var box = Box();
            if (box == null) return false;
            text = Text(box);
            box.DialogResult = match(text) ? answer : DialogResult.OK;
            return match(text);
        }), ms, "message box");
        return text;
    }

    public static void Wait(Func<bool> cond, int ms = 20000, string what = "condition")
    {
        var sw = Stopwatch.StartNew();
        while (!cond())
        {
            Assert.True(sw.ElapsedMilliseconds < ms, "timed out waiting for " + what);
            Thread.Sleep(100);
        }
    }
}

/// <summary>The console as a user starts it, in a folder of its own (its working directory).</summary>
sealed class App : IDisposable
{
    public server.Server F;
    public readonly string Dir;

    public App(string machineTxt = null)
    {
        Dir = Path.Combine(Path.GetTempPath(), "console-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Dir);
        if (machineTxt != null) File.WriteAllText(Path.Combine(Dir, "machine.txt"), machineTxt);
        Ui.Run(() =>
        {
            Environment.CurrentDirectory = Dir;
            F = new server.Server();
            F.Show();
            F.FormClosing += (s, e) => EndConnections();
        });
    }

    /// <summary>Close and Thread.Abort do not wake a receive thread blocked on its box socket under Mono, and
    /// such a thread would later read from the next console's socket that reuses the descriptor: a closing
    /// console's connections are ended first, as a box that goes away ends them.</summary>
    List<object> EndConnections()
    {
        var slots = ((Array)Member("ClientInfos").GetValue(F)).Cast<object>().Where(s => s != null).ToList();
        foreach (var s in slots)
            foreach (var n in new[] { "skOwnMyclientSocket", "skOwnMergeappSocket" })
                try { ((System.Net.Sockets.Socket)Slot(s, n))?.Shutdown(System.Net.Sockets.SocketShutdown.Both); } catch (Exception) { }
        return slots;
    }
    static object Slot(object slot, string field) { return slot.GetType().GetField(field).GetValue(slot); }

    public T C<T>(string name) where T : Control { return Ui.Run(() => (T)F.Controls.Find(name, true).Single()); }
    public object Get(string field) { return Ui.Run(() => Member(field).GetValue(F)); }
    public void Set(string field, object value) { Ui.Run(() => Member(field).SetValue(F, value)); }
    static FieldInfo Member(string field) { return typeof(server.Server).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public); }
    public object Call(string method, params object[] args)
    {
        return Ui.Run(() => typeof(server.Server).GetMethods(BindingFlags.NonPublic | BindingFlags.Instance)
            .Single(m => m.Name == method && m.GetParameters().Length == args.Length).Invoke(F, args));
    }
    /// <summary>Clicks a control as a user does, answering the message boxes it opens.</summary>
    public List<string> Click(string name, Func<string, DialogResult> answer = null)
    {
        var c = C<Control>(name);
        return Ui.Answer(() => { if (c is Button) ((Button)c).PerformClick(); else Raise(c, "OnClick", EventArgs.Empty); }, answer);
    }
    /// <summary>Raises a control's own event (OnXxx) where a click cannot be performed.</summary>
    public static void Raise(Control c, string onMethod, EventArgs e)
    {
        c.GetType().GetMethod(onMethod, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e.GetType() }, null).Invoke(c, new object[] { e });
    }
    public string Local(string relative) { return Path.Combine(Dir, relative.Replace('\\', '/')); }

    public void Dispose()
    {
        // Ended again on each look: a box that answers discovery meanwhile gets a new connection.
        Ui.Wait(() => EndConnections().All(s => !(Slot(s, "tdOwnThreadReceive") is Thread t) || !t.IsAlive), 10000, "receive threads to end");
        Ui.Run(() =>
        {
            F.Close();
            var udp = Member("udp").GetValue(F);
            if (udp != null) udp.GetType().GetMethod("TurnOff").Invoke(udp, null);
        });
    }
}

/// <summary>The box stand-in of stubs/box: a master (box1, 127.0.0.2) and two channel boxes.</summary>
static class Boxes
{
    public static readonly string Root = Path.Combine(Path.GetTempPath(), "boxes-" + Guid.NewGuid().ToString("N"));
    public static string Log { get { return Path.Combine(Root, "box.log"); } }
    static Process proc;

    public static void Start()
    {
        if (proc != null) return;
        // A stand-in of an earlier run lives on for a moment and shares the boxes' ports (Mono's listeners reuse
        // addresses): wait for it to go.
        for (int ms = 0; ms < 15000 && Directory.GetDirectories("/proc").Any(d => Cmdline(d).Contains("box.exe")); ms += 100) Thread.Sleep(100);
        Directory.CreateDirectory(Root);
        string exe = Path.GetFullPath(Path.Combine(new Uri(typeof(Boxes).Assembly.CodeBase).LocalPath, "../../../../../stubs/box/bin/Debug/net48/box.exe"));
        proc = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" --boxes 3 --restart-seconds 3 --root \"" + Root + "\" --log \"" + Log + "\" --parent " + Process.GetCurrentProcess().Id)
        { UseShellExecute = false, RedirectStandardOutput = true });
        proc.OutputDataReceived += (s, e) => { };
        proc.BeginOutputReadLine();
        Ui.Wait(() => System.IO.File.Exists(Log) || Directory.Exists(Path.Combine(Root, "box3")), 20000, "box stand-in");
    }

    static string Cmdline(string proc) { try { return System.IO.File.ReadAllText(Path.Combine(proc, "cmdline")); } catch (Exception) { return ""; } }
    public static string BoardFile(int box, string boardPath) { return Path.Combine(Root, "box" + box) + boardPath; }
    public static string LogText() { using (var s = new FileStream(Log, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)) return new StreamReader(s).ReadToEnd(); }
}
