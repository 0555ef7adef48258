/*
 * Event handlers of the server form that edit scene content and push it to the master machine. The
 * user browses the master's directories through SocketFileLoadList, ticks one entry and one
 * content region, and button_pathadd_Click stores that entry's name in PictureBoxPlayPathArray for
 * the current scene and region. The overlaid combo box changes the play-mode prefix of a stored
 * value. Button_enterloc_Click places the selected window box from typed coordinates.
 * button_path_save_Click writes every scene to merge_scene.txt and uploads it. Edits set
 * g_bSceneChangeFlag, and a save clears it.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Net.Sockets;
using System.Windows.Forms;
using System.Drawing.Text;

using System.IO;

namespace server
{
    public partial class Server : System.Windows.Forms.Form
    {
        /// <summary>
        /// Builds the whole scene file as one string: a [scene] section with optional QR code
        /// geometry and one line per scene, a [first] section naming the start scene or loop list,
        /// then a [sceneN] section per scene listing its players, words, pictures and front
        /// overlays. It writes the string to the selected group's folder and sends it to the
        /// master. Any failed check shows a message and returns before the file is written.
        /// </summary>
        private void button_path_save_Click(object sender, EventArgs e)
        {
            int i;
            int j;
            int k = 0;

            if (string.IsNullOrEmpty(g_szMasterIp)) { MessageBox.Show("主控不在线！", "提示！"); return; }
            if (string.IsNullOrEmpty(g_szLastTreeViewMachineGroupSelectStr)) { MessageBox.Show("请先选择一个包厢！", "提示！"); return; }

            // The folder must exist before the FileStream below opens with FileMode.Create, which
            // does not create missing directories.
            if (!Directory.Exists(szDirectory + g_szMergeUserDirectoryName + g_szLastTreeViewMachineGroupSelectStr)) { Directory.CreateDirectory(szDirectory + g_szMergeUserDirectoryName + g_szLastTreeViewMachineGroupSelectStr); }

            // This runs before the empty-playlist check, so it still runs when the save stops
            // there.
            SetlistBox_modeData(0, true);

            if (comboBox_playlist.Items.Count == 0) { MessageBox.Show("请先创建一个场景！", "提示！"); return; }

            string szFileInfo = "[scene]\r\n";
            int nTime;
            // The loop settings are only checked while their panel is visible. A time, if given,
            // must be an integer of at least 10 seconds, so "5" is rejected and "10" passes. A
            // scene list must contain a comma or a hyphen, so "1,3" and "0-2" pass but "2" fails.
            if (panel_fenrito_loop.Visible)
            {
                textBox_fenrito_loop_time.Text = textBox_fenrito_loop_time.Text.Trim();
                if (!string.IsNullOrEmpty(textBox_fenrito_loop_time.Text))
                {
                    if (!int.TryParse(textBox_fenrito_loop_time.Text, out nTime)) { MessageBox.Show("请设置正确的循环时间！", "提示！"); return; }
                    if (nTime < 10) { MessageBox.Show("请设置正确的循环时间，不得低于10秒！", "提示！"); return; }
                }

                textBox_fenrito_loop_scene.Text = textBox_fenrito_loop_scene.Text.Trim();
                if (!string.IsNullOrEmpty(textBox_fenrito_loop_scene.Text))
                {
                    i = textBox_fenrito_loop_scene.Text.IndexOf(",");
                    if (i == -1) { i = textBox_fenrito_loop_scene.Text.IndexOf("-"); }
                    if (i == -1) { MessageBox.Show("请设置正确的场景，至少包含两个以上！", "提示！"); return; }
                }
            }

            int nSceneSaveNum;
            string szVideoExtension;
            string szSceneFilePath;
            // The QR entry is written only when the button no longer shows its unset label. Editor
            // pixels are scaled by fwScale/fhScale and truncated: Left 100 with fwScale 2.5 gives
            // 250.
            if (!button_erweima.Text.Equals("设置二维码"))
            {
                szFileInfo += "global=QRCode:z9,i5,p50,r5,(";
                szFileInfo = szFileInfo + ((int)(pictureBox_erweima.Left * fwScale)).ToString() + "," + ((int)(pictureBox_erweima.Top * fhScale)).ToString() + "," + ((int)(pictureBox_erweima.Width * fwScale)).ToString() + "," + ((int)(pictureBox_erweima.Height * fhScale)).ToString() + ")\r\n";
            }
            // Every scene needs at least one window, shown by a nonzero
            // PictureBoxQueneListArray[i, 0]. The first scene without one stops the whole save.
            // Each sceneN line is produced by SaveSceneTxt(i).
            for (i = 0; i < comboBox_playlist.Items.Count; i++)
            {
                if (PictureBoxQueneListArray[i, 0] == 0) { MessageBox.Show("您还没有给场景" + (i + 1).ToString() + "设置窗口！", "提示！"); return; }
                szFileInfo = szFileInfo + "scene" + i.ToString() + "=" + SaveSceneTxt(i) + "\r\n";
            }

            // With no loop list, the start scene is the playlist's selected index. With list "1,3"
            // and time "30", the line becomes scene=(scene,1,3)(scene-style,i30). Without a time,
            // the scene-style part is left out.
            szFileInfo += "\r\n[first]\r\nscene=";
            if (string.IsNullOrEmpty(textBox_fenrito_loop_scene.Text)) { szFileInfo = szFileInfo + comboBox_playlist.SelectedIndex.ToString() + "\r\n"; }
            else
            {
                szFileInfo = szFileInfo + "(scene," + textBox_fenrito_loop_scene.Text + ")";
                if (!string.IsNullOrEmpty(textBox_fenrito_loop_time.Text))
                {
                    szFileInfo = szFileInfo + "(scene-style,i" + textBox_fenrito_loop_time.Text + ")";
                }
                szFileInfo += "\r\n";
            }

            // Per-scene sections are written only when nListViewContextFlag is 0. There are at
            // most c_nMaxSceneNum of them, and no more than there are playlist entries.
            if (nListViewContextFlag == 0)
            {
                for (i = 0; i < c_nMaxSceneNum && i < comboBox_playlist.Items.Count; i++)
                {
                    szFileInfo = szFileInfo + "\r\n[scene" + i.ToString() + "]\r\n";
                    // The ten slots of a scene map to keys: 0–1 become player0–1, 2–5 become
                    // word0–3 and 6–9 become picture0–3. Slot 7, for example, is written as
                    // picture1. Empty slots are skipped.
                    for (j = 0; j < 10; j++)
                    {
                        if (!string.IsNullOrEmpty(PictureBoxPlayPathArray[i, j]))
                        {
                            if (j >= 0 && j <= 1)
                            {
                                k = j;
                                szFileInfo = szFileInfo + "player" + k + "=" + PictureBoxPlayPathArray[i, j] + "\r\n";
                            }
                            else if (j >= 2 && j <= 5)
                            {
                                k = j - 2;
                                szFileInfo = szFileInfo + "word" + k + "=" + PictureBoxPlayPathArray[i, j] + "\r\n";
                            }
                            else if (j >= 6 && j <= 9)
                            {
                                k = j - 6;
                                szFileInfo = szFileInfo + "picture" + k + "=" + PictureBoxPlayPathArray[i, j] + "\r\n";
                            }
                        }

                        // Slots 0–2 may also carry a front overlay from VideoShapePathArray. When
                        // bDifferentiateSceneFlag is false, every scene reuses scene 0's shapes,
                        // and the name then carries 000. Only the extension of the stored source
                        // path is used.
                        if (j >= 0 && j <= 2)
                        {
                            k = j;
                            nSceneSaveNum = i;
                            if (!bDifferentiateSceneFlag)
                            {
                                nSceneSaveNum = 0;
                            }
                            szVideoExtension = VideoShapePathArray[nSceneSaveNum, k];
                            if (!string.IsNullOrEmpty(szVideoExtension))
                            {
                                szVideoExtension = Path.GetExtension(szVideoExtension).ToLower();
                                // The overlay name is 1148, then the scene number padded to three
                                // digits, then the slot, then the source file's extension in lower
                                // case; scene 2 slot 1 with a .PNG source gives
                                // /data/picture/11480021.png.
                                szFileInfo = szFileInfo + "front" + k + "=/data/picture/1148" + nSceneSaveNum.ToString("000") + k + szVideoExtension + "\r\n";
                            }
                        }
                    }
                }
            }

            // FileMode.Create replaces any earlier merge_scene.txt in this folder.
            szSceneFilePath = szDirectory + g_szMergeUserDirectoryName + g_szLastTreeViewMachineGroupSelectStr + "\\merge_scene.txt";
            using (FileStream fs = new FileStream(szSceneFilePath, FileMode.Create))
            {
                // The writer is not disposed, so it is flushed before the stream closes. Otherwise
                // the buffered text could be lost.
                StreamWriter sw = new StreamWriter(fs);
                sw.Write(szFileInfo);
                sw.Flush();
                fs.Close();
            }
            
            // GetInfoFromFile supplies the length and md5 that SocketFilePut sends with the file.
            // When it returns null, nothing is uploaded, but the change flag below is still
            // cleared.
            RecvFileArray ra = GetInfoFromFile(szSceneFilePath);
            if (ra != null) { SocketFilePut(g_szMasterIp, ra.length, ra.md5, szSceneFilePath, 0, c_szMergeSceneFileName); }

            g_bSceneChangeFlag = false;
        }


        /// <summary>
        /// Moves and resizes one box from the x, y, w and h text boxes, which hold canvas pixels.
        /// Mode index 14 targets the QR code box. Otherwise the target is the box whose index is
        /// the first queued id. For id "11", the first box with a DarkCyan background is used
        /// instead, if there is one.
        /// </summary>
        private void Button_enterloc_Click(object sender, System.EventArgs e)
        {
            PictureBox ptb = null;

            if (comboBox_mode.SelectedIndex != 14)
            {
                if (PictureBoxQueneList.Count == 0) { return; }
                ptb = PictureBoxArrays[int.Parse(PictureBoxQueneList.ElementAt(0))];
                if (PictureBoxQueneList.ElementAt(0).Equals("11"))
                {
                    foreach (PictureBox iter in PictureBoxArrays)
                    {
                        if (iter.BackColor == Color.DarkCyan)
                        {
                            ptb = iter;
                            break;
                        }
                    }
                }
            }
            else
            {
                ptb = pictureBox_erweima;
            }

            // The canvas is a grid of 1920x1080 screens sized by the two layout combos. Indexes 1
            // and 0 give 3840x1080. Sort type 1 replaces this with one row of textBox_screennum
            // screens, and a non-numeric count returns without changing anything.
            int nSceneWidth = 1920 * (comboBox_buju02.SelectedIndex + 1);
            int nSceneHeight = 1080 * (comboBox_buju01.SelectedIndex + 1);

            if (comboBox_sorttype.SelectedIndex == 1)
            {
                int nScreenNum = 0;

                if (!int.TryParse(textBox_screennum.Text, out nScreenNum)) { return; }
                
                nSceneWidth = nScreenNum * 1920;
                nSceneHeight = 1080;
            }
            
            int w;
            int h;
            int x;
            int y;
            // If any field fails to parse, the box keeps its place. The text boxes are then
            // rewritten from the box below, which puts valid numbers back.
            try
            {
                x = int.Parse(textBox_x.Text);
                y = int.Parse(textBox_y.Text);
                w = int.Parse(textBox_w.Text);
                h = int.Parse(textBox_h.Text);

                // The origin must lie on the canvas, with x allowed to equal the width but y kept
                // below the height. Size is clipped to the canvas edge: on a 1920-wide canvas, x
                // 1800 with w 300 gives w 120. Values are then divided by the edit-box scale to
                // get editor pixels.
                if (x >= 0 && x <= nSceneWidth && y >= 0 && y < nSceneHeight)
                {
                    if (x + w > nSceneWidth) { w = nSceneWidth - x; }
                    if (y + h > nSceneHeight) { h = nSceneHeight - y; }

                    ptb.Left = (int)(x / fwEditBoxScale);
                    ptb.Top = (int)(y / fhEditBoxScale);
                    ptb.Width = (int)(w / fwEditBoxScale);
                    ptb.Height = (int)(h / fhEditBoxScale);
                }
            }
            catch
            {
                Console.WriteLine("Button_enterloc_Click error");
            }
            // Shows the box converted back to canvas pixels. Integer truncation in both directions
            // can make these values differ a little from what was typed.
            textBox_x.Text = ((int)(ptb.Left * fwEditBoxScale)).ToString();
            textBox_y.Text = ((int)(ptb.Top * fhEditBoxScale)).ToString();
            textBox_w.Text = ((int)(ptb.Width * fwEditBoxScale)).ToString();
            textBox_h.Text = ((int)(ptb.Height * fhEditBoxScale)).ToString();

            SetlistBox_modeData(0, true);
            g_nSendMergeSceneFlag = 5;
            g_bSceneChangeFlag = true;
        }

        /// <summary>
        /// Goes one level up in the playlist browser. The first press opens /storage and relabels
        /// the button. After that, the last segment is cut: "/storage/a/video" becomes
        /// "/storage/a". "/storage" becomes "/" because its only slash is at index 0, and "/" stays
        /// "/".
        /// </summary>
        private void button_path_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(g_szMasterIp)) { MessageBox.Show("主控不在线！", "提示！"); return; }
            if (string.IsNullOrEmpty(textBox_playlist_path.Text))
            {
                textBox_playlist_path.Text = "/storage";
                button_path.Text = "向上";
            }
            else
            {
                int wPos = textBox_playlist_path.Text.LastIndexOf("/");
                if (wPos != 0)
                {
                    textBox_playlist_path.Text = textBox_playlist_path.Text.Substring(0, wPos);
                }
                else
                {
                    textBox_playlist_path.Text = "/";
                }
            }
            // The trailing 1 is what every playlist-browser listing in this file passes. The
            // board-file browser passes 0.
            SocketFileLoadList(g_szMasterIp, 0, textBox_playlist_path.Text, 1);
        }

        /// <summary>
        /// Double-clicking a directory entry opens it: the name is appended, with no extra slash at
        /// the root, and the listing is reloaded. Double-clicking anything else under /data/video,
        /// or under exactly /storage/&lt;one segment&gt;/video, starts it playing on the master.
        /// </summary>
        private void listView_path_DoubleClick(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(g_szMasterIp)) { MessageBox.Show("主控不在线！", "提示！"); return; }
            ListView.SelectedListViewItemCollection selectIndexCollection1 = this.listView_playlist.SelectedItems;

            if (selectIndexCollection1.Count != 0 && selectIndexCollection1[0].Text.Equals("目录"))
            {
                if (textBox_playlist_path.Text.Equals("/")) { textBox_playlist_path.Text = textBox_playlist_path.Text + selectIndexCollection1[0].SubItems[1].Text; }
                else { textBox_playlist_path.Text = textBox_playlist_path.Text + "/" + selectIndexCollection1[0].SubItems[1].Text; }
                SocketFileLoadList(g_szMasterIp, 0, textBox_playlist_path.Text, 1);

            }
            else if (textBox_playlist_path.Text.Equals("/data/video") || textBox_playlist_path.Text.StartsWith("/data/video/"))
            {
                SocketPlayerStart(g_szMasterIp, 0, textBox_playlist_path.Text + "/" + selectIndexCollection1[0].SubItems[1].Text);
            }
            else if (textBox_playlist_path.Text.StartsWith("/storage/") && textBox_playlist_path.Text.IndexOf("/video") != -1)
            {
                // Substring(9) removes "/storage/". For "/storage/usb1/video", the part before
                // "/video" is "usb1", which has no slash, so playback starts. For
                // "/storage/a/b/video", it is "a/b", and an error is shown instead.
                string szPath = textBox_playlist_path.Text.Substring(9);
                int nPos = szPath.IndexOf("/video");
                if (nPos == -1) { return; }
                szPath = szPath.Substring(0, nPos);
                if (szPath.IndexOf("/") == -1) { SocketPlayerStart(g_szMasterIp, 0, textBox_playlist_path.Text + "/" + selectIndexCollection1[0].SubItems[1].Text); }
                else { MessageBox.Show("请选择正确的路径！", "提示！"); }
            }
        }
        /// <summary>
        /// Reloads the board-file listing. g_bOperateFlag is cleared first, even when a check then
        /// returns. While g_nGetSetupFileFileNum is nonzero, the request is refused.
        /// </summary>
        private void button_refresh_Click(object sender, EventArgs e)
        {
            g_bOperateFlag = false;
            if (g_nGetSetupFileFileNum != 0) { MessageBox.Show("获取配置中，请等待！", "提示！"); return; }
            if (string.IsNullOrEmpty(g_szMasterIp)) { MessageBox.Show("主控不在线！", "提示！"); return; }
            if (string.IsNullOrEmpty(textBox_boardfile_path.Text)) { textBox_boardfile_path.Text = "/storage"; }

            string szAddress = g_szMasterIp;
            // The listing normally comes from the master. When the sync combo is visible and not
            // set to "全部", its text is used as the address instead.
            if (comboBox_sync.Visible && !comboBox_sync.Text.Equals("全部")) { szAddress = comboBox_sync.Text; }
            SocketFileLoadList(szAddress, 0, textBox_boardfile_path.Text, 0);
        }

        private void button_boardfile_up_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(g_szMasterIp)) { MessageBox.Show("主控不在线！", "提示！"); return; }
            // Like button_path_Click, but /storage is where it stops: an empty path opens
            // /storage, and at /storage it only reloads the listing, which is what the upload
            // handlers rely on after they reset the path to /storage.
            if (string.IsNullOrEmpty(textBox_boardfile_path.Text)) { textBox_boardfile_path.Text = "/storage"; }
            else if (!textBox_boardfile_path.Text.Equals("/storage"))
            {
                // "/storage/a" becomes "/storage". A path with no slash after index 0 falls back
                // to "/".
                int wPos = textBox_boardfile_path.Text.LastIndexOf("/");
                if (wPos > 0) { textBox_boardfile_path.Text = textBox_boardfile_path.Text.Substring(0, wPos); }
                else { textBox_boardfile_path.Text = "/"; }
            }

            string szAddress = g_szMasterIp;
            if (comboBox_sync.Visible && !comboBox_sync.Text.Equals("全部")) { szAddress = comboBox_sync.Text; }
            SocketFileLoadList(szAddress, 0, textBox_boardfile_path.Text, 0);
        }

        /// <summary>
        /// Assigns one ticked listing entry to one ticked content region of the current scene. Only
        /// the entry's name is stored, never its full path. The accepted places are: directories
        /// under /storage/&lt;x&gt;/video, files under /storage/&lt;x&gt;/picture, entries in
        /// /data/video, numerically named files in subfolders of /data/video, and files in
        /// /data/picture.
        /// </summary>
        private void button_pathadd_Click(object sender, EventArgs e)
        {
            int nScene = -1;
            int nIndex = 0;
            ListView.CheckedListViewItemCollection selectIndexCollection1 = this.listView_playlist.CheckedItems;
            if (selectIndexCollection1.Count == 0) { MessageBox.Show("上面方框中，请在想要选择的路径前面打勾！", "提示！"); return; }
            
            ListView.CheckedListViewItemCollection selectIndexCollection2 = this.listView_content.CheckedItems;
            if (selectIndexCollection2.Count == 0) { MessageBox.Show("下面方框中，请在想要修改的区域前面打勾！", "提示！"); return; }

            // This is a quick first filter. The branches below check the exact folder.
            if (textBox_playlist_path.Text.IndexOf("/video") == -1 && textBox_playlist_path.Text.IndexOf("/picture") == -1)
            {
                MessageBox.Show("请选择正确的路径！", "提示！");
                return;
            }

            string szPath = "", szTemp = "";
            if (textBox_playlist_path.Text.StartsWith("/storage/"))
            {
                szPath = textBox_playlist_path.Text.Substring(9);
                // The region's first column tells its kind: "视频" for video, "图片" for picture.
                // Video regions need the listing to be exactly /storage/<one segment>/video, so
                // /storage/usb1/video/sub is rejected.
                if (selectIndexCollection2[0].Text.StartsWith("视频"))
                {
                    nIndex = szPath.IndexOf("/video");
                    if (nIndex == -1) { MessageBox.Show("请选择正确的路径，视频文件在video目录下！", "提示！"); return; }

                    szPath = szPath.Substring(0, nIndex);
                    if (szPath.IndexOf("/") != -1) { MessageBox.Show("请选择正确的路径，视频文件在video目录下！", "提示！"); return; }

                    szPath = "/storage/" + szPath + "/video";
                    if (textBox_playlist_path.Text.Equals(szPath))
                    {
                        if (!selectIndexCollection1[0].Text.Equals("目录")) { MessageBox.Show("请选择正确的路径，视频仅能设置video下的目录！", "提示！"); return; }
                        
                        szTemp = selectIndexCollection1[0].SubItems[1].Text;
                        string szTempPath = "";
                        // A name of the form number@…@ is shortened to its leading number. For
                        // "12@abc@", the first '@' in "12@abc" is at 2, and "12" parses, so "12"
                        // is stored. "ab@c@" stays unchanged because "ab" is not a number.
                        if (szTemp.EndsWith("@"))
                        {
                            int nAtPos = szTemp.Substring(0, szTemp.Length - 1).IndexOf("@");
                            int nSceneIndex = -1;
                            if (nAtPos != -1)
                            {
                                szTempPath = szTemp.Substring(0, nAtPos);
                                if (!int.TryParse(szTempPath, out nSceneIndex))
                                    nSceneIndex = -1;
                                if (nSceneIndex != -1)
                                {
                                    szTemp = szTempPath;
                                }
                            }
                        }
                    }
                    else
                    {
                        MessageBox.Show("请选择正确的路径，视频仅能设置video下的目录！", "提示！");
                        return;
                    }
                }
                else
                {
                    nIndex = szPath.IndexOf("/picture");
                    if (nIndex == -1) { MessageBox.Show("请选择正确的路径，图片文件和流水字文件在picture目录下！", "提示！"); return; }

                    szPath = szPath.Substring(0, nIndex);
                    if (szPath.IndexOf("/") != -1) { MessageBox.Show("请选择正确的路径，图片文件和流水字文件在picture目录下！", "提示！"); return; }

                    szPath = "/storage/" + szPath + "/picture";
                    if (textBox_playlist_path.Text.Equals(szPath))
                    {
                        if (selectIndexCollection1[0].Text.Equals("目录")) { MessageBox.Show("请选择正确的路径！", "提示！"); return; }
                        szTemp = selectIndexCollection1[0].SubItems[1].Text;
                        
                        // Picture regions need a numeric base name: "400001.bmp" passes and
                        // "logo.png" is rejected. Other regions accept any file name here.
                        if (selectIndexCollection2[0].Text.StartsWith("图片") && !int.TryParse(Path.GetFileNameWithoutExtension(selectIndexCollection1[0].SubItems[1].Text), out nScene)) { MessageBox.Show("请将文件名改名为1.jpg、400001.bmp这样不重复的数字形式！", "提示！"); return; }
                    }
                    else
                    {
                        MessageBox.Show("请选择正确的路径，图片文件和流水字文件在picture目录下！", "提示！");
                        return;
                    }
                }
            }
            else if (textBox_playlist_path.Text.Equals("/data/video"))
            {
                if (!selectIndexCollection2[0].Text.StartsWith("视频")) { MessageBox.Show("请选择正确的路径，视频文件在video目录下！", "提示！"); return; }
                
                szTemp = selectIndexCollection1[0].SubItems[1].Text;
                string szTempPath1 = "";
                if (szTemp.EndsWith("@"))
                {
                    int nAtPos1 = szTemp.Substring(0, szTemp.Length - 1).IndexOf("@");
                    int nSceneIndex1 = -1;
                    if (nAtPos1 != -1)
                    {
                        szTempPath1 = szTemp.Substring(0, nAtPos1);
                        if (!int.TryParse(szTempPath1, out nSceneIndex1))
                            nSceneIndex1 = -1;
                        if (nSceneIndex1 != -1)
                        {
                            szTemp = szTempPath1;
                        }
                    }
                }
            }
            else if (textBox_playlist_path.Text.StartsWith("/data/video/"))
            {
                szPath = "/data/video/";

                if (selectIndexCollection1[0].Text.Equals("目录")) { MessageBox.Show("请选择正确的路径！", "提示！"); return; }
                // The name is cut at its first dot and must parse as an integer. "800004.mp4"
                // gives 800004. Converting back to text drops leading zeros, so "0012.mp4" is
                // stored as "12".
                nIndex = selectIndexCollection1[0].SubItems[1].Text.IndexOf(".");
                if (nIndex != -1) { szTemp = selectIndexCollection1[0].SubItems[1].Text.Substring(0, nIndex); }
                else { szTemp = selectIndexCollection1[0].SubItems[1].Text; }
                if (!int.TryParse(szTemp, out nScene)) { MessageBox.Show("请将文件名改名为800004.mp4这样不重复的数字形式，不要有两个文件分别命名成800004.mp4和800004.mov！", "提示！"); return; }
                szTemp = nScene.ToString();
            }
            else if (textBox_playlist_path.Text.Equals("/data/picture"))
            {
                if (selectIndexCollection1[0].Text.Equals("目录")) { MessageBox.Show("请选择正确的路径！", "提示！"); return; }
                if (selectIndexCollection2[0].Text.StartsWith("视频")) { MessageBox.Show("请选择正确的路径，视频文件在video目录下！", "提示！"); return; }
                szTemp = selectIndexCollection1[0].SubItems[1].Text;

                if (selectIndexCollection2[0].Text.StartsWith("图片") && !int.TryParse(Path.GetFileNameWithoutExtension(selectIndexCollection1[0].SubItems[1].Text), out nScene)) { MessageBox.Show("请将文件名改名为1.jpg、400001.bmp这样不重复的数字形式！", "提示！"); return; }
            }
            else
            {
                MessageBox.Show("请选择正确的路径！", "提示！");
                return;
            }
            // The region's row index must be among the ids in PictureBoxQueneList, which are the
            // boxes of the current template. Otherwise nothing is stored.
            ListViewItem li = selectIndexCollection2[0];
            bool bIfFindQuneImage = false;
            foreach (String iter in PictureBoxQueneList)
            {
                if (iter.Equals(li.Index.ToString()))
                {
                    bIfFindQuneImage = true;
                    break;
                }
            }
            if (!bIfFindQuneImage) { MessageBox.Show("左侧模板框里并没有该区域！", "提示！"); return; }

            li.SubItems[1].Text = szTemp;
            li.ToolTipText = szTemp;
            // Rows 0–4 may carry a play mode. A directory defaults to directory-loop mode and is
            // stored with a prefix: "loop,", "loopone," or "random,". Directory "12" is stored as
            // "loop,12". A file clears the mode and is stored bare, as are all values for rows 5
            // and above.
            if (li.Index < 5)
            {
                if (selectIndexCollection1[0].Text.Equals("目录"))
                {
                    if (string.IsNullOrEmpty(li.SubItems[2].Text)) { li.SubItems[2].Text = "目录循环"; }
                    if (li.SubItems[2].Text.Equals("目录循环")) { PictureBoxPlayPathArray[comboBox_playlist.SelectedIndex, li.Index] = "loop," + li.SubItems[1].Text; }
                    else if (li.SubItems[2].Text.Equals("单曲循环")) { PictureBoxPlayPathArray[comboBox_playlist.SelectedIndex, li.Index] = "loopone," + li.SubItems[1].Text; }
                    else if (li.SubItems[2].Text.Equals("随机播放")) { PictureBoxPlayPathArray[comboBox_playlist.SelectedIndex, li.Index] = "random," + li.SubItems[1].Text; }
                    else { PictureBoxPlayPathArray[comboBox_playlist.SelectedIndex, li.Index] = li.SubItems[1].Text; }
                }
                else
                {
                    if (!string.IsNullOrEmpty(li.SubItems[2].Text)) { li.SubItems[2].Text = ""; }
                    PictureBoxPlayPathArray[comboBox_playlist.SelectedIndex, li.Index] = li.SubItems[1].Text;
                }
            }
            else { PictureBoxPlayPathArray[comboBox_playlist.SelectedIndex, li.Index] = li.SubItems[1].Text; }

            g_bSceneChangeFlag = true;
        }
        /// <summary>
        /// Clears the ticked region's name, mode and stored path, and hides the mode combo. The
        /// empty value is then skipped when the scene file is built.
        /// </summary>
        private void button_pathdel_Click(object sender, EventArgs e)
        {
            ListView.CheckedListViewItemCollection selectIndexCollection2 = this.listView_content.CheckedItems;
            if (selectIndexCollection2.Count == 0) { MessageBox.Show("下面方框中，请在想要删除的区域前面打勾！", "提示！"); return; }
            ListViewItem li = selectIndexCollection2[0];
            li.SubItems[1].Text = "";
            li.SubItems[2].Text = "";
            comboBox_content.Visible = false;
            li.ToolTipText = "";
            PictureBoxPlayPathArray[comboBox_playlist.SelectedIndex, li.Index] = "";
            g_bSceneChangeFlag = true;
        }

        /// <summary>
        /// Keeps at most one entry ticked. Since there is never more than one other ticked item,
        /// unticking the first one found is enough. That untick raises this event again with
        /// Checked false, which does nothing.
        /// </summary>
        private void listView_path_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            if (e.Item.Checked)
            {
                foreach (ListViewItem li in ((ListView)sender).Items)
                {
                    if (li.Checked && !li.Equals(e.Item))
                    {
                        li.Checked = false;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Same single-tick rule for the content regions.
        /// </summary>
        private void listView_content_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            if (e.Item.Checked)
            {
                foreach (ListViewItem li in ((ListView)sender).Items)
                {
                    if (li.Checked && !li.Equals(e.Item))
                    {
                        li.Checked = false;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Applies the combo's mode to the region last clicked, rows 0–4 only. The stored value is
        /// rebuilt from the region's name with the same prefixes as button_pathadd_Click, and any
        /// other text stores the bare name.
        /// </summary>
        private void comboBox_content_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (g_lviSelected != null && g_lviSelected.Index < 5)
            {
                g_lviSelected.SubItems[2].Text = comboBox_content.Text;
                if (g_lviSelected.SubItems[2].Text.Equals("目录循环")) { PictureBoxPlayPathArray[comboBox_playlist.SelectedIndex, g_lviSelected.Index] = "loop," + g_lviSelected.SubItems[1].Text; }
                else if (g_lviSelected.SubItems[2].Text.Equals("单曲循环")) { PictureBoxPlayPathArray[comboBox_playlist.SelectedIndex, g_lviSelected.Index] = "loopone," + g_lviSelected.SubItems[1].Text; }
                else if (g_lviSelected.SubItems[2].Text.Equals("随机播放")) { PictureBoxPlayPathArray[comboBox_playlist.SelectedIndex, g_lviSelected.Index] = "random," + g_lviSelected.SubItems[1].Text; }
                else { PictureBoxPlayPathArray[comboBox_playlist.SelectedIndex, g_lviSelected.Index] = g_lviSelected.SubItems[1].Text; }
            }
        }

        private void SetTwoChannelMachineTo4KPlayer()
        {
        }

        /// <summary>
        /// Records the clicked region and shows the mode combo over its third column. This only
        /// happens for rows 0–4 that already have both a path and a mode. A row without a path
        /// clears the selection, so later combo changes are ignored.
        /// </summary>
        private void listView_content_MouseUp(object sender, MouseEventArgs e)
        {
            g_lviSelected = this.listView_content.GetItemAt(e.X, e.Y);
            if (g_lviSelected != null && g_lviSelected.Index < 5)
            {
                if (string.IsNullOrEmpty(g_lviSelected.SubItems[1].Text))
                {
                    g_lviSelected = null;
                    return;
                }
                if (string.IsNullOrEmpty(g_lviSelected.SubItems[2].Text)) { return; }
                Rectangle rc2 = g_lviSelected.Bounds;
                this.comboBox_content.Visible = false;
                // The combo's left edge is the list's left plus 2 plus the widths of the first two
                // columns. Its top adds the row's Y to the list's top plus 2.
                rc2.X = this.listView_content.Left + 2;
                for (int i = 0; i < 2; i++)
                {
                    rc2.X += this.listView_content.Columns[i].Width;
                }
                rc2.Y = this.listView_content.Top + 2 + rc2.Y;
                rc2.Width = this.listView_content.Columns[2].Width + 2;
                this.comboBox_content.Bounds = rc2;
                this.comboBox_content.Text = g_lviSelected.SubItems[2].Text;
                this.comboBox_content.Visible = true;
                this.comboBox_content.BringToFront();
                this.comboBox_content.Focus();
                // timer_loop_Tick counts this down and sends the combo to the back when it reaches 0.
                nComboBoxContentFocusFlag = 40;
            }
        }
    }
}
