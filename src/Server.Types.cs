/*
 * Declares the Server form's shared tables and helper types. Three parallel 36-entry arrays map
 * each function's display label, configuration key and default instruction text by index, and
 * three 12-entry arrays list lamp names, light codes and scene tags. ClientConnectInfo holds
 * per-connection state that the context classes reach through Host.ClientInfos[nNum]. Each context
 * bundles the values one step needs and writes its result into the form's list views, text boxes
 * and buttons. The two enums give numeric codes for picture slots and merge commands.
 */
using System;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;

namespace server
{
    public partial class Server : Form
    {
        /// <summary>
        /// These are display labels. Index i here lines up with FunctionsAlias[i] and
        /// Instructionss[i], so all three arrays must keep 36 entries in the same order. For
        /// example, index 3 is 上一曲, cmd_prev_video and "aa,66,03".
        /// </summary>
        public static string[] Functions = new string[] { 
            "端口号",
            "char_type", "spec_type",
            "上一曲", "下一曲",
            "上一场景", "下一场景", "指定场景",
            "循环播放", "单曲播放",
            "开窗", "关窗", "全屏",
            "上一张图片", "下一张图片", "指定图片", "关闭图片",
            "指定文件", "指定目录",
            "播放", "暂停",
            "灯光联动", "歌曲联动", "开启联动", "关闭联动",
            "音量+", "音量-", "重启",
            "视频2上一曲", "视频2下一曲", "视频2循环播放",  "视频2单曲播放", "视频2指定视频", "视频2指定目录",
            "视频2播放", "视频2暂停"
        };

        /// <summary>
        /// These are configuration keys for the same functions. The cmd_ keys without player1 have
        /// same-named MergeCmdInfo fields, and the cmd_player1_ keys line up with the 视频2 labels.
        /// </summary>
        public static string[] FunctionsAlias = new string[] { 
            "source",
            "char_type", "spec_type",
            "cmd_prev_video", "cmd_next_video",
            "cmd_prev_scene", "cmd_next_scene", "cmd_select_scene",
            "cmd_loop_all_video", "cmd_loop_one_video",
            "cmd_hdmiin_open", "cmd_hdmiin_close", "cmd_hdmiin_fullscreen",
            "cmd_prev_shroud_pic", "cmd_next_shroud_pic", "cmd_select_shroud_pic", "cmd_close_shroud_pic",
            "cmd_play_file", "cmd_play_dir",
            "cmd_resume", "cmd_pause",
            "cmd_lamp_chain", "cmd_song_chain", "cmd_chain_on", "cmd_chain_off",
            "cmd_vol_inc", "cmd_vol_dec", "cmd_sys_reboot",
            "cmd_player1_prev_video", "cmd_player1_next_video", "cmd_player1_loop_all_video", "cmd_player1_loop_one_video", "cmd_player1_play_file", "cmd_player1_play_dir", "cmd_player1_resume", "cmd_player1_pause"
        };

