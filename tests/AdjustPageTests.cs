/*
 * Drives the adjust page through its radio buttons, buttons, checkbox and injected hotkey
 * messages, and checks the adjust frames that box1 writes to the shared box log. Each test opens
 * the page with AdjustPage and takes a Mark, which is the log's current length. It then acts and
 * calls Frames to wait for the adjust lines logged after that mark. Expected lines are built by F.
 * Mode numbers come from the app's own private static fields, read by reflection, so the
 * expectations follow the app's constants. Hotkey and Key bypass Windows and call WndProc directly
 * on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

public class AdjustPageTests
{
    /// <summary>
    /// MasterMac must match the machine line written into the App config in AdjustPage; MasterIp is
    /// how the machine list and the ClientInfos slots identify that box.
    /// </summary>
    const string MasterMac = "02:00:00:00:00:01", MasterIp = "127.0.0.2";

    [Fact]
    public void ModeRadios_SendTheirModeToTheMaster()
    {
        using (var app = AdjustPage())
        {
            // The mark is taken after the page is open, so only frames caused by the clicks below
            // are counted.
            int mark = Mark();
            // The order matters because Frames is compared in sequence; None is clicked last so
            // the density buttons carry their None labels when they are read next.
            var modes = new[] { "Full", "Line", "Point", "area", "aberration", "width", "light", "chromatic", "shade", "None" };
            foreach (var m in modes) app.Click("radioButton_" + m);
            var alpha = new[] { "hor_add", "hor_dec", "ver_add", "ver_dec" }.Select(b => Text(app, "button_density_" + b)).ToList();
            // The setup radios send key 'g' with a Spec mode, not 'm', as the expected list below
            // shows.
            foreach (var m in new[] { "setupversion", "setupdata", "setupchannel", "setupclear" }) app.Click("radioButton_" + m);

            // Mode capitalises only the first letter, so "area" looks up g_nDebugMode_Area and
            // "None" looks up g_nDebugMode_None.
            var expected = modes.Select(m => F(Mode(m), 'm', 0))
                .Concat(new[] { "SpecInfo", "SpecData", "SpecCapture", "None" }.Select(m => F(Mode(m), 'g', 0)));
            // 14 frames: ten mode radios followed by four setup radios.
            Assert.Equal(expected, Frames(mark, 14));
            Assert.Equal(4, alpha.Distinct().Count());   // None relabels the four density buttons as four Alpha controls
        }
    }

    [Fact]
    public void AdjustButtons_SendTheirKeysToTheMaster()
    {
        using (var app = AdjustPage())
        {
            // Each "button:kp" token expects key k with the single-digit param p; for example
            // "move_up:i4" in Point mode expects key 'i' with param 4.
            Press(app, "Point", "move_up:i4 move_left:j4 move_right:l4 move_down:k4 ctrl_up:i6 ctrl_left:j6 ctrl_right:l6 ctrl_down:k6 "
                + "sel_up:w0 sel_down:s0 sel_left:a0 sel_right:d0 density_hor_add:j0 density_hor_dec:i0 density_ver_add:k0 density_ver_dec:o0 "
                + "Screen_prev:e0 Screen_next:r0");
            // The same density_hor_dec button sends '@' in Full mode, where it sent 'i' in Point
            // mode; "rotate_4:-0" expects key '-' with param 0.
            Press(app, "Full", "rotate_0:50 rotate_1:70 rotate_2:60 rotate_3:80 rotate_4:-0 density_hor_add:j0 density_hor_dec:@0");
            // In None mode the four density buttons send the digit keys '1' to '4'.
            Press(app, "None", "density_hor_add:20 density_hor_dec:10 density_ver_add:40 density_ver_dec:30");
        }
    }

    [Fact]
    public void SaveResetReload_SendTheirCommandsToTheMaster()
    {
        using (var app = AdjustPage())
        {
            app.Click("radioButton_Line");
            int mark = Mark();
            foreach (var b in new[] { "Save", "Reset", "Reload" }) app.Click("button_" + b);
            // saveParam is 3 only when the Save button carries its save-all label, and 0
            // otherwise; the next assertion pins the save-all case.
            int saveParam = Text(app, "button_Save") == "保存所有参数(ctrl+shift+c)" ? 3 : 0;
            Assert.Equal(3, saveParam);   // the stand-in's master reports useType 110, a true master: save all
            // Save sends 'c' with saveParam, while Reset ('z') and Reload ('b') both send param 1.
            Assert.Equal(new[] { F(2, 'c', saveParam), F(2, 'z', 1), F(2, 'b', 1) }, Frames(mark, 3));
        }
    }

    [Fact]
    public void Hotkeys_WalkTheModeRingAndSendTheirKeys()
    {
        using (var app = AdjustPage())
        {
            // Starting from None makes the next-mode hotkey land on Full, which checks the wrap at
            // that end of the ring.
            app.Click("radioButton_None");
            int mark = Mark();
            Hotkey(app, 100);   // M: next mode
            Assert.True(Checked(app, "radioButton_Full"));
            Hotkey(app, 101);   // Shift+M: previous
            Hotkey(app, 101);   // wraps from None to shade
            Assert.True(Checked(app, "radioButton_shade"));
            foreach (int id in new[] { 127, 102, 118, 167 }) Hotkey(app, id);   // D1 layer -1, A, C save, Space
            // Trace: next gives mode 1 (Full), previous gives 0 (None), previous again gives 9
            // (shade). Each of these ring steps sends an 'm' frame. The four key hotkeys then send
            // '5', 'a', 'c' and '-' in mode 9.
            Assert.Equal(new[] { F(1, 'm', 0), F(0, 'm', 0), F(9, 'm', 0), F(9, '5', 0), F(9, 'a', 0), F(9, 'c', 0), F(9, '-', 0) }, Frames(mark, 7));
        }
    }

    [Fact]
    public void HotkeysAndTheirButtonTwins_SendTheSameFrames()
    {
        using (var app = AdjustPage())
        {
            app.Click("radioButton_Line");
            // Each hotkey id is paired with the button whose frame it must repeat; the
            // dictionary's key order and value order are the same, so the two runs line up frame
            // by frame.
            var twins = new Dictionary<int, string> { { 110, "move_left" }, { 111, "move_right" }, { 112, "move_up" }, { 113, "move_down" },
                { 114, "density_hor_dec" }, { 115, "density_hor_add" }, { 116, "density_ver_dec" }, { 117, "density_ver_add" },
                { 119, "Reload" }, { 120, "Reset" }, { 121, "Screen_prev" }, { 122, "Screen_next" } };
            int mark = Mark();
            foreach (int id in twins.Keys) Hotkey(app, id);
            // The hotkey frames become the expectation for the button run.
            var byKey = Frames(mark, twins.Count);
            mark = Mark();
            foreach (string b in twins.Values) app.Click("button_" + b);
            Assert.Equal(byKey, Frames(mark, twins.Count));
            // This also catches the case where both runs are short by the same frames, because
            // Frames returns early after 20 s.
            Assert.Equal(twins.Count, byKey.Count);
        }
    }

    [Fact]
    public void BigMoveAndRotateType_ChangeTheSentParamAndKeys()
    {
        using (var app = AdjustPage())
        {
            app.Click("radioButton_Full");
            int mark = Mark();
            // Trace in Full mode (1): a plain move sends 'i' 4, a big move sends 'i' 5, and hotkey
            // 112 clears big move and sends 'i' 4. rotate_0 sends '5', and after rotate_type it
            // sends '%'. chromatic sends 'm' 8, and hotkey 127 then sends '5' in mode 8.
            app.Click("button_move_up");
            app.Click("checkBox_bigmove");
            Assert.Equal("上(shift+↑)", Text(app, "button_move_up"));
            app.Click("button_move_up");
            Hotkey(app, 112);   // ↑ leaves big move first
            Assert.False(Checked(app, "checkBox_bigmove"));
            Assert.Equal("上(↑)", Text(app, "button_move_up"));
            app.Click("button_rotate_0");
            app.Click("button_rotate_type");
            Assert.Equal("绕左上角旋转(shift+5)", Text(app, "button_rotate_0"));
            app.Click("button_rotate_0");
            app.Click("radioButton_chromatic");
            Hotkey(app, 127);   // the layer key turns the rotate type back before it sends '5'
            Assert.Equal("绕左上角旋转(5)", Text(app, "button_rotate_0"));
            Assert.Equal(new[] { F(1, 'i', 4), F(1, 'i', 5), F(1, 'i', 4), F(1, '5', 0), F(1, '%', 0), F(8, 'm', 0), F(8, '5', 0) }, Frames(mark, 7));
        }
    }

    [Fact]
    public void LeavingTheAdjustPage_AsksAboutUnsavedBlendChanges()
    {
        using (var app = AdjustPage())
        {
            const string question = "融合参数已修改但未保存，确定要离开吗？";
            app.Click("radioButton_Line");
            app.Click("button_move_up");
            // A move marks the blend parameters as changed; answering Cancel keeps the adjust
            // group box shown.
            Assert.Equal(new[] { question }, app.Click("pictureBox_machine", t => DialogResult.Cancel));
            Assert.True(Visible(app, "groupBox_Adjust"));
            // Saving clears the changed flag, so leaving afterwards shows no question.
            app.Click("button_Save");
            Assert.Empty(app.Click("pictureBox_machine"));
            Assert.True(Visible(app, "groupBox_machinelist_group"));

            app.Click("pictureBox_adjust");
            app.Click("button_Reset");
            // Reset marks the parameters changed again; when no answer function is given the page
            // still switches, so the default answer lets the user leave.
            Assert.Equal(new[] { question }, app.Click("pictureBox_machine"));
            Assert.True(Visible(app, "groupBox_machinelist_group"));
            // The flag is still set after leaving, so closing asks the same question; Cancel
            // leaves the window on the machine list.
            Assert.Equal(new[] { question }, app.Click("pictureBox_topright_icon_close", t => DialogResult.Cancel));
            Assert.True(Visible(app, "groupBox_machinelist_group"));
        }
    }

    [Fact]
    public void Guards_NoGroupOrNoMachine_SendNothing_OfflineMaster_SaysSo()
    {
        // Boxes is started here because this test builds its own App instead of using AdjustPage.
        Boxes.Start();
        string empty = "empty-" + Guid.NewGuid().ToString("N").Substring(0, 8), offline = "off-" + Guid.NewGuid().ToString("N").Substring(0, 8);
        // The config holds two groups: the first has no machines, and the second holds one machine
        // line that is expected to be reported offline.
        using (var app = new App("[p]\r\n[," + empty + "]\r\n[," + offline + "]\r\n0,02:00:00:00:00:09\r\n"))
        {
            int mark = Mark();
            var label = app.C<Label>("label_info");
            app.Click("pictureBox_adjust");
            // With no group selected, the actions show no message box and only set the info label.
            Assert.Empty(TryAll(app, "Full"));
            Assert.Equal("请选择一个包厢！", Ui.Run(() => label.Text));

            app.Click("pictureBox_machine");
            Select(app, empty);
            app.Click("pictureBox_adjust");
            Assert.Empty(TryAll(app, "Line"));
            Assert.Equal("请至少添加一台机器！", Ui.Run(() => label.Text));

            app.Click("pictureBox_machine");
            Select(app, offline);
            app.Click("pictureBox_adjust");
            // Only two of the four actions show the offline message; the other two report nothing.
            Assert.Equal(new[] { "主控不在线！", "主控不在线！" }, TryAll(app, "Point"));
            // The pause gives any late frame time to reach the log before the final check that
            // none arrived.
            Thread.Sleep(1000);
            Assert.Empty(Adjust(mark));
        }
    }

    [Fact]
    public void MasterWithoutItsAdjustConnection_SaysTheConnectionFailed()
    {
        using (var app = AdjustPage())
        {
            int mark = Mark();
            // ClientInfos is read from the form by reflection; the master's slot is the one whose
            // szOwnIp equals MasterIp.
            var slot = ((Array)app.Get("ClientInfos")).Cast<object>().First(c => MasterIp.Equals(Field(c, "szOwnIp").GetValue(c)));
            var socket = (IDisposable)Field(slot, "skOwnMergeappSocket").GetValue(slot);
            // The field is cleared on the UI thread before the socket is disposed, so the app
            // never sees a closed socket in the slot.
            Ui.Run(() => Field(slot, "skOwnMergeappSocket").SetValue(slot, null));   // as when the box refuses its adjust port
            socket.Dispose();
            const string failed = "连接失败，请重启PC控制台或者重启板卡！";
            Assert.Equal(new[] { failed }, app.Click("radioButton_Full"));
            // Both the button and the ↑ hotkey report the failed connection, and neither sends a
            // frame.
            Assert.Equal(new[] { failed, failed }, app.Click("button_move_up").Concat(Hotkey(app, 112)));
            Thread.Sleep(1000);
            Assert.Empty(Adjust(mark));
        }
    }

    [Fact]
    public void SceneEditorKeys_MoveAndDeleteTheSelectedWindow()
    {
        string grp = "scene-" + Guid.NewGuid().ToString("N").Substring(0, 8);
        // The group has no machines; the scene editor needs no box for these keys.
        using (var app = new App("[p]\r\n[," + grp + "]\r\n"))
        {
            Select(app, grp);
            app.Click("pictureBox_mode");
            app.Click("Button_newwindow");
            var pic = app.C<PictureBox>("pictureBox_video0");
            var x = app.C<TextBox>("textBox_x");
            // A left press and release on the new video window selects it, so the arrow keys act
            // on it.
            Ui.Run(() => { App.Raise(pic, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 20, 20, 0)); App.Raise(pic, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 20, 20, 0)); });
            // The window's position and the x text box are recorded before the keys are sent.
            var before = Ui.Run(() => new { pic.Left, pic.Top, X = int.Parse(x.Text) });
            Key(pic, Keys.Left);
            Key(pic, Keys.Down);
            // Each arrow key moves the window by one pixel: Left decreases Left and Down increases
            // Top, and the x box falls with it.
            Assert.Equal(before.Left - 1, Ui.Run(() => pic.Left));
            Assert.Equal(before.Top + 1, Ui.Run(() => pic.Top));
            Assert.True(Ui.Run(() => int.Parse(x.Text)) < before.X);
            Key(pic, Keys.Delete);
            // Delete hides the selected window.
            Assert.False(Ui.Run(() => pic.Visible));
        }
    }


    // ---- helpers ----

    /// <summary>The console with a group holding only the stand-in's master (room state 4), selected, on the adjust page.</summary>
    static App AdjustPage()
    {
        // The boxes must be running before the App is built, so the master can be found.
        Boxes.Start();
        string grp = "adj-" + Guid.NewGuid().ToString("N").Substring(0, 8);
        int mark = Mark();
        // The config is a project line, a group header named grp, and the machine line
        // "0,MasterMac".
        var app = new App("[p]\r\n[," + grp + "]\r\n0," + MasterMac + "\r\n");
        var found = app.C<ListView>("listView_machinelist_back");
        // Waits up to 20 s for the machine list to show MasterIp with "0" in sub-item 2.
        Ui.Wait(() => Ui.Run(() => found.Items.Cast<ListViewItem>().Any(i => i.Text == MasterIp && i.SubItems[2].Text == "0")), 20000, "master found");
        // Then waits for box1's log line reporting the connection on port 22891. Without that
        // connection no adjust frame would reach the log.
        Ui.Wait(() => Boxes.LogText().Substring(mark).Split('\n').Any(l => l.Contains("box1 connected") && l.Contains("port 22891")), 5000, "the master's adjust port connected (no other box stand-in on the ports?)");
        Select(app, grp);
        app.Click("pictureBox_adjust");
        return app;
    }

    static void Select(App app, string group)
    {
        var tree = app.C<TreeView>("TreeView_machinegroup");
        // Single throws if the name is missing or repeated, so each test uses a Guid-based group
        // name.
        Ui.Run(() => tree.SelectedNode = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == group));
    }

    /// <summary>A mode radio, Save, a move button and the ↑ hotkey; returns the messages they show.</summary>
    static List<string> TryAll(App app, string radio)
    {
        var texts = app.Click("radioButton_" + radio);
        texts.AddRange(app.Click("button_Save"));
        texts.AddRange(app.Click("button_move_up"));
        texts.AddRange(Hotkey(app, 112));
        return texts;
    }

    /// <summary>Chooses the mode, clicks each "button:keyparam" in turn and checks the frames the master got.</summary>
    static void Press(App app, string radio, string buttons)
    {
        app.Click("radioButton_" + radio);
        int mark = Mark();
        var list = buttons.Split(' ');
        foreach (var b in list) app.Click("button_" + b.Split(':')[0]);
        // "b.Split(':')[1][1] - '0'" turns the digit after the key character into the param, so
        // only one-digit params can be expressed; "density_hor_add:20" gives key '2' with param 0.
        Assert.Equal(list.Select(b => F(Mode(radio), b.Split(':')[1][0], b.Split(':')[1][1] - '0')), Frames(mark, list.Length));
    }

    static int Mode(string radio)
    {
        // A missing field makes GetField return null, and the following GetValue call then throws.
        string name = "g_nDebugMode_" + char.ToUpper(radio[0]) + radio.Substring(1);
        return (int)typeof(server.Server).GetField(name, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
    }

    /// <summary>
    /// Builds the exact log text, with the key given both as a number and as a character: F(1, 'i',
    /// 4) gives "box1 Adjust mode 1 key 105 'i' param 4".
    /// </summary>
    static string F(int mode, char key, int param) { return "box1 Adjust mode " + mode + " key " + (int)key + " '" + key + "' param " + param; }

    static FieldInfo Field(object o, string name) { return o.GetType().GetField(name); }
    static string Text(App app, string name) { var c = app.C<Control>(name); return Ui.Run(() => c.Text); }
    static bool Visible(App app, string name) { var c = app.C<Control>(name); return Ui.Run(() => c.Visible); }
    static bool Checked(App app, string name)
    {
        var c = app.C<Control>(name);
        return Ui.Run(() => c is RadioButton ? ((RadioButton)c).Checked : ((CheckBox)c).Checked);
    }

    /// <summary>
    /// A mark is a character offset into the log text, so Adjust can Substring from it.
    /// </summary>
    static int Mark() { return Boxes.LogText().Length; }

    static List<string> Adjust(int from)
    {
        // Everything before "box1 Adjust" is cut off, and Trim removes the trailing '\r' left by
        // splitting on '\n'.
        return Boxes.LogText().Substring(from).Split('\n').Where(l => l.Contains("box1 Adjust "))
            .Select(l => l.Substring(l.IndexOf("box1 Adjust")).Trim()).ToList();
    }

    /// <summary>The adjust frames box1 logged since from, once at least count are there (or 20 s passed), and a moment for strays.</summary>
    static List<string> Frames(int from, int count)
    {
        // Polls every 100 ms until count lines have arrived or 20 s have passed. The extra 300 ms
        // lets unexpected extra frames show up, so the equality checks can fail on them.
        for (int ms = 0; Adjust(from).Count < count && ms < 20000; ms += 100) Thread.Sleep(100);
        Thread.Sleep(300);
        return Adjust(from);
    }

    /// <summary>Delivers WM_HOTKEY with the hotkey id to the form's WndProc, as Windows would.</summary>
    static List<string> Hotkey(App app, int id)
    {
        return Ui.Answer(() =>
        {
            // wParam carries the hotkey id and lParam is zero.
            var m = Message.Create(app.F.Handle, 0x0312, (IntPtr)id, IntPtr.Zero);
            // The call runs on the UI thread inside Ui.Answer, so any message boxes it shows are
            // answered and their texts returned.
            typeof(server.Server).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(app.F, new object[] { m });
        });
    }

    /// <summary>A key released on a control: WM_KEYUP through its WndProc (the form previews it).</summary>
    static void Key(Control c, Keys k)
    {
        Ui.Run(() =>
        {
            var m = Message.Create(c.Handle, 0x0101, (IntPtr)k, IntPtr.Zero);
            // The base Control.WndProc is invoked through reflection, because it is protected.
            typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { m });
        });
    }
}
