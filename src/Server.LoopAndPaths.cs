/*
 * Event handlers and helpers for a WinForms control console that configures devices over sockets.
 * The setup radio buttons and board-path combo boxes send debug commands or file-list requests to
 * the selected device or the master (g_szSelectedIp, g_szMasterIp). Remote paths under /storage
 * need a drive name, g_szStorageName, which is learned once from a typed playlist path. Loop
 * settings are bit-packed into PictureBoxQueneLoopArray and mirrored into
 * PictureBoxQueneListArray. Those steps, like the mode-list reordering and shape-image upload that
 * rebuild PictureBoxQueneList or VideoShapePathArray, set g_nSendMergeSceneFlag to 5. A background
 * thread handles pending download requests, and a click on a list view puts a shared text box over
 * one cell for editing.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Net.Sockets;
using System.Net;
using System.Threading;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace server
{
	public partial class Server : Form
	{
		#region 入口事件
		#region ComboBox事件
		#region 代发事件
        private void comboBox_channel_SelectedIndexChanged(object sender, EventArgs e)
        {
            // While channels are synced, the capture selector is left alone.
            if (checkBox_sync.Checked)
            {
                return;
            }
            #region 非同步把采集屏源进行相应的改变
            // Channel index 0 hides the capture combo. Any other channel N forces capture index
            // N-1, so channel 3 selects capture 2; the guard avoids re-setting an equal index and
            // re-raising its change event.
            if (comboBox_channel.SelectedIndex == 0)
            {
                comboBox_capture.Visible = false;
            }
            else
            {
                comboBox_capture.Visible = true;
                if (comboBox_capture.SelectedIndex + 1 != comboBox_channel.SelectedIndex)
                {
                    comboBox_capture.SelectedIndex = comboBox_channel.SelectedIndex - 1;
                }
            }
            #endregion
        }
		private void radioButton_setupclear_CheckedChanged(object sender, EventArgs e)
		{
			// Each radio raises this both when checked and when unchecked; only the newly checked
			// one does any work.
			if (!radioButton_setupclear.Checked)
			{
				return;
			}
			// An error state gets one refresh via GetRoomMachineInfo. If the state is still at or
			// below c_nRoomStateNoMachine, nothing is sent and the panels keep their visibility.
			if (g_nRoomMachineState == c_nRoomStateError)
			{
				GetRoomMachineInfo();
			}
			if (g_nRoomMachineState <= c_nRoomStateNoMachine)
			{
				return;
			}
			g_nShowInfoFlag = (int)enumShowInfoFlag.ShowInfo_Clear;
			nDebugMode = g_nDebugMode_None;
			// Sends the new debug mode to the selected device; the other three setup radios send
			// the same command with their own mode value.
			SocketSendDebugCmd(g_szSelectedIp, nDebugMode, 103, 0);
			panel_point_move_zhi.Visible = false;
			panel_point_move_qu.Visible = false;
			panel_full.Visible = false;
			panel_point.Visible = false;
			button_density_ver_add.Visible = false;
			button_density_ver_dec.Visible = false;
			button_density_hor_add.Visible = false;
			button_density_hor_dec.Visible = false;
			panel_rotate.Visible = false;
		}
		private void radioButton_setupversion_CheckedChanged(object sender, EventArgs e)
		{
			if (!radioButton_setupversion.Checked)
			{
				return;
			}
			if (g_nRoomMachineState == c_nRoomStateError)
			{
				GetRoomMachineInfo();
			}
			if (g_nRoomMachineState <= c_nRoomStateNoMachine)
			{
				return;
			}
			g_nShowInfoFlag = (int)enumShowInfoFlag.ShowInfo_Version;
			nDebugMode = g_nDebugMode_SpecInfo;
			SocketSendDebugCmd(g_szSelectedIp, nDebugMode, 103, 0);
			panel_point_move_zhi.Visible = false;
			panel_point_move_qu.Visible = false;
			panel_full.Visible = false;
			panel_point.Visible = false;
			button_density_ver_add.Visible = false;
			button_density_ver_dec.Visible = false;
			button_density_hor_add.Visible = false;
			button_density_hor_dec.Visible = false;
			panel_rotate.Visible = false;
		}
		private void radioButton_setupdata_CheckedChanged(object sender, EventArgs e)
		{
			if (!radioButton_setupdata.Checked)
			{
				return;
			}
			if (g_nRoomMachineState == c_nRoomStateError)
			{
				GetRoomMachineInfo();
			}
			if (g_nRoomMachineState <= c_nRoomStateNoMachine)
			{
				return;
			}
			g_nShowInfoFlag = (int)enumShowInfoFlag.ShowInfo_Data;
			nDebugMode = g_nDebugMode_SpecData;
			SocketSendDebugCmd(g_szSelectedIp, nDebugMode, 103, 0);
			panel_point_move_zhi.Visible = false;
			panel_point_move_qu.Visible = false;
			panel_full.Visible = false;
			// Only the data mode shows the point panel and its up/down selection buttons; every
			// mode hides the move, full, density and rotate controls.
			panel_point.Visible = true;
			button_sel_up.Visible = true;
			button_sel_down.Visible = true;
			button_density_ver_add.Visible = false;
			button_density_ver_dec.Visible = false;
			button_density_hor_add.Visible = false;
			button_density_hor_dec.Visible = false;
			panel_rotate.Visible = false;
		}
		private void radioButton_setupchannel_CheckedChanged(object sender, EventArgs e)
		{
			if (!radioButton_setupchannel.Checked)
			{
				return;
			}
			if (g_nRoomMachineState == c_nRoomStateError)
			{
				GetRoomMachineInfo();
			}
			if (g_nRoomMachineState <= c_nRoomStateNoMachine)
			{
				return;
			}
			g_nShowInfoFlag = (int)enumShowInfoFlag.ShowInfo_Channel;
			nDebugMode = g_nDebugMode_SpecCapture;
			SocketSendDebugCmd(g_szSelectedIp, nDebugMode, 103, 0);
			panel_point_move_zhi.Visible = false;
			panel_point_move_qu.Visible = false;
			panel_full.Visible = false;
			panel_point.Visible = false;
			button_density_ver_add.Visible = false;
			button_density_ver_dec.Visible = false;
			button_density_hor_add.Visible = false;
			button_density_hor_dec.Visible = false;
			panel_rotate.Visible = false;
		}
		#endregion
		#region 左下角设置事件
		private void button_machinelist_delgroup_Click(object sender, EventArgs e)
		{
			if (MessageBox.Show("你确定需要删除该组么？", "警告！", MessageBoxButtons.OKCancel) == DialogResult.OK)
			{
				TreeNode tn = TreeView_machinegroup.SelectedNode;
				// Only a selected top-level group can be deleted, and never the built-in
				// not-assigned group.
				if ((tn != null) && (tn.Level == 0) && (!tn.Text.Equals(c_szNotAssignedMachineStr)))
				{
					TreeView_machinegroup.Nodes.Remove(tn);
					// The directory removed is the one named by
					// g_szLastTreeViewMachineGroupSelectStr, the last selected group, with all its
					// contents.
					if (Directory.Exists(szDirectory + g_szMergeUserDirectoryName + g_szLastTreeViewMachineGroupSelectStr))
					{
						Directory.Delete(szDirectory + g_szMergeUserDirectoryName + g_szLastTreeViewMachineGroupSelectStr, true);
					}
					// Clearing the group string and both IPs leaves no group, master or selected
					// device until a new group is chosen.
					g_szLastTreeViewMachineGroupSelectStr = "";
					groupBox_group.Text = "待分配：";
					groupBox_debug.Text = "屏幕调试：";
					groupBox_boardfile.Text = "板卡文件：";
					listView_group.Items.Clear();
					g_szMasterIp = "";
					g_szSelectedIp = "";
				}
			}
		}
		private void textBox_screennum_TextChanged(object sender, EventArgs e)
		{
			int result = 0;
			// Text that is not an integer is ignored and changes nothing.
			if (!int.TryParse(textBox_screennum.Text, out result))
			{
				return;
			}
			// The layout combos give a grid of (index+1) by (index+1). With 2 by 3 = 6 cells,
			// entering 4 while sort type 0 is selected switches the sort type to 1.
			if ((result < (comboBox_buju01.SelectedIndex + 1) * (comboBox_buju02.SelectedIndex + 1)) && (comboBox_sorttype.SelectedIndex == 0))
			{
				comboBox_sorttype.SelectedIndex = 1;
			}
			GetRoomMachineInfo();
			SetComboBoxMachineListOneItems(result);
			SetComboBoxMachineListTwoItems(result);
			SetScaleValue();

			if (!string.IsNullOrEmpty(g_szLastTreeViewMachineGroupSelectStr) && !g_szLastTreeViewMachineGroupSelectStr.Equals(c_szNotAssignedMachineStr))
			{
				foreach (TreeNode tn in TreeView_machinegroup.Nodes)
				{
					if (tn.Text.Equals(g_szLastTreeViewMachineGroupSelectStr))
					{
						// The group node's Name records the layout as five x-separated fields:
						// buju01 value, buju02 value, sort index, screen count and sync flag. For
						// example, 2, 3, sort 1, 4 screens and no sync give "2x3x1x4x0".
						tn.Name = (comboBox_buju01.SelectedIndex + 1).ToString() + "x" + (comboBox_buju02.SelectedIndex + 1).ToString();
						tn.Name += "x" + comboBox_sorttype.SelectedIndex.ToString() + "x" + textBox_screennum.Text + "x" + (checkBox_sync.Checked ? "1" : "0");
						break;
					}
				}
			}
		}

		#endregion
		#region 左上角选择播控事件
		private void GetLoopSetup()
		{
			// The first queue entry is the index of the selected picture source in typearrayc.
			// Only indices 2 through 9 have loop settings, two ints each per playlist scene.
			if (PictureBoxQueneList.Count == 0)
			{
				return;
			}
			int tem_no = Int32.Parse(PictureBoxQueneList.ElementAt(0));
			int tem_type = comboBox_playlist.SelectedIndex;
			if (tem_type == -1)
			{
				return;
			}
			if ((tem_no < 2) || (tem_no > 9))
			{
				return;
			}
			int tem_int01 = PictureBoxQueneLoopArray[tem_type, tem_no * 2];
			int tem_int02 = PictureBoxQueneLoopArray[tem_type, tem_no * 2 + 1];
			// Word 0 holds loop type in bits 29-30, interval in bits 20-28, speed in bits 13-19
			// and stay time in bits 4-12. Word 1 holds the text colour in bits 5-9 and the
			// background colour in bits 0-4.
			int tem_loop = (tem_int01 & 0x60000000) >> 29;
			int tem_loop_time = (tem_int01 & 0x1FF00000) >> 20;
			int tem_loop_speed = (tem_int01 & 0x000FE000) >> 13;
			int tem_loop_stay_time = (tem_int01 & 0x00001FF0) >> 4;
			int tem_loop_color = (tem_int02 & 0x000003E0) >> 5;
			int tem_loop_bg_color = (tem_int02 & 0x0000001F);
			if (tem_loop >= 4)
			{
				tem_loop = 0;
			}
			comboBox_looptype.SelectedIndex = tem_loop;
			// Values outside the accepted ranges (interval 0-500, speed 0-100, stay 0-501) are
			// shown as 0.
			if (tem_loop_time > 500)
			{
				tem_loop_time = 0;
			}
			textBox_loopintervaltime.Text = tem_loop_time.ToString();
			if (tem_loop_speed > 100)
			{
				tem_loop_speed = 0;
			}
			textBox_loopspeed.Text = tem_loop_speed.ToString();
			if (tem_loop_stay_time > 501)
			{
				tem_loop_stay_time = 0;
			}
			// A stay time of 501 is the "forever" marker; SetLoopSetup writes 501 back when the
			// box holds that word.
			if (tem_loop_stay_time == 501)
			{
				textBox_loopstaytime.Text = "forever";
			}
			else
			{
				textBox_loopstaytime.Text = tem_loop_stay_time.ToString();
			}
			if (panel_floatcolor.Visible == true)
			{
				// The colour combos are 0-based and the stored colours are 1-based. A stored 0 or
				// anything over 16 (text) or 17 (background) shows as the first entry.
				if ((tem_loop_color == 0) || (tem_loop_color > 16))
				{
					tem_loop_color = 1;
				}
				comboBox_floatcolor.SelectedIndex = tem_loop_color - 1;
				if ((tem_loop_bg_color == 0) || (tem_loop_bg_color > 17))
				{
					tem_loop_bg_color = 1;
				}
				comboBox_floatbackcolor.SelectedIndex = tem_loop_bg_color - 1;
			}
		}

		private void SetLoopSetup()
		{
			if (PictureBoxQueneList.Count == 0)
			{
				return;
			}
			int tem_no = Int32.Parse(PictureBoxQueneList.ElementAt(0));
			int tem_type = comboBox_playlist.SelectedIndex;
			if ((tem_type != -1) && (tem_no >= 2) && (tem_no <= 9))
			{
				// With no loop type chosen, type 0 is stored and shown.
				if (comboBox_looptype.SelectedIndex == -1)
				{
					comboBox_looptype.SelectedIndex = 0;
				}
				int tem_loop = comboBox_looptype.SelectedIndex;
				int tem_loop_time = 0;
				int tem_loop_speed = 0;
				int tem_loop_stay_time = 0;
				int tem_loop_color = 0;
				int tem_loop_bg_color = 0;
				int result = 0;
				// Text that does not parse leaves result at 0, and each clamped value is written
				// back to its box so the screen matches what is stored.
				int.TryParse(textBox_loopintervaltime.Text, out result);
				tem_loop_time = result;
				if (tem_loop_time > 500)
				{
					tem_loop_time = 0;
				}
				textBox_loopintervaltime.Text = tem_loop_time.ToString();

				int.TryParse(textBox_loopspeed.Text, out result);
				tem_loop_speed = result;
				if (tem_loop_speed > 100)
				{
					tem_loop_speed = 0;
				}
				textBox_loopspeed.Text = tem_loop_speed.ToString();

				if (textBox_loopstaytime.Text.Equals("forever"))
				{
					tem_loop_stay_time = 501;
				}
				else
				{
					int.TryParse(textBox_loopstaytime.Text, out result);
					tem_loop_stay_time = result;
					if (tem_loop_stay_time > 500)
					{
						tem_loop_stay_time = 0;
					}
					textBox_loopstaytime.Text = tem_loop_stay_time.ToString();
				}

				if (panel_floatcolor.Visible == true)
				{
					tem_loop_color = comboBox_floatcolor.SelectedIndex + 1;
					tem_loop_bg_color = comboBox_floatbackcolor.SelectedIndex + 1;
				}

				// Packs the fields in the layout GetLoopSetup reads. For example, type 1, interval
				// 10, speed 5 and stay 20 give (1<<29)|(10<<20)|(5<<13)|(20<<4) = 547397952.
				PictureBoxQueneLoopArray[tem_type, tem_no * 2] = (tem_loop << 29) | (tem_loop_time << 20) | (tem_loop_speed << 13) | (tem_loop_stay_time << 4);
				PictureBoxQueneLoopArray[tem_type, tem_no * 2 + 1] = (tem_loop_color << 5) | tem_loop_bg_color;

				// The list array holds 14 entries of four ints. Bits 26 and up of the first int
				// are the source index, and ints 2 and 3 carry that source's loop words. The first
				// entry for this source gets a copy.
				for (int i = 0; i < 14; i++)
				{
					int id = PictureBoxQueneListArray[tem_type, (i * 4 + 0)] >> 26;
					if (id == tem_no)
					{
						PictureBoxQueneListArray[tem_type, (i * 4 + 2)] = PictureBoxQueneLoopArray[tem_type, tem_no * 2];
						PictureBoxQueneListArray[tem_type, (i * 4 + 3)] = PictureBoxQueneLoopArray[tem_type, tem_no * 2 + 1];
						break;
					}
				}
			}
			// Set even when the selection was invalid and nothing was stored.
			g_nSendMergeSceneFlag = 5;
		}

		private void button_enterloop_Click(object sender, EventArgs e)
		{
			SetLoopSetup();
			g_bSceneChangeFlag = true;
		}

		private void button_clearloop_Click(object sender, EventArgs e)
		{
			// Resets the boxes to zero before storing, so the cleared values go through the same
			// packing and mirroring as a normal edit.
			comboBox_looptype.SelectedIndex = 0;
			textBox_loopintervaltime.Text = "0";
			textBox_loopspeed.Text = "0";
			textBox_loopstaytime.Text = "0";
			SetLoopSetup();
			g_bSceneChangeFlag = true;
		}
		#endregion
		#region 滚动字幕界面
		private void label_ProjectName_DoubleClick(object sender, EventArgs e)
		{
			// The name box opens only when g_nNowGroupNum is 0 and the box is not already shown.
			if ((g_nNowGroupNum == 0) && (!groupBox_AddGroup.Visible))
			{
				groupBox_AddGroup.Text = "输入名称：";
				groupBox_AddGroup.Visible = true;
				textBox_AddGroup.Focus();
			}
		}
		#endregion
		#region 硬盘路径选择机顶盒文件
		private void comboBox_path_SelectedIndexChanged(object sender, EventArgs e)
		{
			// A request is refused while a config fetch is running (g_nGetSetupFileFileNum
			// nonzero). It is dropped silently while uploads are still listed.
			if (g_nGetSetupFileFileNum != 0)
			{
				MessageBox.Show("获取配置中，请等待！", "提示！");
				return;
			}
			if (listView_uploadfile.Items.Count != 0)
			{
				return;
			}
			if (comboBox_boardfile_path.SelectedIndex == -1)
			{
				return;
			}
			if (String.IsNullOrEmpty(g_szMasterIp))
			{
				MessageBox.Show("主控不在线！", "提示！");
				return;
			}
			// Indices 0-3 map to fixed /data folders (2 and 3 both to picture). Indices 4-6 map to
			// folders under /storage/<drive>, which needs g_szStorageName from
			// textBox_playlist_path_TextChanged.
			if (comboBox_boardfile_path.SelectedIndex == 0)
			{
				textBox_boardfile_path.Text = "/data/upgrade";
			}
			else if (comboBox_boardfile_path.SelectedIndex == 1)
			{
				textBox_boardfile_path.Text = "/data/video";
			}
			else if ((comboBox_boardfile_path.SelectedIndex == 2) || (comboBox_boardfile_path.SelectedIndex == 3))
			{
				textBox_boardfile_path.Text = "/data/picture";
			}
			else if (comboBox_boardfile_path.SelectedIndex == 4)
			{
				if (String.IsNullOrEmpty(g_szStorageName))
				{
					MessageBox.Show("硬盘盘符未知，请选中一次类似/storage/XXXX/video的路径！", "提示！");
					return;
				}
				textBox_boardfile_path.Text = "/storage/" + g_szStorageName + "/video";
			}
			else if ((comboBox_boardfile_path.SelectedIndex == 5) || (comboBox_boardfile_path.SelectedIndex == 6))
			{
				if (String.IsNullOrEmpty(g_szStorageName))
				{
					MessageBox.Show("硬盘盘符未知，请选中一次类似/storage/XXXX/video的路径！", "提示！");
					return;
				}
				textBox_boardfile_path.Text = "/storage/" + g_szStorageName + "/picture";
			}
            // The board list is emptied before the request so the master's reply fills a fresh
            // list; the last argument 0 routes it to the board-file view.
            listView_boardfile.Items.Clear();
			SocketFileLoadList(g_szMasterIp, 0, textBox_boardfile_path.Text, 0);
		}

		#endregion
		#region 硬盘路径选择播控文件
		private void comboBox_playlist_path_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (g_nGetSetupFileFileNum != 0)
			{
				MessageBox.Show("获取配置中，请等待！", "提示！");
				return;
			}
			if (listView_uploadfile.Items.Count != 0)
			{
				return;
			}
			if (String.IsNullOrEmpty(g_szMasterIp))
			{
				MessageBox.Show("主控不在线！", "提示！");
				return;
			}
			if (comboBox_playlist_path.SelectedIndex == -1)
			{
				return;
			}
			// Same mapping as the board path combo but without the upgrade entry, so every index
			// is one lower. The final argument 1 routes the reply to the playlist view.
			if (comboBox_playlist_path.SelectedIndex == 0)
			{
				textBox_playlist_path.Text = "/data/video";
			}
			else if ((comboBox_playlist_path.SelectedIndex == 1) || (comboBox_playlist_path.SelectedIndex == 2))
			{
				textBox_playlist_path.Text = "/data/picture";
			}
			else if (comboBox_playlist_path.SelectedIndex == 3)
			{
				if (String.IsNullOrEmpty(g_szStorageName))
				{
					MessageBox.Show("硬盘盘符未知，请选中一次类似/storage/XXXX/video的路径！", "提示！");
					return;
				}
				textBox_playlist_path.Text = "/storage/" + g_szStorageName + "/video";
			}
			else if ((comboBox_playlist_path.SelectedIndex == 4) || (comboBox_playlist_path.SelectedIndex == 5))
			{
				if (String.IsNullOrEmpty(g_szStorageName))
				{
					MessageBox.Show("硬盘盘符未知，请选中一次类似/storage/XXXX/video的路径！", "提示！");
					return;
				}
				textBox_playlist_path.Text = "/storage/" + g_szStorageName + "/picture";
			}
			// After a root folder is chosen, the path button is labelled for going up a level.
			button_path.Text = "向上";
            listView_playlist.Items.Clear();
			SocketFileLoadList(g_szMasterIp, 0, textBox_playlist_path.Text, 1);
		}
		#endregion
		#region 设置盘符名称
		private void textBox_playlist_path_TextChanged(object sender, EventArgs e)
		{
			// Runs only until a drive name is known; once set, later path edits never change it.
			if (String.IsNullOrEmpty(g_szStorageName))
			{
				string storageHeadStr = "/storage/";
				string str02 = "/video";
				int z;
				int s = 0;
				int end = 0;
				if (textBox_playlist_path.Text.StartsWith(storageHeadStr))
				{
					// Tries the suffixes /video, /picture and /upgrade in turn. For
					// "/storage/usb1/picture", the text between "/storage/" and the last
					// "/picture" is "usb1", which becomes the drive name.
					for (z = 3; z <= 5; z++)
					{
						if (z == 3)
						{
							str02 = "/video";
						}
						else if (z == 4)
						{
							str02 = "/picture";
						}
						else if (z == 5)
						{
							str02 = "/upgrade";
						}
						if (textBox_playlist_path.Text.EndsWith(str02))
						{
							s = textBox_playlist_path.Text.IndexOf(storageHeadStr);
							end = textBox_playlist_path.Text.LastIndexOf(str02);
							string str01 = textBox_playlist_path.Text.Substring(s + storageHeadStr.Length, end - s - storageHeadStr.Length);
							// A name that still holds a slash, as in "/storage/a/b/video", is
							// rejected and nothing is stored.
							if (str01.IndexOf("/") != -1)
							{
								return;
							}
							if (String.IsNullOrEmpty(g_szStorageName))
							{
								g_szStorageName = str01;
							}
							return;
						}
					}
				}
			}
		}

		#endregion
		#region 背景设置下载线程
		/// <summary>
		/// A background loop polls every 100 ms for a pending URL and size. It downloads the data,
		/// discards the bytes, and clears the request whether the download worked or failed,
		/// unless a new one was set meanwhile. The client timeout is 10000.
		/// </summary>
		private void VisitWebHandle()
		{
			tVisitWebThread = new Thread(new ThreadStart(() =>
			{
				WebClient client = new WebClientTo(10000);
				
				string errStr = null;
				int errNum = 0;
				string szUrl = null;

				while (true)
				{
					// A request needs both a nonzero size and a non-empty URL, which other code
					// sets through these fields.
					if ((g_nDownloadFileSize != 0) && (!string.IsNullOrEmpty(g_szDownloadFileUrl)))
					{
						try
						{
							int length = 0;
							Console.WriteLine("Galdenex Download length1 is " + length + " " + g_nDownloadFileSize);
							client.Credentials = CredentialCache.DefaultCredentials;
							// The URL is copied first so the check after the download can tell
							// whether the request was replaced while it ran.
							szUrl = g_szDownloadFileUrl;
							byte[] result = client.DownloadData(szUrl);
							length = result.Length;
							Console.WriteLine("Galdenex Download length2 is " + length + " " + g_nDownloadFileSize);
						}
						catch (System.Net.WebException ex)
						{
							errStr = ex.Message;
							if (errStr.Equals("无法连接到远程服务器"))
							{
								// Only this specific connection-failure message is counted; other
								// web errors just keep their message in errStr.
								errNum++;
							}
						}
						if (szUrl == g_szDownloadFileUrl)
						{
							g_nDownloadFileSize = 0;
							g_szDownloadFileUrl = "";
						}
					}
					Thread.Sleep(100);
				}
			}));
			tVisitWebThread.IsBackground = true;
			tVisitWebThread.Start();
		}

		#endregion
		#region 主控机器时间同步
		private void button_setupfromboard_Click(object sender, EventArgs e)
		{
			string ipaddress = "";
			// Two or more masters among the added machines blocks the fetch.
			if (g_nTotalMasterNum >= 2)
			{
				MessageBox.Show("你添加的机器中有两个以上的主控，请查证！", "提示！");
				return;
			}
			if ((g_nTotalMasterNum == 0) && (String.IsNullOrEmpty(g_szTrueMasterMacStr)))
			{
				if (listView_group.Items.Count == 0)
				{
					MessageBox.Show("你没有添加任何机器，请查证！", "提示！");
					return;
				}
				// With no known master, the fetch is allowed only if every listed item has the
				// same MAC. That is judged on the first 17 characters, the length of a
				// colon-separated MAC; any differing pair stops the search and shows the warning.
				bool flag01 = false;
				if (true)
				{
					string device_mac01;
					string device_mac02;
					for (int i = 0; i < (listView_group.Items.Count); i++)
					{
						device_mac01 = listView_group.Items[i].SubItems[c_nlistView_group_mac_loc].Text.Substring(0, 17);
						for (int j = (i +1); j < (listView_group.Items.Count); j++)
						{
							device_mac02 = listView_group.Items[j].SubItems[c_nlistView_group_mac_loc].Text.Substring(0, 17);
							if (!device_mac01.Equals(device_mac02))
							{
								flag01 = true;
								break;
							}
						}
						if (flag01)
						{
							break;
						}
					}
				}
				if (flag01)
				{
					MessageBox.Show("你添加的机器中没有主控，请查证，如果你确保已将双通道设为4K播放器，可以重新打开PC控制台或重启机顶盒！", "提示！");
					return;
				}
			}
			if (!String.IsNullOrEmpty(g_szTrueMasterMacStr))
			{
				// Takes the IP of the item whose MAC matches the true master. If several match,
				// the last one wins; if none match, the IP stays empty and the not-online message
				// follows.
				foreach (ListViewItem lvi in listView_group.Items)
				{
					if (lvi.SubItems[c_nlistView_group_mac_loc].Text.Substring(0, 17).Equals(g_szTrueMasterMacStr))
					{
						ipaddress = lvi.SubItems[c_nlistView_group_ip_loc].Text;
					}
				}
			}
			else
			{
				// Without a known master MAC, the items here all share one MAC, so the first
				// item's IP is used.
				ipaddress = listView_group.Items[0].SubItems[c_nlistView_group_ip_loc].Text;
			}
			if(String.IsNullOrEmpty(ipaddress))
			{
				MessageBox.Show("主控不在线！", "提示！");
				return;
			}
			// Requests the merge setup file from the chosen device.
			SocketFileGet(ipaddress, 0, c_szMergeSetupFileName, null);
		}
		#endregion
		#region 自定义协议调试功能
		private void button_cmd_create_Click(object sender, EventArgs e)
		{
		}

		private void button_cmd_del_Click(object sender, EventArgs e)
		{
		}
		#endregion
		#region 生成复制命令文件
		private void button5_Click(object sender, EventArgs e)
		{
			using (FileStream fs = new FileStream(szDirectory + "1.txt", FileMode.Create))
			{
				StreamWriter w = new StreamWriter(fs);
				string szOut = "";
				// Writes one line per folder from 001 to 199, each copying folder i to folder
				// i+32. For example, the first line is "cp -r 001 033;" and the last is "cp -r 199
				// 231;".
				for (int i = 1; i < 200; i++)
				{
					szOut += "cp -r " + i.ToString("000") + " " + (i + 32).ToString("000") + ";\r\n";
				}
				w.Write(szOut);
				w.Flush();
				fs.Close();
			}
		}
		#endregion
		#endregion
		#region 上下按钮
		private void button_modeup_Click(object sender, EventArgs e)
		{
			int index = listBox_mode.SelectedIndex;
			if (index != -1 && index != 0)
			{
				// The item is first duplicated one slot higher, which pushes the original to
				// index+1; that original is then removed. Moving index 3 inserts a copy at 2 and
				// removes the original now at 4.
				listBox_mode.Items.Insert(index - 1, listBox_mode.Items[index]);
				listBox_mode.Items.RemoveAt(index + 1);
				listBox_mode.SelectedIndex = index - 1;
				SetPictureBoxQueneFromListBox_mode();
			}
			// Set even when nothing moved.
			g_nModeUpAndDownFlag = c_nModeUpAndDownBackTime;
		}
		private void button_modedown_Click(object sender, EventArgs e)
		{
			int index = listBox_mode.SelectedIndex;
			if (index != -1 && (index != listBox_mode.Items.Count - 1))
			{
				// Inserting at index+2 puts the copy after the next item, and removing the
				// original shifts it to index+1. From index 1, the copy goes to 3 and ends at 2.
				listBox_mode.Items.Insert(index + 2, listBox_mode.Items[index]);
				listBox_mode.Items.RemoveAt(index);
				listBox_mode.SelectedIndex = index + 1;
				SetPictureBoxQueneFromListBox_mode();
			}
			g_nModeUpAndDownFlag = c_nModeUpAndDownBackTime;
		}
		private void SetPictureBoxQueneFromListBox_mode()
		{
			// Walking the list from the end and adding each match with AddFirst leaves the queue
			// in list-box order. Each label is stored as its index in typearrayc, and labels not
			// found there are skipped.
			PictureBoxQueneList.Clear();
			for (int i = listBox_mode.Items.Count - 1; i >= 0; i--)
			{
				string strTemp = listBox_mode.Items[i].ToString();
				int j;
				for (j = 0; j < typearrayc.Length; j++)
				{
					if (strTemp.Equals(typearrayc[j]))
					{
						PictureBoxQueneList.AddFirst(j.ToString());
						break;
					}
				}
			}
			ShowPictureBoxFromPictureBoxQueneList();
		}
		private void button_upanddown_Click(object sender, EventArgs e)
		{
			// Held at 0 while the file dialog is open and set back to c_nModeUpAndDownBackTime
			// when the handler ends.
			g_nModeUpAndDownFlag = 0;
			int tem_type = comboBox_playlist.SelectedIndex;
			if ((tem_type != -1) && (ofd.ShowDialog() == DialogResult.OK))
			{
				string name = System.IO.Path.GetExtension(ofd.FileName).ToLower();
				if (!name.Equals(".png"))
				{
					MessageBox.Show("不是有效的png图片文件，请重新选择！", "提示！");
					return;
				}

				// Picking the file that is already shown does nothing further.
				if (!textBox_upanddown.Text.Equals(ofd.FileName))
				{
					textBox_upanddown.Text = ofd.FileName;
					using (FileStream fs = new FileStream(ofd.FileName, FileMode.Open, FileAccess.Read))
					{
						// The image is read from a copy in memory, which it may use for as long as it is shown.
						MemoryStream ms = new MemoryStream();
						fs.CopyTo(ms);
						pictureBox_upanddown.Image = System.Drawing.Image.FromStream(ms);
						fs.Close();
						fs.Dispose();
					}
					string szLabel = label_upanddown.Text;
					try
					{
						// Labels "视频1".."视频3" map to index 0..2. Any other label, such as the HDMI
						// input, uses index 2. A parse failure or a failed copy is reported and
						// skips the rest.
						int index = 2;
						if (szLabel.StartsWith("视频"))
						{
							index = int.Parse(szLabel.Substring(2)) - 1;
						}
						if ((index >= 0) && (index <= 2))
						{
							// Without per-scene shapes, every scene uses scene slot 0.
							if (!bDifferentiateSceneFlag)
							{
								tem_type = 0;
							}
							// The name is "1148", the three-digit scene index and the video index.
							// Scene 2 with video index 1 gives "11480021.png", used both on the
							// master under /data/picture and in the group's local folder.
							string str = "1148" + tem_type.ToString("000") + index.ToString() + ".png";
							RecvFileArray info = GetInfoFromFile(ofd.FileName);
							if (info != null)
							{
								// The upload needs the file's length and MD5; if GetInfoFromFile
								// returns null, nothing is uploaded but the path and local copy
								// are still recorded.
								SocketFilePut(g_szMasterIp, info.length, info.md5, ofd.FileName, 0, "/data/picture/" + str + "\0");
							}
							VideoShapePathArray[tem_type, index] = textBox_upanddown.Text;
							Directory.CreateDirectory(szDirectory + g_szMergeUserDirectoryName + g_szLastTreeViewMachineGroupSelectStr);
							File.Copy(ofd.FileName, szDirectory + g_szMergeUserDirectoryName + g_szLastTreeViewMachineGroupSelectStr + "\\" + str, true);
							g_nSendMergeSceneFlag = 5;
							bChangeShapePathFlag = true;
						}
						
					}
					catch (Exception ex)
					{
						MessageBox.Show("设置失败：" + ex.Message, "提示！");
					}
				}
			}
			g_nModeUpAndDownFlag = c_nModeUpAndDownBackTime;
		}
		private void pictureBox_upanddown_DoubleClick(object sender, EventArgs e)
		{
			if (!String.IsNullOrEmpty(textBox_upanddown.Text))
			{
				// Only a shown image can be cleared. The stored path and the local copy are
				// removed and the scene is flagged for resending; no delete is sent to the master
				// here.
				textBox_upanddown.Text = "";
				pictureBox_upanddown.Image = null;
				string szLabel = label_upanddown.Text;
				try
				{
					int index = 2;
					if (szLabel.StartsWith("视频"))
					{
						index = int.Parse(szLabel.Substring(2)) - 1;
					}
					if ((index >= 0) && (index <= 2))
					{
						int tem_type = comboBox_playlist.SelectedIndex;
						if (!bDifferentiateSceneFlag)
						{
							tem_type = 0;
						}
						VideoShapePathArray[tem_type, index] = "";
						string strFile = "1148" + tem_type.ToString("000") + index.ToString() + ".png";
						if (File.Exists(szDirectory + g_szMergeUserDirectoryName + g_szLastTreeViewMachineGroupSelectStr + "\\" + strFile))
						{
							File.Delete(szDirectory + g_szMergeUserDirectoryName + g_szLastTreeViewMachineGroupSelectStr + "\\" + strFile);
						}
						g_nSendMergeSceneFlag = 5;
						bChangeShapePathFlag = true;
					}
				}
				catch
				{
				}
			}
			g_nModeUpAndDownFlag = c_nModeUpAndDownBackTime;
		}
		private void listBox_mode_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (listBox_mode.SelectedIndex != -1)
			{
				string szLabel = listBox_mode.SelectedItem.ToString();
				// The shape panel is shown only for video and HDMI entries, using the same
				// label-to-index rule as the upload handler.
				if (szLabel.StartsWith("视频") || szLabel.StartsWith("HDMI输入"))
				{
					try
					{
						int index = 2;
						if (szLabel.StartsWith("视频"))
						{
							index = int.Parse(szLabel.Substring(2)) - 1;
						}
						if ((index >= 0) && (index <= 2))
						{
							int tem_type = comboBox_playlist.SelectedIndex;
							if (!bDifferentiateSceneFlag)
							{
								tem_type = 0;
							}
							string tem_str = VideoShapePathArray[tem_type, index];
							if (!String.IsNullOrEmpty(tem_str))
							{
								// The image file is reloaded only when the stored path differs
								// from the one shown; an empty stored path clears the preview.
								if (!tem_str.Equals(textBox_upanddown.Text))
								{
									textBox_upanddown.Text = tem_str;
									using (FileStream fs = new FileStream(textBox_upanddown.Text, FileMode.Open, FileAccess.Read))
									{
										MemoryStream ms = new MemoryStream();
										fs.CopyTo(ms);
										pictureBox_upanddown.Image = System.Drawing.Image.FromStream(ms);
										fs.Close();
										fs.Dispose();
									}
								}
							}
							else
							{
								textBox_upanddown.Text = "";
								pictureBox_upanddown.Image = null;
							}
						}
					}
					catch
					{
					}
					label_upanddown.Text = szLabel;
					panel_upanddown.Visible = true;
				}
				else
				{
					panel_upanddown.Visible = false;
				}
			}
			else
			{
				panel_upanddown.Visible = false;
			}
			// Only refreshes a hold that is already running; a zero value stays zero.
			if (g_nModeUpAndDownFlag != 0)
			{
				g_nModeUpAndDownFlag = c_nModeUpAndDownBackTime;
			}
		}
		#endregion
		#region 调试Radio事件
		private void radioButton_cmd1_CheckedChanged(object sender, EventArgs e)
		{
			// Stores the TabIndex of whichever radio raised the event; the handler does not test
			// Checked.
			if (((RadioButton)sender).TabIndex != g_nRadioButtonSelectIndex)
			{
				g_nRadioButtonSelectIndex = ((RadioButton)sender).TabIndex;
			}
		}
		#endregion
		#region 获取文件MD5
		private string GetMD5HashFromFile(string fileName)
		{
			try
			{
				// ReadWrite sharing lets a file that another process holds open for writing still
				// be hashed.
				using (FileStream file = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
				{
					System.Security.Cryptography.MD5 md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
					byte[] retVal = md5.ComputeHash(file);
					file.Close();

					System.Text.StringBuilder sb = new System.Text.StringBuilder();
					// Each of the 16 hash bytes becomes two lowercase hex digits, giving a
					// 32-character string. Any error, such as a missing file, returns null.
					for (int i = 0; i < retVal.Length; i++)
					{
						sb.Append(retVal[i].ToString("x2"));
					}
					return sb.ToString();
				}
			}
			catch
			{
				return null;
			}
		}
		#endregion
		#region Ude测试
        private int SocketRalvilor(string ip, string szCmd)
        {
            try
            {
                // GetClientConnectInfo returning c_nMaxClientConnectNum means the IP has no client
                // slot.
                int device_num = GetClientConnectInfo(ip, true);
                if (device_num == c_nMaxClientConnectNum)
                {
                    return 0;
                }
                if (ClientInfos[device_num].skOwnMyclientSocket == null) 
                {
                    return 0;
                }
                // Callers end their commands with "\0", which is encoded and counted in the
                // length. "customer=ralvilor;cmd=open\0" is 27 bytes, so the frame is 35.
                byte[] temp01 = System.Text.Encoding.UTF8.GetBytes(szCmd);
                // The frame is marker 0xea, the command, two zero bytes, a 4-byte payload length at offset
                // 4, and then the UTF-8 payload. A return value of 0 means unknown device,
                // no socket, or failure.
                byte[] temp02 = new byte[8 + temp01.Length];
                temp02[0] = 0xea;
                temp02[1] = (byte)CMD_ARRAY.dMergeCmd_RemoteCtrl;
                temp02[2] = 0x00;
                temp02[3] = 0x00;
                SetInt32toU8Buffer(temp02, temp01.Length, 4);
                Array.Copy(temp01, 0, temp02, 8, temp01.Length);
                // Returns the number of bytes the socket accepted.
                return ClientInfos[device_num].skOwnMyclientSocket.Send(temp02);
            }
            catch
            {
                Console.WriteLine("SocketFilePut error");
            }
            return 0;
        }
		private void button_ralvilor_on_Click(object sender, EventArgs e)
		{
			SocketRalvilor(g_szSelectedIp, "customer=ralvilor;cmd=open\0");
		}

		private void button_ralvilor_off_Click(object sender, EventArgs e)
		{
			SocketRalvilor(g_szSelectedIp, "customer=ralvilor;cmd=close\0");
		}
        
		private void button_ralvilor_focus_add_Click(object sender, EventArgs e)
		{
			SocketRalvilor(g_szSelectedIp, "customer=ralvilor;cmd=focusAdd\0");
		}

		private void button_ralvilor_focus_dec_Click(object sender, EventArgs e)
		{
			SocketRalvilor(g_szSelectedIp, "customer=ralvilor;cmd=focusDec\0");
		}

		private void button_ralvilor_getstate_Click(object sender, EventArgs e)
		{
			SocketRalvilor(g_szSelectedIp, "customer=ralvilor;cmd=getStatus\0");
		}
		#endregion
		#region 列表查看界面相关
		private void listView_Udp_MouseUp(object sender, MouseEventArgs e)
		{
			ListView tem_lv = (ListView)sender;
			// The list view's Tag is its index into lviControlSelected, tbControl and the other
			// per-list arrays.
			int id = int.Parse((string)tem_lv.Tag);
			lviControlSelected[id] = tem_lv.GetItemAt(e.X, e.Y);
			if (lviControlSelected[id] != null)
			{
				// A row with an empty column 1 is deselected. A row with an empty column 2 stays
				// selected but gets no editor.
				if (String.IsNullOrEmpty(lviControlSelected[id].SubItems[1].Text))
				{
					lviControlSelected[id] = null;
					return;
				}
				if (String.IsNullOrEmpty(lviControlSelected[id].SubItems[2].Text))
				{
					return;
				}
				Rectangle rect = lviControlSelected[id].Bounds;
				textBox_edit.Visible = false;
				// The editor is laid over column 2: start at the list's left edge plus 2, add the
				// widths of columns 0 and 1, and offset the row's top by the list's top plus 2.
				rect.X = tem_lv.Left + 2;
				for (int i = 0; i < 2; i++)
				{
					rect.X += tem_lv.Columns[i].Width;
				}
				rect.Y = tem_lv.Top + 2 + rect.Y;
				rect.Width = tem_lv.Columns[2].Width + 2;
				tbControl[id].Bounds = rect;
				tbControl[id].Text = lviControlSelected[id].SubItems[2].Text;
				tbControl[id].Visible = true;
				tbControl[id].BringToFront();
				tbControl[id].Focus();
				// Records the scroll position and starts the focus counter at 40.
				nLastTopItemIndex[id] = tem_lv.TopItem.Index;
                nControlTextBoxFocusFlag[id] = 40;
			}
		}
		private void textBox_edit_TextChanged(object sender, EventArgs e)
		{
			// Each keystroke is copied straight into column 2 of the row chosen in
			// listView_Udp_MouseUp. That row must be set before this editor is shown.
			int id = int.Parse((string)((TextBox)sender).Tag);
			lviControlSelected[id].SubItems[2].Text = ((TextBox)sender).Text;
		}
		#endregion
		#endregion
	}
}