        /// <summary>
        /// Default instruction text for each function. Tokens are comma separated and written in
        /// hex, such as "0a". Entries that pick a numbered item carry a parenthesised group of one
        /// to four NN placeholders. Second-player entries use aa,77 in place of aa,66 and fe in
        /// place of ff, so index 28 "aa,77,03" mirrors index 3 "aa,66,03". However, fe,56 takes two
        /// NN where ff,56 takes four.
        /// </summary>
        public static string[] Instructionss = new string[] {
            "udp,1234",     //监听端口
            "0", "0",
            "aa,66,03",    //上一个视频
            "aa,66,04",    //下一个视频
            "aa,66,15",   //上一个场景
            "aa,66,16",    //下一个场景
            "15,(NN,NN)",  //指定场景
            "aa,66,01",   //循环播放
            "aa,66,02",      //单曲播放

            "aa,66,05",     //开窗
            "aa,66,06",     //关窗
            "aa,66,14",     //全屏

            "aa,66,0a",       //上一幅图片
            "aa,66,0b",       //下一幅图片
            "14,(NN,NN)",     //指定图片
            "aa,66,09",       //关闭图片

            "ff,56,(NN,NN,NN,NN)",   //指定文件
            "ff,57,(NN)",            //指定目录
            "aa,66,0e",       //播放
            "aa,66,0f",      //暂停
            "ff,31,(NN)",               //灯光联动
            "ff,40,(NN)",               //歌曲联动
            "aa,66,07",                 //开启联动
            "aa,66,08",                 //关闭联动

            "aa,66,12",     //音量+
            "aa,66,13",     //音量-
            "aa,66,17",     //重启
            "aa,77,03",    //上一个视频
            "aa,77,04",    //下一个视频
            "aa,77,01",   //循环播放
            "aa,77,02",      //单曲播放
            "fe,56,(NN,NN)",   //视频2 指定文件
            "fe,57,(NN)",      //指定目录
            "aa,77,0e",       //播放
            "aa,77,0f"      //暂停
        };

        /// <summary>
        /// Twelve lamp names; lightData lists a code for each in the same order, rising by one as
        /// text, so lamp1 sits beside "0x31" and lamp12 beside "0x3C".
        /// </summary>
        public static string[] lamps = new string[] {
            "lamp1", "lamp2", "lamp3", "lamp4", "lamp5", "lamp6",
            "lamp7", "lamp8", "lamp9", "lamp10", "lamp11", "lamp12"
        };

        public static string[] lightData = new string[] {
            "0x31", "0x32", "0x33", "0x34", "0x35", "0x36",
            "0x37", "0x38", "0x39", "0x3A", "0x3B", "0x3C"
        };

        /// <summary>
        /// Scene tags for indexes 0 to 11, each with a zero-padded two-digit number, so index 9 is
        /// "(scene,09)".
        /// </summary>
        public static string[] sceneNumber = new string[] {
            "(scene,00)", "(scene,01)", "(scene,02)", "(scene,03)", "(scene,04)", "(scene,05)",
            "(scene,06)", "(scene,07)", "(scene,08)", "(scene,09)", "(scene,10)", "(scene,11)"
        };

        /// <summary>
        /// Per-connection state, stored in Host.ClientInfos and indexed by the contexts' nNum. The
        /// Send and Recv field groups mirror each other: a handler, a packet size, a total length,
        /// current and requested offsets, an MD5 string and file names. Unset fields start at zero,
        /// false or null; only nOwnMasterFlag has an explicit start value.
        /// </summary>
        private class ClientConnectInfo
        {
            public int nOwnId;
            public bool bOwnState;
            public bool bOwnRestartState;
            public Socket skOwnMyclientSocket;
            public bool bOwnMylientSocketRecvOverFlag;
            public int nMyclientRecvOffsetNum;
            /// <summary>
            /// Chooses where file-list replies go: 0 is the board file list, 1 the playlist and 2
            /// the setup file list. FileListContext and RefreshListView branch on this value.
            /// </summary>
            public int nOwnSetListViewFlag;
            public string szOwnVersion;
            public bool bOwnUploadFlag;
            public bool bOwnSendFileStarted;
            public short sOwnSendFileHandler;
            public int nOwnSendFilePacketSize;
            /// <summary>
            /// Denominator of the upload percentage shown by PacketRequestContext, so it must be
            /// set before packet progress is reported.
            /// </summary>
            public long lOwnSendFileLength;
            public int nOwnSendFileOffset;
            public int nOwnSendFileOffsetRequest;
            public string szOwnSendFileMd5Str;
            public string szOwnSendComputeFileName;
            public string szOwnSendBoardFileName;
            public bool bOwnRecvFileStarted;
            public short sOwnRecvFileHandler;
            public int nOwnRecvFilePacketSize;
            public long lOwnRecvFileLength;
            public int nOwnRecvFileOffset;
            public int nOwnRecvFileOffsetRequest;
            public string szOwnRecvFileMd5Str;
            public string szOwnRecvFileName;
            public Socket skOwnMergeappSocket;
            /// <summary>
            /// Compared with the text of rows in listView_machinelist_back to find this client's
            /// row.
            /// </summary>
            public string szOwnIp;
            public string szOwnGetListPath;
            public string szOwnMac;
            public Thread tdOwnThreadReceive;
            public int nOwnMasterFlag = 3;
        }

