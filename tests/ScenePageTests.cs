/*
 * Tests the console's scene page against the boxes that Boxes.Start runs, checking both the form's
 * controls and what reaches box1, seen in the boxes' log or in their board files. Open builds a
 * two-group configuration, lets a test seed local files before the group is selected, waits for
 * the master when it is online and shows the page. Helpers drive mouse, text, dialogs and list
 * ticks on the UI thread, and A converts a preview box into the scene file's integer area. A log
 * mark must be taken before each action, so the later search only sees lines that action caused.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

/// <summary>
/// Every test uses a fresh group name, so each reads and writes its own local scene folder.
/// </summary>
public class ScenePageTests
{
    /// <summary>
    /// The message shown when the local and board scene files match; several tests wait for it
    /// after saving or fetching.
    /// </summary>
    const string Same = "本地模版文件和板卡模版文件一致！";
    /// <summary>
    /// A 768 x 432 preview stands for 2048 x 1440 scene units, so one pixel is about 2.667 wide and
    /// 3.333 high; preview (300,90,150,90) is (800,300,400,300) in the file.
    /// </summary>
    static readonly double Fw = 2 * 1024.0 / 768, Fh = 2 * 720.0 / 432;   // scene units per preview pixel, 2x2 wall

    /// <summary>The console with a group holding the stand-in's master (MAC 02:..:01, or another) and an
    /// empty second group; the first group selected once its master is online; the scene page shown.</summary>
    static App Open(out string grp, Action<App, string> beforeSelect = null, string mac = "02:00:00:00:00:01")
    {
        // Started before the form is built so the master can answer it.
        Boxes.Start();
        string g = grp = "s" + Guid.NewGuid().ToString("N").Substring(0, 8);
        // The second group, prefixed o, has no rows; tests select it and back to make the first
        // group load again.
        var app = new App("[p]\r\n[2x2x0x4x0," + g + "]\r\n0," + mac + "\r\n[2x2x0x4x0,o" + g + "]\r\n");
        // Runs before selection, so files it writes, such as the local scene file, are what
        // selection reads.
        beforeSelect?.Invoke(app, g);
        var tree = app.C<TreeView>("TreeView_machinegroup");
        // Only a MAC ending in :01 is treated as an online master; for any other both waits are
        // skipped.
        bool online = mac.EndsWith(":01");
        // Nodes[1] is the first group; its first child turns green once the master is online.
        if (online) Ui.Wait(() => Ui.Run(() => tree.Nodes[1].Nodes[0].ForeColor == Color.Green), 20000, "master online");
        Assert.Empty(Ui.Answer(() => tree.SelectedNode = tree.Nodes[1]));
        var rows = app.C<ListView>("listView_group");
        // The group list fills later; this waits until the master's row carries its address in the
        // fifth column.
        if (online) Ui.Wait(() => Ui.Run(() => rows.Items[0].SubItems[4].Text == "127.0.0.2"), 20000, "master row");
        app.Click("pictureBox_mode");
        return app;
    }

    static void Folder(App app, string g, string sceneTxt)
    {
        // The folder under mergeuser named after the group holds the local merge_scene.txt that
        // selection loads.
        Directory.CreateDirectory(app.Local(@"mergeuser\" + g));
        File.WriteAllText(app.Local(@"mergeuser\" + g + @"\merge_scene.txt"), sceneTxt);
    }

    static string Board(string path) { return Boxes.BoardFile(1, path); }
    /// <summary>
    /// The current log length; Log and Preview search only text after it, so it must be taken
    /// before the action being checked.
    /// </summary>
    static int Mark() { return Boxes.LogText().Length; }

    /// <summary>Waits for a stand-in log line after mark that contains text and returns it.</summary>
    static string Log(int mark, string text)
    {
        // Polls every 100 ms for up to 20 seconds, rereading the log; the deadline is checked
        // after each search, so a line arriving at the last moment is still found and a miss fails
        // showing the log since mark.
        for (var end = DateTime.Now.AddSeconds(20); ; Thread.Sleep(100))
        {
            string log = Boxes.LogText().Substring(mark), line = log.Split('\n').FirstOrDefault(l => l.Contains(text));
            if (line != null) return line.TrimEnd('\r');
            Assert.True(DateTime.Now < end, "no \"" + text + "\" in the box log:\n" + log);
        }
    }

    /// <summary>The next live preview the timer sends to the master (SceneSetup 65533, then SceneUse 65533).</summary>
    static string Preview(int mark)
    {
        // Both lines are searched from the same mark, so their order is not checked; the result is
        // the scene text after "): ".
        string line = Log(mark, "box1 SceneSetup 65533 (");
        Log(mark, "box1 SceneUse 65533");
        return line.Substring(line.IndexOf("): ") + 3);
    }

    /// <summary>A preview box's area as the scene file writes it.</summary>
    static string A(PictureBox p)
    {
        var r = Ui.Run(() => p.Bounds);
        // Scales by Fw and Fh and truncates toward zero; bounds (192,108,384,216) give
        // (512,360,1024,720).
        return "(" + (int)(r.X * Fw) + "," + (int)(r.Y * Fh) + "," + (int)(r.Width * Fw) + "," + (int)(r.Height * Fh) + ")";
    }

    /// <summary>
    /// kind selects the RadioButton_&lt;kind&gt;ofmode choice (video, image, float, time or hdmi);
    /// messages are the expected message boxes, none when the window should be added silently.
    /// </summary>
    static void NewWindow(App app, string kind, params string[] messages)
    {
        var r = app.C<RadioButton>("RadioButton_" + kind + "ofmode");
        Ui.Run(() => r.Checked = true);
        Assert.Equal(messages, app.Click("Button_newwindow"));
    }

    /// <summary>Presses, moves and releases the mouse on a preview box, then lets the timer's live send settle.</summary>
    static void Drag(App app, PictureBox p, int x0, int y0, int x1, int y1)
    {
        Ui.Run(() =>
        {
            // The first move, with no button, sets the pointer position before the press. A press
            // near the bottom-right corner resizes: (570,318) to (590,328) grows 576x324 to
            // 596x334, while (10,10) to (30,25) moves (32,32) to (52,47).
            App.Raise(p, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, x0, y0, 0));
            App.Raise(p, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, x0, y0, 0));
            App.Raise(p, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, x1, y1, 0));
            App.Raise(p, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, x1, y1, 0));
        });
        // The form's send flag returns to 0 once the live preview has gone out, so a mark taken
        // next comes after that send.
        Ui.Wait(() => (int)app.Get("g_nSendMergeSceneFlag") == 0, 5000, "live send");
    }

    /// <summary>
    /// nameValue alternates control name and text; all controls are looked up first, then all texts
    /// are set in one UI-thread call.
    /// </summary>
    static void Type(App app, params string[] nameValue)
    {
        var boxes = Enumerable.Range(0, nameValue.Length / 2).Select(i => app.C<TextBox>(nameValue[2 * i])).ToList();
        Ui.Run(() => { for (int i = 0; i < boxes.Count; i++) boxes[i].Text = nameValue[2 * i + 1]; });
    }

    /// <summary>
    /// Returns the second and third columns of row i: the assigned media and its play mode.
    /// </summary>
    static string[] Row(ListView l, int i) { return Ui.Run(() => new[] { l.Items[i].SubItems[1].Text, l.Items[i].SubItems[2].Text }); }

    /// <summary>Clicks button and answers the file dialog it opens by typing file and pressing its Open button.</summary>
    static List<string> ChooseFile(App app, string file, string button)
    {
        // ofd is the form's file dialog; its private openSaveButton and fileNameComboBox fields
        // are read by reflection.
        var ofd = app.Get("ofd");
        Func<string, object> f = n => typeof(FileDialog).GetField(n, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ofd);
        // The click blocks until the dialog closes, so a second thread polls up to 200 times, 100
        // ms apart, until the Open button is visible, then types the file name and presses it.
        var t = new Thread(() =>
        {
            for (int i = 0; i < 200; i++, Thread.Sleep(100))
                if (Ui.Run(() =>
                {
                    var open = (Button)f("openSaveButton");
                    if (!open.Visible) return false;
                    ((ComboBox)f("fileNameComboBox")).Text = file;
                    open.PerformClick();
                    return true;
                })) return;
        });
        t.Start();
        var texts = app.Click(button);
        // Joined after the click returns, so the answering thread does not outlive this step.
        t.Join();
        return texts;
    }

    /// <summary>Lists a board folder in the playlist browser and returns once name shows.</summary>
    static void Browse(App app, Action open, string name)
    {
        var pl = app.C<ListView>("listView_playlist");
        // The open action may raise message boxes; none are expected.
        Assert.Empty(Ui.Answer(open));
        // The listing comes back from the box later, so this waits for the named entry in the
        // second column.
        Ui.Wait(() => Ui.Run(() => pl.Items.Cast<ListViewItem>().Any(i => i.SubItems[1].Text == name)), 20000, "listing with " + name);
    }

    static void Tick(ListView l, string name, bool select = false)
    {
        Ui.Run(() =>
        {
            var it = l.Items.Cast<ListViewItem>().First(i => i.SubItems[1].Text == name);
            it.Checked = true;
            // With select, the item also becomes the only selected one, which the later
            // double-clicks in these tests depend on.
            if (select) { l.SelectedItems.Clear(); it.Selected = true; }
        });
    }

    [Fact]
    public void Scenes_NewSwitchDelete_SwitchShowsTheSceneOnTheMaster()
    {
        string g;
        using (var app = Open(out g))
        {
            var combo = app.C<ComboBox>("comboBox_playlist");
            var v0 = app.C<PictureBox>("pictureBox_video0");
            var p1 = app.C<PictureBox>("pictureBox_pic1");
            Func<string> items = () => Ui.Run(() => string.Join(",", combo.Items.Cast<object>()) + "@" + combo.SelectedIndex);
            // A first new scene is accepted; a second while the first has no window is refused
            // with a message.
            Assert.Empty(app.Click("button_newp"));
            Assert.Equal("场景1@0", items());
            Assert.Equal(new[] { "您还没有给该场景设置窗口！" }, app.Click("button_newp"));
            NewWindow(app, "video");
            Assert.Empty(app.Click("button_newp"));
            // The new scene is selected, and the first scene's video window is hidden for it.
            Assert.Equal("场景1,场景2@1", items());
            Assert.False(Ui.Run(() => v0.Visible));
            NewWindow(app, "image");

            // Switching scenes sends SceneUse with the scene index to the master, and only that
            // scene's windows are shown.
            int mark = Mark();
            Ui.Run(() => combo.SelectedIndex = 0);
            Log(mark, "box1 SceneUse 0: ");
            Assert.True(Ui.Run(() => v0.Visible && !p1.Visible));
            mark = Mark();
            Ui.Run(() => combo.SelectedIndex = 1);
            Log(mark, "box1 SceneUse 1: ");
            Assert.True(Ui.Run(() => p1.Visible && !v0.Visible));

            Ui.Run(() => combo.SelectedIndex = 0);
            // Cancelling the confirmation keeps both scenes; the next click deletes the selected
            // first scene, after which the image scene becomes scene 1 and is shown.
            Assert.Equal(new[] { "您确定需要删除该模板吗？" }, app.Click("button_delp", t => DialogResult.Cancel));
            Assert.Equal("场景1,场景2@0", items());
            app.Click("button_delp");
            Assert.Equal("场景1@0", items());
            Assert.True(Ui.Run(() => p1.Visible && !v0.Visible));
        }
    }

    [Fact]
    public void DeleteScene_TheLaterScenesKeepTheirMedia()
    {
        string g;
        // Seeded file: scene 0 plays folder a in loop mode, scene 1 shows one picture.
        using (var app = Open(out g, (a, grp) => Folder(a, grp, "[scene]\r\nscene0=player0:z0,(0,0,0,0)\r\nscene1=picture0:z0,(800,300,400,300)\r\n\r\n[first]\r\nscene=0\r\n"
            + "\r\n[scene0]\r\nplayer0=loop,a\r\n\r\n[scene1]\r\npicture0=400001.jpg\r\n")))
        {
            var content = app.C<ListView>("listView_content");
            // Row 0 belongs to the video window and row 6 to the picture window.
            Assert.Equal(new[] { "a", "目录循环" }, Row(content, 0));
            app.Click("button_delp");
            var combo = app.C<ComboBox>("comboBox_playlist");
            Assert.Equal(1, Ui.Run(() => combo.Items.Count));
            // After deleting scene 0 the rows come from the old scene 1: the video row is empty
            // and the picture stays.
            Assert.Equal(new[] { "", "" }, Row(content, 0));
            Assert.Equal(new[] { "400001.jpg", "" }, Row(content, 6));
        }
        // With as many scenes as there can be, deleting the first moves every later one down.
        var all = Enumerable.Range(0, 300);
        // 300 scenes, scene i holding picture 400001+i, so every scene is recognisable by its
        // file.
        using (var app = Open(out g, (a, grp) => Folder(a, grp, "[scene]\r\n" + string.Concat(all.Select(i => "scene" + i + "=picture0:z0,(800,300,400,300)\r\n"))
            + "\r\n[first]\r\nscene=0\r\n" + string.Concat(all.Select(i => "\r\n[scene" + i + "]\r\npicture0=" + (400001 + i) + ".jpg\r\n")))))
        {
            var content = app.C<ListView>("listView_content");
            var combo = app.C<ComboBox>("comboBox_playlist");
            // Waits on the form's PictureBoxPlayPathArray until the last scene's picture slot is
            // filled, showing the whole file was read.
            Ui.Wait(() => ((string[,])app.Get("PictureBoxPlayPathArray"))[299, 6] == "400300.jpg", 20000, "the long scene file read");
            Assert.Equal(300, Ui.Run(() => combo.Items.Count));
            app.Click("button_delp");
            Assert.Equal(299, Ui.Run(() => combo.Items.Count));
            // The new first scene holds the old scene 1's picture, and index 298, now the last,
            // holds 400300.jpg.
            Assert.Equal(new[] { "400002.jpg", "" }, Row(content, 6));
            Ui.Run(() => combo.SelectedIndex = 298);
            Assert.Equal(new[] { "400300.jpg", "" }, Row(content, 6));
        }
    }

    [Fact]
    public void Windows_NewDragResizeExactDelete_PreviewGoesToTheMaster()
    {
        string g;
        using (var app = Open(out g))
        {
            var v0 = app.C<PictureBox>("pictureBox_video0");
            var lb = app.C<ListBox>("listBox_mode");
            var x = app.C<TextBox>("textBox_x");
            NewWindow(app, "video");
            // With no scene yet, adding a window creates scene 1; a new video window starts at
            // preview (32,32,576,324) and its x box shows 160, which is 32 x 5.
            Assert.Equal(new Rectangle(32, 32, 576, 324), Ui.Run(() => v0.Bounds));
            Assert.Equal("160", Ui.Run(() => x.Text));
            Assert.Equal("视频1|场景1", Ui.Run(() => string.Join(",", lb.Items.Cast<object>()) + "|" + app.F.Controls.Find("comboBox_playlist", true)[0].Text));

            int mark = Mark();
            Drag(app, v0, 10, 10, 30, 25);
            Assert.Equal(new Point(52, 47), Ui.Run(() => v0.Location));
            // The live preview carries the moved box as A converts it.
            Assert.Equal("player0:z0," + A(v0), Preview(mark));

            mark = Mark();
            Drag(app, v0, 570, 318, 590, 328);
            Assert.Equal(new Size(596, 334), Ui.Run(() => v0.Size));
            Assert.Equal("player0:z0," + A(v0), Preview(mark));

            mark = Mark();
            // Typed values are divided by 5 into preview pixels: 960,540,1920,1080 become
            // (192,108,384,216), which the preview sends as (512,360,1024,720).
            Type(app, "textBox_x", "960", "textBox_y", "540", "textBox_w", "1920", "textBox_h", "1080");
            app.Click("Button_enterloc");
            Assert.Equal(new Rectangle(192, 108, 384, 216), Ui.Run(() => v0.Bounds));
            Assert.Equal("player0:z0,(512,360,1024,720)", Preview(mark));

            // Deleting the window hides it, empties the window list and clears the position boxes.
            app.Click("Button_delwindow");
            Assert.False(Ui.Run(() => v0.Visible));
            Assert.Equal(0, Ui.Run(() => lb.Items.Count));
            Assert.Equal("", Ui.Run(() => x.Text));
        }
    }

    [Fact]
    public void StackingOrder_UpAndDown_ReordersThePreviewAndTheScene()
    {
        string g;
        using (var app = Open(out g))
        {
            var v0 = app.C<PictureBox>("pictureBox_video0");
            var p1 = app.C<PictureBox>("pictureBox_pic1");
            var lb = app.C<ListBox>("listBox_mode");
            var panel = app.C<Panel>("Panel_designmode");
            NewWindow(app, "video");
            NewWindow(app, "image");
            // Order mode shows the edit-order group and relabels the same button; the list shows
            // the newest window first.
            app.Click("button_up_down");
            Assert.True(Ui.Run(() => app.F.Controls.Find("groupBox_editmodeofmode", true)[0].Visible));
            Assert.Equal("返回", Ui.Run(() => app.F.Controls.Find("button_up_down", true)[0].Text));
            Assert.Equal("图片1,视频1", Ui.Run(() => string.Join(",", lb.Items.Cast<object>())));

            // Moving the video window up puts it first in the list, keeps it selected, brings its
            // preview in front (lower child index) and highlights it cyan.
            Ui.Run(() => lb.SelectedIndex = 1);
            app.Click("button_modeup");
            Assert.Equal("视频1,图片1@0", Ui.Run(() => string.Join(",", lb.Items.Cast<object>()) + "@" + lb.SelectedIndex));
            Assert.True(Ui.Run(() => panel.Controls.GetChildIndex(v0) < panel.Controls.GetChildIndex(p1) && v0.BackColor == Color.Cyan && p1.BackColor == Color.Gray));
            int mark = Mark();
            app.Click("Button_enterloc");
            // The last list entry gets z0 and the numbers count up toward the top, so the video,
            // now first, is z1.
            Assert.Equal("picture0:z0," + A(p1) + ";player0:z1," + A(v0), Preview(mark));

            app.Click("button_modedown");
            Assert.Equal("图片1,视频1@1", Ui.Run(() => string.Join(",", lb.Items.Cast<object>()) + "@" + lb.SelectedIndex));
            Assert.True(Ui.Run(() => panel.Controls.GetChildIndex(p1) < panel.Controls.GetChildIndex(v0)));
            // Pressing the relabelled button again returns to the playlist group.
            app.Click("button_up_down");
            Assert.True(Ui.Run(() => app.F.Controls.Find("GroupBox_editplaylistofmode", true)[0].Visible));
        }
    }

    [Fact]
    public void Overlay_PngForVideoAndHdmi_GoesToTheBoardAndFlagsTheWindow()
    {
        string g;
        using (var app = Open(out g))
        {
            var lb = app.C<ListBox>("listBox_mode");
            var label = app.C<Label>("label_upanddown");
            var path = app.C<TextBox>("textBox_upanddown");
            string png = Path.Combine(app.Dir, "over.png"), txt = Path.Combine(app.Dir, "over.txt");
            // A small real PNG and a non-PNG text file for the overlay check.
            using (var b = new Bitmap(8, 6)) b.Save(png, System.Drawing.Imaging.ImageFormat.Png);
            File.WriteAllText(txt, "x");
            NewWindow(app, "video");
            app.Click("button_up_down");
            Ui.Run(() => lb.SelectedIndex = 0);
            Assert.Equal("视频1", Ui.Run(() => label.Text));
            Assert.True(Ui.Run(() => app.F.Controls.Find("panel_upanddown", true)[0].Visible));

            int mark = Mark();
            // The chosen PNG is put to the board as /data/picture/11480000.png and copied into the
            // group folder, and the preview flags the window with f0.
            Assert.Empty(ChooseFile(app, png, "button_upanddown"));
            Assert.Equal(png, Ui.Run(() => path.Text));
            Log(mark, "box1 PutFile /data/picture/11480000.png " + new FileInfo(png).Length + " bytes written");
            Assert.Equal(File.ReadAllBytes(png), File.ReadAllBytes(Board("/data/picture/11480000.png")));
            Assert.Equal(File.ReadAllBytes(png), File.ReadAllBytes(app.Local(@"mergeuser\" + g + @"\11480000.png")));
            Assert.StartsWith("player0:z0,f0,(", Preview(mark));
            // A file that is not a PNG is refused with a message.
            Assert.Equal(new[] { "不是有效的png图片文件，请重新选择！" }, ChooseFile(app, txt, "button_upanddown"));

            // A second scene with an HDMI window; its overlay goes to 11480002.png and its HdmiIn
            // entry carries f2.
            app.Click("button_newp");
            NewWindow(app, "hdmi");
            Ui.Run(() => lb.SelectedIndex = 0);
            Assert.Equal("HDMI输入|", Ui.Run(() => label.Text + "|" + path.Text));
            mark = Mark();
            Assert.Empty(ChooseFile(app, png, "button_upanddown"));
            Log(mark, "box1 PutFile /data/picture/11480002.png " + new FileInfo(png).Length + " bytes written");
            Assert.StartsWith("HdmiIn:z0,f2,(", Preview(mark));

            mark = Mark();
            // Double-clicking the overlay picture removes it: path box cleared, local copy deleted
            // and the flag gone from the preview.
            Ui.Run(() => App.Raise(app.F.Controls.Find("pictureBox_upanddown", true)[0], "OnDoubleClick", EventArgs.Empty));
            Assert.Equal("", Ui.Run(() => path.Text));
            Assert.False(File.Exists(app.Local(@"mergeuser\" + g + @"\11480002.png")));
            Assert.StartsWith("HdmiIn:z0,(", Preview(mark));
        }
    }

    [Fact]
    public void LoopAndColour_OfSubtitleAndPicture_ReachTheScene()
    {
        string g;
        using (var app = Open(out g))
        {
            var f0 = app.C<PictureBox>("pictureBox_float0");
            var p1 = app.C<PictureBox>("pictureBox_pic1");
            var type = app.C<ComboBox>("comboBox_looptype");
            var color = app.C<ComboBox>("comboBox_floatcolor");
            var back = app.C<ComboBox>("comboBox_floatbackcolor");
            var loopPanel = app.C<Panel>("panel_pictureloopinfo");
            Func<string> values = () => Ui.Run(() => type.SelectedIndex + "," + string.Join(",", new[] { "textBox_loopintervaltime", "textBox_loopspeed", "textBox_loopstaytime" }
                .Select(n => app.F.Controls.Find(n, true)[0].Text)) + "," + color.SelectedIndex);
            // Colour index 2 of the form's c_nFloatColor, as six hex digits, is the c value the
            // preview should carry.
            string blue = ((int[])app.Get("c_nFloatColor"))[2].ToString("x6");

            NewWindow(app, "float");
            // A drag without movement only selects the window, which shows the loop panel with
            // that window's values.
            Drag(app, f0, 5, 5, 5, 5);
            Assert.True(Ui.Run(() => loopPanel.Visible));
            Assert.Equal("0,0,0,0,0", values());
            // Back colour index 3 is set but does not appear in the preview below.
            Ui.Run(() => { type.SelectedIndex = 1; color.SelectedIndex = 2; back.SelectedIndex = 3; });
            Type(app, "textBox_loopintervaltime", "20", "textBox_loopspeed", "30", "textBox_loopstaytime", "forever");
            int mark = Mark();
            app.Click("button_enterloop");
            // Interval 20 goes out as i20, speed 30 as p120, the stay text "forever" as r501 and
            // loop type 1 as t1.
            Assert.Equal("word0:z0,i20,p120,r501,t1,c" + blue + "," + A(f0), Preview(mark));

            // Interval 501 and speed 101 are reset to 0 in their boxes and sent as i0 and p0,
            // while stay, type and colour are kept.
            Type(app, "textBox_loopintervaltime", "501", "textBox_loopspeed", "101");
            mark = Mark();
            app.Click("button_enterloop");
            Assert.Equal("1,0,0,forever,2", values());
            Assert.Equal("word0:z0,i0,p0,r501,t1,c" + blue + "," + A(f0), Preview(mark));

            NewWindow(app, "image");
            Drag(app, p1, 5, 5, 5, 5);
            // The newly selected picture window shows its own loop values, all zero.
            Assert.Equal("0,0,0,0,0", values());
            Type(app, "textBox_loopintervaltime", "7");
            mark = Mark();
            app.Click("button_enterloop");
            // The picture entry has loop fields but no c, and its unset speed and stay go out as
            // p0 and r0.
            Assert.Equal("word0:z0,i0,p0,r501,t1,c" + blue + "," + A(f0) + ";picture0:z1,i7,p0,r0,t0," + A(p1), Preview(mark));

            Drag(app, f0, 5, 5, 5, 5);
            Assert.Equal("1,0,0,forever,2", values());
            mark = Mark();
            // Clearing resets type, interval, speed and stay but keeps the colour; the subtitle
            // entry then carries only its colour, and the picture comes first as z0.
            app.Click("button_clearloop");
            Assert.Equal("0,0,0,0,2", values());
            Assert.Equal("picture0:z0,i7,p0,r0,t0," + A(p1) + ";word0:z1,c" + blue + "," + A(f0), Preview(mark));
        }
    }

    [Fact]
    public void QrCode_SetPlaceHideShowClear_FollowsInThePreview()
    {
        string g;
        using (var app = Open(out g))
        {
            var q = app.C<PictureBox>("pictureBox_erweima");
            var v0 = app.C<PictureBox>("pictureBox_video0");
            var set = app.C<Button>("button_erweima");
            var clear = app.C<Button>("button_clearerweima");
            NewWindow(app, "video");
            app.Click("button_erweima");
            // Setting the code shows it at preview (10,30,79,79), changes the button's label,
            // shows the clear button, sets the mode combo to 14 and puts 50, which is 10 x 5, in
            // the x box.
            Assert.Equal("True,{X=10,Y=30,Width=79,Height=79},隐藏二维码,True,14,50", Ui.Run(() => q.Visible + "," + q.Bounds + "," + set.Text + "," + clear.Visible + ","
                + ((ComboBox)app.F.Controls.Find("comboBox_mode", true)[0]).SelectedIndex + "," + app.F.Controls.Find("textBox_x", true)[0].Text));

            Type(app, "textBox_x", "960", "textBox_y", "540", "textBox_w", "480", "textBox_h", "270");
            int mark = Mark();
            app.Click("Button_enterloc");
            Assert.Equal(new Rectangle(192, 108, 96, 54), Ui.Run(() => q.Bounds));
            // The code is sent as z9 with i5,p50,r5, and its preview (192,108,96,54) becomes
            // (512,360,256,180).
            Assert.Equal("player0:z0," + A(v0) + ";QRCode:z9,i5,p50,r5,(512,360,256,180)", Preview(mark));

            // The same button hides and shows the code, switching its label each time.
            app.Click("button_erweima");
            Assert.Equal("False,显示二维码", Ui.Run(() => q.Visible + "," + set.Text));
            app.Click("button_erweima");
            Assert.Equal("True,隐藏二维码", Ui.Run(() => q.Visible + "," + set.Text));
            app.Click("button_clearerweima");
            Assert.Equal("False,设置二维码,False", Ui.Run(() => q.Visible + "," + set.Text + "," + clear.Visible));
            mark = Mark();
            // After clearing, the next live preview has no QRCode entry.
            Drag(app, v0, 10, 10, 13, 20);
            Assert.Equal("player0:z0," + A(v0), Preview(mark));
        }
    }

    [Fact]
    public void Media_FromTheBoxAssignedToAWindow_AndPlayedOnTheBox()
    {
        string d = "v" + Guid.NewGuid().ToString("N").Substring(0, 8), g;
        Boxes.Start();
        // The folder and a 1234-byte clip are created in box1's board files before the console
        // opens.
        Directory.CreateDirectory(Board("/data/video/" + d));
        File.WriteAllBytes(Board("/data/video/" + d + "/800004.mp4"), new byte[1234]);
        using (var app = Open(out g))
        {
            var content = app.C<ListView>("listView_content");
            var pl = app.C<ListView>("listView_playlist");
            var at = app.C<TextBox>("textBox_playlist_path");
            var presets = app.C<ComboBox>("comboBox_playlist_path");
            NewWindow(app, "video");
            // Preset 0 lists /data/video on the box.
            Browse(app, () => presets.SelectedIndex = 0, d);
            Assert.Equal("/data/video", Ui.Run(() => at.Text));
            Tick(pl, d, true);
            // Assigning a ticked folder puts its name on the window's row in loop mode.
            Assert.Empty(app.Click("button_pathadd"));
            Assert.Equal(new[] { d, "目录循环" }, Row(content, 0));

            // Double-clicking the selected folder opens it and updates the path box.
            Browse(app, () => App.Raise(pl, "OnDoubleClick", EventArgs.Empty), "800004.mp4");
            Assert.Equal("/data/video/" + d, Ui.Run(() => at.Text));
            Tick(pl, "800004.mp4", true);
            int mark = Mark();
            // Double-clicking a selected file makes the master play it on player0.
            Assert.Empty(Ui.Answer(() => App.Raise(pl, "OnDoubleClick", EventArgs.Empty)));
            Log(mark, "box1 PlayerStart player0 /data/video/" + d + "/800004.mp4: plays it (1234 bytes)");
            Assert.Empty(app.Click("button_pathadd"));
            // An assigned file shows its name without extension and no mode; pathdel then empties
            // the row.
            Assert.Equal(new[] { "800004", "" }, Row(content, 0));
            Assert.Empty(app.Click("button_pathdel"));
            Assert.Equal(new[] { "", "" }, Row(content, 0));
        }
    }

    [Fact]
    public void RandomMode_ReadFromTheFile_SurvivesReassigningThePath()
    {
        string d = "r" + Guid.NewGuid().ToString("N").Substring(0, 8), g;
        // The scene file puts player0 in random mode on folder d; the same text goes to the board
        // and to the local folder.
        string txt = "[scene]\r\nscene0=player0:z0,(0,0,0,0)\r\n\r\n[first]\r\nscene=0\r\n\r\n[scene0]\r\nplayer0=random," + d + "\r\n";
        Boxes.Start();
        Directory.CreateDirectory(Board("/data/video/" + d));
        File.WriteAllText(Board("/data/merge/merge_scene.txt"), txt);
        using (var app = Open(out g, (a, grp) => Folder(a, grp, txt)))
        {
            var content = app.C<ListView>("listView_content");
            var modes = app.C<ComboBox>("comboBox_content");
            // modes.Items[2] is the mode text shown for random.
            Assert.Equal(new[] { d, Ui.Run(() => (string)modes.Items[2]) }, Row(content, 0));
            var presets = app.C<ComboBox>("comboBox_playlist_path");
            Browse(app, () => presets.SelectedIndex = 0, d);
            Tick(app.C<ListView>("listView_playlist"), d);
            Ui.Run(() => content.Items[0].Checked = true);
            // Reassigning the same folder to the ticked row must keep random mode, so the saved
            // file equals the original text.
            Assert.Empty(app.Click("button_pathadd"));
            Assert.Empty(app.Click("button_path_save"));
            Assert.Equal(txt, File.ReadAllText(app.Local(@"mergeuser\" + g + @"\merge_scene.txt")));
            // The saved file is then compared with the board's; both match, so the matching
            // message follows.
            Ui.WaitMessage(t => t == Same);
        }
    }

    [Fact]
    public void SaveAndSend_WritesMergeSceneAndTheMasterRestartsWithIt()
    {
        string g;
        using (var app = Open(out g))
        {
            NewWindow(app, "video");
            NewWindow(app, "float");
            app.Click("button_newp");
            NewWindow(app, "image");
            // Scenes 0 to 1 looped every 15 seconds, written as (scene,0-1)(scene-style,i15) under
            // [first].
            Type(app, "textBox_fenrito_loop_scene", "0-1", "textBox_fenrito_loop_time", "15");
            int mark = Mark();
            Assert.Empty(app.Click("button_path_save"));
            string expected = "[scene]\r\nscene0=player0:z0," + A(app.C<PictureBox>("pictureBox_video0")) + ";word0:z1," + A(app.C<PictureBox>("pictureBox_float0"))
                + "\r\nscene1=picture0:z0," + A(app.C<PictureBox>("pictureBox_pic1")) + "\r\n\r\n[first]\r\nscene=(scene,0-1)(scene-style,i15)\r\n\r\n[scene0]\r\n\r\n[scene1]\r\n";
            Assert.Equal(expected, File.ReadAllText(app.Local(@"mergeuser\" + g + @"\merge_scene.txt")));
            // The file is then put to the board, its byte count equal to the string length because
            // the text is ASCII, and the master restarts with it.
            Log(mark, "box1 PutFile /data/merge/merge_scene.txt " + expected.Length + " bytes written");
            Assert.Equal(expected, File.ReadAllText(Board("/data/merge/merge_scene.txt")));
            Log(mark, "box1 RestartApp (flag 1)");
            Log(mark, "box1 back after restart");
        }
    }

    [Fact]
    public void FetchFromBoard_UpdatedSameAndMissing()
    {
        string g, txt = "[scene]\r\nscene0=player0:z0,(0,0,0,0)\r\nscene1=picture0:z0,(800,300,400,300)\r\n\r\n[first]\r\nscene=1\r\n";
        using (var app = Open(out g))
        {
            // Written straight into box1's board files, where the console has not yet fetched it.
            File.WriteAllText(Board("/data/merge/merge_scene.txt"), txt);
            var combo = app.C<ComboBox>("comboBox_playlist");
            var p1 = app.C<PictureBox>("pictureBox_pic1");
            Assert.Empty(app.Click("button_scenefromboard"));
            Ui.WaitMessage(t => t == "本地模版文件已更新！");
            // scene=1 under [first] selects the second scene after the fetch.
            Ui.Wait(() => Ui.Run(() => combo.Items.Count == 2 && combo.SelectedIndex == 1), 20000, "scenes read");
            Assert.Equal(txt, File.ReadAllText(app.Local(@"mergeuser\" + g + @"\merge_scene.txt")));
            // The picture at (800,300,400,300) maps back to preview (300,90,150,90) through Fw and
            // Fh.
            Assert.Equal("True,{X=300,Y=90,Width=150,Height=90}", Ui.Run(() => p1.Visible + "," + p1.Bounds));
            // Fetching again finds the files equal; once the board file is deleted the fetch
            // reports it missing.
            app.Click("button_scenefromboard");
            Ui.WaitMessage(t => t == Same);
            File.Delete(Board("/data/merge/merge_scene.txt"));
            app.Click("button_scenefromboard");
            Ui.WaitMessage(t => t == "板卡不存在模版文件！");
        }
    }

    [Fact]
    public void SceneFile_RoundTrip_ThreadedAndInlineReadBackToTheSameFile()
    {
        string g;
        string longTxt = "[scene]\r\n" + string.Concat(Enumerable.Range(0, 12).Select(k => "scene" + k + "=player0:z0,(0,0,0,0);picture0:z1,(800,300,400,300)\r\n"))
            + "\r\n[first]\r\nscene=3\r\n" + string.Concat(Enumerable.Range(0, 12).Select(k => "\r\n[scene" + k + "]\r\nplayer0=loop,d" + k + "\r\npicture0=4000" + k.ToString("00") + ".jpg\r\n"));
        // 255 as six hex digits, the colour written in the short file.
        string blue = (255).ToString("x6");
        string shortTxt = "[scene]\r\nglobal=QRCode:z9,i5,p50,r5,(24,40,200,200)\r\n"
            + "scene0=player0:z0,f0,(0,0,0,0);word0:z1,i20,p120,r501,t1,c" + blue + ",(160,100,1600,200)\r\n"
            + "scene1=picture0:z0,i5,p40,r10,t2,(800,300,400,300);time:z1,(1600,60,320,100);HdmiIn:z2,(80,500,480,300),(640,500,480,300)\r\n"
            + "\r\n[first]\r\nscene=(scene,0,1)(scene-style,i10)\r\n"
            + "\r\n[scene0]\r\nplayer0=random,clip\r\nfront0=/data/picture/11480000.png\r\nword0=300001.txt\r\n"
            + "\r\n[scene1]\r\nfront0=/data/picture/11480000.png\r\npicture0=400001.jpg\r\n";
        // Pins the long text at 1000 characters or more and the short one below, the split the
        // threaded and inline halves of this test rely on.
        Assert.True(longTxt.Length >= 1000 && shortTxt.Length < 1000);
        Boxes.Start();
        File.WriteAllText(Board("/data/merge/merge_scene.txt"), longTxt);
        using (var app = Open(out g, (a, grp) => Folder(a, grp, longTxt)))
        {
            var combo = app.C<ComboBox>("comboBox_playlist");
            var content = app.C<ListView>("listView_content");
            var tree = app.C<TreeView>("TreeView_machinegroup");
            string local = app.Local(@"mergeuser\" + g + @"\merge_scene.txt");
            var v0 = app.C<PictureBox>("pictureBox_video0");
            var p1 = app.C<PictureBox>("pictureBox_pic1");
            // The wait ends only once all 12 scenes exist, scene 3 from [first] is selected and
            // its picture row is filled.
            Ui.Wait(() => Ui.Run(() => combo.Items.Count == 12 && combo.SelectedIndex == 3 && content.Items[6].SubItems[1].Text != ""), 20000, "threaded read");
            // The area (0,0,0,0) is shown as the full preview, 768 x 432.
            Assert.Equal("True,{X=0,Y=0,Width=768,Height=432},True,{X=300,Y=90,Width=150,Height=90}", Ui.Run(() => v0.Visible + "," + v0.Bounds + "," + p1.Visible + "," + p1.Bounds));
            Assert.Equal(new[] { "d3", "目录循环" }, Row(content, 0));
            Assert.Equal(new[] { "400003.jpg", "" }, Row(content, 6));
            Assert.Empty(app.Click("button_path_save"));
            // Saving unchanged data rewrites the long file character for character.
            Assert.Equal(longTxt, File.ReadAllText(local));
            Ui.WaitMessage(t => t == Same);

            File.WriteAllText(local, shortTxt);
            File.WriteAllText(Board("/data/merge/merge_scene.txt"), shortTxt);
            // A small PNG at the overlay's local name, for the front0 lines of the short file.
            using (var b = new Bitmap(4, 4)) b.Save(app.Local(@"mergeuser\" + g + @"\11480000.png"), System.Drawing.Imaging.ImageFormat.Png);
            // Selecting the empty group and then this one again loads the changed local file.
            Assert.Empty(Ui.Answer(() => tree.SelectedNode = tree.Nodes[2]));
            Assert.Empty(Ui.Answer(() => tree.SelectedNode = tree.Nodes[1]));
            Assert.Equal("场景1,场景2@0", Ui.Run(() => string.Join(",", combo.Items.Cast<object>()) + "@" + combo.SelectedIndex));
            // Loop scenes 0,1 and time 10 come from [first]; the global QR area (24,40,200,200) is
            // shown at (9,12,75,60), and the QR button's label is checked with it.
            Assert.Equal("0,1|10|显示二维码|{X=9,Y=12,Width=75,Height=60}", Ui.Run(() => string.Join("|", app.F.Controls.Find("textBox_fenrito_loop_scene", true)[0].Text,
                app.F.Controls.Find("textBox_fenrito_loop_time", true)[0].Text, app.F.Controls.Find("button_erweima", true)[0].Text, app.F.Controls.Find("pictureBox_erweima", true)[0].Bounds)));
            // Row 2 belongs to the subtitle window and holds word0's text file.
            Assert.Equal(new[] { "300001.txt", "" }, Row(content, 2));
            Assert.Empty(app.Click("button_path_save"));
            // Overlays, global QR code, time and HDMI entries are all written back unchanged.
            Assert.Equal(shortTxt, File.ReadAllText(local));
            Ui.WaitMessage(t => t == Same);
        }
    }

    [Fact]
    public void Guards_WithoutAnOnlineMaster_AndLeavingAnUnsavedScene()
    {
        string g;
        // A MAC ending in :09 leaves the master offline, and Open skips its waits.
        using (var app = Open(out g, null, "02:00:00:00:00:09"))
        {
            // Every action that needs the master is refused with the same message.
            var offline = new[] { "主控不在线！" };
            Assert.Equal(offline, app.Click("button_path_save"));
            Assert.Equal(offline, app.Click("button_scenefromboard"));
            Assert.Equal(offline, app.Click("button_path"));
            var presets = app.C<ComboBox>("comboBox_playlist_path");
            Assert.Equal(offline, Ui.Answer(() => presets.SelectedIndex = 0));
            NewWindow(app, "video");
            var scene = app.C<GroupBox>("groupBox_scene");
            // With an unsaved window added, leaving for the machine page asks to confirm;
            // cancelling keeps the scene page shown.
            Assert.Equal(new[] { "场景已修改但未保存，确定要离开吗？" }, app.Click("pictureBox_machine", t => DialogResult.Cancel));
            Assert.True(Ui.Run(() => scene.Visible));
            app.Click("pictureBox_machine");
            Assert.True(Ui.Run(() => !scene.Visible && app.F.Controls.Find("groupBox_machinelist_group", true)[0].Visible));
        }
    }

    [Fact]
    public void Guards_SceneAndWindowLimits_AndSaveChecks()
    {
        string g;
        using (var app = Open(out g))
        {
            var combo = app.C<ComboBox>("comboBox_playlist");
            // Before any scene exists, delete and save refuse, and path delete and add each ask
            // for ticks first.
            Assert.Equal(new[] { "当前还没有场景！" }, app.Click("button_delp"));
            Assert.Equal(new[] { "请先创建一个场景！" }, app.Click("button_path_save"));
            Assert.Equal(new[] { "下面方框中，请在想要删除的区域前面打勾！" }, app.Click("button_pathdel"));
            Assert.Equal(new[] { "上面方框中，请在想要选择的路径前面打勾！" }, app.Click("button_pathadd"));
            // For each kind the allowed number of windows is added, then one more must be refused
            // with its limit message; 2 + 4 + 4 + 1 gives 11 windows.
            foreach (var k in new[] { Tuple.Create("video", 2, "只能建立两个视频窗口！"), Tuple.Create("image", 4, "只能建立四个图片窗口！"),
                Tuple.Create("float", 4, "只能建立四个滚动字幕窗口！"), Tuple.Create("time", 1, "只能建立一个时间日期窗口！") })
            {
                for (int i = 0; i < k.Item2; i++) NewWindow(app, k.Item1);
                NewWindow(app, k.Item1, k.Item3);
            }
            var lb = app.C<ListBox>("listBox_mode");
            Assert.Equal(11, Ui.Run(() => lb.Items.Count));

            // Scene 2 is created and left empty; a further new scene and saving are both refused
            // naming scene 2, even with scene 1 selected.
            app.Click("button_newp");
            Ui.Run(() => combo.SelectedIndex = 0);
            Assert.Equal(new[] { "您还没有给场景2设置窗口！" }, app.Click("button_newp"));
            Assert.Equal(new[] { "您还没有给场景2设置窗口！" }, app.Click("button_path_save"));
            Ui.Run(() => combo.SelectedIndex = 1);
            app.Click("button_delp");
            Assert.Equal(1, Ui.Run(() => combo.Items.Count));

            // Loop time must be a number of at least 10 seconds; with the time emptied, a loop
            // scene list of just 3 is refused for naming fewer than two scenes.
            Type(app, "textBox_fenrito_loop_time", "abc");
            Assert.Equal(new[] { "请设置正确的循环时间！" }, app.Click("button_path_save"));
            Type(app, "textBox_fenrito_loop_time", "9");
            Assert.Equal(new[] { "请设置正确的循环时间，不得低于10秒！" }, app.Click("button_path_save"));
            Type(app, "textBox_fenrito_loop_time", "", "textBox_fenrito_loop_scene", "3");
            Assert.Equal(new[] { "请设置正确的场景，至少包含两个以上！" }, app.Click("button_path_save"));
        }
    }
}
