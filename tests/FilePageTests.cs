/*
 * Exercises the file page against box1's board folders, and also covers the extended-control save,
 * closing with an unsaved scene and dragging the borderless window. Open starts the boxes, builds
 * an App whose group holds only Master, waits for the master to show online, then selects the
 * group and opens a page. Board files are prepared on disk through Boxes.BoardFile. Rows reads the
 * listing back as "type name size" strings. Pick answers the modal file or folder dialog from a
 * background task while App.Click blocks on it, and Menu opens the list's context menu before
 * clicking an item in it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

public class FilePageTests
{
    const string Master = "02:00:00:00:00:01";
    /// <summary>
    /// The exact /data listing: four media folders with empty size columns, which leaves each row
    /// with a trailing space.
    /// </summary>
    static readonly string[] DataFolders = { "目录 merge ", "目录 picture ", "目录 upgrade ", "目录 video " };

    /// <summary>The console with a group whose master is stand-in box 1, that group selected and the given page shown.</summary>
    static App Open(out string group, string page = "pictureBox_file")
    {
        Boxes.Start();
        string g = group = "fp" + Guid.NewGuid().ToString("N").Substring(0, 8);
        // The group header carries the fields before the comma exactly as the other tests use
        // them, and the next line makes Master the group's only machine.
        var app = new App("[proj]\r\n[2x2x0x4x0," + g + "]\r\n0," + Master + "\r\n");
        try
        {
            var tree = app.C<TreeView>("TreeView_machinegroup");
            TreeNode node = Ui.Run(() => tree.Nodes.Cast<TreeNode>().Single(n => n.Text == g));
            // The master's tree node turns green once it is online; the wait allows 20 s.
            Ui.Wait(() => Ui.Run(() => node.Nodes[0].ForeColor == Color.Green), 20000, "master online");
            Ui.Run(() => tree.SelectedNode = node);
            // Opening the page must show no message box.
            Assert.Empty(app.Click(page));
            return app;
        }
        catch { app.Dispose(); throw; }
    }

    static string Unique() { return "t" + Guid.NewGuid().ToString("N").Substring(0, 10); }

    internal static string[] Rows(App app, string list = "listView_boardfile")
    {
        var lv = app.C<ListView>(list);
        // Each row joins its first three sub-items with spaces, giving for example "文件 clip.mp4
        // 1k" or "目录 sub " for a folder with an empty size.
        return Ui.Run(() => lv.Items.Cast<ListViewItem>().Select(i => string.Join(" ", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Take(3).Select(s => s.Text))).ToArray());
    }

    static bool Shown(App app, string name) { var c = app.C<Control>(name); return Ui.Run(() => c.Visible); }
    static string TextOf(App app, string name) { var c = app.C<Control>(name); return Ui.Run(() => c.Text); }

    static void WaitRows(App app, Func<string[], bool> cond, string what) { Ui.Wait(() => cond(Rows(app)), 20000, what); }

    static string PathBox(App app, string set = null)
    {
        var tb = app.C<TextBox>("textBox_boardfile_path");
        // With set null the text box is only read; setting it changes the text but does not
        // refresh the listing.
        return Ui.Run(() => { if (set != null) tb.Text = set; return tb.Text; });
    }

    static List<string> Preset(App app, int index)
    {
        var combo = app.C<ComboBox>("comboBox_boardfile_path");
        // Setting SelectedIndex fires the preset handler, and Ui.Answer collects the message boxes
        // it shows.
        return Ui.Answer(() => combo.SelectedIndex = index);
    }

    /// <summary>Clicks the button that opens the file (or folder) dialog, picks the path there and presses Open (OK); returns the message boxes shown.</summary>
    internal static List<string> Pick(App app, string button, string path)
    {
        // The folder button uses the form's "fbd" field, and every other button uses "ofd".
        var dialog = (CommonDialog)app.Get(button == "Button_openfolder" ? "fbd" : "ofd");
        Func<string, object> field = n => typeof(FileDialog).GetField(n, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
        // A folder dialog gets its path before it opens; a file dialog is filled in through its
        // own combo box after it is shown.
        if (dialog is FolderBrowserDialog) Ui.Run(() => ((FolderBrowserDialog)dialog).SelectedPath = path);
        // The filler runs on another task because Click does not return until the modal dialog
        // closes. It polls until the dialog's form is visible.
        var filler = Task.Run(() => Ui.Wait(() => Ui.Run(() =>
        {
            var form = (Form)typeof(CommonDialog).GetField("form", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
            if (form == null || !form.Visible) return false;
            // The path is typed into the file name combo box before the Open button is clicked.
            if (dialog is FileDialog) ((ComboBox)field("fileNameComboBox")).Text = path;
            (dialog is FileDialog ? (Button)field("openSaveButton") : form.Controls.OfType<Button>().Single(b => b.Text == "OK")).PerformClick();
            return true;
        }), 20000, "file dialog"));
        var texts = app.Click(button);
        // Wait rethrows if the dialog never appeared within 20 s.
        filler.Wait();
        return texts;
    }

    static void RightClick(App app, int x = 5, int y = 5)
    {
        var lv = app.C<ListView>("listView_boardfile");
        // Only a right-button mouse-up is raised; whether a menu opens depends on the path and on
        // the point (x, y).
        Ui.Run(() => App.Raise(lv, "OnMouseUp", new MouseEventArgs(MouseButtons.Right, 1, x, y, 0)));
    }

    static bool MenuOpen(App app)
    {
        var menu = (ContextMenuStrip)app.Get("contextMenuStrip_forlistview_boardfile");
        // The menu is closed after its state is read, so the next right-click starts from a closed
        // menu.
        return Ui.Run(() => { bool v = menu.Visible; menu.Close(); return v; });
    }

    static List<string> Menu(App app, string item, string select = null)
    {
        var lv = app.C<ListView>("listView_boardfile");
        // Exactly the rows whose name column equals select are selected, and all others are
        // deselected.
        if (select != null) Ui.Run(() => { foreach (ListViewItem i in lv.Items) i.Selected = i.SubItems[1].Text == select; });
        RightClick(app);
        Assert.True(MenuOpen(app), "context menu");
        var mi = (ToolStripMenuItem)app.Get(item);
        return Ui.Answer(() => mi.PerformClick());
    }

    [Fact]
    public void Browse_PresetTypedFolderRefreshAndUp_ListTheMastersFolders()
    {
        // A unique folder under /data/video keeps these entries apart from other tests that use
        // the same board.
        string u = Unique(), dir = "/data/video/" + u;
        Directory.CreateDirectory(Boxes.BoardFile(1, dir + "/sub"));
        File.WriteAllBytes(Boxes.BoardFile(1, dir + "/clip.mp4"), new byte[1500]);
        // The .md5 companion must not appear in the listing, as checked below.
        File.WriteAllText(Boxes.BoardFile(1, dir + "/clip.mp4.md5"), "0");
        string group;
        using (var app = Open(out group))
        {
            Assert.Equal("[" + group + "]板卡文件：", TextOf(app, "groupBox_boardfile"));
            string playlistButton = TextOf(app, "button_path");
            // Preset 1 sets /data/video without a message.
            Assert.Empty(Preset(app, 1));
            Assert.Equal("/data/video", PathBox(app));
            WaitRows(app, r => r.Contains("目录 " + u + " "), "the preset folder");
            Assert.Equal(playlistButton, TextOf(app, "button_path"));
            PathBox(app, dir);
            Assert.Empty(app.Click("button_refresh"));
            // The size is shown in whole kilobytes: 1500 >> 10 = 1, so "1k". Files come before
            // folders, and the .md5 file is left out.
            WaitRows(app, r => r.SequenceEqual(new[] { "文件 clip.mp4 " + (1500 >> 10) + "k", "目录 sub " }), "the typed folder, without the .md5 file");
            // Each up step removes one path level and refreshes, ending at "/".
            Assert.Empty(app.Click("button_boardfile_up"));
            Assert.Equal("/data/video", PathBox(app));
            WaitRows(app, r => r.Contains("目录 " + u + " "), "one folder up");
            Assert.Empty(app.Click("button_boardfile_up"));
            Assert.Equal("/data", PathBox(app));
            WaitRows(app, r => r.SequenceEqual(DataFolders), "/data shows its four media folders only");
            Assert.Empty(app.Click("button_boardfile_up"));
            Assert.Equal("/", PathBox(app));
            WaitRows(app, r => r.SequenceEqual(new[] { "目录 data ", "目录 storage " }), "the root");
        }
    }

    [Fact]
    public void FilePage_WithoutAnOnlineMaster_EveryBoardActionSaysSo()
    {
        // The default App has no group or master, so every board action is refused.
        using (var app = new App())
        {
            Assert.Empty(app.Click("pictureBox_file"));
            foreach (var button in new[] { "button_refresh", "button_boardfile_up", "button_selectfile", "Button_openfolder", "button_upload" })
                Assert.Equal(new[] { "主控不在线！" }, app.Click(button));
            Assert.Equal(new[] { "主控不在线！" }, Preset(app, 1));
            // The refused preset leaves the path empty.
            Assert.Equal("", PathBox(app));
        }
    }

    [Fact]
    public void Browse_Rules_StorageByDefault_HiddenFiveDoubleClicksOpenData_StoragePresetsNeedTheDiskName()
    {
        Boxes.Start();
        // /storage/emulated is created so the test can prove it is hidden from the /storage
        // listing.
        string hidden = Boxes.BoardFile(1, "/storage/emulated"), group;
        Directory.CreateDirectory(hidden);
        try
        {
            using (var app = Open(out group))
            {
                Assert.Empty(app.Click("button_refresh"));
                Assert.Equal("/storage", PathBox(app));
                WaitRows(app, r => r.Contains("目录 sd0 "), "/storage");
                Assert.DoesNotContain("目录 emulated ", Rows(app));
                var tb = app.C<TextBox>("textBox_boardfile_path");
                // Four double-clicks on the path box do nothing; the fifth jumps to /data.
                for (int i = 0; i < 4; i++) Ui.Run(() => App.Raise(tb, "OnDoubleClick", EventArgs.Empty));
                Assert.Equal("/storage", PathBox(app));
                Ui.Run(() => App.Raise(tb, "OnDoubleClick", EventArgs.Empty));
                Assert.Equal("/data", PathBox(app));
                WaitRows(app, r => r.SequenceEqual(DataFolders), "/data after the hidden jump");
                // Preset 4 is refused while the path holds no disk name, and the path is left as
                // it was.
                Assert.Equal(new[] { "硬盘盘符未知，请选中一次类似/storage/XXXX/video的路径！" }, Preset(app, 4));
                Assert.Equal("/data", PathBox(app));
                PathBox(app, "/storage/sd0/video");
                // Once a path like /storage/sd0/video has been set, preset 5 reuses the disk name
                // sd0 and gives /storage/sd0/picture.
                Assert.Empty(Preset(app, 5));
                Assert.Equal("/storage/sd0/picture", PathBox(app));
            }
        }
        finally { Directory.Delete(hidden); }
    }

    [Fact]
    public void ManageFiles_NewFolderRenameAndDelete_AreCarriedOutInTheMastersFolder()
    {
        string u = Unique(), dir = "/data/video/" + u;
        Directory.CreateDirectory(Boxes.BoardFile(1, dir));
        File.WriteAllText(Boxes.BoardFile(1, dir + "/old.mp4"), "v");
        File.WriteAllText(Boxes.BoardFile(1, dir + "/old.mp4.md5"), "0");
        string group;
        using (var app = Open(out group))
        {
            PathBox(app, dir);
            Assert.Empty(app.Click("button_refresh"));
            WaitRows(app, r => r.Length == 1, "the folder");
            Assert.Empty(Menu(app, "toolStripMenuItem_newfolder"));
            Assert.True(Shown(app, "groupBox_foldernew"));
            var name = app.C<TextBox>("textBox_foldernew");
            // Surrounding spaces are trimmed, so the new folder is named "new".
            Ui.Run(() => name.Text = " new ");
            Assert.Empty(app.Click("button_foldernew"));
            WaitRows(app, r => r.Contains("目录 new "), "the new folder");
            Assert.True(Directory.Exists(Boxes.BoardFile(1, dir + "/new")));
            Assert.False(Shown(app, "groupBox_foldernew"));

            Assert.Empty(Menu(app, "toolStripMenuItem_rename", "new"));
            var rename = app.C<TextBox>("textBox_folderrename");
            Ui.Run(() => rename.Text = "it's new");
            Assert.Empty(app.Click("button_folderrename"));
            WaitRows(app, r => r.Contains("目录 it's new ") && !r.Contains("目录 new "), "the renamed folder");
            Assert.True(Directory.Exists(Boxes.BoardFile(1, dir + "/it's new")));

            Assert.Empty(Menu(app, "toolStripMenuItem_del", "old.mp4"));
            // Deleting old.mp4 also removes its .md5 companion.
            WaitRows(app, r => r.SequenceEqual(new[] { "目录 it's new " }), "the list without the deleted file");
            Assert.False(File.Exists(Boxes.BoardFile(1, dir + "/old.mp4")));
            Assert.False(File.Exists(Boxes.BoardFile(1, dir + "/old.mp4.md5")));
            // The delete goes to the board as a single SystemCall that removes both files.
            Assert.Contains("box1 SystemCall rm -rf '" + dir + "/old.mp4' ; rm -rf '" + dir + "/old.mp4.md5'", Boxes.LogText());
        }
    }

    [Fact]
    public void ManageFiles_Rules_NameClashesMenuGuardsAndDeleteOnlyInMediaFolders()
    {
        string u = Unique(), dir = "/data/picture/" + u;
        Directory.CreateDirectory(Boxes.BoardFile(1, dir + "/a"));
        Directory.CreateDirectory(Boxes.BoardFile(1, dir + "/b"));
        string group;
        using (var app = Open(out group))
        {
            PathBox(app, dir);
            Assert.Empty(app.Click("button_refresh"));
            WaitRows(app, r => r.Length == 2, "the folder");
            Assert.Empty(Menu(app, "toolStripMenuItem_newfolder"));
            var name = app.C<TextBox>("textBox_foldernew");
            Ui.Run(() => name.Text = "a");
            // A new folder whose name matches an existing entry is refused with a message.
            Assert.Equal(new[] { "请不要和已有的文件重名！" }, app.Click("button_foldernew"));
            Assert.Empty(app.Click("button_foldernewcansel"));
            Assert.Empty(Menu(app, "toolStripMenuItem_rename", "a"));
            var rename = app.C<TextBox>("textBox_folderrename");
            Ui.Run(() => rename.Text = "b");
            Assert.Equal(new[] { "请不要和已有的文件重名！" }, app.Click("button_folderrename"));
            Ui.Run(() => rename.Text = "a");
            // Renaming to the same name shows no message and leaves the rename box open.
            Assert.Empty(app.Click("button_folderrename"));
            Assert.True(Shown(app, "groupBox_folderrename"));
            Assert.Empty(app.Click("button_folderrenamecancel"));
            Assert.True(Directory.Exists(Boxes.BoardFile(1, dir + "/a")) && Directory.Exists(Boxes.BoardFile(1, dir + "/b")));
            // The refused new folder never reaches the board as a mkdir.
            Assert.DoesNotContain("mkdir 'a'", Boxes.LogText());

            var del = (ToolStripMenuItem)app.Get("toolStripMenuItem_del");
            Assert.True(Ui.Run(() => del.Enabled));
            // In these paths the delete item is relabelled and disabled. Only /data/merge and
            // /storage also open no menu at all.
            foreach (var locked in new[] { "/storage/sd0", "/data/upgrade", "/storage", "/data/merge" })
            {
                PathBox(app, locked);
                Assert.Equal("删除(禁止)", Ui.Run(() => del.Text));
                Assert.False(Ui.Run(() => del.Enabled));
                if (!locked.StartsWith("/data/m") && locked != "/storage") continue;
                // The click point is away from the (5, 5) used elsewhere.
                RightClick(app, 300, 600);
                Assert.False(MenuOpen(app), "no menu in " + locked);
            }
            PathBox(app, "/storage");
            // Clicking select-all and then invert-selection twice in /storage unlocks the context
            // menu there.
            foreach (var b in new[] { "Button_uploadselectall", "Button_uploadselectoppo", "Button_uploadselectall", "Button_uploadselectoppo" })
                Assert.Empty(app.Click(b));
            RightClick(app);
            Assert.True(MenuOpen(app), "menu in /storage after the hidden unlock");
        }
    }

    [Fact]
    public void Upload_PickedFile_ArrivesOnTheMasterByteForByte_AndTheListingShowsIt()
    {
        string group;
        using (var app = Open(out group))
        {
            Assert.Empty(Preset(app, 1));
            string name = Unique() + ".mp4", local = Path.Combine(app.Dir, name);
            var data = new byte[200000];
            // A fixed seed makes the 200000 bytes the same on every run.
            new Random(5).NextBytes(data);
            File.WriteAllBytes(local, data);
            Assert.Empty(Pick(app, "button_selectfile", local));
            var pending = app.C<ListView>("listView_computerfile");
            // A queued row holds the local path in Text, an empty sub-item 1, the target board
            // folder in Name and the master's IP in Tag.
            Assert.Equal(local + "||/data/video/|127.0.0.2", Ui.Run(() => string.Join("|", pending.Items.Cast<ListViewItem>().Select(i => i.Text + "|" + i.SubItems[1].Text + "|" + i.Name + "|" + i.Tag))));
            Assert.Empty(app.Click("button_upload"));
            // The queue empties once the upload starts.
            Assert.Equal(0, Ui.Run(() => pending.Items.Count));
            WaitRows(app, r => r.Contains("文件 " + name + " " + (data.Length >> 10) + "k"), "the listing after the upload");
            // The upload progress list is empty once the file appears in the listing.
            Assert.Empty(Rows(app, "listView_uploadfile"));
            Assert.Equal(data, File.ReadAllBytes(Boxes.BoardFile(1, "/data/video/" + name)));

            // A file that another program has open for reading goes up all the same.
            string held = Unique() + ".mp4";
            File.WriteAllBytes(Path.Combine(app.Dir, held), data);
            // The file is held open with FileShare.Read, so the upload has to read it while the
            // handle is held.
            using (new FileStream(Path.Combine(app.Dir, held), FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                Assert.Empty(Pick(app, "button_selectfile", Path.Combine(app.Dir, held)));
                Assert.Empty(app.Click("button_upload"));
                WaitRows(app, r => r.Contains("文件 " + held + " " + (data.Length >> 10) + "k"), "the listing after the upload of the open file");
            }
            Assert.Equal(data, File.ReadAllBytes(Boxes.BoardFile(1, "/data/video/" + held)));
        }
    }

    [Fact]
    public void Upload_QueueRules_PathTypeNumericPictureNamesRefusedNamesDuplicatesAndRemoval()
    {
        string group;
        using (var app = Open(out group))
        {
            PathBox(app, "/data");
            // /data is refused for upload; the path is reset to /storage and that folder is
            // listed.
            Assert.Equal(new[] { "请把路径设成U盘的video目录，以/storage/开头，或设成/data/video！" }, app.Click("button_selectfile"));
            Assert.Equal("/storage", PathBox(app));
            WaitRows(app, r => r.Contains("目录 sd0 "), "/storage listed");
            PathBox(app, "/storage/sd0");
            Assert.Equal(new[] { "请把路径设成U盘的video目录，以/storage/开头，或设成/data/video！" }, app.Click("button_selectfile"));
            Assert.Equal("/storage/sd0", PathBox(app));
            // Preset 2 points at the picture folder, as the queued Name "/data/picture/" shows.
            Assert.Empty(Preset(app, 2));
            Func<string, string> local = n => { string p = Path.Combine(app.Dir, n); File.WriteAllText(p, n); return p; };
            // Picture names must be numeric. "a1.jpg" is refused with a message, "1 2.jpg" is not
            // queued and shows nothing, the second "000123.jpg" is dropped as a duplicate, and
            // "7.png" is queued.
            Assert.Equal(new[] { "上传文件请以数字命名，比如000001.jpg、300001.txt！" }, Pick(app, "button_selectfile", local("a1.jpg")));
            Assert.Empty(Pick(app, "button_selectfile", local("1 2.jpg")));
            Assert.Empty(Pick(app, "button_selectfile", local("000123.jpg")));
            Assert.Empty(Pick(app, "button_selectfile", local("000123.jpg")));
            Assert.Empty(Pick(app, "button_selectfile", local("7.png")));
            var pending = app.C<ListView>("listView_computerfile");
            Assert.Equal(new[] { local("000123.jpg") + " /data/picture/", local("7.png") + " /data/picture/" },
                Ui.Run(() => pending.Items.Cast<ListViewItem>().Select(i => i.Text + " " + i.Name).ToArray()));
            // Only checked rows are removed by Button_uploaddel.
            Ui.Run(() => pending.Items[1].Checked = true);
            Assert.Empty(app.Click("Button_uploaddel"));
            Assert.Equal(new[] { local("000123.jpg") }, Ui.Run(() => pending.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray()));
            string dir = Path.Combine(app.Dir, "pics");
            Directory.CreateDirectory(dir);
            foreach (var n in new[] { "000001.jpg", "000002.txt", "000003.gif", "x.png", "y.bmp" }) File.WriteAllText(Path.Combine(dir, n), n);
            // From a folder, x.png and y.bmp each raise the message and 000003.gif is skipped
            // silently. The queue is sorted with ordinal comparison because the folder's
            // enumeration order is not fixed.
            Assert.Equal(new[] { "上传文件请以数字命名，比如000001.jpg、300001.txt！", "上传文件请以数字命名，比如000001.jpg、300001.txt！" }, Pick(app, "Button_openfolder", dir));
            Assert.Equal(new[] { local("000123.jpg"), Path.Combine(dir, "000001.jpg"), Path.Combine(dir, "000002.txt") },
                Ui.Run(() => pending.Items.Cast<ListViewItem>().Select(i => i.Text).OrderBy(t => t, StringComparer.Ordinal).ToArray()));
        }
    }

    [Fact]
    public void MergeCmd_EditedRows_AreSavedToMergeCmdTxtInTheWorkingFolder()
    {
        using (var app = new App())
        {
            Assert.Empty(app.Click("pictureBox_extendcontrol"));
            // Row 0 of the UDP list is read and left unchanged, because the saved file must start
            // with that source value.
            string port = Edit(app, "listView_Udp", "textBox_edit", 0, null);
            Assert.Equal("aa,66,03", Edit(app, "listView_Udp", "textBox_edit", 3, "aa,66,33"));
            // Clearing com1's row 3 removes its cmd_prev_video line from the [cmd1] section.
            string com1 = Edit(app, "listView_com1", "textBox_edit1", 3, "");
            string com2 = Edit(app, "listView_com2", "textBox_edit2", 3, null);
            var lamp = app.C<ListView>("listView_lamp");
            string stage = Ui.Run(() => lamp.Items[0].SubItems[1].Text);
            Edit(app, "listView_lamp", "textBox_edit4", 0, "(scene,09)");
            Assert.Empty(app.Click("button_controlsave"));
            Assert.Equal("merge_cmd.txt文件已保存到当前目录！", TextOf(app, "label_control"));
            string txt = File.ReadAllText(Path.Combine(app.Dir, "merge_cmd.txt"));
            // A section runs from its "[name]" header line to the first blank line.
            Func<string, string> section = s => txt.Substring(txt.IndexOf("[" + s + "]\r\n")).Split(new[] { "\r\n\r\n" }, StringSplitOptions.None)[0];
            Assert.StartsWith("[cmd0]\r\nsource=" + port + "\r\n", txt);
            Assert.Contains("\r\ncmd_prev_video=aa,66,33\r\n", section("cmd0"));
            Assert.DoesNotContain("cmd_prev_video=", section("cmd1"));
            Assert.Contains("\r\ncmd_next_video=", section("cmd1"));
            Assert.Contains("\r\ncmd_prev_video=" + com2 + "\r\n", section("cmd2"));
            // lamp1 is written as the unchanged stage column followed by the typed value, joined
            // by a comma.
            Assert.Contains("\r\nlamp1=" + stage + ",(scene,09)\r\n", section("lamp-chain"));
            // com1 held a value before it was cleared, so the missing line in [cmd1] comes from
            // the edit.
            Assert.NotEqual("", com1);
        }
    }

    /// <summary>Clicks row <paramref name="row"/> of a merge_cmd list, checks the editor shows its value, types <paramref name="value"/> (unless null) and returns the old value.</summary>
    static string Edit(App app, string list, string editor, int row, string value)
    {
        var lv = app.C<ListView>(list);
        var tb = app.C<TextBox>(editor);
        Rectangle r = Ui.Run(() => lv.Items[row].Bounds);
        // A left mouse-up at the centre of the row's bounds opens the editor for that row.
        Ui.Run(() => App.Raise(lv, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, r.X + r.Width / 2, r.Y + r.Height / 2, 0)));
        string old = Ui.Run(() => lv.Items[row].SubItems[2].Text);
        Assert.True(Ui.Run(() => tb.Visible), editor + " shown");
        Assert.Equal(old, Ui.Run(() => tb.Text));
        if (value != null)
        {
            Ui.Run(() => tb.Text = value);
            // Typing writes through to the row's sub-item at once.
            Assert.Equal(value, Ui.Run(() => lv.Items[row].SubItems[2].Text));
        }
        return old;
    }

    [Fact]
    public void Close_AsksAboutAnUnsavedScene_ThenWritesMachineTxt()
    {
        string group;
        using (var app = Open(out group, "pictureBox_mode"))
        {
            string saved = Path.Combine(app.Dir, "machine.txt");
            // The file is deleted first, so its existence after closing proves that the close
            // wrote it.
            File.Delete(saved);
            // button_erweima leaves the scene marked as changed and shows no message.
            Assert.Empty(app.Click("button_erweima"));
            const string ask = "场景已修改但未保存，确定要离开吗？";
            // Cancel keeps the window open and writes nothing.
            Assert.Equal(new[] { ask }, app.Click("pictureBox_topright_icon_close", t => DialogResult.Cancel));
            Assert.True(Ui.Run(() => app.F.Visible));
            Assert.False(File.Exists(saved));
            Assert.Equal(new[] { ask }, app.Click("pictureBox_topright_icon_close", t => DialogResult.OK));
            // OK closes and disposes the form, and machine.txt is written.
            Assert.True(Ui.Run(() => app.F.IsDisposed));
            string text = File.ReadAllText(saved);
            Assert.StartsWith("[proj]\r\n[", text);
            Assert.EndsWith("," + group + "]\r\n0," + Master + "\r\n", text);
            // Only the group's own machine line is saved; no line for any other box appears.
            Assert.DoesNotContain("02:00:00:00:00:02", text);
        }
    }

    [Fact]
    public void Window_DragMovesTheBorderlessWindowUntilTheButtonIsReleased()
    {
        using (var app = new App())
        {
            var f = app.F;
            Func<int, int, Point> move = (x, y) => Ui.Run(() => { Cursor.Position = new Point(x, y); App.Raise(f, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 1, 1, 0)); return f.Location; });
            Ui.Run(() => App.Raise(f, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 10, 20, 0)));
            var b = SystemInformation.FrameBorderSize;
            // The window position is the cursor position minus the press point, the frame border
            // and the caption height. For example, cursor (350, 260) with a press at (10, 20)
            // gives (340 − border width, 240 − caption − border height).
            var offset = new Size(-10 - b.Width, -20 - SystemInformation.CaptionHeight - b.Height);
            Assert.Equal(new Point(350, 260) + offset, move(350, 260));
            Assert.Equal(new Point(420, 300) + offset, move(420, 300));
            Ui.Run(() => App.Raise(f, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 10, 20, 0)));
            // After the button is released, cursor moves no longer move the window.
            Assert.Equal(new Point(420, 300) + offset, move(200, 100));
        }
    }
}