        /// <summary>
        /// Command strings for one merge target. Every field starts as "" rather than null, so
        /// string calls on an unset field don't throw. Besides the cmd_ names shared with
        /// FunctionsAlias, it has target and sysinfo commands, while the cmd_player1_ keys have no
        /// field here.
        /// </summary>
        private class MergeCmdInfo
        {
            public string szType = "";
            public string szUartBaud = "";
            public string szAddressIp = "";
            public string szAddressPort = "";
            public string cmd_prev_video = "";
            public string cmd_next_video = "";
            public string cmd_prev_scene = "";
            public string cmd_next_scene = "";
            public string cmd_select_scene = "";
            public string cmd_loop_all_video = "";
            public string cmd_loop_one_video = "";
            public string cmd_hdmiin_open = "";
            public string cmd_hdmiin_close = "";
            public string cmd_hdmiin_fullscreen = "";
            public string cmd_prev_shroud_pic = "";
            public string cmd_next_shroud_pic = "";
            public string cmd_select_shroud_pic = "";
            public string cmd_close_shroud_pic = "";
            public string cmd_target_around = "";
            public string cmd_target_magic = "";
            public string cmd_target_all = "";
            public string cmd_play_file = "";
            public string cmd_play_dir = "";
            public string cmd_resume = "";
            public string cmd_pause = "";
            public string cmd_lamp_chain = "";
            public string cmd_song_chain = "";
            public string cmd_chain_on = "";
            public string cmd_chain_off = "";
            public string cmd_vol_inc = "";
            public string cmd_vol_dec = "";
            public string cmd_sys_reboot = "";
            public string cmd_sysinfo_startup = "";
            public string cmd_sysinfo_shutdown = "";
        }

        /// <summary>
        /// Name, MD5 string and byte length of one file.
        /// </summary>
        private class RecvFileArray
        {
            public string name;
            public string md5;
            public long length;
        }

        /// <summary>
        /// Leaf of the RootCmd → Cmd → Content nesting. Every member is a string, size included, so
        /// numeric values are held as text.
        /// </summary>
        public class Content
        {
            public string server { get; set; }
            public string local { get; set; }
            public string md5 { get; set; }
            public string size { get; set; }
            public string arglist { get; set; }
            public string type { get; set; }
        }

        public class Cmd
        {
            public string type { get; set; }
            public Content content { get; set; }
            public string version { get; set; }
        }

        public class RootCmd
        {
            public Cmd cmd { get; set; }
        }

        /// <summary>
        /// Carries what one incoming TCP command needs: the form, the received bytes, the sender IP
        /// and nNum, the index into Host.ClientInfos. The smaller context classes below keep a
        /// reference to one of these.
        /// </summary>
        private sealed class TcpCommandContext
        {
            public string szInputIp;
            public Server Host;
            public byte[] pbTcpData;
            public int nNum;

            /// <summary>
            /// Clears the list that a new file listing will fill: flag 0 clears listView_boardfile
            /// and flag 1 clears listView_playlist. For flag 2 or any other value, nothing is
            /// cleared.
            /// </summary>
            public void RefreshListView()
            {
                if (Host.ClientInfos[nNum].nOwnSetListViewFlag == 0)
                {
                    Host.listView_boardfile.Items.Clear();
                    return;
                }
                if (Host.ClientInfos[nNum].nOwnSetListViewFlag == 1)
                {
                    Host.listView_playlist.Items.Clear();
                }
            }

