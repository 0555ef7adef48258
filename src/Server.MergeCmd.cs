/*
 * Fills the command and lamp-chain list views from parallel string arrays and saves their filled
 * rows as sectioned key=value text in merge_cmd.txt. It also rebuilds the channel choices when the
 * sync checkbox changes and stores the selected machine group's layout settings in that node's
 * Name. ShowControl has to run before saveMergeCmdData, because the save reads the lists through
 * the lvControl slots that ShowControl fills.
 */
using System;
using System.Net.Sockets;
using System.ComponentModel;
using System.Windows.Forms;

namespace server
{
	/// <summary>
	/// Server 的摘要说明。
	/// </summary>
	public partial class Server : System.Windows.Forms.Form
	{
		
		#region --------------------方法区-------------------
		
		/// <summary>
		/// Instructionss and sceneNumber are read with the same index as Functions and lightData.
		/// They therefore need at least as many entries as those arrays.
		/// </summary>
		private void ShowControl()
		{
			int i = 0;
			tbControl[0] = textBox_edit;
			tbControl[1] = textBox_edit1;
			tbControl[2] = textBox_edit2;
			tbControl[3] = textBox_edit3;
			tbControl[4] = textBox_edit4;
			
			lvControl[0] = listView_Udp;		//cmd0
			lvControl[1] = listView_com1;		//cmd1
			lvControl[2] = listView_com2;		//cmd2
			lvControl[3] = listView_com3;		//cmd3
			lvControl[4] = listView_lamp;		//灯链
			// Setting AutoSize to false first is what lets the fixed height below take effect on
			// each of the first c_nTotalGroupNum text boxes.
			for(i = 0; i<c_nTotalGroupNum; i++)
			{
				tbControl[i].AutoSize = false;
				tbControl[i].Height = 19;					//文本框高度只能写了死数据 这样在vs中显示界面才正常
			}
			
			i = 0;
			foreach(string tmp in Functions)
			{
				ListViewItem liv = new ListViewItem();
				liv.Text = (i+1).ToString();
				liv.SubItems.Add(tmp);
				liv.SubItems.Add(Instructionss[i]);	
				// Each list gets a new item with the same item's texts (Mono draws no sub-item of a
				// cloned item). An edit made for one port stays in place for the lists that follow
				// unless it is overwritten again.
				listView_Udp.Items.Add(new ListViewItem(new[]{liv.Text,liv.SubItems[1].Text,liv.SubItems[2].Text}));		//执行命令
				// Worked example for row 0: the UDP list keeps the Functions text, while com1,
				// com2 and com3 get "tty1,9600", "tty2,9600" and "tty3,9600", each under the
				// baud-rate label.
				if(0==i)
				{
					liv.SubItems[1].Text = "波特率";						//com1,com2,com3不同
					liv.SubItems[2].Text = "tty1,9600";
				}
				listView_com1.Items.Add(new ListViewItem(new[]{liv.Text,liv.SubItems[1].Text,liv.SubItems[2].Text}));
				
				if(0==i)
				{
					liv.SubItems[1].Text = "波特率";
					liv.SubItems[2].Text = "tty2,9600";
				}
				listView_com2.Items.Add(new ListViewItem(new[]{liv.Text,liv.SubItems[1].Text,liv.SubItems[2].Text}));
				if(0==i)
				{
					liv.SubItems[1].Text = "波特率";
					liv.SubItems[2].Text = "tty3,9600";
				}
				else if(i==2)
				{
					// Only com3 gets "1" in row 3. The com lists before it have already been
					// filled.
					liv.SubItems[2].Text = "1";
				}
				
				listView_com3.Items.Add(new ListViewItem(new[]{liv.Text,liv.SubItems[1].Text,liv.SubItems[2].Text}));
				i++;
			}
			
			i = 0;
			// Lamp rows are named lamp1, lamp2 and so on, with the stage text and the scene number
			// as columns. Unlike the command rows, each item is added directly.
			foreach(string tmp in lightData)				//灯链的分阶段
			{
				ListViewItem liv = new ListViewItem();
				liv.Text = "lamp"+(i + 1).ToString();
				liv.SubItems.Add(tmp);
				liv.SubItems.Add(sceneNumber[i]);	
				listView_lamp.Items.Add(liv);
				i++;
			}
		}
		
		#endregion
	
		
		
		/// <summary>
		/// 保存merge_cmd文件
		/// </summary>
		private void button_controlsave_Click(object sender, System.EventArgs e)
		{
			saveMergeCmdData();
		}
		
