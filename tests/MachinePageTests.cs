using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

public class MachinePageTests
{
    const string Box1 = "02:00:00:00:00:01", Box2 = "02:00:00:00:00:02", Box3 = "02:00:00:00:00:03";

    [Fact]
    public void Discovery_ShowsTheBoxesUnderTheUnassignedRoot()
    {
        Boxes.Start();
        using (var app = new App())
        {
            var tree = app.C<TreeView>("TreeView_machinegroup");
            // Three children under root 0, the unassigned group, means every started box has been
            // found. 20000 is the limit given to the wait.
            Ui.Wait(() => Ui.Run(() => tree.Nodes[0].Nodes.Count) == 3, 20000, "three boxes");
            var names = Ui.Run(() => tree.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text).ToList());
            Assert.Contains(names, n => n.StartsWith("02:00:00:00:00:01"));
            // The log line shows that discovery made the app read this property from box1.
            Assert.Contains("box1 GetProp persist.midenex.merge.useType = 110", Boxes.LogText());
        }
    }

    [Fact]
    public void Pages_EachIconShowsItsPageAndHidesTheOthers()
    {
        // The icons and pages arrays are paired by index.
        var icons = new[] { "pictureBox_machine", "pictureBox_adjust", "pictureBox_mode", "pictureBox_file", "pictureBox_extendcontrol" };
        var pages = new[] { "groupBox_machinelist_group", "groupBox_Adjust", "groupBox_scene", "groupBox_file", "groupBox_extracontrol" };
        using (var app = new App())
        {
            // The order 1, 2, 3, 4, 0, 3 visits every page and comes back to page 3 after page 0.
            // After each click exactly one page must be visible, and it must be the page paired
            // with the icon.
            foreach (int i in new[] { 1, 2, 3, 4, 0, 3 })
            {
                Assert.Empty(app.Click(icons[i]));
                var shown = pages.Where(p => Vis(app, p)).ToList();
                Assert.Equal(new[] { pages[i] }, shown);
            }
        }
    }

    [Fact]
    public void Discovery_AReplyShowsTheBoxOnline_ThenItDropsOutWhenItStopsAnswering()
    {
        using (var app = new App())
        {
            // FakeMac returns lower-case hex, but the reply carries it upper-cased. Unassigned
            // compares node text exactly with the lower-case form, so the node is only found if
            // the app lower-cases the MAC.
            string mac = FakeMac();
            // A reply is a tag followed by key=value fields split by semicolons and ended by a
            // NUL.
            Feed(app, "mergeiamexist;mac=" + mac.ToUpper() + ";ip=127.0.0.201;system=x\0");
            var node = Unassigned(app, mac);
            Assert.NotNull(node);
            Assert.Equal(System.Drawing.Color.Green, Ui.Run(() => node.ForeColor));
            // Nothing answers again for .201, so the node must leave the tree within the wait. A
            // removed node's TreeView becomes null.
            Ui.Wait(() => Ui.Run(() => node.TreeView == null), 20000, "silent box to drop out");
        }
    }

    [Fact]
    public void Discovery_AMasterDroppedAndFoundAgainAtOnce_StaysOnlineAndAnswers()
    {
        using (var app = new App())
        {
            WaitBoxes(app);
            var files = app.C<ListView>("listView_boardfile");
            // The drop and the reconnect come one right after the other. After a second the master
            // flag must still be 3, and a /data listing must still arrive. This shows the drop did
            // not undo the fresh connection.
            app.Call("DisconnectIp", "127.0.0.2");
            app.Call("ConnectInfoHandle", "127.0.0.2", Box1, 3);
            System.Threading.Thread.Sleep(1000);
            Assert.Equal(3, app.Call("GetIpMasterFlag", "127.0.0.2"));
            app.Call("SocketFileLoadList", "127.0.0.2", (byte)0, "/data", 0);
            Ui.Wait(() => Ui.Run(() => files.Items.Count) > 0, 10000, "the master's /data listing");
        }
    }

    [Fact]
    public void SelectGroup_ListsItsBoxesWithRoleMacStateAddressVersion_AndTheMastersFreeSpace()
    {
        // In machine text, "[,name]" opens a group with an empty layout, and each line after it is
        // tag,mac. Tag 255 shows as 待分配, 0 as 主控, and "AxB" as channel A with capture B. For
        // example, "2x2" yields 通道02 and 抓取屏幕02. The off box never answers, so its row shows 离线
        // with empty address and version.
        string g = Name(), off = FakeMac();
        using (var app = new App(Machines("[," + g + "]", "255," + off + "-1", "0," + Box1, "1x1," + Box2 + "-1", "2x2," + Box2 + "-2")))
        {
            WaitBoxes(app);
            Select(app, g);
            // The expected version is read from box1's build property file. All three online rows
            // must show this same value.
            string v = File.ReadAllText(Boxes.BoardFile(1, "/data/property/persist.merge.build.myclient")).Trim();
            Assert.Equal(new[]
            {
                new[] { "待分配", "", off + "-1", "离线", "", "" },
                new[] { "主控", "", Box1, "在线", "127.0.0.2", v },
                new[] { "通道01", "抓取屏幕01", Box2 + "-1", "在线", "127.0.0.3", v },
                new[] { "通道02", "抓取屏幕02", Box2 + "-2", "在线", "127.0.0.3", v },
            }, Rows(app));
            // The caption is the group name followed by a full-width colon.
            Assert.Equal(g + "：", Txt(app, "groupBox_group"));
            var size = app.C<ListView>("listView_machine_size");
            Ui.Wait(() => Ui.Run(() => size.Items.Count) == 2, 20000, "free space rows");
            // The pattern captures the first field after "/data" in the df output that box1 logs.
            // Only the last match is compared, so a df run that happened earlier cannot decide the
            // result.
            var df = new Regex(@"box1 SystemCall df \| grep /data => .*?output: /data\s+(\S+)");
            Ui.Wait(() => df.IsMatch(Boxes.LogText()), 20000, "df in the stand-in log");
            Assert.Equal(new[] { "内部存贮", "外部存贮" }, Ui.Run(() => size.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray()));
            Assert.Equal(df.Matches(Boxes.LogText()).Cast<Match>().Last().Groups[1].Value, Ui.Run(() => size.Items[0].SubItems[1].Text));
        }
    }

    [Fact]
    public void NewGroup_AddsTheGroup_AndSilentlyRefusesEmptyReservedBracketedOrDuplicateNames()
    {
        string g = Name();
        using (var app = new App())
        {
            Assert.Empty(app.Click("button_machinelist_newgroup"));
            Assert.Equal("新建组：", Txt(app, "groupBox_AddGroup"));
            // The four names rejected here are: whitespace only, the reserved unassigned name, and
            // names holding either bracket, which machine.txt uses around group headers. Each one
            // must be refused without any prompt.
            foreach (var bad in new[] { "  ", "待分配", "a[b", "c]" })
                Assert.Empty(Enter(app, bad));
            Assert.Equal(new[] { "待分配" }, Groups(app));
            // A refusal shows only in the panel staying open; the tree is unchanged.
            Assert.True(Vis(app, "groupBox_AddGroup"));
            // Spaces around the name are trimmed: " g " adds group g and closes the panel.
            Assert.Empty(Enter(app, " " + g + " "));
            Assert.Equal(new[] { "待分配", g }, Groups(app));
            Assert.False(Vis(app, "groupBox_AddGroup"));
            app.Click("button_machinelist_newgroup");
            // A duplicate name is refused in the same silent way, and the panel stays open.
            Assert.Empty(Enter(app, g));
            Assert.Equal(new[] { "待分配", g }, Groups(app));
            Assert.True(Vis(app, "groupBox_AddGroup"));
            app.Click("button_AddGroupCancel");
            Assert.False(Vis(app, "groupBox_AddGroup"));
        }
    }

    [Fact]
    public void Rename_GroupMovesItsFolderAndCaptions_TitleDoubleClickRenamesTheProject()
    {
        string g = Name(), h = Name(), other = Name(), p = Name();
        using (var app = new App(Machines("[," + g + "]", "[," + other + "]")))
        {
            // The group folder holds a notes file whose text is the old name. After the rename
            // this file proves the folder's contents moved with it.
            Directory.CreateDirectory(app.Local(@"mergeuser\" + g));
            File.WriteAllText(app.Local(@"mergeuser\" + g + @"\notes.txt"), g);
            Select(app, g);
            app.Click("button_machinelist_renamegroup");
            Assert.Equal("改名：", Txt(app, "groupBox_AddGroup"));
            // Renaming to another group's name is refused silently, and g keeps its place.
            Enter(app, other);
            Assert.Equal(new[] { "待分配", g, other }, Groups(app));
            // Renaming to h moves mergeuser\g to mergeuser\h and updates all three group captions.
            Enter(app, h);
            Assert.Equal(new[] { "待分配", h, other }, Groups(app));
            Assert.False(Directory.Exists(app.Local(@"mergeuser\" + g)));
            Assert.Equal(g, File.ReadAllText(app.Local(@"mergeuser\" + h + @"\notes.txt")));
            Assert.Equal(new[] { h + "：", "[" + h + "]屏幕调试：", "[" + h + "]板卡文件：" },
                new[] { "groupBox_group", "groupBox_debug", "groupBox_boardfile" }.Select(n => Txt(app, n)));
            // A name whose folder is already there: the folder cannot be moved, so the group keeps its name and folder.
            string taken = Name();
            Directory.CreateDirectory(app.Local(@"mergeuser\" + taken));
            File.WriteAllText(app.Local(@"mergeuser\" + taken + @"\notes.txt"), taken);
            app.Click("button_machinelist_renamegroup");
            Assert.StartsWith("改名失败：", Enter(app, taken).Single());
            Assert.Equal(new[] { "待分配", h, other }, Groups(app));
            Assert.Equal(g, File.ReadAllText(app.Local(@"mergeuser\" + h + @"\notes.txt")));
            Assert.Equal(h + "：", Txt(app, "groupBox_group"));
            app.Click("button_AddGroupCancel");

            var title = app.C<Label>("label_ProjectName");
            // A double-click on the title while the file page is shown must not open the entry
            // panel. The check follows the switch back to the machine page.
            app.Click("pictureBox_file");
            Ui.Run(() => App.Raise(title, "OnDoubleClick", EventArgs.Empty));
            app.Click("pictureBox_machine");
            Assert.False(Vis(app, "groupBox_AddGroup"));
            Ui.Run(() => App.Raise(title, "OnDoubleClick", EventArgs.Empty));
            Assert.Equal("输入名称：", Txt(app, "groupBox_AddGroup"));
            Enter(app, p);
            // The title becomes the entered name followed by "-" and further text.
            Assert.StartsWith(p + "-", Ui.Run(() => title.Text));
        }
    }

    [Fact]
    public void DeleteGroup_AfterConfirmRemovesTheGroupAndItsFolder()
    {
        string g = Name();
        using (var app = new App(Machines("[," + g + "]", "255," + FakeMac() + "-1")))
        {
            Directory.CreateDirectory(app.Local(@"mergeuser\" + g + @"\sub"));
            Select(app, g);
            // Answering Cancel to the confirm prompt keeps the group. The second click uses
            // Click's default answer, and that deletes the group and its folder, subfolders
            // included.
            Assert.Equal(new[] { "你确定需要删除该组么？" }, app.Click("button_machinelist_delgroup", t => DialogResult.Cancel));
            Assert.Equal(new[] { "待分配", g }, Groups(app));
            Assert.Equal(new[] { "你确定需要删除该组么？" }, app.Click("button_machinelist_delgroup"));
            Assert.Equal(new[] { "待分配" }, Groups(app));
            Assert.False(Directory.Exists(app.Local(@"mergeuser\" + g)));
            Assert.Empty(Rows(app));
            // After the delete the list is empty and the caption falls back to the unassigned
            // root.
            Assert.Equal("待分配：", Txt(app, "groupBox_group"));
        }
    }

    [Fact]
    public void DoubleClickUnassignedBox_AddsItsTwoChannelsToTheSelectedGroup()
    {
        string g = Name();
        using (var app = new App(Machines("[," + g + "]")))
        {
            WaitBoxes(app);
            // A double-click before any group is selected leaves Box3 under the unassigned root.
            DoubleClick(app, Box3);
            Assert.NotNull(Unassigned(app, Box3));
            Select(app, g);
            // With g selected, the double-click moves Box3 out of the unassigned root. It adds two
            // unassigned rows, -1 and -2, tagged 255 in the tree.
            DoubleClick(app, Box3);
            Assert.Null(Unassigned(app, Box3));
            string v = (string)app.Call("GetIpVersion", "127.0.0.4");
            Assert.Equal(new[]
            {
                new[] { "待分配", "", Box3 + "-1", "在线", "127.0.0.4", v },
                new[] { "待分配", "", Box3 + "-2", "在线", "127.0.0.4", v },
            }, Rows(app));
            Assert.Equal(new[] { "255 " + Box3 + "-1", "255 " + Box3 + "-2" }, Nodes(app, g));
        }
    }

    [Fact]
    public void AssignChannel_MasterTakesTheBareMac_ChannelAndCaptureSourceGoToRowAndTree()
    {
        string g = Name();
        using (var app = new App(Machines("[," + g + "]")))
        {
            WaitBoxes(app);
            Select(app, g);
            DoubleClick(app, Box1);
            DoubleClick(app, Box2);
            // Channel index 0 is the master, so its row and tree node carry the bare MAC. Channel
            // 1 with the capture combo left untouched becomes 1x1. Channel 2 with capture index 2
            // shows 抓取屏幕03 and tag 2x3: the index is zero-based and the display is one-based.
            Assert.Empty(Assign(app, Box1 + "-1", 0));
            Assert.Empty(Assign(app, Box2 + "-1", 1));
            Assert.Empty(Assign(app, Box2 + "-2", 2, 2));
            Assert.Equal(new[] { "主控 " + Box1, "通道01 抓取屏幕01 " + Box2 + "-1", "通道02 抓取屏幕03 " + Box2 + "-2" },
                Rows(app).Select(r => string.Join(" ", r.Take(3).Where(s => s != ""))));
            Assert.Equal(new[] { "0 " + Box1, "1x1 " + Box2 + "-1", "2x3 " + Box2 + "-2" }, Nodes(app, g));
        }
    }

    [Fact]
    public void ClearChannels_ReturnsOnlineBoxesToUnassigned_DropsOfflineOnes_DeletesTheSetupFile()
    {
        string g = Name(), off = FakeMac();
        using (var app = new App(Machines("[," + g + "]", "255," + off + "-1", "1x1," + Box3 + "-1", "2x2," + Box3 + "-2")))
        {
            WaitBoxes(app);
            Directory.CreateDirectory(app.Local(@"mergeuser\" + g));
            // The setup file is written before the clear, so its deletion can be checked
            // afterwards.
            File.WriteAllText(app.Local(@"mergeuser\" + g + @"\merge_setup.txt"), "[base]\r\nusetype=101\r\n");
            Select(app, g);
            Assert.Null(Unassigned(app, Box3));
            // The clear empties the group. The online Box3 returns to the unassigned root exactly
            // once. The offline box is dropped rather than moved there.
            Assert.Empty(app.Click("button_machinelist_clear"));
            Assert.Empty(Nodes(app, g));
            Assert.Empty(Rows(app));
            var tree = Tree(app);
            Assert.Equal(1, Ui.Run(() => tree.Nodes[0].Nodes.Cast<TreeNode>().Count(n => n.Text == Box3)));
            Assert.Null(Unassigned(app, off));
            Assert.False(File.Exists(app.Local(@"mergeuser\" + g + @"\merge_setup.txt")));
        }
    }

    [Fact]
    public void Layout_RowsColumnsCountAndSort_SetScreenCountResolutionChannelsAndGroupLayout()
    {
        string g = Name();
        using (var app = new App(Machines("[," + g + "]")))
        {
            Select(app, g);
            var count = app.C<TextBox>("textBox_screennum");
            var sort = app.C<ComboBox>("comboBox_sorttype");
            var res = app.C<Label>("label_screensize");
            var node = Node(app, g);
            var rows = app.C<ComboBox>("comboBox_buju01");
            var cols = app.C<ComboBox>("comboBox_buju02");
            // Row index 1 and column index 2 mean 2 rows by 3 columns. That gives 6 screens and
            // 3×1920 by 2×1080, which is 5760 x 2160. The rows, columns and count sit in positions
            // one, two and four of the group node's Name.
            Ui.Run(() => { rows.SelectedIndex = 1; cols.SelectedIndex = 2; });
            Assert.Equal("6", Ui.Run(() => count.Text));
            Assert.Equal("总分辨率为 5760 x 2160", Ui.Run(() => res.Text));
            Assert.Equal("2x3x0x6x0", Ui.Run(() => node.Name));
            // With 5 screens the sort combo switches to index 1. The resolution becomes 5×1920 by
            // 1080, which is 9600 x 1080. The combos then hold four entries, a master plus five
            // channels, and five captures.
            Ui.Run(() => count.Text = "5");
            Assert.Equal(1, Ui.Run(() => sort.SelectedIndex));
            Assert.Equal("总分辨率为 9600 x 1080", Ui.Run(() => res.Text));
            var bands = app.C<ListView>("listView_hideronghe");
            var channel = app.C<ComboBox>("comboBox_channel");
            var capture = app.C<ComboBox>("comboBox_capture");
            Assert.Equal(4, Ui.Run(() => bands.Items.Count));
            Assert.Equal(new[] { "主控", "通道01", "通道02", "通道03", "通道04", "通道05" }, Ui.Run(() => channel.Items.Cast<object>().Select(o => o.ToString()).ToArray()));
            Assert.Equal(5, Ui.Run(() => capture.Items.Count));
            // Sort index 0 brings back the 2×3 resolution, but the node keeps the count of 5.
            Ui.Run(() => sort.SelectedIndex = 0);
            Assert.Equal("总分辨率为 5760 x 2160", Ui.Run(() => res.Text));
            Assert.Equal("2x3x0x5x0", Ui.Run(() => node.Name));
            // With row index 0, meaning one row, the sort combo is hidden and 3 columns give 5760
            // x 1080.
            Ui.Run(() => rows.SelectedIndex = 0);
            Assert.False(Ui.Run(() => sort.Visible));
            Assert.Equal("总分辨率为 5760 x 1080", Ui.Run(() => res.Text));
        }
    }

    [Fact]
    public void DiscoveryReply_IdRulesAndTheOneNulStrip_DecideTheChannelsADoubleClickAdds()
    {
        string g = Name();
        // Each case gives a reply tail, the id expected before the comma in the node Name, and the
        // MAC suffixes a double-click must add. An empty Rows means no node may appear at all.
        var cases = new[]
        {
            new { Tail = "boardId=0", Id = "0", Rows = "-1 -2" },
            new { Tail = "boardId=7", Id = "4", Rows = "-1 -2" },
            new { Tail = "extFlag=1", Id = "4", Rows = "-1 -2" },
            new { Tail = "extFlag=2", Id = "16", Rows = "-1 -2" },
            new { Tail = "extDisp_0=true;extFlag=0", Id = "17", Rows = "-1 -3" },
            new { Tail = "extDisp_0=true;extDisp_1=true;extFlag=0", Id = "19", Rows = "-1 -3 -4" },
            new { Tail = "boardId=5;system=c56", Id = "8", Rows = "-1" },
            new { Tail = "system=c56\0", Id = "3", Rows = "-1 -2" },
            new { Tail = "system=c56", Id = "3", Rows = "" },
        };
        using (var app = new App(Machines("[," + g + "]")))
        {
            Select(app, g);
            for (int i = 0; i < cases.Length; i++)
            {
                // Each case uses a new MAC and its own address, from .210 upward, so earlier cases
                // cannot affect it.
                string mac = FakeMac(), ip = "127.0.0." + (210 + i);
                // Case 8 alone uses the longer "mergeiamexists" tag. Case 7's tail already ends in
                // a NUL, so that reply ends with two.
                Feed(app, (i == 8 ? "mergeiamexists;" : "mergeiamexist;") + "mac=" + mac.ToUpper() + ";ip=" + ip + ";" + cases[i].Tail + "\0");
                var node = Unassigned(app, mac);
                if (cases[i].Rows == "") { Assert.Null(node); continue; }
                Assert.Equal(cases[i].Id + "," + ip, Ui.Run(() => node.Name));
                Assert.Empty(DoubleClick(app, mac));
                // A FakeMac is 17 characters long, so Substring(17) leaves just the suffix, such
                // as "-1".
                var added = Rows(app).Where(r => r[2].StartsWith(mac)).Select(r => r[2].Substring(17)).ToArray();
                Assert.Equal(cases[i].Rows.Split(' '), added);
            }
            string m18 = FakeMac();
            // Here only extDisp_1 is set. The double-click must report -3 as missing hardware and
            // still add -1 and -4.
            Feed(app, "mergeiamexist;mac=" + m18 + ";ip=127.0.0.230;extDisp_1=true;extFlag=0\0");
            Assert.Equal(new[] { m18 + "-3硬件有问题，属于不存在状态！" }, DoubleClick(app, m18));
            Assert.Equal(new[] { "-1", "-4" }, Rows(app).Where(r => r[2].StartsWith(m18)).Select(r => r[2].Substring(17)));
        }
    }

    [Fact]
    public void MachineTxt_WrittenAtClose_ReadsBackAsTheSameProjectGroupsAndBoxes()
    {
        // Group a mixes all tag forms in a deliberately unsorted order, b has a long hyphenated
        // name, and c holds only one offline box. Together they check that the written text keeps
        // order, names and tags exactly.
        string p = Name(), a = Name(), b = Name() + "-hall-with-a-long-name", c = Name(), m = FakeMac(), n = FakeMac(), k = FakeMac();
        string text = Machines("[2x3x0x6x0," + a + "]", "255," + n + "-2", "0," + m, "1x1," + n + "-1", "10x2," + m + "-1",
            "[2x2x0x4x0," + b + "]", "0," + k, "[," + c + "]", "255," + FakeMac() + "-1").Replace("[P]", "[" + p + "]");
        string dir;
        using (var app = new App(text))
        {
            dir = app.Dir;
            // The file is deleted while the app is still open. Any machine.txt found after
            // disposal must therefore have been written at close.
            File.Delete(Path.Combine(dir, "machine.txt"));
        }
        string written = File.ReadAllText(Path.Combine(dir, "machine.txt"));
        // The written text must match the input exactly, including the project header and CRLF
        // endings.
        Assert.Equal(text, written);
        using (var app = new App(written))
        {
            Assert.StartsWith(p + "-", Txt(app, "label_ProjectName"));
            Assert.Equal(new[] { "待分配", a, b, c }, Groups(app));
            Assert.Equal(new[] { "255 " + n + "-2", "0 " + m, "1x1 " + n + "-1", "10x2 " + m + "-1" }, Nodes(app, a));
            Assert.Equal(new[] { "0 " + k }, Nodes(app, b));
            Assert.Single(Nodes(app, c));
        }
    }

    [Fact]
    public void RoomState_LabelInfoSaysWhatTheSelectedGroupLacks()
    {
        string m = FakeMac(), n = FakeMac();
        string[] g = Enumerable.Range(0, 6).Select(i => Name()).ToArray();
        using (var app = new App(Machines(
            "[," + g[0] + "]",
            "[," + g[1] + "]", "255," + m + "-1", "255," + m + "-2",
            "[," + g[2] + "]", "0," + m,
            "[," + g[3] + "]", "0," + m, "1x1," + n + "-1", "2x2," + n + "-2",
            "[," + g[4] + "]", "1x1," + n + "-1", "2x2," + n + "-2", "3x3," + m + "-1",
            "[," + g[5] + "]", "0," + m, "1x1," + n + "-1", "2x2," + n + "-2", "3x3," + m + "-1")))
        {
            var info = app.C<Label>("label_info");
            Func<string> shown = () => Ui.Run(() => info.Visible ? info.Text : "");
            // Before any group is selected, the label asks for a room to be chosen.
            Assert.Equal("请选择一个包厢！", shown());
            var count = app.C<TextBox>("textBox_screennum");
            // With 3 screens, g[3] has a master and channels 1 and 2 only, and shows the
            // unassigned-machines message. g[5] adds channel 3 and shows nothing. g[4] has
            // channels but no master.
            Ui.Run(() => count.Text = "3");
            var expected = new[] { "请至少添加一台机器！", "如果只有一台机器，请直接设为主控！", "", "还有未分配的机器，请确认！", "没有分配主控，请确认！", "" };
            for (int i = 0; i < g.Length; i++)
            {
                Select(app, g[i]);
                Assert.Equal(expected[i], shown());
            }
            // With a count that is not a number, g[5] shows the same message that g[3] showed.
            // g[3] is selected first so that g[5] is selected again after the change.
            Ui.Run(() => count.Text = "x");
            Select(app, g[3]);
            Select(app, g[5]);
            Assert.Equal("还有未分配的机器，请确认！", shown());
        }
    }

    [Fact]
    public void AssignChannel_Guards_NoMaster_OnlyTheTrueMaster_AndOverwriteNeedsConfirm()
    {
        string g = Name();
        using (var app = new App(Machines("[," + g + "]")))
        {
            WaitBoxes(app);
            Select(app, g);
            var master = app.C<Label>("label_master_info");
            // Box2 and Box3 are both two-channel boxes. Adding them without Box1 sets the
            // multiple-box warning, and any channel assignment is refused with the no-master
            // prompt.
            DoubleClick(app, Box2);
            DoubleClick(app, Box3);
            Assert.Equal("内有多个双通道或单板多通道一体机，请验证！", Ui.Run(() => master.Text));
            Assert.Equal(new[] { "你添加的机器中没有主控，请查证，如果你确保已将双通道设为4K播放器，可以重新打开PC控制台或重启机顶盒！" }, Assign(app, Box2 + "-1", 1));
            DoubleClick(app, Box1);
            // Once Box1 is present, the label names Box1 as the box that must become master.
            Assert.Equal("请将主控设置为" + Box1, Ui.Run(() => master.Visible ? master.Text : ""));
            var before = Rows(app);
            // Making Box2-1 the master, or giving Box1-1 a channel, is ignored without a prompt.
            // The rows stay exactly as they were.
            Assert.Empty(Assign(app, Box2 + "-1", 0));
            Assert.Empty(Assign(app, Box1 + "-1", 1));
            Assert.Equal(before, Rows(app));
            Assert.Empty(Assign(app, Box1 + "-1", 0));
            Assert.False(Ui.Run(() => master.Visible));
            Assert.Empty(Assign(app, Box2 + "-1", 1));
            before = Rows(app);
            // Taking a channel already in use asks to overwrite. Cancel leaves the rows alone; OK
            // moves 通道01 to Box3-1 and sends Box2-1 back to 待分配.
            Assert.Equal(new[] { "\"通道01\"已存在，请问是否覆盖设置？" }, Assign(app, Box3 + "-1", 1, 0, DialogResult.Cancel));
            Assert.Equal(before, Rows(app));
            Assert.Single(Assign(app, Box3 + "-1", 1));
            var rows = Rows(app);
            Assert.Equal("通道01", rows.Single(r => r[2] == Box3 + "-1")[0]);
            Assert.Equal("待分配", rows.Single(r => r[2] == Box2 + "-1")[0]);
        }
    }

    [Fact]
    public void SetupFile_LayoutAndOutputSizeSentFromTheForm_AreReadBackWhenTheGroupIsSelected()
    {
        string g = Name(), h = Name();
        using (var app = new App(Machines("[," + g + "]", "0," + FakeMac(), "[," + h + "]")))
        {
            Select(app, g);
            var c1 = app.C<ComboBox>("comboBox_buju01");
            var c2 = app.C<ComboBox>("comboBox_buju02");
            var size = app.C<ComboBox>("comboBox_screensize");
            // Row index 0 and column index 1 mean 1 row by 2 columns. The setup file therefore
            // records max_xnum=2 and max_ynum=1, and the screen count reads back as 2.
            Ui.Run(() => { c1.SelectedIndex = 0; c2.SelectedIndex = 1; size.SelectedIndex = 1; });
            Assert.Empty(app.Click("button_setup_over"));
            string setup = File.ReadAllText(app.Local(@"mergeuser\" + g + @"\merge_setup.txt"));
            Assert.Contains("max_xnum=2\r\nmax_ynum=1\r\n", setup);
            // The combos are changed while h is selected. Selecting g again must restore g's saved
            // values from its setup file.
            Select(app, h);
            Ui.Run(() => { c1.SelectedIndex = 2; c2.SelectedIndex = 2; size.SelectedIndex = 0; });
            Select(app, g);
            Assert.Equal(new[] { 0, 1, 1 }, Ui.Run(() => new[] { c1.SelectedIndex, c2.SelectedIndex, size.SelectedIndex }));
            Assert.Equal("2", Txt(app, "textBox_screennum"));
        }
    }

    // ---- helpers ----

    static string Name() { return "g" + Guid.NewGuid().ToString("N").Substring(0, 8); }
    /// <summary>
    /// The MAC is "0a:" followed by five random bytes in lower-case hex, 17 characters in all. Both
    /// Substring(17) and the exact node-text matches depend on that length.
    /// </summary>
    static string FakeMac() { var b = Guid.NewGuid().ToByteArray(); return "0a:" + string.Join(":", b.Take(5).Select(x => x.ToString("x2"))); }
    /// <summary>
    /// "[P]" is the project header line. Lines are joined with CRLF and end with one, which the
    /// round-trip fact compares byte for byte.
    /// </summary>
    static string Machines(params string[] lines) { return "[P]\r\n" + string.Join("\r\n", lines) + "\r\n"; }
    static TreeView Tree(App app) { return app.C<TreeView>("TreeView_machinegroup"); }
    static TreeNode Node(App app, string group) { var t = Tree(app); return Ui.Run(() => t.Nodes.Cast<TreeNode>().Single(n => n.Text == group)); }
    static string[] Groups(App app) { var t = Tree(app); return Ui.Run(() => t.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray()); }
    /// <summary>
    /// Each entry is the node's Tag, a space, then its Text, for example "1x1 " followed by a MAC
    /// and "-1".
    /// </summary>
    static string[] Nodes(App app, string group) { var g = Node(app, group); return Ui.Run(() => g.Nodes.Cast<TreeNode>().Select(n => n.Tag + " " + n.Text).ToArray()); }
    /// <summary>
    /// Searches only the unassigned root. It returns null when the MAC is absent and throws if it
    /// appears twice.
    /// </summary>
    static TreeNode Unassigned(App app, string mac) { var t = Tree(app); return Ui.Run(() => t.Nodes[0].Nodes.Cast<TreeNode>().SingleOrDefault(n => n.Text == mac)); }
    static void Select(App app, string group) { var n = Node(app, group); var t = Tree(app); Ui.Run(() => t.SelectedNode = n); }
    static bool Vis(App app, string name) { var c = app.C<Control>(name); return Ui.Run(() => c.Visible); }
    static string Txt(App app, string name) { var c = app.C<Control>(name); return Ui.Run(() => c.Text); }

    /// <summary>
    /// Each row is its subitem texts in order: role, capture, MAC, state, address, version. Assign
    /// and the suffix checks rely on index 2 being the MAC.
    /// </summary>
    static List<string[]> Rows(App app)
    {
        var lv = app.C<ListView>("listView_group");
        return Ui.Run(() => lv.Items.Cast<ListViewItem>()
            .Select(i => i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray()).ToList());
    }

    static void WaitBoxes(App app)
    {
        Boxes.Start();
        // Range(2, 3) yields 2, 3 and 4. The wait ends when all three addresses report a non-empty
        // version.
        Ui.Wait(() => Enumerable.Range(2, 3).All(k => (string)app.Call("GetIpVersion", "127.0.0." + k) != ""), 20000, "boxes connected");
    }

    static void Feed(App app, string reply) { app.Call("udp_EvtGetValues", (object)Encoding.GetEncoding(936).GetBytes(reply)); }

    static List<string> Enter(App app, string text)
    {
        var box = app.C<TextBox>("textBox_AddGroup");
        Ui.Run(() => box.Text = text);
        return app.Click("button_AddGroupEnter");
    }

    static List<string> DoubleClick(App app, string mac)
    {
        var n = Unassigned(app, mac);
        var tree = Tree(app);
        // The event is a left-button double-click on the node found by MAC. If the MAC is not
        // under the unassigned root, the node passed is null.
        return Ui.Answer(() => App.Raise(tree, "OnNodeMouseDoubleClick", new TreeNodeMouseClickEventArgs(n, MouseButtons.Left, 2, 0, 0)));
    }

    /// <summary>
    /// Capture -1 leaves the capture combo untouched. The answer is given to any prompt the enter
    /// click raises.
    /// </summary>
    static List<string> Assign(App app, string mac, int channel, int capture = -1, DialogResult answer = DialogResult.OK)
    {
        var lv = app.C<ListView>("listView_group");
        var enter = app.C<Button>("button_machinelist_enter");
        var ch = app.C<ComboBox>("comboBox_channel");
        var cap = app.C<ComboBox>("comboBox_capture");
        return Ui.Answer(() =>
        {
            // The old selection is cleared first, so only the row with this exact MAC is selected
            // when enter is clicked.
            lv.SelectedItems.Clear();
            lv.Items.Cast<ListViewItem>().Single(i => i.SubItems[2].Text == mac).Selected = true;
            ch.SelectedIndex = channel;
            if (capture >= 0) cap.SelectedIndex = capture;
            enter.PerformClick();
        }, t => answer);
    }
}