            /// <summary>
            /// Finds the first machine row whose text equals the client IP and marks it 0, both in
            /// the item Name ("0," + IP) and in the third column. If no row matches, nothing
            /// changes.
            /// </summary>
            public void MarkMachineOffline()
            {
                foreach (ListViewItem item in Host.listView_machinelist_back.Items)
                {
                    if (item.Text.Equals(Host.ClientInfos[nNum].szOwnIp))
                    {
                        item.Name = "0," + item.Text;
                        item.SubItems[2].Text = "0";
                        break;
                    }
                }
            }

            /// <summary>
            /// Uses the same search as MarkMachineOffline but writes 1 to the Name prefix and the
            /// third column.
            /// </summary>
            public void MarkMachineOnline()
            {
                foreach (ListViewItem item in Host.listView_machinelist_back.Items)
                {
                    if (item.Text.Equals(Host.ClientInfos[nNum].szOwnIp))
                    {
                        item.Name = "1," + item.Text;
                        item.SubItems[2].Text = "1";
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Holds one entry of a file listing: its position sNowLoc in the TCP data, the two halves
        /// of its size and its name.
        /// </summary>
        private sealed class FileListContext
        {
            public TcpCommandContext Context;
            public short sNowLoc;
            public int nFileLenHi;
            public int nFileLenLo;
            public string szFileString;

            /// <summary>
            /// Filters one entry by the path shown for its target list, then adds a row. The byte
            /// at sNowLoc + 2 is 0 for a file and nonzero for a directory.
            /// </summary>
            public void AddFileListItem()
            {
                bool showItem = false;
                string currentPath = "";
                ClientConnectInfo info = Context.Host.ClientInfos[Context.nNum];
                if (info.nOwnSetListViewFlag == 0)
                {
                    currentPath = Context.Host.textBox_boardfile_path.Text;
                }
                else if (info.nOwnSetListViewFlag == 1)
                {
                    currentPath = Context.Host.textBox_playlist_path.Text;
                }

                // At the root only data and storage are shown; under /data only upgrade, picture,
                // video and merge; under /storage everything except emulated and self; elsewhere
                // everything. For example, an entry named log in /data is dropped. Flag 2 leaves
                // currentPath empty, so it always takes the last branch.
                if (currentPath.Equals("/"))
                {
                    if (szFileString.Equals("data") || szFileString.Equals("storage"))
                    {
                        showItem = true;
                    }
                }
                else if (currentPath.Equals("/data"))
                {
                    if (szFileString.Equals("upgrade") || szFileString.Equals("picture") || szFileString.Equals("video") || szFileString.Equals("merge"))
                    {
                        showItem = true;
                    }
                }
                else if (currentPath.Equals("/storage"))
                {
                    if (!szFileString.Equals("emulated") && !szFileString.Equals("self"))
                    {
                        showItem = true;
                    }
                }
                else
                {
                    showItem = true;
                }

                // Setup-file listings keep files only, so directories are dropped here after the
                // path filter.
                if (info.nOwnSetListViewFlag == 2 && Context.pbTcpData[sNowLoc + 2] != 0)
                {
                    showItem = false;
                }

                if (showItem)
                {
                    ListViewItem item = new ListViewItem();
                    if (Context.pbTcpData[sNowLoc + 2] == 0)
                    {
                        item.Text = "文件";
                        // Setup rows get the full path under szOwnGetListPath, the sender IP and a
                        // dash-separated MAC instead of a size.
                        if (info.nOwnSetListViewFlag == 2)
                        {
                            item.SubItems.Add(info.szOwnGetListPath + "/" + szFileString);
                            item.SubItems.Add(Context.szInputIp);
                            item.SubItems.Add(info.szOwnMac.Replace(':', '-'));
                        }
                        else
                        {
                            item.SubItems.Add(szFileString);
                            // The size arrives as high and low halves and is formatted by
                            // ShowHumanLen.
                            item.SubItems.Add(Context.Host.ShowHumanLen(nFileLenHi, nFileLenLo));
                        }
                    }
                    else
                    {
                        // Directories get an empty size column, which gives them the same column
                        // count as file rows for flags 0 and 1.
                        item.Text = "目录";
                        item.SubItems.Add(szFileString);
                        item.SubItems.Add("");
                    }

                    // The row goes to the list chosen by the flag; a flag outside 0, 1 and 2
                    // builds the row but adds it to no list.
                    if (info.nOwnSetListViewFlag == 0)
                    {
                        Context.Host.listView_boardfile.Items.Add(item);
                        return;
                    }
                    if (info.nOwnSetListViewFlag == 1)
                    {
                        Context.Host.listView_playlist.Items.Add(item);
                        return;
                    }
                    if (info.nOwnSetListViewFlag == 2)
                    {
                        Context.Host.listView_setupfile.Items.Add(item);
                    }
                }
            }
        }

        private sealed class PacketRequestContext
        {
            public TcpCommandContext Context;
            public long lTempOffset;

            public void UpdateUploadPercent()
            {
                if (Context.Host.listView_uploadfile.Items.Count != 0)
                {
                    // The percentage is lTempOffset * 100 / lOwnSendFileLength in long arithmetic,
                    // truncated, so 512 of 2048 bytes gives 25% and 2047 gives 99%. Only the first
                    // upload row is updated, and nothing happens when the list is empty. A zero
                    // file length would make the division throw.
                    Context.Host.listView_uploadfile.Items[0].SubItems[1].Text =
                        (lTempOffset * 100L / Context.Host.ClientInfos[Context.nNum].lOwnSendFileLength).ToString() + "%";
                }
            }
        }

        private sealed class PropContext
        {
            public TcpCommandContext Context;
            public string szPropContextString;

            /// <summary>
            /// Passes the client's IP and the received property text to
            /// ComputeListViewGroupVersion.
            /// </summary>
            public void UpdateGroupVersion()
            {
                Context.Host.ComputeListViewGroupVersion(Context.Host.ClientInfos[Context.nNum].szOwnIp, szPropContextString);
            }
        }

        private sealed class SystemCallContext
        {
            public TcpCommandContext Context;
            public string szCmdString;
            public string szReplyString;

            /// <summary>
            /// Routes the reply of either df command to GetMachineFreeSize and ignores replies to
            /// any other command. The compared strings end in a NUL character, so the stored
            /// command must keep that terminator to match.
            /// </summary>
            public void HandleFreeSizeReply()
            {
                if (szCmdString.Equals("df | grep /data\0"))
                {
                    Context.Host.GetMachineFreeSize(szReplyString);
                    return;
                }
                if (szCmdString.Equals("df | grep /mnt/media_rw/\0"))
                {
                    Context.Host.GetMachineFreeSize(szReplyString);
                }
            }
        }

        /// <summary>
        /// Scene data for the form: the scene content text, the scene count and the selected scene
        /// number, with Index used as a loop counter.
        /// </summary>
        private sealed class SceneContext
        {
            public string szSceneContentStr;
            public int Index;
            public int nCount;
            public int nSceneNum;
            public Server Host;

            public void UpdateQrCodeButtons()
            {
                // The picture box ends hidden on every path; a QR code entry only sets its bounds
                // from Host's nSprite fields.
                Host.pictureBox_erweima.Visible = false;
                // Because && short-circuits, SpriteArea runs only for content that starts with
                // "QRCode:". A zero result is treated as no QR code.
                if (szSceneContentStr.StartsWith("QRCode:") && Host.SpriteArea(szSceneContentStr) != 0)
                {
                    Host.pictureBox_erweima.Left = Host.nSpriteLeft;
                    Host.pictureBox_erweima.Top = Host.nSpriteTop;
                    Host.pictureBox_erweima.Width = Host.nSpriteWidth;
                    Host.pictureBox_erweima.Height = Host.nSpriteHeight;
                    Host.button_erweima.Text = "显示二维码";
                    Host.button_clearerweima.Visible = true;
                    return;
                }
                Host.button_erweima.Text = "设置二维码";
                Host.button_clearerweima.Visible = false;
            }

            /// <summary>
            /// Appends one entry per scene, numbered from 1, so an nCount of 3 adds 场景1, 场景2 and
            /// 场景3; existing items are not cleared. nSceneNum is a zero-based index and must name
            /// an existing item, or setting SelectedIndex throws. Index is left equal to nCount.
            /// </summary>
            public void FillSceneList()
            {
                Index = 0;
                while (Index < nCount)
                {
                    Host.comboBox_playlist.Items.Add("场景" + (Index + 1).ToString());
                    Index++;
                }
                Host.comboBox_playlist.SelectedIndex = nSceneNum;
            }
        }

        private sealed class LoopSceneContext
        {
            public SceneContext SceneState;
            public string szTempString;

            public void SetLoopSceneText()
            {
                SceneState.Host.textBox_fenrito_loop_scene.Text = szTempString;
            }
        }

        private sealed class LoopTimeContext
        {
            public LoopSceneContext LoopScene;
            public SceneContext SceneState;
            public string TimeText;

            public void SetLoopTimeText()
            {
                // Drops the first character of TimeText, so "x30" shows as "30". TimeText needs at
                // least one character, or Substring throws.
                SceneState.Host.textBox_fenrito_loop_time.Text = TimeText.Substring(1);
            }
        }

        /// <summary>
        /// Picture slots, with inclusive Start/End markers per group: video 0–1, float 2–5 and
        /// picture 6–9, then Pic_Act 10, Pic_Hdmi1 11, Pic_Hdmi2 12, Pic_Hdmi3 13 and Pic_All 14.
        /// Aliases share a value: Pic_Time equals Pic_Act (10), Pic_End equals Pic_Hdmi2 (12) and
        /// Pic_Erweima equals Pic_All (14). Pic_Total is 15, one past the last slot.
        /// </summary>
        private enum BitMapType
        {
            Pic_Start = 0,
                Pic_VideoStart = Pic_Start,
                Pic_Video1 = Pic_VideoStart,
                Pic_Video2,
            Pic_VideoEnd = Pic_Video2,
            Pic_FloatStart,
                Pic_Float1 = Pic_FloatStart,
                Pic_Float2,
                Pic_Float3,
                Pic_Float4,
            Pic_FloatEnd = Pic_Float4,
            Pic_PicStart,
                Pic_Pic1 = Pic_PicStart,
                Pic_Pic2,
                Pic_Pic3,
                Pic_Pic4,
            Pic_PicEnd = Pic_Pic4,
            Pic_Act,
            Pic_Time = Pic_Act,
            Pic_Hdmi1,
            Pic_End,
            Pic_Hdmi2 = Pic_End,
            Pic_Hdmi3,
            Pic_All,
            Pic_Erweima = Pic_All,
            Pic_Total
        }

        /// <summary>
        /// Numeric merge command codes. An explicit value restarts the count, so PlayerSetLoopOne
        /// is 8, HdmiInNotify is 16, and numbers such as 9 to 11 and 14 are not assigned.
        /// </summary>
        private enum CMD_ARRAY
        {
            dMergeCmd_PlayerSetLoop,
            dMergeCmd_PlayerStart,
            dMergeCmd_PlayerStop,
            dMergeCmd_PlayerPause,
            dMergeCmd_PlayerResume,
            dMergeCmd_PlayerNext,
            dMergeCmd_PlayerPrev,
            dMergeCmd_PlayerGetCur,
            dMergeCmd_PlayerSetLoopOne,
            dMergeCmd_HdmiGetStatus = 12,
            dMergeCmd_HdmiSetEnable,
            dMergeCmd_PlayerNotify = 15,
            dMergeCmd_HdmiInNotify,
            dMergeCmd_Scene_Setup = 20,
            dMergeCmd_Scene_Use,
            dMergeCmd_Scene_Load_Pic,
            dMergeCmd_Scene_Show,
            dMergeCmd_Scene_Hide,
            dMergeCmd_Scene_Load_WordString,
            dMergeCmd_Param_Take = 40,
            dMergeCmd_Param_Put,
            dMergeCmd_Param_PictureMove,
            dMergeCmd_Param_Setup_Take,
            dMergeCmd_Param_Setup_Put,
            dMergeCmd_PointArray_GetSize = 50,
            dMergeCmd_PointArray_SetPointArray,
            dMergeCmd_Ctrl_Sys_Reboot = 80,
            dMergeCmd_Ctrl_Sys_StartUp,
            dMergeCmd_Ctrl_Sys_ShutDown,
            /// <summary>
            /// Control commands run consecutively from 100: Play_Dir is 101, Vol_Inc 111,
            /// SelectScene 115 and ClosePicture 123, up to Song_Info at 127.
            /// </summary>
            dMergeCmd_Ctrl_Play_File = 100,
            dMergeCmd_Ctrl_Play_Dir,
            dMergeCmd_Ctrl_PrevVideo,
            dMergeCmd_Ctrl_NextVideo,
            dMergeCmd_Ctrl_Resume,
            dMergeCmd_Ctrl_Pause,
            dMergeCmd_Ctrl_LoopAll,
            dMergeCmd_Ctrl_LoopOne,
            dMergeCmd_Ctrl_HdmiIn_PipOpen,
            dMergeCmd_Ctrl_HdmiIn_PipClose,
            dMergeCmd_Ctrl_HdmiIn_FullScreen,
            dMergeCmd_Ctrl_Vol_Inc,
            dMergeCmd_Ctrl_Vol_Dec,
            dMergeCmd_Ctrl_PrevScene,
            dMergeCmd_Ctrl_NextScene,
            dMergeCmd_Ctrl_SelectScene,
            dMergeCmd_Ctrl_Chain_Lamp,
            dMergeCmd_Ctrl_Chain_Song,
            dMergeCmd_Ctrl_Chain_On,
            dMergeCmd_Ctrl_Chain_Off,
            dMergeCmd_Ctrl_PrevPicture,
            dMergeCmd_Ctrl_NextPicture,
            dMergeCmd_Ctrl_SelectPicture,
            dMergeCmd_Ctrl_ClosePicture,
            dMergeCmd_Ctrl_Target_Around,
            dMergeCmd_Ctrl_Target_Magic,
            dMergeCmd_Ctrl_Target_All,
            dMergeCmd_Ctrl_Song_Info,
            /* 160 */
            dMergeCmd_File_GetList = 160,
            /// <summary>
            /// File commands: PutFile is 161, GetFile 162, GetPacket 163 and GetPacketEnd 164; 165
            /// to 167 are not assigned.
            /// </summary>
            dMergeCmd_File_PutFile,
            dMergeCmd_File_GetFile,
            dMergeCmd_File_GetPacket,
            dMergeCmd_File_GetPacketEnd,
            dMergeCmd_Sys_GetProp = 168,
            dMergeCmd_Sys_SetProp,
            dMergeCmd_Sys_SystemCall,
            dMergeCmd_Sys_RestartApp,
            /* 180 */
            dMergeCmd_ShowFlag = 180,
            /* 190 */
            dMergeCmd_SetHdmiInSize = 190,
            /* 230 */
            dMergeCmd_RemoteCtrl = 230,
            /* 240 */
            dMergeCmd_Inter_Present = 240,
            /// <summary>
            /// At 241 this is the highest code, so every value here fits in one unsigned byte.
            /// </summary>
            dMergeCmd_Inter_Exit,
        }
    }
}
