/*
 * Drives the console's setup, fetch, copy and restart buttons through its UI against the simulated
 * boxes from Boxes.Start, then checks the returned dialog texts, the group's local
 * merge_setup.txt, the file on box1 and the box log. Each test builds an App from a machine text
 * of uniquely named groups, waits in Ready for discovery, selects a group in the tree and clicks a
 * button. An empty result from Click means no dialog was raised. Log checks first take the log
 * length as a mark and then read only the text after it, so entries from earlier tests cannot
 * match.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

public class SetupTests
{
    /// <summary>
    /// M2 and M3 are the boxes whose two outputs carry the channels, as the "-1"/"-2" suffixes
    /// show; Board is the path of the setup file on a box.
    /// </summary>
    const string M1 = "02:00:00:00:00:01", M2 = "02:00:00:00:00:02", M3 = "02:00:00:00:00:03", Board = "/data/merge/merge_setup.txt";
    const string NoMaster = "你添加的机器中没有主控，请查证，如果你确保已将双通道设为4K播放器，可以重新打开PC控制台或重启机顶盒！";
    /// <summary>
    /// Role 0 is the master on M1 and roles 1-4 are channels on the outputs of M2 and M3;
    /// Full.Skip(1) drops only the master line.
    /// </summary>
    static readonly string[] Full = { "0," + M1, "1," + M2 + "-1", "2," + M2 + "-2", "3," + M3 + "-1", "4," + M3 + "-2" };

    /// <summary>
    /// Eight random hex digits, so groups from different tests never share a tree node or a
    /// mergeuser folder.
    /// </summary>
    static string Name() { return "g" + Guid.NewGuid().ToString("N").Substring(0, 8); }
    /// <summary>
    /// Builds a group section with CRLF line ends; G("g1", "0,m") gives "[,g1]\r\n0,m\r\n", and
    /// G("g1") gives only the header, which is an empty group.
    /// </summary>
    static string G(string name, params string[] lines) { return "[," + name + "]\r\n" + string.Concat(lines.Select(l => l + "\r\n")); }
    /// <summary>
    /// Boxes are started before the App exists, so discovery can find them while Ready waits.
    /// </summary>
    static App Open(params string[] groups) { Boxes.Start(); return Ready(new App("[p]\r\n" + string.Concat(groups))); }

    /// <summary>Waits until the console has found the three boxes and learnt that box1 is a master.</summary>
    static App Ready(App app)
    {
        var back = app.C<ListView>("listView_machinelist_back");
        // Both conditions are read inside Ui.Run because the ListView belongs to the UI thread; a
        // count of three alone would pass before box1's item is named.
        Ui.Wait(() => Ui.Run(() => back.Items.Count == 3 && back.Items.Cast<ListViewItem>().Any(i => i.Name == "0,127.0.0.2")), 20000, "the three boxes");
        return app;
    }

    static void Select(App app, string grp)
    {
        var tree = app.C<TreeView>("TreeView_machinegroup");
        // Single throws if the group is missing or appears twice, which the unique names from Name
        // rule out.
        Ui.Run(() => tree.SelectedNode = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == grp));
    }

    /// <summary>listView_group rows as "role|mac|在线/离线".</summary>
    static string[] Rows(App app)
    {
        var lv = app.C<ListView>("listView_group");
        // Column 2 holds the mac with its output suffix and column 3 the online state, so every
        // row needs at least four subitems.
        return Ui.Run(() => lv.Items.Cast<ListViewItem>().Select(i => i.Text + "|" + i.SubItems[2].Text + "|" + i.SubItems[3].Text).ToArray());
    }

    static string Local(App app, string grp, string file = "merge_setup.txt") { return app.Local(@"mergeuser\" + grp + @"\" + file); }
    static string Log(int from) { return Boxes.LogText().Substring(from); }
    static void WaitLog(int from, string text) { Ui.Wait(() => Log(from).Contains(text), 20000, text); }

    [Fact]
    public void SendSetup_WritesTheGroupFile_PutsItOnTheMaster_WhichRestartsAndGoesOffline()
    {
        string grp = Name();
        // Roles "3x4" and "4x3" add captures; as the expected file shows, output suffixes drop by
        // one and captures too, so "3x4" on M3-1 becomes "disp2=M3-0-capture:3".
        using (var app = Open(G(grp, "0," + M1, "1," + M2 + "-1", "2," + M2 + "-2", "3x4," + M3 + "-1", "4x3," + M3 + "-2")))
        {
            Select(app, grp);
            // Deleting the board copy first means the later read can only pass if this send wrote
            // it.
            File.Delete(Boxes.BoardFile(1, Board));
            int mark = Boxes.LogText().Length;
            Assert.Empty(app.Click("button_setup_over"));
            // Four channels in a 2x2 layout give TotalNum=4; the master line comes before the disp
            // lines in role order.
            string expected = "[base]\r\nusetype=101\r\ndispFormat0=1080p\r\ndispFormat1=1080p\r\n\r\n[capture]\r\nLayout_XCnt=2\r\nLayout_YCnt=2\r\nTotalNum=4\r\nSortType=0\r\nmaster=" + M1
                + "\r\ndisp0=" + M2 + "-0\r\ndisp1=" + M2 + "-1\r\ndisp2=" + M3 + "-0-capture:3\r\ndisp3=" + M3 + "-1-capture:2\r\n\r\n";
            Assert.Equal(expected, File.ReadAllText(Local(app, grp)));
            // The restart is awaited first; the PutFile line must then report expected.Length
            // bytes, which equals the byte count only because the text is ASCII.
            WaitLog(mark, "box1 RestartApp (flag 1)");
            Assert.Contains("box1 PutFile " + Board + " " + expected.Length + " bytes written", Log(mark));
            Assert.Equal(expected, File.ReadAllText(Boxes.BoardFile(1, Board)));
            Ui.Wait(() => Rows(app)[0] == "主控|" + M1 + "|离线", 20000, "the master offline after its restart");
            // Waiting for the master to return keeps the next test from starting while box1 is
            // still restarting.
            WaitLog(mark, "box1 back after restart");
        }
    }

    [Fact]
    public void SendSetup_RefusesTwoMastersNoMasterAndAWrongScreenCount_WritingNothing()
    {
        Boxes.Start();
        string prop = Boxes.BoardFile(2, "/data/property/persist.midenex.merge.useType"), grp = Name();
        // The value 110 in box2's useType property makes box2 report as a second master; the
        // finally block removes it so later tests again see one master.
        File.WriteAllText(prop, "110\n");
        try
        {
            using (var app = Open(G(grp, Full)))
            {
                var back = app.C<ListView>("listView_machinelist_back");
                Ui.Wait(() => Ui.Run(() => back.Items.Cast<ListViewItem>().Any(i => i.Name == "0,127.0.0.3")), 20000, "box2 as a second master");
                Select(app, grp);
                var info = app.C<Label>("label_master_info");
                // The label already warns about two masters before any click.
                Assert.Equal("内有两个主控设备，请验证！", Ui.Run(() => info.Text));
                Assert.Equal(new[] { "你添加的机器中有两个以上的主控，请查证！" }, app.Click("button_setup_over"));
                Assert.False(File.Exists(Local(app, grp)));
            }
        }
        finally { File.Delete(prop); }
        grp = Name();
        using (var app = Open(G(grp, Full.Skip(1).ToArray())))
        {
            Select(app, grp);
            Assert.Equal(new[] { NoMaster }, app.Click("button_setup_over"));
            Assert.False(File.Exists(Local(app, grp)));
        }
        grp = Name();
        using (var app = Open(G(grp, Full)))
        {
            Select(app, grp);
            var n = app.C<TextBox>("textBox_screennum");
            // A non-numeric count makes the click return no dialog; the file check after the
            // second click shows that it wrote nothing either.
            Ui.Run(() => n.Text = "x");
            Assert.Empty(app.Click("button_setup_over"));
            Ui.Run(() => n.Text = "6");
            // Six does not match the four channels in Full, so the send is refused.
            Assert.Equal(new[] { "通道数和已设置完毕的通道数不符，请重新配置！" }, app.Click("button_setup_over"));
            Assert.False(File.Exists(Local(app, grp)));
        }
    }

    [Fact]
    public void FetchSetup_RebuildsTheGroupFromTheBoardFile()
    {
        Boxes.Start();
        // Outputs here are 1-based and capture 0 means none; lines() writes both minus one, so
        // (M3, 2, 4) becomes "disp1=M3-1-capture:3".
        var disp = new[] { (mac: M2, output: 1, capture: 0), (mac: M3, output: 2, capture: 4), (mac: M3, output: 1, capture: 0), (mac: M2, output: 2, capture: 2) };
        Func<string> lines = () => string.Concat(disp.Select((d, i) => "disp" + i + "=" + d.mac + "-" + (d.output - 1) + (d.capture > 0 ? "-capture:" + (d.capture - 1) : "") + "\r\n")) + "\r\n";
        // Expected rows: the master first, then one "通道NN" row per disp line, numbered from 01,
        // with the 1-based output.
        Func<string[]> rows = () => new[] { "主控|" + M1 + "|在线" }.Concat(disp.Select((d, i) => "通道" + (i + 1).ToString("D2") + "|" + d.mac + "-" + d.output + "|在线")).ToArray();
        string head = "[base]\r\nusetype=101\r\ndispFormat0=720p\r\ndispFormat1=720p\r\n\r\n[capture]\r\nLayout_XCnt=2\r\nLayout_YCnt=2\r\nTotalNum=4\r\nSortType=0\r\n", text = head + "master=" + M1 + "\r\n" + lines();
        File.WriteAllText(Boxes.BoardFile(1, Board), text);
        string grp = Name();
        using (var app = Open(G(grp, "0," + M1)))
        {
            Select(app, grp);
            // A request that fails before it is sent (a file stands where the group's folder goes) does not block the next one.
            string folder = app.Local(@"mergeuser\" + grp);
            Directory.CreateDirectory(Path.GetDirectoryName(folder));
            // A file standing where the group folder should be makes the first fetch fail locally;
            // deleting it shows that the second fetch still runs.
            File.WriteAllText(folder, "");
            Assert.Empty(app.Click("button_setupfromboard"));
            File.Delete(folder);
            Assert.Empty(app.Click("button_setupfromboard"));
            // The fetch completes after Click returns, so the test waits for all five rows before
            // comparing.
            Ui.Wait(() => Rows(app).Length == 5, 20000, "the rebuilt group");
            Assert.Equal(rows(), Rows(app));
            Assert.Equal(text, File.ReadAllText(Local(app, grp)));
            var tree = app.C<TreeView>("TreeView_machinegroup");
            Assert.Equal(0, Ui.Run(() => tree.Nodes[0].Nodes.Count));
            // Node tags rebuild the roles: "0" for the master, then the channel number with "x"
            // and the 1-based capture, so (M3, 2, 4) as the second entry gives "2x4".
            Assert.Equal(new[] { "0" }.Concat(disp.Select((d, i) => (i + 1) + (d.capture > 0 ? "x" + d.capture : ""))),
                Ui.Run(() => tree.Nodes.Cast<TreeNode>().Single(t => t.Text == grp).Nodes.Cast<TreeNode>().Select(t => (string)t.Tag).ToArray()));
            var size = app.C<ComboBox>("comboBox_screensize");
            var info = app.C<Label>("label_info");
            // The head uses 720p, which the console shows as index 1 of the size box; the hidden
            // info label means the group has nothing missing.
            Assert.Equal(1, Ui.Run(() => size.SelectedIndex));
            Assert.False(Ui.Run(() => info.Visible));

            // A board file without a master line: the group's first box stays the master and the displays are read all the same.
            disp = disp.Reverse().ToArray();
            File.WriteAllText(Boxes.BoardFile(1, Board), head + lines());
            Assert.Empty(app.Click("button_setupfromboard"));
            Ui.Wait(() => Rows(app).Skip(1).FirstOrDefault() == "通道01|" + M2 + "-2|在线", 20000, "the group rebuilt from the file without a master");
            Assert.Equal(rows(), Rows(app));
        }
    }

    [Fact]
    public void SetupFile_RoundTrip_TheSentFileReloadsOnReopen_AndMatchesTheBoard()
    {
        string grp = Name(), sent, dir;
        using (var app = Open(G(grp, Full)))
        {
            Select(app, grp);
            var size = app.C<ComboBox>("comboBox_screensize");
            var sort = app.C<ComboBox>("comboBox_sorttype");
            var seams = app.C<ListView>("listView_hideronghe");
            // Index 1 for size and sort, plus a check on the second seam, which is written as
            // "1-right=1" and "2-left=1", the seam between screens 1 and 2.
            Ui.Run(() => { size.SelectedIndex = 1; sort.SelectedIndex = 1; seams.Items[1].Checked = true; });
            File.Delete(Boxes.BoardFile(1, Board));
            int mark = Boxes.LogText().Length;
            Assert.Empty(app.Click("button_setup_over"));
            sent = File.ReadAllText(Local(app, grp));
            Assert.Contains("[hideMerge]\r\n1-right=1\r\n2-left=1\r\n", sent);
            WaitLog(mark, "box1 back after restart");
            dir = app.Dir;
        }
        // The second App reads the first App's machine.txt, but it has its own folder, so the sent
        // group file is copied in before the group is selected.
        using (var app = Ready(new App(File.ReadAllText(Path.Combine(dir, "machine.txt")))))
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Local(app, grp)));
            File.Copy(Path.Combine(dir, "mergeuser", grp, "merge_setup.txt"), Local(app, grp));
            Select(app, grp);
            var size = app.C<ComboBox>("comboBox_screensize");
            var sort = app.C<ComboBox>("comboBox_sorttype");
            var seams = app.C<ListView>("listView_hideronghe");
            var n = app.C<TextBox>("textBox_screennum");
            // Reopening restores size 1, sort 1, a screen count of 4 and only seam index 1
            // checked.
            Assert.Equal("1 1 4 1", Ui.Run(() => size.SelectedIndex + " " + sort.SelectedIndex + " " + n.Text + " " + string.Join(",", seams.CheckedItems.Cast<ListViewItem>().Select(i => i.Index))));
            Assert.Empty(app.Click("button_setupfromboard"));
            // A fetch whose board file matches the local one only shows the "identical" message,
            // leaving both files equal to what was sent.
            Assert.StartsWith("本地配置文件和板卡配置文件一致！如果认为配置有问题", Ui.WaitMessage(t => t.StartsWith("本地配置文件")));
            Assert.Equal(sent, File.ReadAllText(Local(app, grp)));
            Assert.Equal(sent, File.ReadAllText(Boxes.BoardFile(1, Board)));
        }
    }

    [Fact]
    public void FetchSetup_RefusesNoMachineNoMasterAndAnOfflineMaster_AndReportsAMissingBoardFile()
    {
        string none = Name(), nomaster = Name(), offline = Name(), grp = Name();
        // The groups are empty, without a master, with a master whose mac matches no box, and
        // valid.
        using (var app = Open(G(none), G(nomaster, "1," + M2 + "-1", "2," + M3 + "-1"), G(offline, "0,02:00:00:00:00:09"), G(grp, "0," + M1)))
        {
            Select(app, none);
            Assert.Equal(new[] { "你没有添加任何机器，请查证！" }, app.Click("button_setupfromboard"));
            Select(app, nomaster);
            Assert.Equal(new[] { NoMaster }, app.Click("button_setupfromboard"));
            Select(app, offline);
            Assert.Equal(new[] { "主控不在线！" }, app.Click("button_setupfromboard"));
            Select(app, grp);
            File.Delete(Boxes.BoardFile(1, Board));
            // A missing board file is reported asynchronously, so Click returns nothing and the
            // message is awaited separately.
            Assert.Empty(app.Click("button_setupfromboard"));
            Assert.Equal("板卡不存在配置文件！", Ui.WaitMessage(t => t.StartsWith("板卡")));
            Assert.False(File.Exists(Local(app, grp)));
        }
    }

    [Fact]
    public void RoomState_NamesWhatTheGroupLacks_AndALoneMasterGetsAOneBoxSetup()
    {
        // Macs with this prefix belong to none of the simulated boxes.
        const string X = "0a:00:00:00:00:0";
        string none = Name(), two = Name(), gap = Name(), nomaster = Name(), one = Name();
        using (var app = Open(G(none), G(two, "255," + M3 + "-1", "255," + M3 + "-2"), G(gap, "1," + X + "1-1", "2," + X + "1-2", "4," + X + "2-2"),
            G(nomaster, "1," + X + "3-1", "2," + X + "3-2", "3," + X + "4-1", "4," + X + "4-2"), G(one, "0," + M1)))
        {
            var info = app.C<Label>("label_info");
            foreach (var c in new[] { (none, "请至少添加一台机器！"), (two, "如果只有一台机器，请直接设为主控！"), (gap, "还有未分配的机器，请确认！"), (nomaster, "没有分配主控，请确认！"), (one, "") })
            {
                Select(app, c.Item1);
                // A hidden label counts as an empty text, which is the expected state for the
                // group with a lone master.
                Assert.Equal(c.Item2, Ui.Run(() => info.Visible ? info.Text : ""));
            }
            // The loop leaves the lone-master group selected; its default layout is refused.
            Assert.Equal(new[] { "仅有一台机器，宽高请设置成1x1、1x2或2x1！" }, app.Click("button_setup_over"));
            var rows = app.C<ComboBox>("comboBox_buju01");
            var cols = app.C<ComboBox>("comboBox_buju02");
            // These selections make the layout two wide and one high, as the expected max_xnum=2
            // and max_ynum=1 show.
            Ui.Run(() => { rows.SelectedIndex = 0; cols.SelectedIndex = 1; });
            File.Delete(Boxes.BoardFile(1, Board));
            int mark = Boxes.LogText().Length;
            Assert.Empty(app.Click("button_setup_over"));
            // A lone master gets usetype=0 and no master or disp lines.
            string expected = "[base]\r\nusetype=0\r\nmax_xnum=2\r\nmax_ynum=1\r\ndispFormat0=1080p\r\ndispFormat1=1080p\r\n\r\n[capture]\r\nLayout_XCnt=2\r\nLayout_YCnt=1\r\nTotalNum=2\r\nSortType=0\r\n";
            Assert.Equal(expected, File.ReadAllText(Local(app, one)));
            WaitLog(mark, "box1 back after restart");
            Assert.Equal(expected, File.ReadAllText(Boxes.BoardFile(1, Board)));
        }
    }

    [Fact]
    public void GetSetup_CopiesEveryBoxsPlayerAndMergeFilesIntoTheGroupFolder()
    {
        Boxes.Start();
        // The file name includes the group name, so it exists only for this test.
        string grp = Name(), mine = "t" + grp + "场景.txt";
        for (int k = 1; k <= 3; k++) File.WriteAllText(Boxes.BoardFile(k, "/data/merge/" + mine), "merge file of box" + k);
        try
        {
            using (var app = Open(G(grp, Full)))
            {
                Select(app, grp);
                Assert.Empty(app.Click("button_getsetup"));
                // The success dialog is closed with OK; the copies may finish after it, so each
                // file is waited for.
                Ui.WaitMessage(t => t.StartsWith("获取配置成功"), DialogResult.OK);
                for (int k = 1; k <= 3; k++)
                    foreach (var f in new[] { "/data/myclient", "/data/merge/" + mine })
                    {
                        // Each box's copies go into a folder named after its mac with dashes
                        // instead of colons.
                        string local = Local(app, grp, "02-00-00-00-00-0" + k + @"\" + Path.GetFileName(f)), board = File.ReadAllText(Boxes.BoardFile(k, f));
                        Ui.Wait(() => File.Exists(local) && File.ReadAllText(local) == board, 20000, local);
                    }
                // The main form remains open after the copy.
                Assert.True(Ui.Run(() => app.F.Visible));
            }
        }
        finally { for (int k = 1; k <= 3; k++) File.Delete(Boxes.BoardFile(k, "/data/merge/" + mine)); }
    }

    [Fact]
    public void Restart_RestartsEachBoxOfTheGroupOnce_AndTheConsoleFindsThemAgain()
    {
        string grp = Name();
        using (var app = Open(G(grp, Full)))
        {
            Select(app, grp);
            int mark = Boxes.LogText().Length;
            Assert.Empty(app.Click("button_restart"));
            Ui.Wait(() => Rows(app).All(r => r.EndsWith("|离线")), 20000, "the boxes offline");
            WaitLog(mark, "box3 RestartApp");
            // Each box must restart exactly once and with flag 0; the setup send restarts only
            // box1, with flag 1.
            for (int k = 1; k <= 3; k++) Assert.Equal(1, Regex.Matches(Log(mark), "box" + k + @" RestartApp \(flag 0\)").Count);
            // The console stops discovery after a restart; rows can only come back online after
            // this flag returns to 0.
            Ui.Wait(() => (int)app.Get("g_nNotSearchMachineFlag") == 0, 20000, "the discovery pause after a restart");
            Ui.Wait(() => Rows(app).All(r => r.EndsWith("|在线")), 20000, "the boxes found again");
        }
    }
}
