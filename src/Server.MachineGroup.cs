/*
 * Drives the machine-group editor of the server form. It assigns listed machines to channels,
 * pulls machines in from the unassigned pool, clears a group, keeps layout settings and saves
 * groups on shutdown. Rows in listView_group are mirrored one-for-one, by index, in the child
 * nodes of the tree group named g_szLastTreeViewMachineGroupSelectStr, so every insert or remove
 * on one side is repeated at the same position on the other. The row index chosen in
 * listView_group_SelectedIndexChanged is read by the assign button. Room edits are bracketed by
 * ClearRoomMachineInfo before and GetRoomMachineInfo after.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Net.Sockets;

namespace server
{
	public partial class Server : System.Windows.Forms.Form
	{
		/// <summary>
		/// Gives the selected row the channel chosen in comboBox_channel. Any other row already
		/// holding that channel is pushed back to the not-assigned label, the row is re-inserted in
		/// sorted position, and the channel combo then advances so repeated clicks assign channels
		/// in sequence. The first 17 characters of the MAC column are used as the key for one
		/// physical machine; suffixes such as "-1" or "-2" mark its channels.
		/// </summary>
		private void button_machinelist_enter_Click(object sender, System.EventArgs e)
		{
			// -1 means no row is selected, as set by listView_group_SelectedIndexChanged.
			if(g_nListviewGroupSelectIndex == -1)
				return;

			string szCurMac = listView_group.Items[g_nListviewGroupSelectIndex].Text;
			string szChannel = listView_group.Items[g_nListviewGroupSelectIndex].SubItems[c_nlistView_group_capture_loc].Text;
			string szMac = listView_group.Items[g_nListviewGroupSelectIndex].SubItems[c_nlistView_group_mac_loc].Text;
			// The item Name holds the remote endpoint as "flag,ip". It is empty for a machine that
			// is not connected.
			string szRemoteEp = listView_group.Items[g_nListviewGroupSelectIndex].Name;

			string szPreMac = "";
			string szPreMacNumMac = "";
			string szPreRemoteEp = "";
			string szPreIp = "";

			int nPos = 0;
			int nPos2 = -1;
			int nChannelIndex = comboBox_channel.SelectedIndex;
			string szCurChannel = comboBox_channel.Text;
			// The capture index is made 1-based for the tree tag. The capture text is only kept
			// while its combo is visible.
			int nCaptureChannel = comboBox_capture.SelectedIndex + 1;
			string szCaptureChannel = comboBox_capture.Visible ? comboBox_capture.Text : "";
			ListViewItem lt;
			string szIp = "";

			// The IP is everything after the first comma of the endpoint; for example "17,abc"
			// gives "abc". With no endpoint or no comma it stays empty.
			if(!string.IsNullOrEmpty(szRemoteEp))
				nPos2 = szRemoteEp.IndexOf(",");
			if(nPos2 != -1)
				szIp = szRemoteEp.Substring(nPos2+1);

			string szDualFlag = "";
			string szPreDualFlag = "";

			szDualFlag = listView_group.Items[g_nListviewGroupSelectIndex].SubItems[c_nlistView_group_ver_loc].Text;

			// Two or more counted masters block every assignment.
			if(g_nTotalMasterNum >= 2) {
				MessageBox.Show("你添加的机器中有两个以上的主控，请查证！", "提示！");
				return;
			}

			// When there is no master and no known true master MAC, the pairwise scan stops at the
			// first two rows whose 17-character MAC keys differ, meaning more than one physical
			// machine is listed. That case is refused unless sync mode is on, while a single
			// machine with several channels passes. Each MAC text must be at least 17 characters
			// long, or Substring throws.
			if(g_nTotalMasterNum == 0 && string.IsNullOrEmpty(g_szTrueMasterMacStr)) {
				bool bTwoMacFlag = false;
				string szMacCmp1, szMacCmp2;

				for(int i = 0; i < listView_group.Items.Count; i ++) {
					szMacCmp1 = listView_group.Items[i].SubItems[c_nlistView_group_mac_loc].Text.Substring(0, 17);
					for(int j = i + 1; j < listView_group.Items.Count; j ++) {
						szMacCmp2 = listView_group.Items[j].SubItems[c_nlistView_group_mac_loc].Text.Substring(0, 17);
						if(!szMacCmp1.Equals(szMacCmp2)) {
							bTwoMacFlag = true;
							break;
						}
					}
					if(bTwoMacFlag)
						break;
				}

				if(bTwoMacFlag && !checkBox_sync.Checked) {
					MessageBox.Show("你添加的机器中没有主控，请查证，如果你确保已将双通道设为4K播放器，可以重新打开PC控制台或重启机顶盒！", "提示！");
					return;
				}
			}

			// Picking the channel the row already has only rewrites its capture column, and not at
			// all for the master row. Nothing is re-sorted.
			if(szCurMac.Equals(szCurChannel)) {
				if(!szCurMac.Equals(c_szMasterMachineStr))
					listView_group.Items[g_nListviewGroupSelectIndex].SubItems[c_nlistView_group_capture_loc].Text = szCaptureChannel;
				return;
			}

			// Once the true master MAC is known, the master channel may go only to that machine,
			// and that machine may take only the master channel. Any other pairing shows
			// label_master_info and changes nothing.
			if(!string.IsNullOrEmpty(g_szTrueMasterMacStr)) {
				if(szCurChannel.Equals(c_szMasterMachineStr) && !szMac.Substring(0, 17).Equals(g_szTrueMasterMacStr)) {
					label_master_info.Visible = true;
					return;
				} else if(!szCurChannel.Equals(c_szMasterMachineStr) && szMac.Substring(0, 17).Equals(g_szTrueMasterMacStr)) {
					label_master_info.Visible = true;
					return;
				}
			}

			// The whole reassignment runs only when this flag is nonzero. Otherwise control drops
			// straight to the selection and combo-advance steps at the end.
			if(g_nOneMachineWithOneMacFlag != 0) {
				// Remembers the row that currently holds the target channel. Its endpoint is kept
				// only when its state column reads "在线", so an offline row is re-added without an
				// endpoint.
				foreach(ListViewItem lvi in listView_group.Items) {
					if(lvi.Index != g_nListviewGroupSelectIndex && lvi.Text.Equals(szCurChannel)) {		//one mac only can has one channel
						szPreMac = lvi.Text;
						szPreMacNumMac = lvi.SubItems[c_nlistView_group_mac_loc].Text;
						szPreRemoteEp = lvi.SubItems[c_nlistView_group_state_loc].Text.Equals("在线") ? lvi.Name : "";
						nPos2 = -1;
						if(!string.IsNullOrEmpty(szPreRemoteEp))
							nPos2 = szPreRemoteEp.IndexOf(",");
						if(nPos2 != -1)
							szPreIp = szPreRemoteEp.Substring(nPos2+1);
						szPreDualFlag = lvi.SubItems[c_nlistView_group_ver_loc].Text;
						break;
					}
				}

				// Cancel returns before anything has been changed.
				if(!string.IsNullOrEmpty(szPreMacNumMac)) {
					if(MessageBox.Show("\"" + szPreMac + "\"" + "已存在，请问是否覆盖设置？", "警告！", MessageBoxButtons.OKCancel) == DialogResult.Cancel)
						return;
				}

				ClearRoomMachineInfo();
			
				// The selected row is removed first, so later indices shift down by one. The tree
				// is trimmed at the same index to stay aligned.
				nPos = g_nListviewGroupSelectIndex;
				listView_group.Items.RemoveAt(nPos);
				DeleteFromTreeViewMachinegroup(g_szLastTreeViewMachineGroupSelectStr, nPos);

				string szCurName = "";

				if(szCurChannel.Equals(c_szMasterMachineStr)) {	//delete another chanel ,if exist 
					// Walks backwards so RemoveAt does not skip the row that slides into the freed
					// slot. Every remaining row with the same machine key is dropped, because the
					// master channel takes the whole machine.
					nPos = listView_group.Items.Count;
					for(; nPos > 0; nPos --) {
						if(listView_group.Items[nPos-1].SubItems[c_nlistView_group_mac_loc].Text.Substring(0, 17).Equals(szMac.Substring(0, 17))) {
							listView_group.Items.RemoveAt(nPos-1);
							DeleteFromTreeViewMachinegroup(g_szLastTreeViewMachineGroupSelectStr, nPos-1);
						}
					}
				}

				// nPos tracks the displaced row's index for the tree mirror. The break right after
				// Remove ends the enumeration before it can be invalidated.
				if(!string.IsNullOrEmpty(szPreMacNumMac)) {
					nPos = 0;
					foreach(ListViewItem lvi in listView_group.Items) {
						if(lvi.SubItems[c_nlistView_group_mac_loc].Text.Equals(szPreMacNumMac)) {
							listView_group.Items.Remove(lvi);
							DeleteFromTreeViewMachinegroup(g_szLastTreeViewMachineGroupSelectStr, nPos);
							break;
						}
						nPos ++;
					}
				}

				// Finds the insertion point. For the master channel it stops at the first row that
				// is neither master nor not-assigned. For a screen channel it stops at the first
				// such row whose label sorts after the target, and otherwise it runs to the end.
				// For example, rows [master, screen 01, screen 03, not-assigned] with target
				// screen 02 give nPos 2. The two-digit labels keep string order equal to numeric
				// order.
				nPos = 0;
				szCurName = szMac;
				foreach(ListViewItem lvi in listView_group.Items) {		//sort
					if(!lvi.Text.Equals(c_szNotAssignedMachineStr) && !lvi.Text.Equals(c_szMasterMachineStr)
						&& (szCurChannel.Equals(c_szMasterMachineStr)
							|| szCurChannel.StartsWith(c_szScreenMachineStr) && lvi.Text.CompareTo(szCurChannel) > 0))
						break;
					nPos ++;
				}

				// A master row is named by the bare 17-character MAC. For a connected machine,
				// g_szSelectedIp becomes the first entry in listView_machinelist_back whose column
				// 1 equals that MAC. A row leaving the master channel gets "-1" appended instead.
				if(szCurChannel.Equals(c_szMasterMachineStr)) {
					szCurName = szMac.Substring(0, 17);
					label_master_info.Visible = false;
					g_szSelectedIp = "";
					if(!string.IsNullOrEmpty(szRemoteEp)) {
						foreach(ListViewItem lvi in listView_machinelist_back.Items) {
							if(lvi.SubItems[1].Text.Equals(szCurName)) {		//判断通讯设备列表内是否有主控
								g_szSelectedIp = lvi.Text;
								break;
							}
						}
					}
				} else if(szCurMac.Equals(c_szMasterMachineStr))
					szCurName += "-1";

				// Columns are added in order: channel, capture, name, state, IP, version.
				lt = new ListViewItem();
				lt.Text = szCurChannel;
				lt.SubItems.Add(szCaptureChannel);
				lt.SubItems.Add(szCurName);
				lt.SubItems.Add(!string.IsNullOrEmpty(szRemoteEp) ? "在线" : "离线");
				lt.SubItems.Add(szIp);
				lt.SubItems.Add(szDualFlag);
				lt.Name = szRemoteEp;
				listView_group.Items.Insert(nPos, lt);
				// The tree Tag depends on the mode. In sync mode it is the 1-based channel index.
				// Otherwise channel index 0 gives "0", and any other index gives "channel x
				// capture"; for example, index 2 with the first capture item gives "2x1".
				if(checkBox_sync.Checked)
					AddIntoTreeViewMachinegroup(g_szLastTreeViewMachineGroupSelectStr, szCurName, (nChannelIndex+1).ToString(), nPos, szRemoteEp);
				else if(nChannelIndex == 0)
					AddIntoTreeViewMachinegroup(g_szLastTreeViewMachineGroupSelectStr, szCurName, nChannelIndex.ToString(), nPos, szRemoteEp);
				else
					AddIntoTreeViewMachinegroup(g_szLastTreeViewMachineGroupSelectStr, szCurName, nChannelIndex + "x" + nCaptureChannel, nPos, szRemoteEp);

				// The displaced machine returns as a not-assigned row with Tag "255". It is placed
				// among the leading not-assigned rows, ordered by MAC text. When the master
				// channel displaced it, its bare-MAC name is split back into "-1" and "-2" rows.
				if(!string.IsNullOrEmpty(szPreMacNumMac)) {
					nPos = 0;
					szCurName = szPreMacNumMac;
					foreach(ListViewItem lvi in listView_group.Items) {		//sort
						if(!lvi.Text.Equals(c_szNotAssignedMachineStr) || lvi.SubItems[c_nlistView_group_mac_loc].Text.CompareTo(szPreMacNumMac) > 0)
							break;
						nPos ++;
					}

					if(szCurChannel.Equals(c_szMasterMachineStr))
						szCurName = szPreMacNumMac.Substring(0, 17) + "-1";

					lt = new ListViewItem();
					lt.Text = c_szNotAssignedMachineStr;
					lt.SubItems.Add("");
					lt.SubItems.Add(szCurName);
					lt.SubItems.Add(!string.IsNullOrEmpty(szPreRemoteEp) ? "在线" : "离线");
					lt.SubItems.Add(szPreIp);
					lt.SubItems.Add(szPreDualFlag);
					lt.Name = szPreRemoteEp;
					listView_group.Items.Insert(nPos, lt);
					AddIntoTreeViewMachinegroup(g_szLastTreeViewMachineGroupSelectStr, szCurName, "255", nPos, szPreRemoteEp);

					if(szCurChannel.Equals(c_szMasterMachineStr)) {
						szCurName = szPreMacNumMac.Substring(0, 17) + "-2";
						nPos ++;
						lt = new ListViewItem();
						lt.Text = c_szNotAssignedMachineStr;
						lt.SubItems.Add("");
						lt.SubItems.Add(szCurName);
						lt.SubItems.Add(!string.IsNullOrEmpty(szPreRemoteEp) ? "在线" : "离线");
						lt.SubItems.Add(szPreIp);
						lt.SubItems.Add(szPreDualFlag);
						lt.Name = szPreRemoteEp;
						listView_group.Items.Insert(nPos, lt);
						AddIntoTreeViewMachinegroup(g_szLastTreeViewMachineGroupSelectStr, szCurName, "255", nPos, szPreRemoteEp);
					}
				}

				// A row that left the master channel for a screen channel gets its second channel
				// back as a not-assigned "-2" row.
				if(szCurMac.Equals(c_szMasterMachineStr)) {	//add another chanel
					nPos = 0;
					szCurName = szMac + "-2";
					foreach(ListViewItem lvi in listView_group.Items) {		//sort
						if(!lvi.Text.Equals(c_szNotAssignedMachineStr) || lvi.SubItems[c_nlistView_group_mac_loc].Text.CompareTo(szCurName) > 0)
							break;
						nPos ++;
					}
					
					lt = new ListViewItem();
					lt.Text = c_szNotAssignedMachineStr;
					lt.SubItems.Add("");
					lt.SubItems.Add(szCurName);
					lt.SubItems.Add(!string.IsNullOrEmpty(szRemoteEp) ? "在线" : "离线");
					lt.SubItems.Add(szIp);
					lt.SubItems.Add(szDualFlag);
					lt.Name = szRemoteEp;
					listView_group.Items.Insert(nPos, lt);
					AddIntoTreeViewMachinegroup(g_szLastTreeViewMachineGroupSelectStr, szCurName, "255", nPos, szRemoteEp);
				}

				GetRoomMachineInfo();
			}

			if(g_nRoomMachineState == c_nRoomStateMasterSonAssigned)
				listView_group.Items[0].Selected = true;

			// The combo stops at its last item rather than wrapping.
			if(comboBox_channel.SelectedIndex+1 < comboBox_channel.Items.Count)
				comboBox_channel.SelectedIndex ++;
		}
		
		/// <summary>
		/// Removes the child at loc from the first group whose Text matches. A missing group or an
		/// out-of-range loc does nothing.
		/// </summary>
		private void DeleteFromTreeViewMachinegroup(string szGroup, int loc)
		{
			foreach(TreeNode tnGroup in TreeView_machinegroup.Nodes) {
				if(tnGroup.Text.Equals(szGroup)) {
					if(loc >= tnGroup.Nodes.Count)
						break;
					tnGroup.Nodes.RemoveAt(loc);
					break;
				}
			}
		}		
		
		/// <summary>
		/// Inserts a machine node at loc in the first matching group, or does nothing if no group
		/// matches. The node's Tag carries the channel code, its Name the endpoint, and it is drawn
		/// red when the endpoint is empty and green otherwise.
		/// </summary>
		private void AddIntoTreeViewMachinegroup(string szGroup, string szMachine, string screen, int loc, string szRemoteEp)
		{
			foreach(TreeNode tnGroup in TreeView_machinegroup.Nodes) {
				if(tnGroup.Text.Equals(szGroup)) {
					TreeNode tnNewMachine = new TreeNode();

					tnNewMachine.Tag = screen;
					tnNewMachine.Text = szMachine;

					if(string.IsNullOrEmpty(szRemoteEp))
						tnNewMachine.ForeColor = Color.Red;
					else
						tnNewMachine.ForeColor = Color.Green;

					tnNewMachine.Name = szRemoteEp;
					tnGroup.Nodes.Insert(loc, tnNewMachine);
					break;
				}
			}
		}

		/// <summary>
		/// Both combos need a selection. The first change seen while g_bComboBoxBuju01ChangeFlag is
		/// false only sets the flag and is otherwise ignored.
		/// </summary>
		private void comboBox_buju01_SelectedIndexChanged(object sender, System.EventArgs e)
		{	
			if(comboBox_buju01.SelectedIndex == -1)
				return;
			if(comboBox_buju02.SelectedIndex == -1)
				return;

			if(!g_bComboBoxBuju01ChangeFlag) {
				g_bComboBoxBuju01ChangeFlag = true;
				return;
			}

			// Screen count is rows times columns; for example, indices 2 and 1 give 3 * 2 = 6.
			textBox_screennum.Text = ((comboBox_buju01.SelectedIndex + 1) * (comboBox_buju02.SelectedIndex + 1)).ToString();

			if(!string.IsNullOrEmpty(g_szLastTreeViewMachineGroupSelectStr) && !g_szLastTreeViewMachineGroupSelectStr.Equals(c_szNotAssignedMachineStr)) {
				foreach(TreeNode tnGroup in TreeView_machinegroup.Nodes) {
					if(tnGroup.Text.Equals(g_szLastTreeViewMachineGroupSelectStr)) {
						// The group's Name encodes "rows x cols x sorttype x screens x sync", for
						// example "3x2x0x6x1". This Name is what the form writes to machine.txt on
						// close.
						tnGroup.Name = (comboBox_buju01.SelectedIndex + 1) + "x" + (comboBox_buju02.SelectedIndex + 1);
						tnGroup.Name += "x" + comboBox_sorttype.SelectedIndex + "x" + textBox_screennum.Text;
						tnGroup.Name += "x" + (checkBox_sync.Checked ? "1" : "0");
						break;
					}
				}
			}
		}
		/// <summary>
		/// Mirrors the comboBox_buju01 handler, with its own swallow-first-change flag.
		/// </summary>
		private void comboBox_buju02_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(comboBox_buju01.SelectedIndex == -1)
				return;
			if(comboBox_buju02.SelectedIndex == -1)
				return;

			if(!g_bComboBoxBuju02ChangeFlag) {
				g_bComboBoxBuju02ChangeFlag = true;
				return;
			}

			textBox_screennum.Text = ((comboBox_buju01.SelectedIndex + 1) * (comboBox_buju02.SelectedIndex + 1)).ToString();

			if(!string.IsNullOrEmpty(g_szLastTreeViewMachineGroupSelectStr) && !g_szLastTreeViewMachineGroupSelectStr.Equals(c_szNotAssignedMachineStr)) {
				foreach(TreeNode tnGroup in TreeView_machinegroup.Nodes) {
					if(tnGroup.Text.Equals(g_szLastTreeViewMachineGroupSelectStr)) {
						tnGroup.Name = (comboBox_buju01.SelectedIndex + 1) + "x" + (comboBox_buju02.SelectedIndex + 1);
						tnGroup.Name += "x" + comboBox_sorttype.SelectedIndex + "x" + textBox_screennum.Text;
						tnGroup.Name += "x" + (checkBox_sync.Checked ? "1" : "0");
						break;
					}
				}
			}
		}

		/// <summary>
		/// In sync mode the channel combo lists only screen channels 1..n in two-digit form.
		/// Otherwise the master comes first, and screen channels are added only when n &gt; 2. When
		/// sort type index 1 is visible and n &gt; 2, the fusion-band list gets n - 1 entries, one
		/// for each pair of adjacent channels i and i + 1.
		/// </summary>
		private void SetComboBoxMachineListOneItems(int nScreenNum) {
			comboBox_channel.Items.Clear();
			if(checkBox_sync.Checked) {
				for(int i = 1; i <= nScreenNum; i ++)
					comboBox_channel.Items.Add(	c_szScreenMachineStr + i.ToString("D2"));
			} else {
				comboBox_channel.Items.Add(	c_szMasterMachineStr);
				if(nScreenNum > 2) {
					for(int i = 1; i <= nScreenNum; i ++)
						comboBox_channel.Items.Add(	c_szScreenMachineStr + i.ToString("D2"));
				}
			}

			if(comboBox_channel.Items.Count != 0)
				comboBox_channel.SelectedIndex = 0;

			if(nScreenNum > 2 && comboBox_sorttype.Visible && comboBox_sorttype.SelectedIndex == 1) {
				panel_hideronghe.Visible = true;
				listView_hideronghe.Items.Clear();
				for(int i = 1; i < nScreenNum; i ++) {
					ListViewItem lt = new ListViewItem();
					lt.Text = c_szScreenMachineStr + i.ToString() + "和通道" + (i + 1) + "之间融合带";
					listView_hideronghe.Items.Add(lt);
				}
			} else {
				panel_hideronghe.Visible = false;
				listView_hideronghe.Items.Clear();
			}
		}

		/// <summary>
		/// Needs nScreenNum of at least 1; otherwise the combo is empty and setting index 0 throws.
		/// </summary>
		private void SetComboBoxMachineListTwoItems(int nScreenNum) {
			comboBox_capture.Items.Clear();
			for(int i = 1; i <= nScreenNum; i ++)
				comboBox_capture.Items.Add(c_szCaptureMachineStr + i.ToString("D2"));
			comboBox_capture.SelectedIndex = 0;
		}

		/// <summary>
		/// Stores the index of the first selected row, or -1, for the assign button. The
		/// single-channel group box is enabled only while a row is selected.
		/// </summary>
		private void listView_group_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ListView.SelectedListViewItemCollection lvi = listView_group.SelectedItems;
			if(lvi.Count == 0) {
				g_nListviewGroupSelectIndex = -1;
				groupBox_machinelist_single_machine.Text = "单通道操作：";

				groupBox_machinelist_single_machine.Enabled = false;
				return;
			}

			g_nListviewGroupSelectIndex = lvi[0].Index;
			groupBox_machinelist_single_machine.Text = "[" + lvi[0].SubItems[c_nlistView_group_mac_loc].Text + "]单通道操作：";
			groupBox_machinelist_single_machine.Enabled = true;

			// Only for a master-and-screens room, complete or not. Selecting the master's row
			// cancels capture-point mode on the master; any other row sets it.
			if(g_nRoomMachineState == c_nRoomStateMasterSonNotAssign || g_nRoomMachineState == c_nRoomStateMasterSonAssigned) {		//已经打开播放窗口或预览画面
				if(string.IsNullOrEmpty(g_szTrueMasterMacStr))
					return;

				// The selected row is treated as the master when its IP column equals
				// g_szMasterIp.
				if(g_szMasterIp.Equals(lvi[0].SubItems[c_nlistView_group_ip_loc].Text))			//master
					SocketSendDebugCmd(g_szMasterIp, g_nDebugMode_None, 103, 0);	//撤消抓图点模式
				else
					SocketSendDebugCmd(g_szMasterIp, g_nDebugMode_SpecCapture, 103, 0);		//设置抓图点模式
			}

		}

		/// <summary>
		/// When g_nReadFromDataFlag is 1, machine.txt is truncated and rewritten. The first line is
		/// the project name in brackets. Each group except the not-assigned one follows as
		/// "[Name,Text]", then one "Tag,Text" line per machine. The background threads are then
		/// aborted.
		/// </summary>
		private void Server_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
		{
			int i;

			if(g_nReadFromDataFlag == 1) {
				using(System.IO.FileStream fs = new System.IO.FileStream(szDirectory + "machine.txt", System.IO.FileMode.Create))  {
					System.IO.StreamWriter sw = new System.IO.StreamWriter(fs);
					string szStr;
					szStr = "[" + g_szProjectStr + "]\r\n";
					foreach(TreeNode tnGroup in TreeView_machinegroup.Nodes) {
						if(tnGroup.Text.Equals(c_szNotAssignedMachineStr))
							continue;
						szStr += "[" + tnGroup.Name + "," + tnGroup.Text + "]\r\n";
						foreach(TreeNode tnMachine in tnGroup.Nodes)
							szStr += tnMachine.Tag + "," + tnMachine.Text + "\r\n";
					}
					sw.Write(szStr);
					sw.Flush();
					fs.Close();
				}
			}

			g_tSearchNetMachineThread.Abort();
			tUploadFileThread.Abort();
			// The client table is walked over all its fixed slots. Only slots marked as owned are
			// released, and each is then cleared.
			for(i = 0; i < c_nMaxClientConnectNum; i ++) {
				if(ClientInfos[i].bOwnState) {
					if(ClientInfos[i].skOwnMyclientSocket != null) {
						ClientInfos[i].skOwnMyclientSocket.Dispose();
						ClientInfos[i].skOwnMyclientSocket.Close();		//不需要强制关闭
						ClientInfos[i].skOwnMyclientSocket = null;
					}
					if(ClientInfos[i].skOwnMergeappSocket != null) {
						ClientInfos[i].skOwnMergeappSocket.Dispose();
						ClientInfos[i].skOwnMergeappSocket.Close();		//不需要强制关闭
						ClientInfos[i].skOwnMergeappSocket = null;
					}
					if(ClientInfos[i].tdOwnThreadReceive != null) {
						ClientInfos[i].tdOwnThreadReceive.Abort();
						ClientInfos[i].tdOwnThreadReceive = null;
					}
					ClientInfos[i].bOwnState = false;
				}
			}
		}

		private void pictureBox_topright_icon_close_Click(object sender, System.EventArgs e)
		{
			// The window closes only when LeaveMergeAndSceneHandle(-1) returns 0.
			if(LeaveMergeAndSceneHandle(-1) != 0)
				return;

			Close();
		}

		private void pictureBox_topright_icon_min_Click(object sender, System.EventArgs e)
		{
			WindowState = System.Windows.Forms.FormWindowState.Minimized;
		}

		/// <summary>
		/// Acts only on machines directly under the not-assigned group, and only while a group is
		/// selected. A machine is skipped when any list row's MAC text already starts with its node
		/// text. Otherwise its channel rows are inserted among the leading not-assigned rows, and
		/// the node leaves the pool. Nodes[0] is treated as the pool and turns red once empty.
		/// </summary>
		private void TreeView_machinegroup_NodeMouseDoubleClick(object sender, System.Windows.Forms.TreeNodeMouseClickEventArgs e)
		{
			if(e.Node.Level == 1 && e.Node.Parent.Text.Equals(c_szNotAssignedMachineStr)) {
				if(!string.IsNullOrEmpty(g_szLastTreeViewMachineGroupSelectStr)) {	//只有大于0时才添加
					ClearRoomMachineInfo();

					bool bMachineInList = false;

					foreach(ListViewItem lvi in listView_group.Items) {
						if(lvi.SubItems[c_nlistView_group_mac_loc].Text.StartsWith(e.Node.Text)) {
							bMachineInList = true;
							break;
						}
					}
					if(!bMachineInList) {
						int nPos = 0;
						foreach(ListViewItem lvi in listView_group.Items) {
							if(!lvi.Text.Equals(c_szNotAssignedMachineStr) || lvi.SubItems[c_nlistView_group_mac_loc].Text.CompareTo(e.Node.Text) > 0)
								break;
							nPos ++;
						}
				
						int nPos2, nVersionFlag = 0;

						string szIp;
						szIp = "";
						// The node name holds a numeric flag, a comma, then the IP. The flag
						// is parsed from the part before the comma, and an unparsable flag becomes
						// -1. Flag 8 yields one channel, any other flag up to 16 adds a "-2" channel, and
						// a flag above 16 adds "-3" and/or "-4" channels.
						nPos2 = e.Node.Name.IndexOf(",");
						if(nPos2 != -1)
							szIp = e.Node.Name.Substring(nPos2+1);

						ListViewItem lt = new ListViewItem();
						lt.Text = c_szNotAssignedMachineStr;
						lt.SubItems.Add("");
						lt.SubItems.Add(e.Node.Text + "-1");
						lt.SubItems.Add("在线");
						lt.SubItems.Add(szIp);
						lt.SubItems.Add(GetIpVersion(szIp));
						lt.Name = e.Node.Name;
						listView_group.Items.Insert(nPos, lt);

						AddIntoTreeViewMachinegroup(g_szLastTreeViewMachineGroupSelectStr, e.Node.Text + "-1", "255", nPos, e.Node.Name);
						if(nPos2 != -1) {
							if(!int.TryParse(e.Node.Name.Substring(0, nPos2), out nVersionFlag))
								nVersionFlag = -1;
							if(nVersionFlag != 8 && nVersionFlag <= 16) {
								nPos ++;
								lt = new ListViewItem();
								lt.Text = c_szNotAssignedMachineStr;
								lt.SubItems.Add("");
								lt.SubItems.Add(e.Node.Text + "-2");
								lt.SubItems.Add("在线");
								lt.SubItems.Add(szIp);
								lt.SubItems.Add(GetIpVersion(szIp));
								lt.Name = e.Node.Name;
								listView_group.Items.Insert(nPos, lt);

								AddIntoTreeViewMachinegroup(g_szLastTreeViewMachineGroupSelectStr, e.Node.Text + "-2", "255", nPos, e.Node.Name);
							} else if(nVersionFlag > 16) {	//4k设备，因为软件bug不能播放一个4k设备双通道设置，所以这里添加两个通道，后面让用户自己选
								nVersionFlag -= 16;

								if((nVersionFlag & 0x01) != 0) {
									nPos ++;
									lt = new ListViewItem();
									lt.Text = c_szNotAssignedMachineStr;
									lt.SubItems.Add("");
									lt.SubItems.Add(e.Node.Text + "-3");
									lt.SubItems.Add("在线");
									lt.SubItems.Add(szIp);
									lt.SubItems.Add(GetIpVersion(szIp));
									lt.Name = e.Node.Name;
									listView_group.Items.Insert(nPos, lt);

									AddIntoTreeViewMachinegroup(g_szLastTreeViewMachineGroupSelectStr, e.Node.Text + "-3", "255", nPos, e.Node.Name);
								}
								if((nVersionFlag & 0x02) != 0) {
									nPos ++;
									lt = new ListViewItem();
									lt.Text = c_szNotAssignedMachineStr;
									lt.SubItems.Add("");
									lt.SubItems.Add(e.Node.Text + "-4");
									lt.SubItems.Add("在线");
									lt.SubItems.Add(szIp);
									lt.SubItems.Add(GetIpVersion(szIp));
									lt.Name = e.Node.Name;
									listView_group.Items.Insert(nPos, lt);

									AddIntoTreeViewMachinegroup(g_szLastTreeViewMachineGroupSelectStr, e.Node.Text + "-4", "255", nPos, e.Node.Name);
								}
								// A flag of 18 (16 + 2) adds only the "-4" channel and also shows
								// this message. A flag of 19 gives 3 and adds both "-3" and "-4".
								if(nVersionFlag == 0x02) {
									MessageBox.Show(e.Node.Text + "-3硬件有问题，属于不存在状态！", "警告");
								}
							}
						}

						e.Node.Remove();

						if(TreeView_machinegroup.Nodes[0].Nodes.Count == 0 && TreeView_machinegroup.Nodes[0].ForeColor != Color.Red)
							TreeView_machinegroup.Nodes[0].ForeColor = Color.Red;
					}
					ShowMasterMachineInfo();

					GetRoomMachineInfo();
				}
			}
		}

		/// <summary>
		/// Empties the selected group and returns its machines to the pool at Nodes[0].
		/// </summary>
		private void button_machinelist_clear_Click(object sender, System.EventArgs e)
		{
			if(listView_group.Items.Count != 0) {

				foreach(TreeNode tnGroup in TreeView_machinegroup.Nodes) {
					if(tnGroup.Text.Equals(g_szLastTreeViewMachineGroupSelectStr)) {
						// Indices beyond the tree's child count are skipped. For each node, taken
						// from the end, earlier nodes with the same 17-character key are removed,
						// leaving one node per physical machine.
						for(int i = listView_group.Items.Count; i > 0; i --) {
							if(tnGroup.Nodes.Count < i)
								continue;
							TreeNode tnMacPre = tnGroup.Nodes[i-1];
							for(int j = i - 1; j > 0; j --) {
								TreeNode tnMac = tnGroup.Nodes[j-1];
								if(tnMac.Text.Substring(0, 17).Equals(tnMacPre.Text.Substring(0, 17)))
									tnMac.Remove();
							}
						}

						// A machine goes back to the pool only if listView_machinelist_back has it
						// in column 1. It is inserted in text order, green, and named with its
						// endpoint, while machines absent from that list are dropped.
						foreach(TreeNode tnMac in tnGroup.Nodes) {		//把待分配的设备删除吧
							string szMac;
							string szRemoteEp;

							bool bMachineInList;

							bMachineInList = false;
							szMac = "";
							szRemoteEp = "";
							foreach(ListViewItem lvi in listView_machinelist_back.Items) {
								if(lvi.SubItems[1].Text.Equals(tnMac.Text.Substring(0, 17))) {
									szMac = lvi.SubItems[1].Text;
									szRemoteEp = lvi.Name;
									bMachineInList = true;
									break;
								}
							}

							if(bMachineInList) {
								int nPos = 0;
								foreach(TreeNode tnGroupSe in TreeView_machinegroup.Nodes[0].Nodes) {
									if(tnGroupSe.Text.CompareTo(szMac) > 0)
										break;
									nPos ++;
								}

								TreeNode tnNewMachine = new TreeNode();
								tnNewMachine.Text = szMac;
								tnNewMachine.ForeColor = Color.Green;
								tnNewMachine.Name = szRemoteEp;
								TreeView_machinegroup.Nodes[0].Nodes.Insert(nPos, tnNewMachine);
								if(TreeView_machinegroup.Nodes[0].ForeColor != Color.Green)
									TreeView_machinegroup.Nodes[0].ForeColor = Color.Green;
							}
						}

						tnGroup.Nodes.Clear();
						tnGroup.ForeColor = Color.Red;

						break;
					}
				}

				listView_group.Items.Clear();
				ClearRoomMachineInfo();

				// The master and channel counters are reset to their empty-room values, and the
				// group's merge setup file is deleted.
				g_szTrueMasterMacStr = "";
				g_nSetupMasterNum = -1;
				g_nTrueMasterNum = -1;
				g_nTotalMasterNum = 0;
				g_nTotalDualChannelNum = 0;
				g_nTotal4KChannelNum = 0;
				g_nTotalDualChannelNum = 0;

				label_master_info.Visible = false;
				g_nListviewGroupSelectIndex = -1;

				string fileName = szDirectory + g_szMergeUserDirectoryName + g_szLastTreeViewMachineGroupSelectStr + "\\merge_setup.txt";
				if (System.IO.File.Exists(fileName))
					System.IO.File.Delete(fileName);		//清空删除融合文件
			}
		}

		/// <summary>
		/// Returns the text between the first szLeftStr and the next szRightStr, or "" if either is
		/// missing. A null or empty szRightStr returns the whole remainder; for example, ("a[b]c",
		/// "[", "]") gives "b".
		/// </summary>
		private String GetIntervalStr(string szSrcStr, String szLeftStr, String szRightStr)
		{
			string szDestStr = szSrcStr;
			int nPos = szDestStr.IndexOf(szLeftStr);

			if(nPos == -1)
				return "";
			szDestStr = szDestStr.Substring(nPos + szLeftStr.Length);
			if(!string.IsNullOrEmpty(szRightStr)) {
				nPos = szDestStr.IndexOf(szRightStr);
				if(nPos == -1)
					return "";
				szDestStr = szDestStr.Substring(0, nPos);
			}
			return szDestStr;
		}
	}
}
