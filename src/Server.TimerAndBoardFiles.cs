/*
 * Runs the form's timed housekeeping and the handlers for board files, scene layout and machine
 * groups. timer_loop_Tick counts down integer fields that other handlers set, acts once when a
 * counter reaches zero, and handles the one-shot result code left in nOwnRecvFlag. The delete,
 * rename and new-folder handlers build shell command strings with ShellQuote and send them through
 * SocketSystemCall to the master IP, or to the host picked in comboBox_sync. They then request a
 * fresh listing with SocketFileLoadList. SetScaleValue derives the preview-to-output factors that
 * the QR-code, arrow-key and scene-text code multiply by, so it has to run after the layout combo
 * boxes change.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using System.Text;
using System.Net;
using System.Security.Cryptography;
using System.Net.Sockets;
using System.Threading;

namespace server
{
    public partial class Server : Form
    {
        /// <summary>
        /// Each countdown field below loses one per tick while it is nonzero, so a value of N
        /// delays its action by N ticks; the counters are independent and are checked in a fixed
        /// order on every tick.
        /// </summary>
        private void timer_loop_Tick(object sender, EventArgs e)
        {
            int i;
            // Setting nComboBoxContentFocusFlag to N keeps comboBox_content in front for N ticks;
            // when the count reaches zero the box is sent behind its siblings.
            if (nComboBoxContentFocusFlag != 0)
            {
                nComboBoxContentFocusFlag--;
                if (nComboBoxContentFocusFlag == 0)
                {
                    comboBox_content.SendToBack();
                }
            }
            // Each group has its own countdown for the text box laid over its list view, and it is
            // handled in the same way as the content combo box above.
            for (i = 0; i < c_nTotalGroupNum; i++)
            {
                if (nControlTextBoxFocusFlag[i] != 0)
                {
                    nControlTextBoxFocusFlag[i]--;
                    // lviLastTopItem is a shared field that is overwritten for each group in turn.
                    // If the list has scrolled away from the index stored in nLastTopItemIndex,
                    // the countdown is cut to zero at once, so the overlaid text box is hidden on
                    // this tick instead of staying over the wrong row. A null TopItem, as in an
                    // empty list, skips the scroll check.
                    lviLastTopItem = lvControl[i].TopItem;
                    if (lviLastTopItem != null && nLastTopItemIndex[i] != lviLastTopItem.Index)
                    {
                        nControlTextBoxFocusFlag[i] = 0;
                    }
                    if (nControlTextBoxFocusFlag[i] == 0)
                    {
                        tbControl[i].SendToBack();
                    }
                }
            }
            // nSaveMergeCmdFlag clears label_control once it runs out; for example, a value of 3
            // clears the label on the third tick.
            if (nSaveMergeCmdFlag != 0)
            {
                nSaveMergeCmdFlag--;
                if (nSaveMergeCmdFlag == 0)
                {
                    label_control.Text = "";
                }
            }
            // 板卡设置文件操作
            if (nOwnRecvFlag != 0)
            {
                // The code is copied and the field is zeroed before the switch, so each result
                // code is acted on only once.
                int nRecvFlag = nOwnRecvFlag;
                nOwnRecvFlag = 0;
                switch (nRecvFlag)
                {
                // The scene files match, after either a receive or a send. When
                // bChangeShapePathFlag is set, the master app is restarted instead of showing the
                // match notice. The flag is cleared first, so the restart is requested only once.
                case c_nRecvSameSceneFlag:
                case c_nSendSameSceneFlag:
                    if (bChangeShapePathFlag)
                    {
                        int nMasterNum;
                        bChangeShapePathFlag = false;
                        // A nonzero return from SocketRestartApp is treated as success. Setting
                        // bOwnRestartState makes the offline check later in this same tick close
                        // that connection.
                        if (SocketRestartApp(g_szMasterIp, true) != 0)
                        {
                            nMasterNum = GetClientConnectInfo(g_szMasterIp, false);
                            // GetClientConnectInfo returns c_nMaxClientConnectNum for no match, which is
                            // one past the last ClientInfos index, so it must be checked before
                            // indexing.
                            if (nMasterNum != c_nMaxClientConnectNum)
                                ClientInfos[nMasterNum].bOwnRestartState = true;
                        }
                    }
                    else
                    {
                        MessageBox.Show("本地模版文件和板卡模版文件一致！", "提示！");
                    }
                    break;
                // A differing scene file was received, so the merged scene text is read in again
                // after the notice.
                case c_nRecvDiffSceneFlag:
                    MessageBox.Show("本地模版文件已更新！", "提示！");
                    ReadMergeSceneTxt();
                    break;
                case c_nRecvNoneSceneFlag:
                    MessageBox.Show("板卡不存在模版文件！", "提示！");
                    break;
                case c_nRecvSameSetupFlag:
                    MessageBox.Show("本地配置文件和板卡配置文件一致！如果认为配置有问题，可以点击“清空所有通道”，加入主控后，再点击“从板卡获取”！", "提示！");
                    break;
                // The setup differed, so no notice is shown: the setup text is re-read first, and
                // then GetRoomMachineInfo and ShowMasterMachineInfo run on the newly read data.
                case c_nRecvDiffSetupFlag:
                    ReadMergeSetupTxt(true);
                    GetRoomMachineInfo();
                    ShowMasterMachineInfo();
                    break;
                case c_nRecvNoneSetupFlag:
                    MessageBox.Show("板卡不存在配置文件！", "提示！");
                    break;
                case c_nSendSameSetupFlag:
                    MessageBox.Show("本地配置文件和板卡配置文件一致！", "提示！");
                    break;
                // After a permit send the master is restarted. If its connection entry is found,
                // the local file named by szOwnSendComputeFileName is deleted. The index is
                // compared with c_nMaxClientConnectNum before use, as in the scene case.
                case c_nSendPermitFlag:
                    int nNum;
                    if (SocketRestartApp(g_szMasterIp, true) != 0)
                    {
                        nNum = GetClientConnectInfo(g_szMasterIp, false);
                        if (nNum != c_nMaxClientConnectNum && File.Exists(ClientInfos[nNum].szOwnSendComputeFileName))
                        {
                            File.Delete(ClientInfos[nNum].szOwnSendComputeFileName);
                        }
                    }
                    break;
                default:
                    break;
                }
            }
            // g_nSendMergeSceneFlag delays the scene send: the text is built only when the count
            // reaches zero, and only while g_nNowGroupNum is 2.
            if (g_nSendMergeSceneFlag != 0)
            {
                g_nSendMergeSceneFlag--;
                if (g_nSendMergeSceneFlag == 0)
                {
                    if (g_nNowGroupNum == 2)
                    {
                        string szTemp;
                        szTemp = SaveSceneTxt(comboBox_playlist.SelectedIndex);
                        if (pictureBox_erweima.Visible)
                        {
                            // The QR rectangle is appended in fwScale/fhScale units, not in
                            // edit-box pixels. With one column fwScale is 1024/768, so a Left of
                            // 10 is written as (int)13.33 = 13.
                            szTemp += ";QRCode:z9,i5,p50,r5,(";
                            szTemp += (int)(pictureBox_erweima.Left * fwScale) + ",";
                            szTemp += (int)(pictureBox_erweima.Top * fhScale) + ",";
                            szTemp += (int)(pictureBox_erweima.Width * fwScale) + ",";
                            szTemp += (int)(pictureBox_erweima.Height * fhScale) + ")";
                        }
                        // The trailing NUL is part of the compared text, and the stored copy keeps
                        // it too, so an unchanged scene compares equal and is not sent again.
                        szTemp += "\x00";
                        if (!szTemp.Equals(g_szNowSceneTxt))
                        {
                            g_szNowSceneTxt = szTemp;
                            // SocketSceneSetup is called before SocketSceneUse, and both get the
                            // same master IP and the same number.
                            SocketSceneSetup(g_szMasterIp, 65533, g_szNowSceneTxt);
                            SocketSceneUse(g_szMasterIp, 65533);
                        }
                    }
                }
            }
            // 配置文件    
            if (g_nGetSetupFileFileNum != 0)
            {
                string szTempPath, szTempFolder, szTempIp;
                // Without a master, the pending fetch count is dropped to zero instead of being
                // retried.
                if (string.IsNullOrEmpty(g_szMasterIp))
                {
                    g_nGetSetupFileFileNum = 0;
                }
                else if (g_nGetSetupFileFileNum <= listView_setupfile.Items.Count)
                {
                    // Rows are taken from the end: row g_nGetSetupFileFileNum - 1 is fetched, and
                    // only a nonzero return moves on, so a failed transfer is tried again on the
                    // next tick. Columns 1, 2 and 3 hold the remote path, the machine IP and the
                    // local folder, in the layout built by button_getsetup_Click.
                    szTempPath = listView_setupfile.Items[g_nGetSetupFileFileNum - 1].SubItems[1].Text;
                    szTempIp = listView_setupfile.Items[g_nGetSetupFileFileNum - 1].SubItems[2].Text;
                    szTempFolder = listView_setupfile.Items[g_nGetSetupFileFileNum - 1].SubItems[3].Text;
                    if (SocketFileGet(szTempIp, 0, szTempPath + "\x00", szTempFolder) != 0)
                    {
                        g_nGetSetupFileFileNum--;
                        // After the last row succeeds the queue list is emptied, and the user may
                        // open the selected group's folder under szDirectory in Explorer.
                        if (g_nGetSetupFileFileNum == 0)
                        {
                            listView_setupfile.Items.Clear();
                            if (MessageBox.Show("获取配置成功，按“确定”可以打开该配置文件夹！", "提示！", MessageBoxButtons.OKCancel) == DialogResult.OK)
                            {
                                try { Process.Start("explorer.exe", szDirectory + g_szMergeUserDirectoryName + g_szLastTreeViewMachineGroupSelectStr + "\\"); }
                                catch (System.ComponentModel.Win32Exception) { }   // explorer.exe may be missing, and an exception here would end the UI thread
                            }
                        }
                    }
                }
            }
            // 检查掉线的板卡
            for (int i2 = 0; i2 < c_nMaxClientConnectNum; i2++)
            {
                if (ClientInfos[i2].bOwnRestartState)
                {
                    CloseInfo(ClientInfos[i2].szOwnIp, i2);
                    g_nNotSearchMachineFlag = 100;
                    Console.WriteLine("set g_nNotSearchMachineFlag");
                }
            }
            if (g_nNotSearchMachineFlag != 0)
            {
                g_nNotSearchMachineFlag--;
            }
            // 模式调整
            if (g_nModeUpAndDownFlag != 0)
            {
                // When the mode-adjust countdown runs out, the playlist editor is shown again, the
                // mode editor is hidden and the button caption is reset.
                g_nModeUpAndDownFlag--;
                if (g_nModeUpAndDownFlag == 0)
                {
                    GroupBox_editplaylistofmode.Visible = true;
                    groupBox_editmodeofmode.Visible = false;
                    button_up_down.Text = "调整";
                }
            }
            // While an IP change is pending without a reply, g_nReceviceCheckOkFlag counts up. At
            // 30 ticks the search thread and udp are stopped, nIpRecentLoc moves to the next
            // candidate and the search starts again. The index wraps to 0 after nIpTotalCount - 1,
            // so with three candidates it goes 0, 1, 2, 0.
            if (bShouldChangeIpFlag && !bReceviceOkFlag)
            {
                g_nReceviceCheckOkFlag++;
                if (g_nReceviceCheckOkFlag == 30)
                {
                    g_nReceviceCheckOkFlag = 0;
                    g_tSearchNetMachineThread.Abort();
                    udp.TurnOff();
                    if (nIpRecentLoc + 1 == nIpTotalCount)
                    {
                        nIpRecentLoc = 0;
                    }
                    else
                    {
                        nIpRecentLoc++;
                    }
                    ThreadSearchNetMachine();
                }
            }
        }
        /// <summary>
        /// Receive loop for g_skOwnMyclientSocket; it only logs byte counts and ends when the other
        /// end closes the connection, when the field is cleared, or when Receive throws, for
        /// example when the socket is closed.
        /// </summary>
        private void g_Receive()
        {
            try
            {
                while (true)
                {
                    if (g_skOwnMyclientSocket != null)
                    {
                        // A new 32 KiB buffer is allocated on each pass; only the byte count is
                        // used and the data is dropped.
                        byte[] buffer = new byte[32*1024];
                        int ret = g_skOwnMyclientSocket.Receive(buffer);
                        // A return of 0 from Receive means the peer has shut down its side of the
                        // connection, which ends the loop and the thread.
                        if (ret != 0)
                        {
                            Console.WriteLine("r=" + ret);
                        }
                        else
                        {
                            break;
                        }
                    }
                    else
                    {
                        break;
                    }
                }
            }
            catch (Exception exc)
            {
                Console.WriteLine("g_Receive error " + exc.ToString());
            }
        }
        /// <summary>
        /// Replaces any earlier connection with a new TCP connection on port 8888 and starts
        /// g_Receive on a background thread, so that thread does not keep the process alive at
        /// exit.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            IPAddress cur_addr = IPAddress.Parse("203.0.113.10");
            try
            {
                if (g_skOwnMyclientSocket != null)
                {
                    // Closing the old socket makes a Receive blocked on it in an earlier g_Receive
                    // thread throw, and that thread then ends through its catch block.
                    g_skOwnMyclientSocket.Close();
                }
                g_skOwnMyclientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                g_skOwnMyclientSocket.Connect(cur_addr, 8888);
                g_threadReceive = new Thread(new ThreadStart(g_Receive));
                g_threadReceive.IsBackground = true;
                g_threadReceive.Start();
            }
            catch (Exception exc)
            {
                // On failure the field is set back to null, which button2_Click_1 checks for
                // before it sends.
                MessageBox.Show("连接失败：" + exc.Message, "提示！");
                if (g_skOwnMyclientSocket != null)
                {
                    g_skOwnMyclientSocket.Dispose();
                    g_skOwnMyclientSocket.Close();
                    g_skOwnMyclientSocket = null;
                }
            }
        }
        /// <summary>
        /// Nothing happens while uploads are queued. With the master online, a counter goes up on
        /// each double-click, and every fifth one resets it; if the path then starts with /storage,
        /// it is switched to /data and that listing is requested.
        /// </summary>
        private void textBox_boardfile_DoubleClick(object sender, EventArgs e)
        {
            if (listView_uploadfile.Items.Count != 0)
            {
                return;
            }
            if (string.IsNullOrEmpty(g_szMasterIp))
            {
                MessageBox.Show("主控不在线！", "提示！");
            }
            else
            {
                g_nChangeTextBoxBoardFile++;
                if (g_nChangeTextBoxBoardFile >= 5)
                {
                    g_nChangeTextBoxBoardFile = 0;
                    if (textBox_boardfile_path.Text.StartsWith("/storage"))
                    {
                        textBox_boardfile_path.Text = "/data";
                        SocketFileLoadList(g_szMasterIp, 0, textBox_boardfile_path.Text, 0);
                    }
                }
            }
        }
        /// <summary>
        /// Wraps the value in single quotes for a POSIX shell and turns each embedded quote into
        /// '\'' (close, escaped quote, reopen), so spaces and metacharacters stay literal; null
        /// becomes ''. For example a'b becomes 'a'\''b'.
        /// </summary>
        private static string ShellQuote(string value)
        {
            return "'" + (value ?? "").Replace("'", "'\\''") + "'";
        }
        /// <summary>
        /// Removes the one selected entry and its .md5 companion from the current board directory,
        /// then requests the listing again. A selection of any size other than one does nothing.
        /// </summary>
        private void toolStripMenuItem_del_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(g_szMasterIp))
            {
                MessageBox.Show("主控不在线！", "提示！");
            }
            else
            {
                ListView.SelectedListViewItemCollection curSel;
                string szTemp;
                string szSendIp;
                curSel = listView_boardfile.SelectedItems;
                if (curSel.Count != 1)
                    return;
                // Both paths are quoted as whole strings, directory included, and the command ends
                // with a NUL like the other command strings in this class.
                szTemp = "rm -rf " + ShellQuote(textBox_boardfile_path.Text + "/" + curSel[0].SubItems[1].Text) + " ; rm -rf " + ShellQuote(textBox_boardfile_path.Text + "/" + curSel[0].SubItems[1].Text + ".md5") + "\x00";
                szSendIp = g_szMasterIp;
                // comboBox_sync's text is used directly as the target IP when the box is visible
                // and is not set to the all-hosts entry; otherwise the master gets the command.
                if (comboBox_sync.Visible && !comboBox_sync.Text.Equals("全部"))
                {
                    szSendIp = comboBox_sync.Text;
                }
                SocketSystemCall(szSendIp, szTemp);
                SocketFileLoadList(szSendIp, 0, textBox_boardfile_path.Text, 0);
            }
        }
        /// <summary>
        /// Only shows the new-folder box; button_foldernew_Click does the work.
        /// </summary>
        private void toolStripMenuItem_newfolder_Click(object sender, EventArgs e)
        {
            groupBox_foldernew.Visible = true;
            textBox_foldernew.Focus();
        }
        /// <summary>
        /// Only opens the rename box when exactly one entry is selected; button_folderrename_Click
        /// reads the selection again when it runs.
        /// </summary>
        private void toolStripMenuItem_rename_Click(object sender, EventArgs e)
        {
            ListView.SelectedListViewItemCollection curSel;
            curSel = listView_boardfile.SelectedItems;
            if (curSel.Count != 1)
                return;
            groupBox_folderrename.Visible = true;
        }
        /// <summary>
        /// Renames the selected entry after trimming the new name. An empty name, or a selection of
        /// any size other than one, returns at once. Renaming an entry to its own name returns
        /// silently, and a name already held by another entry shows a notice and stops.
        /// string.Equals compares ordinally, so names that differ only in case are allowed.
        /// </summary>
        private void button_folderrename_Click(object sender, EventArgs e)
        {
            textBox_folderrename.Text = textBox_folderrename.Text.Trim();
            if (string.IsNullOrEmpty(textBox_folderrename.Text))
                return;
            ListView.SelectedListViewItemCollection curSel;
            curSel = listView_boardfile.SelectedItems;
            if (curSel.Count != 1)
                return;
            foreach (ListViewItem lvi in listView_boardfile.Items)
            {
                if (curSel[0].SubItems[1].Text.Equals(textBox_folderrename.Text))
                {
                    return;
                }
                if (lvi.SubItems[1].Text.Equals(textBox_folderrename.Text))
                {
                    MessageBox.Show("请不要和已有的文件重名！", "提示！");
                    return;
                }
            }
            // The command changes into the current directory and then runs mv with each name
            // quoted, so both names are taken as relative to textBox_boardfile_path.
            string szTemp = "cd " + ShellQuote(textBox_boardfile_path.Text) + " ; mv " + ShellQuote(curSel[0].SubItems[1].Text) + " " + ShellQuote(textBox_folderrename.Text) + "\x00";
            string szSendIp;
            szSendIp = g_szMasterIp;
            if (comboBox_sync.Visible && !comboBox_sync.Text.Equals("全部"))
            {
                szSendIp = comboBox_sync.Text;
            }
            SocketSystemCall(szSendIp, szTemp);
            SocketFileLoadList(szSendIp, 0, textBox_boardfile_path.Text, 0);
            // The box is hidden and cleared only after the command and the listing request have
            // been sent.
            groupBox_folderrename.Visible = false;
            textBox_folderrename.Text = "";
        }
        private void button_folderrenamecancel_Click(object sender, EventArgs e)
        {
            groupBox_folderrename.Visible = false;
            textBox_folderrename.Text = "";
        }
        /// <summary>
        /// Creates a folder with the trimmed name in the current board directory. A name already in
        /// the listing gets a notice, and the box stays open so the user can edit the name.
        /// </summary>
        private void button_foldernew_Click(object sender, EventArgs e)
        {
            textBox_foldernew.Text = textBox_foldernew.Text.Trim();
            if (string.IsNullOrEmpty(textBox_foldernew.Text))
                return;
            foreach (ListViewItem lvi in listView_boardfile.Items)
            {
                if (lvi.SubItems[1].Text.Equals(textBox_foldernew.Text))
                {
                    MessageBox.Show("请不要和已有的文件重名！", "提示！");
                    return;
                }
            }
            string szTemp = "cd " + ShellQuote(textBox_boardfile_path.Text) + " ; mkdir " + ShellQuote(textBox_foldernew.Text) + "\x00";
            string szSendIp;
            szSendIp = g_szMasterIp;
            if (comboBox_sync.Visible && !comboBox_sync.Text.Equals("全部"))
            {
                szSendIp = comboBox_sync.Text;
            }
            SocketSystemCall(szSendIp, szTemp);
            SocketFileLoadList(szSendIp, 0, textBox_boardfile_path.Text, 0);
            groupBox_foldernew.Visible = false;
            textBox_foldernew.Text = "";
        }
        private void button_foldernewcansel_Click(object sender, EventArgs e)
        {
            groupBox_foldernew.Visible = false;
            textBox_foldernew.Text = "";
        }
        /// <summary>
        /// Fetches the merged scene file from the master and passes null as the local folder,
        /// unlike the setup-file fetches in timer_loop_Tick, which pass a per-machine folder.
        /// </summary>
        private void button_scenefromboard_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(g_szMasterIp))
            {
                MessageBox.Show("主控不在线！", "提示！");
            }
            else
            {
                SocketFileGet(g_szMasterIp, 0, c_szMergeSceneFileName, null);
            }
        }
        /// <summary>
        /// A right-click opens the board-file menu only when the master is online, no uploads are
        /// queued and a path is set. In the storage area g_bOperateFlag must also be set, and the
        /// TextChanged handler clears it on every path edit. In the merge area the click must land
        /// on merge_mask.png. Other path types open the menu anywhere in the list.
        /// </summary>
        private void listView_boardfile_MouseUp(object sender, MouseEventArgs e)
        {
            if (string.IsNullOrEmpty(g_szMasterIp))
            {
                return;
            }
            if (e.Button == MouseButtons.Right && listView_uploadfile.Items.Count == 0 && !string.IsNullOrEmpty(textBox_boardfile_path.Text))
            {
                if (g_nBoardFilePathType == c_nPathTypeStorage)
                {
                    if (!g_bOperateFlag)
                        return;
                }
                else if (g_nBoardFilePathType == c_nPathTypeMerge)
                {
                    ListViewItem item = listView_boardfile.GetItemAt(e.X, e.Y);
                    if (item == null)
                    {
                        return;
                    }
                    if (!item.SubItems[1].Text.Equals("merge_mask.png"))
                        return;
                }
                contextMenuStrip_forlistview_boardfile.Show(listView_boardfile, e.Location);
            }
        }
        /// <summary>
        /// Sends the UTF-8 bytes of a fixed three-character string over the socket opened by
        /// button1_Click, and shows a notice instead if no socket exists.
        /// </summary>
        private void button2_Click_1(object sender, EventArgs e)
        {
            byte[] temp;
            temp = Encoding.UTF8.GetBytes("123");
            if (g_skOwnMyclientSocket == null)
            {
                MessageBox.Show("还没有连接！", "提示！");
                return;
            }
            g_skOwnMyclientSocket.Send(temp);
            return;
        }

        /// <summary>
        /// Any edit to the path clears g_bOperateFlag. ValidTextBoxBoardFile sorts the path into a
        /// type, and deletion is enabled only for the video, picture and customer-file types.
        /// </summary>
        private void textBox_boardfile_path_TextChanged(object sender, EventArgs e)
        {
            g_bOperateFlag = false;
            g_nBoardFilePathType = ValidTextBoxBoardFile();
            if (g_nBoardFilePathType == c_nPathTypeVideo
                || g_nBoardFilePathType == c_nPathTypePic
                || g_nBoardFilePathType == c_nPathTypeCustomerFile)
            {
                toolStripMenuItem_del.Enabled = true;
                toolStripMenuItem_del.Text = "删除";
            }
            else
            {
                toolStripMenuItem_del.Enabled = false;
                toolStripMenuItem_del.Text = "删除(禁止)";
            }
            // The tooltip on pictureBox_boardfile explains what may go in the directory; a type
            // with no case here keeps whatever tooltip was set before.
            switch (g_nBoardFilePathType)
            {
            case c_nPathTypeError:
                toolTip_manager.SetToolTip(pictureBox_boardfile, "请不要把文件放到该目录！");
                break;
            case c_nPathTypeStorage:
                toolTip_manager.SetToolTip(pictureBox_boardfile, "该目录无法操作！");
                break;
            case c_nPathTypeMerge:
                toolTip_manager.SetToolTip(pictureBox_boardfile, "该目录无法操作！");
                break;
            case c_nPathTypeVideo:
                toolTip_manager.SetToolTip(pictureBox_boardfile, "请将视频文件放到该目录！");
                break;
            case c_nPathTypePic:
                toolTip_manager.SetToolTip(pictureBox_boardfile, "请将图片文件放到该目录！");
                break;
            case c_nPathTypeUpgrade:
                toolTip_manager.SetToolTip(pictureBox_boardfile, "请将升级文件放到该目录，仅能以myclient、mergeapp、permit.lic、mergeweb、mergepad.apk开头！");
                break;
            default:
                break;
            }
            return;
        }
        /// <summary>
        /// Sets two pairs of factors from the layout. fwScale and fhScale map the preview onto
        /// units of 1024 by 720 per cell. fwEditBoxScale and fhEditBoxScale map it onto output
        /// pixels. Both pairs divide by 768 and 432. For example, two columns of 1920 give
        /// fwEditBoxScale = 2*1920/768 = 5, and one row of 1080 gives fhEditBoxScale = 1080/432 =
        /// 2.5.
        /// </summary>
        private void SetScaleValue()
        {
            int iTtlWidth = 1920;
            int iTtlHeight = 1080;
            // Any 1-to-4 channel makes each cell 1280 by 720 and hides the screen-size combo box.
            if(g_nTotal1tuo4ChannelNum != 0)
            {
                iTtlWidth = 1280;
                iTtlHeight = 720;
                comboBox_screensize.Visible = false;
            }
            else
            {
                comboBox_screensize.Visible = true;
            }
            // Nothing changes until both combo boxes have a selection. buju02's index + 1
            // multiplies the width and buju01's index + 1 multiplies the height.
            if(comboBox_buju02.SelectedIndex != -1)
            {
                if (comboBox_buju01.SelectedIndex == -1)
                    return;
                // With one column or one row, sort type 0 is forced, its combo box is hidden and
                // the grid formula applies.
                if (comboBox_buju02.SelectedIndex == 0
                    || comboBox_buju01.SelectedIndex == 0)
                {
                    comboBox_sorttype.SelectedIndex = 0;
                    comboBox_sorttype.Visible = false;
                    fwScale = (comboBox_buju02.SelectedIndex + 1) * 1024.0 / 768;
                    fwEditBoxScale = (comboBox_buju02.SelectedIndex + 1) * iTtlWidth / 768.0;
                    fhScale = (comboBox_buju01.SelectedIndex + 1) * 720.0 / 432;
                    fhEditBoxScale = (comboBox_buju01.SelectedIndex + 1) * iTtlHeight / 432.0;
                    label_screensize.Text = "总分辨率为 " + (comboBox_buju02.SelectedIndex + 1) * iTtlWidth + " x " + (comboBox_buju01.SelectedIndex + 1) * iTtlHeight;
                }
                else
                {
                    int nScreenNum;
                    comboBox_sorttype.Visible = true;
                    if (comboBox_sorttype.SelectedIndex == 0)
                    {
                        fwScale = (comboBox_buju02.SelectedIndex + 1) * 1024.0 / 768;
                        fwEditBoxScale = (comboBox_buju02.SelectedIndex + 1) * iTtlWidth / 768.0;
                        fhScale = (comboBox_buju01.SelectedIndex + 1) * 720.0 / 432;
                        fhEditBoxScale = (comboBox_buju01.SelectedIndex + 1) * iTtlHeight / 432.0;
                        label_screensize.Text = "总分辨率为 " + (comboBox_buju02.SelectedIndex + 1) * iTtlWidth + " x " + (comboBox_buju01.SelectedIndex + 1) * iTtlHeight;
                    }
                    else if (comboBox_sorttype.SelectedIndex == 1)
                    {
                        // Sort type 1 puts nScreenNum screens in one row: width scales by that
                        // count and height by one cell. For 3 screens of 1920 the label shows 5760
                        // x 1080. Text that does not parse leaves the old factors, and any sort
                        // index other than 0 or 1 changes nothing.
                        if (int.TryParse(textBox_screennum.Text, out nScreenNum) == false)
                            return;
                        fwScale = nScreenNum * 1024.0 / 768;
                        fwEditBoxScale = nScreenNum * iTtlWidth / 768.0;
                        fhScale = 720.0 / 432;
                        fhEditBoxScale = iTtlHeight / 432.0;
                        label_screensize.Text = "总分辨率为 " + nScreenNum * iTtlWidth + " x " + iTtlHeight;
                    }
                }
            }
        }
        /// <summary>
        /// Recomputes the scales and shows the blend-band list only for sort type 1. When the
        /// list's row count differs from the screen count, it is rebuilt with one row per adjacent
        /// pair, chnum - 1 rows, so 4 screens give 3. It then stores the layout on the selected
        /// group's tree node.
        /// </summary>
        private void comboBox_sorttype_SelectedIndexChanged(object sender, EventArgs e)
        {
            int i;
            if (comboBox_sorttype.SelectedIndex == -1)
            {
                return;
            }
            SetScaleValue();
            if (comboBox_sorttype.SelectedIndex == 0)
            {
                panel_hideronghe.Visible = false;
            }
            else
            {
                panel_hideronghe.Visible = true;
                int chnum;
                if (int.TryParse(textBox_screennum.Text, out chnum) == false)
                    return;
                if (listView_hideronghe.Items.Count != chnum)
                {
                    listView_hideronghe.Items.Clear();
                    for (i = 1; i < chnum; i++)
                    {
                        ListViewItem lvi = new ListViewItem();
                        lvi.Text = c_szScreenMachineStr + i.ToString() + "和通道" + (i + 1).ToString() + "之间融合带";
                        listView_hideronghe.Items.Add(lvi);
                    }
                }
            }
            // A call made while g_bComboBoxSortChangeFlag is false only sets the flag and returns,
            // so that call writes nothing to the tree.
            if (g_bComboBoxSortChangeFlag != true)
            {
                g_bComboBoxSortChangeFlag = true;
                return;
            }
            if (!string.IsNullOrEmpty(g_szLastTreeViewMachineGroupSelectStr) && !g_szLastTreeViewMachineGroupSelectStr.Equals(c_szNotAssignedMachineStr))
            {
                foreach (TreeNode node in TreeView_machinegroup.Nodes)
                {
                    if (node.Text.Equals(g_szLastTreeViewMachineGroupSelectStr))
                    {
                        // The node Name holds rows x columns x sort type x screen count x sync,
                        // for example 2x3x1x4x0; the unassigned group and an empty selection are
                        // skipped.
                        node.Name = (comboBox_buju01.SelectedIndex + 1) + "x" + (comboBox_buju02.SelectedIndex + 1);
                        node.Name += "x" + comboBox_sorttype.SelectedIndex + "x" + textBox_screennum.Text;
                        node.Name += "x" + (checkBox_sync.Checked ? "1" : "0");
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// The button caption is the state. From the initial caption the picture is placed at 10,30
        /// with size 79 by 79 and the scene is marked changed. After that, clicks switch between
        /// the hide and show captions without moving it.
        /// </summary>
        private void button_erweima_Click(object sender, EventArgs e)
        {
            if (button_erweima.Text.Equals("设置二维码"))
            {
                pictureBox_erweima.Left = 10;
                pictureBox_erweima.Top = 30;
                pictureBox_erweima.Width = 79;
                pictureBox_erweima.Height = 79;
                pictureBox_erweima.Visible = true;
                pictureBox_erweima.BringToFront();
                button_erweima.Text = "隐藏二维码";
                button_clearerweima.Visible = true;
                g_bSceneChangeFlag = true;
            }
            else if (button_erweima.Text.Equals("隐藏二维码"))
            {
                pictureBox_erweima.Visible = false;
                button_erweima.Text = "显示二维码";
            }
            else if (button_erweima.Text.Equals("显示二维码"))
            {
                pictureBox_erweima.Visible = true;
                pictureBox_erweima.BringToFront();
                button_erweima.Text = "隐藏二维码";
            }
            // The position boxes show output pixels through the edit-box scale.
            // pictureBox_erweima.Tag must hold an integer string, because int.Parse throws on
            // anything else.
            if (pictureBox_erweima.Visible == true)
            {
                comboBox_mode.SelectedIndex = int.Parse((string)pictureBox_erweima.Tag);
                textBox_x.Text = ((int)(pictureBox_erweima.Left * fwEditBoxScale)).ToString();
                textBox_y.Text = ((int)(pictureBox_erweima.Top * fhEditBoxScale)).ToString();
                textBox_w.Text = ((int)(pictureBox_erweima.Width * fwEditBoxScale)).ToString();
                textBox_h.Text = ((int)(pictureBox_erweima.Height * fhEditBoxScale)).ToString();
            }
            else
            {
                // When the QR picture is hidden, the boxes show the first window in
                // PictureBoxQueneList instead, or the mode selection is cleared if the queue is
                // empty.
                if (PictureBoxQueneList.Count == 0)
                {
                    comboBox_mode.SelectedIndex = -1;
                    return;
                }
                comboBox_mode.SelectedIndex = int.Parse(PictureBoxQueneList.ElementAt(0));
                PictureBox curPic = PictureBoxArrays[int.Parse(PictureBoxQueneList.ElementAt(0))];
                textBox_x.Text = ((int)(curPic.Left * fwEditBoxScale)).ToString();
                textBox_y.Text = ((int)(curPic.Top * fhEditBoxScale)).ToString();
                textBox_w.Text = ((int)(curPic.Width * fwEditBoxScale)).ToString();
                textBox_h.Text = ((int)(curPic.Height * fhEditBoxScale)).ToString();
            }
        }
        /// <summary>
        /// Refuses while a setup fetch is still counting down or the master is offline. Otherwise
        /// it fills listView_setupfile with one /data/myclient fetch row per chosen machine and
        /// asks the same machines for a /data/merge listing.
        /// </summary>
        private void button_getsetup_Click(object sender, EventArgs e)
        {
            if (g_nGetSetupFileFileNum != 0)
            {
                MessageBox.Show("获取配置中，请等待！", "提示！");
                return;
            }
            if (string.IsNullOrEmpty(g_szMasterIp))
            {
                MessageBox.Show("主控不在线！", "提示！");
                return;
            }
            listView_setupfile.Items.Clear();
            foreach (ListViewItem item in listView_group.Items)
            {
                string szMac;
                bool bPut;
                if (item.Text.Equals(c_szNotAssignedMachineStr))
                    continue;
                if (string.IsNullOrEmpty(item.Name))
                    continue;
                bPut = false;
                szMac = item.SubItems[c_nlistView_group_mac_loc].Text;
                // A 17-character MAC, or one ending in -1, is always taken. A -2 entry is taken
                // only when there is no assigned -1 entry with the same first 17 characters, so a
                // MAC listed as both is queued once. If only AA:BB:CC:DD:EE:FF-2 is assigned, that
                // row is used. Entries that are unassigned or have an empty Name are skipped.
                if (szMac.Length == 17 || szMac.EndsWith("-1"))
                {
                    bPut = true;
                }
                else if (szMac.EndsWith("-2"))
                {
                    bool bHave1 = false;
                    foreach (ListViewItem item1 in listView_group.Items)
                    {
                        if (item1.SubItems[c_nlistView_group_mac_loc].Text.Equals(szMac.Substring(0, 17) + "-1"))
                        {
                            if (item1.Text.Equals(c_szNotAssignedMachineStr))
                                break;
                            bHave1 = true;
                            break;
                        }
                    }
                    if (bHave1 == false)
                    {
                        bPut = true;
                    }
                }
                if (bPut)
                {
                    ListViewItem lvi = new ListViewItem();
                    lvi.Text = "文件";
                    lvi.SubItems.Add("/data/myclient");
                    lvi.SubItems.Add(item.SubItems[c_nlistView_group_ip_loc].Text);
                    // The local folder name is the first 17 characters of the MAC with colons
                    // replaced by dashes.
                    lvi.SubItems.Add(item.SubItems[c_nlistView_group_mac_loc].Text.Substring(0, 17).Replace(':', '-'));
                    listView_setupfile.Items.Add(lvi);
                    g_nGetSetupFileMachineNum++;
                }
            }
            // The same selection runs a second time, so the listing requests are sent only after
            // every queue row exists.
            foreach (ListViewItem item in listView_group.Items)
            {
                string szMac;
                bool bPut;
                if (item.Text.Equals(c_szNotAssignedMachineStr))
                    continue;
                if (string.IsNullOrEmpty(item.Name))
                    continue;
                bPut = false;
                szMac = item.SubItems[c_nlistView_group_mac_loc].Text;
                if (szMac.Length == 17 || szMac.EndsWith("-1"))
                {
                    bPut = true;
                }
                else if (szMac.EndsWith("-2"))
                {
                    bool bHave1 = false;
                    foreach (ListViewItem item1 in listView_group.Items)
                    {
                        if (item1.SubItems[c_nlistView_group_mac_loc].Text.Equals(szMac.Substring(0, 17) + "-1"))
                        {
                            if (item1.Text.Equals(c_szNotAssignedMachineStr))
                                break;
                            bHave1 = true;
                            break;
                        }
                    }
                    if (bHave1 == false)
                    {
                        bPut = true;
                    }
                }
                if (bPut)
                {
                    SocketFileLoadList(item.SubItems[c_nlistView_group_ip_loc].Text, 0, "/data/merge", 2);
                }
            }
        }

        /// <summary>
        /// Acts only while the scene editor is visible and the front window in PictureBoxQueneList
        /// has focus. Delete goes to the delete-window handler, and each arrow key moves the window
        /// one preview pixel.
        /// </summary>
        private void Server_KeyUp(object sender, KeyEventArgs e)
        {
            PictureBox curPic;
            if (groupBox_scene.Visible != true)
            {
                return;
            }
            if (PictureBoxQueneList.Count == 0)
            {
                return;
            }
            curPic = PictureBoxArrays[int.Parse(PictureBoxQueneList.ElementAt(0))];
            if (curPic.Focused == false)
                return;
            if (Keys.Delete == e.KeyCode)
            {
                Button_delwindow_Click(this, null);
                e.Handled = true;
            }
            else if (Keys.Up == e.KeyCode || Keys.Down == e.KeyCode || Keys.Left == e.KeyCode || Keys.Right == e.KeyCode)
            {
                // The move limits are in output pixels, so the preview edge is scaled before it is
                // compared. Up and Left stop at 0.
                // Outputs are 1280x720 when 1-to-4 channels are present, as in SetScaleValue.
                int iTtlWidth = (g_nTotal1tuo4ChannelNum != 0) ? 1280 : 1920;
                int iTtlHeight = (g_nTotal1tuo4ChannelNum != 0) ? 720 : 1080;
                int scenewidth = iTtlWidth * (comboBox_buju02.SelectedIndex + 1);
                int sceneheight = iTtlHeight * (comboBox_buju01.SelectedIndex + 1);
                if (comboBox_sorttype.SelectedIndex == 1)
                {
                    int nScreenNum;
                    if (int.TryParse(textBox_screennum.Text, out nScreenNum) == false)
                        return;
                    scenewidth = nScreenNum * iTtlWidth;
                    sceneheight = iTtlHeight;
                }
                if (Keys.Up == e.KeyCode)
                {
                    if (curPic.Top == 0)
                        return;
                    curPic.Top--;
                }
                else if (Keys.Down == e.KeyCode)
                {
                    // Down and Right stop once the scaled far edge reaches the scene size. With
                    // one 1080-high row fhEditBoxScale is 2.5, so a box with Top 400 and Height 32
                    // gives 432*2.5 = 1080 and cannot move down.
                    if ((curPic.Top + curPic.Height) * fhEditBoxScale >= sceneheight)
                        return;
                    curPic.Top++;
                }
                else if (Keys.Left == e.KeyCode)
                {
                    if (curPic.Left == 0)
                        return;
                    curPic.Left--;
                }
                else if (Keys.Right == e.KeyCode)
                {
                    if ((curPic.Left + curPic.Width) * fwEditBoxScale >= scenewidth)
                        return;
                    curPic.Left++;
                }
                // The position boxes are refreshed in output pixels after the move; the int casts
                // truncate toward zero.
                textBox_x.Text = ((int)(curPic.Left * fwEditBoxScale)).ToString();
                textBox_y.Text = ((int)(curPic.Top * fhEditBoxScale)).ToString();
                textBox_w.Text = ((int)(curPic.Width * fwEditBoxScale)).ToString();
                textBox_h.Text = ((int)(curPic.Height * fhEditBoxScale)).ToString();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Restarts the app on every listed machine that has an IP, using the same -1/-2 rule as
        /// button_getsetup_Click except that any -1 entry counts, assigned or not. Each machine
        /// whose restart call returns nonzero is flagged, so the next tick closes its connection.
        /// </summary>
        private void button_restart_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in listView_group.Items)
            {
                string szMac;
                bool bPut;
                szMac = item.SubItems[c_nlistView_group_mac_loc].Text;
                if (!string.IsNullOrEmpty(item.SubItems[c_nlistView_group_ip_loc].Text))
                {
                    bPut = false;
                    if (szMac.Length == 17 || szMac.EndsWith("-1"))
                    {
                        bPut = true;
                    }
                    else if (szMac.EndsWith("-2"))
                    {
                        bool bHave1 = false;
                        foreach (ListViewItem item1 in listView_group.Items)
                        {
                            if (item1.SubItems[c_nlistView_group_mac_loc].Text.Equals(szMac.Substring(0, 17) + "-1"))
                            {
                                bHave1 = true;
                                break;
                            }
                        }
                        if (bHave1 == false)
                        {
                            bPut = true;
                        }
                    }
                    if (bPut)
                        if (SocketRestartApp(item.SubItems[c_nlistView_group_ip_loc].Text, false) != 0)
                        {
                            int nNum = GetClientConnectInfo(item.SubItems[c_nlistView_group_ip_loc].Text, false);
                            if (nNum != c_nMaxClientConnectNum)
                            {
                                ClientInfos[nNum].bOwnRestartState = true;
                            }
                        }
                }
            }
        }

        /// <summary>
        /// Puts the QR button back to its initial caption, so the next click places the picture at
        /// its default spot again, and marks the scene as changed.
        /// </summary>
        private void button_clearerweima_Click(object sender, EventArgs e)
        {
            button_clearerweima.Visible = false;
            button_erweima.Text = "设置二维码";
            pictureBox_erweima.Visible = false;
            g_bSceneChangeFlag = true;
        }

        /// <summary>
        /// Opens the add-group box with a rename title, only for a selected top-level group other
        /// than the unassigned one.
        /// </summary>
        private void button_machinelist_renamegroup_Click(object sender, EventArgs e)
        {
            TreeNode curNode = TreeView_machinegroup.SelectedNode;
            if (curNode == null)
                return;
            if (curNode.Level != 0)
                return;
            if (curNode.Text.Equals(c_szNotAssignedMachineStr))
                return;
            groupBox_AddGroup.Text = "改名：";
            groupBox_AddGroup.Visible = true;
            textBox_AddGroup.Focus();
        }
    }
}