		/// <summary>
		/// For each cmd list, writes one line alias=value for every row whose third column is not
		/// empty, taking the alias from FunctionsAlias by row index. Rows and aliases must
		/// therefore stay in the same order. For example, com1 row 0 holding "tty1,9600" becomes
		/// FunctionsAlias[0]=tty1,9600 under [cmd1].
		/// </summary>
		private void saveMergeCmdData()
		{
			string szMergeCmdData = "[cmd0]\r\n";
			
			for(int j =0; j< lvControl[0].Items.Count; j++)			//cmd0
			{
				if(lvControl[0].Items[j].SubItems[2].Text != "")
				{
					szMergeCmdData += FunctionsAlias[j] + "=" + lvControl[0].Items[j].SubItems[2].Text + "\r\n";
				}
			}
			szMergeCmdData += "\r\n[cmd1]\r\n";
			for(int j =0; j< lvControl[1].Items.Count; j++)
			{
				if(lvControl[1].Items[j].SubItems[2].Text != "")
				{
					szMergeCmdData += FunctionsAlias[j] + "=" + lvControl[1].Items[j].SubItems[2].Text + "\r\n";
				}
			}
			
			szMergeCmdData += "\r\n[cmd2]\r\n";
			for(int j =0; j< lvControl[2].Items.Count; j++)
			{
				if(lvControl[2].Items[j].SubItems[2].Text != "")
				{
					szMergeCmdData += FunctionsAlias[j] + "=" + lvControl[2].Items[j].SubItems[2].Text + "\r\n";
				}
			}
			
			szMergeCmdData += "\r\n[cmd3]\r\n";
			for(int j =0; j< lvControl[3].Items.Count; j++)
			{
				if(lvControl[3].Items[j].SubItems[2].Text != "")
				{
					szMergeCmdData += FunctionsAlias[j] + "=" + lvControl[3].Items[j].SubItems[2].Text + "\r\n";
				}
			}
			
			// A lamp line uses the row text as its key and joins the stage and scene columns with
			// a comma, giving lamp1=stage,scene. A row is skipped when its scene column is empty.
			szMergeCmdData += "\r\n[lamp-chain]\r\n";
			for(int j =0; j< lvControl[4].Items.Count; j++)
			{
				if(lvControl[4].Items[j].SubItems[2].Text != "")
				{
					szMergeCmdData += lvControl[4].Items[j].Text + "=" + lvControl[4].Items[j].SubItems[1].Text + "," + lvControl[4].Items[j].SubItems[2].Text + "\r\n";
				}
			}
			
			WriteFile(szDirectory + "\\merge_cmd.txt", szMergeCmdData,true);			//写mergeCmd
			label_control.Text = "merge_cmd.txt文件已保存到当前目录！";
			nSaveMergeCmdFlag = 30;
			
		}
		
		
		
		
		
		
		
		//同步保存控制
		private void checkBox_sync_CheckedChanged(object sender, System.EventArgs e)
		{
			// Clearing sync shows the master label again but leaves the capture combo hidden.
			if (checkBox_sync.Checked)
			{
				label_master_info.Visible = false;
				comboBox_capture.Visible = false;
				comboBox_sync.Visible = true;
			}
			else
			{
				label_master_info.Visible = true;
				comboBox_sync.Visible = false;
			}
			
			int nScreenCount = 0;
			// When the channel count does not parse as an integer, the method returns before the
			// channels or the group node are touched, but the visibility changes above remain.
			if (!int.TryParse(textBox_screennum.Text, out nScreenCount))
				return;

			comboBox_channel.Items.Clear();
			// A master entry comes first only when sync is off, followed by one entry per screen
			// with a two-digit number; a count of 3 gives the suffixes 01, 02 and 03.
			if (!checkBox_sync.Checked)
				comboBox_channel.Items.Add(c_szMasterMachineStr);			//非同步状态时添加主控

			for (int j = 1; j <= nScreenCount; j++)
				comboBox_channel.Items.Add(c_szScreenMachineStr +
				                           j.ToString("D2"));					//通道01--通道n
			if (comboBox_channel.Items.Count != 0)
				comboBox_channel.SelectedIndex = 0;
			
			if (!String.IsNullOrEmpty(g_szLastTreeViewMachineGroupSelectStr) &&
			    !g_szLastTreeViewMachineGroupSelectStr.Equals(c_szNotAssignedMachineStr))
			{
				// Only the first group whose text matches is updated. Its Name holds rows x cols x
				// sort x count x sync; for example, combo indexes 1 and 2, sort 0, count "6" and
				// sync on give "2x3x0x6x1".
				foreach (TreeNode MachineGroup in TreeView_machinegroup.Nodes)
				{
					if (MachineGroup.Text.Equals(g_szLastTreeViewMachineGroupSelectStr))
					{
						//组名存放布局信息
						MachineGroup.Name = (comboBox_buju01.SelectedIndex + 1) + "x" +
						                    (comboBox_buju02.SelectedIndex + 1);
						//存放排序信息以及通道个数
						MachineGroup.Name = MachineGroup.Name + "x" + comboBox_sorttype.SelectedIndex + "x" +
						                    textBox_screennum.Text;
						//存放同步信息
						MachineGroup.Name = MachineGroup.Name + "x" + (checkBox_sync.Checked ? "1" : "0");
						break;
					}
				}
			}
		}
		
		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Releases the designer's components only on an explicit dispose, then lets the base
			// form clean up.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
