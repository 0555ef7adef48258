/*
 * Sets up the main form and builds the machine-group tree. ServerInit fixes the version suffix and
 * the sync checkbox and prepares the merged-user folder. It then has TreeViewMachineGroupInit
 * parse machine.txt into group roots with red device children, collects local IPv4 addresses, and
 * wires up control arrays and tooltips. ComputeOnlineMachine turns device nodes green or red by
 * matching their text against listView_machinelist_back, and TreeView_machinegroup_AfterSelect
 * reads those colors when it rebuilds listView_group for a newly selected group. A group node's
 * Name holds an 'x'-separated layout string and each device node's Tag holds its screen or capture
 * number; the parser writes both and selection decodes them. ShowMasterMachineInfo then counts the
 * online rows by the master flag stored for each address and warns when the mix is inconsistent.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO.Ports;
using System.Windows.Forms;
using System.Net.Sockets;
using System.Net.NetworkInformation;

namespace server
{
    public partial class Server : Form
    {
        #region 窗口加载及初始化

        /// <summary>
        /// Runs startup in a fixed order. The version suffix and sync checkbox come first because
        /// TreeViewMachineGroupInit writes g_szPcControlVersion into label_ProjectName. The
        /// merge-directory flag comes next because the same parser moves group folders when the
        /// flag is 2. IP discovery, the network search, control arrays and tooltips follow, and
        /// ShowControl, UploadFile and VisitWebHandle come last.
        /// </summary>
        private void ServerInit()
        {
            // Mode 0 leaves the sync checkbox visible for the user. Mode 1 forces it checked and
            // hides it, and mode 2 forces it unchecked and hides it. Any other value leaves both
            // g_szPcControlVersion and the checkbox untouched. The suffix is a dash followed by
            // today's date in yyyyMMdd form.
            if (nSyncPlayerFlag == 0)
            {
                g_szPcControlVersion = "-" + DateTime.Now.ToString("yyyyMMdd");
                checkBox_sync.Visible = true;
            }
            else if (nSyncPlayerFlag == 1)
            {
                g_szPcControlVersion = "-同步播放版" + DateTime.Now.ToString("yyyyMMdd");
                checkBox_sync.Checked = true;
                checkBox_sync.Visible = false;
            }
            else if (nSyncPlayerFlag == 2)
            {
                g_szPcControlVersion = "-" + DateTime.Now.ToString("yyyyMMdd");
                checkBox_sync.Checked = false;
                checkBox_sync.Visible = false;
            }

            // With flag 1 the merged-user subfolder name is used. If that folder does not exist
            // yet, it is created and the flag becomes 2, which tells the tree parser to move each
            // listed group's existing folder into it. When the folder already exists the flag
            // stays 1 and nothing is moved. Any other flag value means no subfolder, so the name
            // is empty.
            if (g_nTotalUserGroupDirectoryFlag == 1)
            {
                g_szMergeUserDirectoryName = "mergeuser\\";
                if (!Directory.Exists(szDirectory + g_szMergeUserDirectoryName))
                {
                    g_nTotalUserGroupDirectoryFlag = 2;
                    Directory.CreateDirectory(szDirectory + g_szMergeUserDirectoryName);
                }
            }
            else
            {
                g_szMergeUserDirectoryName = "";
            }

            ClientConnectInfoInit();

            // Must run after the version and merge-directory setup above, because the tree parser
            // reads both.
            TreeViewMachineGroupInit();
            GetLocalIpAddress();   

            ThreadSearchNetMachine();

            // AfterSelect maps a layout value n to SelectedIndex n - 1, so index 1 here matches
            // its default layout value 2.
            comboBox_buju01.SelectedIndex = 1;
            comboBox_buju02.SelectedIndex = 1;
            comboBox_sorttype.SelectedIndex = 0;

            comboBox_screensize.SelectedIndex = 0;

            pGbArray = new GroupBox[5];
            pGbArray[0] = groupBox_machinelist_group;
            pGbArray[1] = groupBox_Adjust;
            pGbArray[2] = groupBox_scene;
            pGbArray[3] = groupBox_file;
            pGbArray[4] = groupBox_extracontrol;

            toolTip_manager.SetToolTip(pictureBox_channel_screen_info, "通道不能重复选择，但是抓取屏幕可以，比如都显示屏幕1内容！");
            toolTip_manager.SetToolTip(pictureBox_setup_over, "配置文件发送之后，板卡会重新启动，将会有10秒左右不在线！");
            toolTip_manager.SetToolTip(pictureBox_upload, "请将路径设为终端或存储器的video目录，即/data/video或者/storage/XXXX/video目录！\r\n"
                    + "如果“创建目录”未勾选，如果上传文件在“海洋”目录，而video下有对应的目录，则会拷贝到对应的“海洋”目录下，否则将会拷贝到video目录下！\r\n"
                    + "如果“创建目录”被勾选，如果上传文件在“动感”目录，而video下没有对应的目录，则会创建“动感”目录，并拷贝到对应的“动感”目录下！\r\n"
                    + "如果“创建目录”被勾选，请不要从杂乱的目录中上传文件，并一开始就把文件目录设计好！\r\n"
                    + "未勾选和勾选的状态仅限于选择文件前，如果选择文件后，再勾选，对已经选择的文件无效！");
            toolTip_manager.SetToolTip(pictureBox_scene, "请注意，移动窗口能看到实时效果，但点击“保存并发送至下位机”按钮才会保存！");
            toolTip_manager.SetToolTip(pictureBox_erweima_info, "请注意，二维码设置后会一直存在，而不是仅显示当前选择的场景中，为了避免遮挡，该模块在场景切换后不显示！\r\n"
                    + "如果二维码未设置，按钮文字为“设置二维码”，如果二维码已设置，按钮文字为“显示二维码”或“隐藏二维码”！");
            toolTip_manager.SetToolTip(pictureBox_path_save, "场景文件发送之后，板卡会重新启动，将会有10秒左右不在线！");
            toolTip_manager.SetToolTip(pictureBox_loopintervaltime, "提示滚动一次间隔秒数，默认为0无间隔，最高不得超过500秒！");
            toolTip_manager.SetToolTip(pictureBox_loopspeed, "提示每秒移动多少个像素，默认为0不滚动，最高不得超过100！");
            toolTip_manager.SetToolTip(pictureBox_fenrito_loop, "如果此处无设置，那么开机播放“新建”按钮左边选择的场景！\r\n"
                    + "如果此处“场景”有设置，那么开机循环播放输入框中的场景！输入框示例如“0,10,30”或“0-10”等！\r\n"
                    + "如果此处“循环”有设置，代表每隔多少秒后自动播放“场景”中的下一个场景！\r\n"
                    );
            toolTip_manager.SetToolTip(pictureBox_loopstaytime, "提示显示完整一行后停留秒数，默认为0不停留，最高不得超过500秒，永久停留请设置为forever！");

            BitmapArrays = BitmapArraysc;
            
            PictureBoxArrays = new PictureBox[15];
            PictureBoxArrays[0] = pictureBox_video0;
            PictureBoxArrays[1] = pictureBox_video1;
            PictureBoxArrays[2] = pictureBox_float0;
            PictureBoxArrays[3] = pictureBox_float1;
            PictureBoxArrays[4] = pictureBox_float2;
            PictureBoxArrays[5] = pictureBox_float3;
            PictureBoxArrays[6] = pictureBox_pic1;
            PictureBoxArrays[7] = pictureBox_pic2;
            PictureBoxArrays[8] = pictureBox_pic3;
            PictureBoxArrays[9] = pictureBox_pic4;
            PictureBoxArrays[10] = pictureBox_time;
            PictureBoxArrays[11] = pictureBox_hdmi1;
            PictureBoxArrays[12] = pictureBox_hdmi2;
            PictureBoxArrays[13] = pictureBox_hdmi3;
            PictureBoxArrays[14] = pictureBox_erweima;

            // Each picture box's Tag holds its slot index as text. Slots 0 to 10 and 14 map to
            // themselves, while the three HDMI input boxes in slots 11, 12 and 13 all share the
            // tag "11".
            for (int i = 0; i < 15; i++)
            {
                if (i < 11 || i == 14)
                {
                    PictureBoxArrays[i].Tag = i.ToString();
                }
                else
                {
                    PictureBoxArrays[i].Tag = "11";
                }
            }

            PictureBoxHdmiInArrays = new PictureBox[3];
            PictureBoxHdmiInArrays[0] = pictureBox_hdmi1;
            PictureBoxHdmiInArrays[1] = pictureBox_hdmi2;
            PictureBoxHdmiInArrays[2] = pictureBox_hdmi3;
            
            
            // Only the first 15 entries of typearrayc are offered, so that array needs at least 15
            // items.
            for (int i = 0; i < 15; i++)
            {
                comboBox_mode.Items.Add(typearrayc[i]);
            }
            // The content rows are added only when nListViewContextFlag is 0; each row gets its
            // label text plus two empty subitems.
            if (nListViewContextFlag == 0)
            {
                for (int i = 0; i < typearrayc_content.Length; i++)
                {
                    ListViewItem itemc = new ListViewItem();
                    itemc.Text = typearrayc_content[i];
                    itemc.SubItems.Add("");
                    itemc.SubItems.Add("");
                    listView_content.Items.Add(itemc);
                }
            }

            ShowControl();

            UploadFile();

            VisitWebHandle();
        }


        /// <summary>
        /// Collects this machine's IPv4 addresses from all network interfaces into listBox_ip. It
        /// keeps only those whose text begins with 192.168 and adds each address once, even if
        /// several interfaces report it.
        /// </summary>
        private void GetLocalIpAddress()
        {
            NetworkInterface[] networkInterfaces = NetworkInterface.GetAllNetworkInterfaces();
            foreach (NetworkInterface n in networkInterfaces)
            {
                //逐一查看网络属性       
                IPInterfaceProperties icProperty = n.GetIPProperties();
                //获取IP属性实例     
                UnicastIPAddressInformationCollection unicastAddresses = icProperty.UnicastAddresses;
                //获取IP地址       
                foreach (UnicastIPAddressInformation ipaddress in unicastAddresses)
                {
                    if (ipaddress.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                    {
                        //获取IPV4地址       
                        string strIPv4 = ipaddress.Address.ToString();
                        //以192开头       
                        if (strIPv4.StartsWith("192.168"))
                        {
                            // The list box may already hold entries, so each address is compared
                            // against all current items before it is added.
                            bool isNewIp = true;
                            foreach (string text in listBox_ip.Items)
                            {
                                if (text.Equals(strIPv4))
                                {
                                    isNewIp = false;
                                    break;
                                }
                            }
                            if (isNewIp)
                            {
                                listBox_ip.Items.Add(strIPv4);
                            }
                        }
                    }
                }
            }

            // With no matching interface, the loopback address is listed, so nIpTotalCount is
            // never 0.
            if (listBox_ip.Items.Count == 0)
            {
                listBox_ip.Items.Add("127.0.0.1");
            }

            // Since the count is at least 1 here, bShouldChangeIpFlag is set only when more than
            // one address was found; this method never clears it.
            nIpTotalCount = listBox_ip.Items.Count;
            if (nIpTotalCount != 1)
            {
                bShouldChangeIpFlag = true;
            }
        }

        /// <summary>
        /// Fills listView_machinelist_back with 11 rows for i from 45 to 55. The first column is an
        /// address ending in i, and the second is a 17-character text ending in i as two hex
        /// digits; for example, 45 gives "2D". The rows use the same column layout that
        /// ComputeOnlineMachine and AfterSelect match against.
        /// </summary>
        private void SetListViewMachinelistBack()
        {
            for (int i = 45; i < 56; i++)
            {
                ListViewItem itemlist = new ListViewItem();
                itemlist.Text = "192.168.1." + i;
                itemlist.SubItems.Add("01:00:00:00:00:" + i.ToString("X"));
                listView_machinelist_back.Items.Add(itemlist);
            }
        }

        /// <summary>
        /// Builds TreeView_machinegroup. The unassigned group is added first as a root. Then, when
        /// g_nReadFromDataFlag is 1 and machine.txt exists, one root is added per bracketed group
        /// in the file. The file must start with "[project]\r\n", and each group follows as
        /// "[name,text]\r\n" plus its device lines. Device children are added red;
        /// ComputeOnlineMachine is what recolors them.
        /// </summary>
        private void TreeViewMachineGroupInit()
        {
            TreeNode treemachinegroupnodetemp = new TreeNode();
            treemachinegroupnodetemp.Text = c_szNotAssignedMachineStr;
            TreeView_machinegroup.Nodes.Add(treemachinegroupnodetemp);

            if (g_nReadFromDataFlag == 1)
            {
                // Without machine.txt, only the unassigned root exists.
                if (!File.Exists(szDirectory + "machine.txt")) return;

                using (StreamReader setupTextBoxReader = new StreamReader(szDirectory + "machine.txt"))
                {
                    //文件中的所有字符
                    string setupTextBoxReaderStr = setupTextBoxReader.ReadToEnd();
                    if (setupTextBoxReaderStr != null)
                    {
                        string compareProjectAStr = "[";
                        string compareProjectBStr = "]\r\n";
                        string compareStr = ",";
                        string compareGroupStr = ",";
                        string compareLineStr = "\r\n";
                        int compareAPos = -1;
                        int compareBPos = -1;
                        int compareCPos = -1;
                        int compareDPos = -1;

                        string compareProjectGroupStr = "";
                        string compareGroupTempStr = "";

                        compareAPos = setupTextBoxReaderStr.IndexOf(compareProjectAStr);
                        compareBPos = setupTextBoxReaderStr.IndexOf(compareProjectBStr);
                        // The header is accepted only when "[" is the very first character and a
                        // "]\r\n" exists somewhere; otherwise no groups are read at all. A
                        // non-empty project name becomes g_szProjectStr and is shown with the
                        // version suffix.
                        if (compareAPos == 0 && compareBPos > 0)
                        {
                            String sProjectStr = setupTextBoxReaderStr.Substring(compareAPos + compareProjectAStr.Length, compareBPos - compareAPos - compareProjectAStr.Length);
                            if (!string.IsNullOrEmpty(sProjectStr))
                            {
                                g_szProjectStr = sProjectStr;
                                label_ProjectName.Text = g_szProjectStr + g_szPcControlVersion;
                            }

                            String sGroupStr = setupTextBoxReaderStr.Substring(compareBPos + compareProjectBStr.Length);
                            // Each pass consumes one group header and its device lines from the
                            // front of sGroupStr. IndexOf searches the whole remainder, so any
                            // leftover text before the next "[" is skipped.
                            do
                            {
                                compareAPos = sGroupStr.IndexOf(compareProjectAStr);
                                compareBPos = sGroupStr.IndexOf(compareProjectBStr);

                                // Stops when no further header remains, or when a "]\r\n" appears
                                // before the next "[".
                                if (compareBPos == -1 || compareAPos == -1 || compareAPos >= compareBPos)
                                {
                                    break;
                                }
                                compareProjectGroupStr = sGroupStr.Substring(compareAPos + compareProjectAStr.Length, compareBPos - compareAPos - compareProjectAStr.Length);
                                TreeNode treemachinegroupnode = new TreeNode();
                                // The header text splits at its first comma into the node's Name
                                // and Text. For "[2x2x0x4x1,Hall]", Name becomes "2x2x0x4x1" and
                                // Text becomes "Hall". Without a comma, Name is empty and
                                // AfterSelect keeps its layout defaults.
                                compareCPos = compareProjectGroupStr.IndexOf(compareGroupStr);
                                if (compareCPos != -1)
                                {
                                    treemachinegroupnode.Name = compareProjectGroupStr.Substring(0, compareCPos);
                                    treemachinegroupnode.Text = compareProjectGroupStr.Substring(compareCPos + 1);
                                }
                                else
                                {
                                    treemachinegroupnode.Name = "";
                                    treemachinegroupnode.Text = compareProjectGroupStr;
                                }
                                TreeView_machinegroup.Nodes.Add(treemachinegroupnode);

                                // Each group's existing folder, found by the group's Text, is
                                // moved under the merged-user folder only on the run that just
                                // created that folder (flag 2).
                                if ((g_nTotalUserGroupDirectoryFlag == 2) && (Directory.Exists(szDirectory + treemachinegroupnode.Text)))
                                {
                                    Directory.Move(szDirectory + treemachinegroupnode.Text, szDirectory + g_szMergeUserDirectoryName + treemachinegroupnode.Text);
                                }


                                // Device lines are read only when the remainder does not begin
                                // with another header, so a group with no lines gets no children.
                                sGroupStr = sGroupStr.Substring(compareBPos + compareProjectBStr.Length);
                                if (!sGroupStr.StartsWith(compareProjectAStr))
                                {
                                    // First reads lines of the form "255,<text>\r\n" at the front,
                                    // up to 255 of them, and makes each a child tagged "255". The
                                    // loop stops at the first line that does not start with "255,"
                                    // or when no line break remains, so such a line must end with
                                    // \r\n to be read.
                                    compareStr = "255,";
                                    for (int i = 0; i < 255; i++)
                                    {
                                        compareCPos = sGroupStr.IndexOf(compareStr);
                                        compareDPos = sGroupStr.IndexOf(compareLineStr);

                                        if ((compareCPos == -1) || (compareDPos == -1) || (compareCPos != 0))
                                        {
                                            break;
                                        }

                                        compareGroupTempStr = sGroupStr.Substring(compareCPos + compareStr.Length, compareDPos - compareCPos - compareStr.Length);
                                        TreeNode treemachinegroupnodenotassigned = new TreeNode();
                                        treemachinegroupnodenotassigned.Tag = "255";
                                        treemachinegroupnodenotassigned.Text = compareGroupTempStr.ToLower();
                                        treemachinegroupnodenotassigned.ForeColor = Color.Red;
                                        treemachinegroupnode.Nodes.Add(treemachinegroupnodenotassigned);
                                        sGroupStr = sGroupStr.Substring(compareDPos + compareLineStr.Length);
                                    }

                                    bool isCaptureLine = false;
                                    // Then i runs from 0 to 254 and consumes at most one line per
                                    // number, accepting only a line that starts with "i," or with
                                    // "ix" (the capture form, such as "3x1,<text>"). Lines must
                                    // therefore appear in ascending order. With "2,..." followed
                                    // by "1,...", the second line never matches because i is
                                    // already past 1, so it is skipped before the next header.
                                    for (int i = 0; i < 255; i++)
                                    {
                                        isCaptureLine = false;
                                        compareStr = i + ",";
                                        compareCPos = sGroupStr.IndexOf(compareStr);
                                        compareDPos = sGroupStr.IndexOf(compareLineStr);

                                        if (compareCPos != 0)
                                        {
                                            compareStr = i + "x";
                                            compareCPos = sGroupStr.IndexOf(compareStr);
                                            if (compareCPos != 0)
                                            {
                                                continue;
                                            }
                                            isCaptureLine = true;
                                        }
                                        // A last line without \r\n runs to the end of the text;
                                        // after it is added, the loop breaks because nothing
                                        // remains.
                                        if (compareDPos == -1) compareDPos = sGroupStr.Length;

                                        if (!isCaptureLine)
                                        {
                                            compareGroupTempStr = sGroupStr.Substring(compareCPos + compareStr.Length, compareDPos - compareCPos - compareStr.Length);
                                        }
                                        else
                                        {
                                            // In the capture form "ixc," the device text starts
                                            // after the comma.
                                            compareGroupTempStr = sGroupStr.Substring(sGroupStr.IndexOf(",") + 1, compareDPos - sGroupStr.IndexOf(",") - 1);
                                        }
                                        TreeNode treemachinegroupnodeassigned = new TreeNode();
                                        if (!isCaptureLine)
                                        {
                                            treemachinegroupnodeassigned.Tag = i.ToString();
                                        }
                                        else
                                        {
                                            // A capture line keeps the text before the comma as
                                            // the tag, for example "3x1" from "3x1,...".
                                            // AfterSelect splits that tag on 'x' into screen and
                                            // capture numbers.
                                            treemachinegroupnodeassigned.Tag = sGroupStr.Substring(0, sGroupStr.IndexOf(","));
                                        }
                                        // Device text is lower-cased before it becomes the node
                                        // Text that ComputeOnlineMachine and AfterSelect compare
                                        // with Equals.
                                        treemachinegroupnodeassigned.Text = compareGroupTempStr.ToLower();
                                        treemachinegroupnodeassigned.ForeColor = Color.Red;
                                        treemachinegroupnode.Nodes.Add(treemachinegroupnodeassigned);

                                        if (compareDPos == sGroupStr.Length)
                                        {
                                            break;
                                        }
                                        sGroupStr = sGroupStr.Substring(compareDPos + compareLineStr.Length);
                                    }
                                }
                            } while (true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Colors device nodes by presence. Every child of the unassigned group turns green without
        /// a check. Any other child turns green when some row of listView_machinelist_back has a
        /// second column equal to the first 17 characters of the child's text, and red otherwise.
        /// Because only that prefix is compared, the "-1" and "-2" variants of one 17-character
        /// text share one status. AfterSelect reads these colors as the online state.
        /// </summary>
        private void ComputeOnlineMachine()
        {
            foreach (TreeNode tn in TreeView_machinegroup.Nodes)
            {
                if (tn.Text.Equals(c_szNotAssignedMachineStr))
                {
                    foreach (TreeNode ctn in tn.Nodes)
                    {
                        ctn.ForeColor = System.Drawing.Color.Green;
                    }
                    continue;
                }

                foreach (TreeNode ctn in tn.Nodes)
                {
                    bool isOnline = false;
                    foreach (ListViewItem listViewItem in listView_machinelist_back.Items)
                    {
                        if (listViewItem.SubItems[1].Text.Equals(ctn.Text.Substring(0, 17)))
                        {
                            isOnline = true;
                            break;
                        }
                    }
                    if (isOnline)
                    {
                        ctn.ForeColor = System.Drawing.Color.Green;
                    }
                    else
                    {
                        ctn.ForeColor = System.Drawing.Color.Red;
                    }
                }
            }
        }

        /// <summary>
        /// Works on the group root: the node itself at level 0, or its parent at level 1. For a
        /// real group, it rebuilds the panels only when the group differs from
        /// g_szLastTreeViewMachineGroupSelectStr, so clicking another device of the same group only
        /// updates the rename and delete buttons. For the unassigned group those buttons stay
        /// disabled, and a device click shows its address as a tooltip.
        /// </summary>
        private void TreeView_machinegroup_AfterSelect(object sender, TreeViewEventArgs e)
        {
            TreeNode temptreenode = e.Node;
            if (e.Node.Level == 0)
            {
                temptreenode = e.Node;
            }
            else if (e.Node.Level == 1)
            {
                temptreenode = e.Node.Parent;
            }

            if (!temptreenode.Text.Equals(c_szNotAssignedMachineStr))
            {
                if (!g_szLastTreeViewMachineGroupSelectStr.Equals(temptreenode.Text))
                {

                    int text_firstIndex = -1;
                    string sFlagStr = "";
                    string slineStr = "";
                    g_szLastTreeViewMachineGroupSelectStr = temptreenode.Text;
                    groupBox_group.Text = g_szLastTreeViewMachineGroupSelectStr + "：";
                    groupBox_debug.Text = "[" + g_szLastTreeViewMachineGroupSelectStr + "]屏幕调试：";
                    groupBox_boardfile.Text = "[" + g_szLastTreeViewMachineGroupSelectStr + "]板卡文件：";

                    // When layout is not read from the setup text, it comes from the group node's
                    // Name, split on 'x' into layout 1, layout 2, sort type, screen count and
                    // sync. For "2x3x1x6x1", the combos get indices 1 and 2 and sort index 1, the
                    // screen box shows 6, and in sync mode 0 the checkbox is checked.
                    if (!g_bReadFromSetupTxtFlag)
                    {
                        //程序初始值
                        int buju1 = 2;
                        int buju2 = 2;
                        int sorttype = 0;
                        int nScreenNum = 4;
                        int sync = 0;


                        string[] temstrarray = temptreenode.Name.Split('x');

                        // A Name without 'x' keeps all defaults. int.TryParse writes 0 to its
                        // output when a part is not a number, so a non-numeric part yields 0
                        // rather than the default above.
                        if (temstrarray.Length > 1)
                        {
                            //读取文件中的数值
                            int .TryParse(temstrarray[0], out buju1);
                            if (temstrarray.Length >= 2)
                            {
                                int.TryParse(temstrarray[1], out buju2);
                            }
                            if (temstrarray.Length >= 3)
                            {
                                int.TryParse(temstrarray[2], out sorttype);
                            }
                            // A sort index outside the combo's items falls back to 0.
                            if (sorttype < 0 || sorttype >= comboBox_sorttype.Items.Count)
                            {
                                sorttype = 0;
                            }

                            if (temstrarray.Length >= 4)
                            {
                                int.TryParse(temstrarray[3], out nScreenNum);
                            }

                            // The combos and screen count are updated only when both layout values
                            // are no larger than their combo's item count. Otherwise this whole
                            // block, including textBox_screennum, is left as it was.
                            if ((buju1 <= comboBox_buju01.Items.Count) && (buju2 <= comboBox_buju02.Items.Count))
                            {
                                if (comboBox_buju01.SelectedIndex != (buju1 - 1))
                                {
                                    // The matching change flag is cleared right before a
                                    // programmatic index change, which raises SelectedIndexChanged
                                    // for that combo. It is not cleared when the index already
                                    // matches.
                                    g_bComboBoxBuju01ChangeFlag = false;
                                    comboBox_buju01.SelectedIndex = buju1 - 1;
                                }

                                if (comboBox_buju02.SelectedIndex != (buju2 - 1))
                                {
                                    g_bComboBoxBuju02ChangeFlag = false;
                                    comboBox_buju02.SelectedIndex = buju2 - 1;
                                }

                                if (comboBox_sorttype.SelectedIndex != sorttype)
                                {
                                    g_bComboBoxSortChangeFlag = false;
                                    comboBox_sorttype.SelectedIndex = sorttype;
                                }

                                textBox_screennum.Text = nScreenNum.ToString();
                            }

                            // The sync part is applied only in mode 0, where the checkbox is
                            // visible; a missing fifth part leaves sync at 0 and unchecks the box.
                            if (nSyncPlayerFlag == 0)
                            {
                                if (temstrarray.Length >= 5)
                                {
                                    int.TryParse(temstrarray[4], out sync);
                                }
                                checkBox_sync.Checked = !(sync == 0);
                            }
                        }
                        
                    }

                    // Clears the per-group selection state and lists before rebuilding, and
                    // g_nRoomMachineState starts at c_nRoomStateError.
                    g_szSelectedIp = "";
                    g_szMasterIp = "";
                    g_szStorageName = "";

                    textBox_playlist_path.Text = "";
                    if (listView_playlist.Items.Count != 0)
                    {
                        listView_playlist.Items.Clear();
                    }
                    comboBox_playlist.SelectedIndex = -1;

                    textBox_boardfile_path.Text = "";
                    if (listView_boardfile.Items.Count != 0)
                    {
                        listView_boardfile.Items.Clear();
                    }
                    toolStripMenuItem_del.Enabled = false;
                    comboBox_boardfile_path.SelectedIndex = -1;

                    g_nMergeMachineItemIndex = 0;
                    g_nRoomMachineState = c_nRoomStateError;
                    if (listView_group.Items.Count != 0)
                    {
                        listView_group.Items.Clear();
                    }
                    if (listView_machine_size.Items.Count != 0)
                    {
                        listView_machine_size.Items.Clear();
                    }
                    // Builds one listView_group row per child node. Column 0 holds the role text,
                    // column 1 the capture text, column 2 the node's device text and column 3
                    // online or offline. Columns 4 and 5 are filled for online devices and left
                    // empty for offline ones.
                    foreach (TreeNode tn in temptreenode.Nodes)
                    {
                        ListViewItem listviewitem = new ListViewItem();
                        string sTempEthNumStr = "";

                        // Tags come from the tree parser: "255" marks an unassigned device,
                        // anything starting with "0" marks the master, and anything else is a
                        // screen number or "screen x capture".
                        sFlagStr = (string)tn.Tag;
                        if (sFlagStr.Equals("255"))
                        {
                            listviewitem.Text = c_szNotAssignedMachineStr;
                        }
                        else if (sFlagStr.StartsWith("0"))   //主控
                        {
                            listviewitem.Text = c_szMasterMachineStr;
                            // g_szSelectedIp becomes the first-column address of the back-list row
                            // whose second column equals the master's full text; it stays empty
                            // when no row matches.
                            foreach (ListViewItem listViewItem in listView_machinelist_back.Items)
                            {
                                if (listViewItem.SubItems[1].Text.Equals(tn.Text))
                                {
                                    g_szSelectedIp = listViewItem.Text;
                                    break;
                                }
                            }
                            // A master tag such as "0x2" is reset to "0", so the capture part is
                            // dropped from the tree node for later selections.
                            if (!sFlagStr.Equals("0"))
                            {
                                tn.Tag = "0";
                            }
                        }
                        else
                        {
                            // Numbers are padded to two digits. Tag "7" gives screen "07" with
                            // empty capture text, and tag "3x12" gives screen "03" and capture
                            // "12".
                            text_firstIndex = sFlagStr.IndexOf("x");
                            if (text_firstIndex == -1)//通道信息
                            {
                                listviewitem.Text = c_szScreenMachineStr + ((sFlagStr.Length == 1) ? "0" : "") + sFlagStr;
                                slineStr = "";
                            }
                            else//抓屏
                            {
                                listviewitem.Text = c_szScreenMachineStr + ((sFlagStr.Substring(0, text_firstIndex).Length == 1) ? "0" : "") + sFlagStr.Substring(0, text_firstIndex);
                                slineStr = c_szCaptureMachineStr + ((sFlagStr.Substring(text_firstIndex + 1).Length == 1) ? "0" : "") + sFlagStr.Substring(text_firstIndex + 1);
                            }
                        }

                        listviewitem.SubItems.Add(slineStr);
                        listviewitem.SubItems.Add(tn.Text);

                        // The online state is read from the node's current color as
                        // ComputeOnlineMachine sets it, not from a fresh check. For online rows,
                        // column 4 is the part of the node's Name after its first comma, and that
                        // same text is the address key passed to GetIpVersion.
                        if (tn.ForeColor == System.Drawing.Color.Green)
                        {
                            listviewitem.SubItems.Add("在线");
                            listviewitem.SubItems[c_nlistView_group_state_loc].BackColor = Color.Green;

                            text_firstIndex = tn.Name.IndexOf(",");
                            if (text_firstIndex != -1)
                            {
                                sTempEthNumStr = tn.Name.Substring(text_firstIndex + 1);
                            }
                            listviewitem.SubItems.Add(sTempEthNumStr);
                            listviewitem.SubItems.Add(GetIpVersion(sTempEthNumStr));
                        }
                        else
                        {
                            listviewitem.SubItems.Add("离线");
                            listviewitem.SubItems[c_nlistView_group_state_loc].BackColor = Color.Red;
                            listviewitem.SubItems.Add("");
                            listviewitem.SubItems.Add("");
                        }
                        listviewitem.Name = tn.Name;

                        Console.WriteLine("machine " + tn.Text + ":" + tn.Name);
                        listView_group.Items.Add(listviewitem);
                    }

                    // These steps run only after all rows exist: setup-text overrides, the master
                    // check over the rows, room info, and then the disk queries.
                    if (g_bReadFromSetupTxtFlag)
                    {
                        ReadMergeSetupTxt(false);
                    }

                    ShowMasterMachineInfo();

                    GetRoomMachineInfo();

                    // g_szMasterIp was cleared above, so the two df queries are sent only if one
                    // of the preceding calls has filled it again. Each command string ends with a
                    // NUL character.
                    if (!string.IsNullOrEmpty(g_szMasterIp))
                    {
                        SocketSystemCall(g_szMasterIp, "df | grep /data" + '\0');
                        SocketSystemCall(g_szMasterIp, "df | grep /mnt/media_rw/" + '\0');
                    }

                    ReadVideoShapePath();
                    ReadMergeSceneTxt();
                }


                // Rename and delete act on whole groups, so they are enabled only when the clicked
                // node is a group root.
                if (e.Node.Level == 0)
                {
                    button_machinelist_renamegroup.Enabled = true;
                    button_machinelist_delgroup.Enabled = true;
                }
                else
                {
                    button_machinelist_renamegroup.Enabled = false;
                    button_machinelist_delgroup.Enabled = false;
                }
                
            }
            else
            {
                button_machinelist_renamegroup.Enabled = false;
                button_machinelist_delgroup.Enabled = false;

                // Clicking a device under the unassigned group looks up its address by an exact
                // match on the back list's second column and shows it as the tree's tooltip. With
                // no match, the tooltip is left unchanged.
                if (e.Node.Level != 0)
                {
                    string szIp = "";
                    foreach (ListViewItem listViewItem in listView_machinelist_back.Items)
                    {
                        if (listViewItem.SubItems[1].Text.Equals(e.Node.Text))
                        {
                            szIp = listViewItem.Text;
                            break;
                        }
                    }
                    if (!string.IsNullOrEmpty(szIp))
                    {
                        toolTip_manager.SetToolTip(TreeView_machinegroup, szIp);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the nOwnMasterFlag stored in ClientInfos for the address, or 4 when
        /// GetClientConnectInfo finds no entry. ShowMasterMachineInfo counts 4 in none of its
        /// categories, so unknown devices are ignored there.
        /// </summary>
        private int GetIpMasterFlag(string ip)
        {
            int masterFlag = 4;
            int ii = GetClientConnectInfo(ip, true);
            // GetClientConnectInfo returns c_nMaxClientConnectNum when the address is not found.
            if (ii == c_nMaxClientConnectNum)
            {
                return masterFlag;
            }
            return ClientInfos[ii].nOwnMasterFlag;
        }

        /// <summary>
        /// Returns the stored version text for the address, or an empty string when the address is
        /// empty or has no ClientInfos entry, so offline or unknown rows show a blank version.
        /// </summary>
        private string GetIpVersion(string ip)
        {
            string version = "";
            if (string.IsNullOrEmpty(ip))
            {
                return version;
            }
            int ii = GetClientConnectInfo(ip, true);
            if (ii == c_nMaxClientConnectNum)
            {
                return version;
            }
            return ClientInfos[ii].szOwnVersion;
        }


        /// <summary>
        /// Checks the online rows of listView_group for a consistent master setup and adjusts
        /// label_master_info, the button captions and the channel controls. It resets the counters
        /// and classifies each qualifying row by its stored flag: 0 or 2 count as master, 3 as dual
        /// channel, 1 goes into g_nTotal4KChannelNum and 5 into g_nTotal1tuo4ChannelNum. A chain of
        /// checks then may show a warning and return before SetScaleValue runs.
        /// </summary>
        private void ShowMasterMachineInfo()
        {
            label_master_info.Visible = false;
            // In sync mode it only hides the label and returns, leaving the counters and
            // g_szTrueMasterMacStr as the last run left them.
            if (checkBox_sync.Checked)
            {
                return;
            }

            g_szTrueMasterMacStr = "";
            g_nSetupMasterNum = -1;
            g_nTrueMasterNum = -1;
            g_nTotalMasterNum = 0;
            g_nTotalDualChannelNum = 0;
            g_nTotal4KChannelNum = 0;
            g_nTotal1tuo4ChannelNum = 0;
            foreach (ListViewItem listViewItem in listView_group.Items)
            {
                string nameStr = listViewItem.SubItems[c_nlistView_group_mac_loc].Text;
                if (listViewItem.SubItems[c_nlistView_group_state_loc].Text.Equals("在线"))
                {
                    // A device with two rows must be counted once. A 17-character text or one
                    // ending in "-1" counts, while one ending in "-2" counts only when no row with
                    // the same 17-character prefix plus "-1" exists. So rows "A-1" and "A-2" count
                    // once, through "A-1", and a lone "A-2" counts itself; texts of any other form
                    // are skipped.
                    bool isPassedFlag = false;
                    //排除掉192.168.100.200-2情况，而保留192.168.100.200-1情况。
                    if ((nameStr.Length == 17) || (nameStr.EndsWith("-1")))
                    {
                        isPassedFlag = true;
                    }
                    else if (nameStr.EndsWith("-2"))
                    {
                        bool hasChannel1Row = false;
                        foreach (ListViewItem tempSublistViewItem in listView_group.Items)
                        {
                            if (tempSublistViewItem.SubItems[c_nlistView_group_mac_loc].Text.Equals((nameStr.Substring(0, 17) + "-1")))
                            {
                                hasChannel1Row = true;
                                break;
                            }
                        }
                        if (!hasChannel1Row)
                        {
                            isPassedFlag = true;
                        }
                    }
                    if (isPassedFlag)
                    {
                        // g_nSetupMasterNum is the row the user assigned as master, while
                        // g_nTrueMasterNum is the last counted row whose flag says master; the two
                        // are compared at the end.
                        if (listViewItem.Text.Equals(c_szMasterMachineStr))
                        {
                            g_nSetupMasterNum = listViewItem.Index;
                        }

                        // The flag is looked up by the row's address column, so a row whose
                        // address is empty or unknown gets flag 4 and is not counted.
                        int machineMasterFlag = GetIpMasterFlag(listViewItem.SubItems[c_nlistView_group_ip_loc].Text);
                        if ((machineMasterFlag == 0) || (machineMasterFlag == 2))
                        {
                            g_nTrueMasterNum = listViewItem.Index;
                            g_nTotalMasterNum++;
                        }
                        else if (machineMasterFlag == 3)
                        {
                            g_nTotalDualChannelNum++;
                        }
                        else if (machineMasterFlag == 1)
                        {
                            g_nTotal4KChannelNum++;
                        }
                        else if (machineMasterFlag == 5)
                        {
                            g_nTotal1tuo4ChannelNum++;
                        }
                    }
                }
            }

            //设备当中属于9卡（4k） 或属于双卡必须有且仅有一个主控。
            if (g_nTotalMasterNum >= 2)
            {
                // The checks run in order and the first match decides. Two or more masters, or
                // flag-1 devices without a master, each show a warning and return.
                label_master_info.Text = "内有两个主控设备，请验证！";
                label_master_info.Visible = true;
                return;
            }
            else if ((g_nTotal4KChannelNum != 0) && (g_nTotalMasterNum == 0))
            {
                label_master_info.Text = "内有子板设备但是没有主控设备，请验证！";
                label_master_info.Visible = true;
                return;
            }
            else if ((g_nTotal4KChannelNum == 0) && (g_nTotalMasterNum != 0))
            {
                // Masters present with no flag-1 devices ends the chain without a warning, so the
                // dual-channel count is not checked in that case. For example, one master and two
                // dual-channel rows fall through to the master branch below.
                ;
            }
            else if (g_nTotalDualChannelNum >= 2)
            {
                // Reached only with no master and no flag-1 devices, or with one master plus
                // flag-1 devices; two or more dual-channel devices then warn and return.
                label_master_info.Text = "内有多个双通道或单板多通道一体机，请验证！";
                label_master_info.Visible = true;
                return;
            }

            // With a master found, its row's first 17 characters become g_szTrueMasterMacStr, and
            // the multi-screen captions and channel controls are shown.
            if (g_nTrueMasterNum != -1)
            {
                g_szTrueMasterMacStr = listView_group.Items[g_nTrueMasterNum].SubItems[c_nlistView_group_mac_loc].Text.Substring(0, 17);
                label_master_info.Text = "请将主控设置为" + g_szTrueMasterMacStr;
                // The hint stays hidden, as set at the start, when the user's chosen master row is
                // the detected one.
                if (g_nSetupMasterNum != g_nTrueMasterNum)
                {
                    label_master_info.Visible = true;
                }
                button_Save.Text = "保存所有参数(ctrl+shift+c)";
                button_Reset.Text = "重置当前屏参数(shift+z)";
                button_Reload.Text = "还原当前屏参数(shift+b)";
                label_4channel.Visible = true;
                radioButton_setupchannel.Visible = true;
            }
            else if (g_nTotalDualChannelNum == 1)
            {
                // With no master and exactly one dual-channel device, single-device captions are
                // used and the channel controls are hidden. With neither, the captions and
                // controls keep their previous state.
                button_Save.Text = "保存参数(c)";
                button_Reset.Text = "重置参数(shift+z)";
                button_Reload.Text = "还原参数(shift+b)";
                label_4channel.Visible = false;
                radioButton_setupchannel.Visible = false;
            }

            // Reached only when no warning returned early above.
            SetScaleValue();

        }

        /// <summary>
        /// The button caption doubles as the state: it names the action the next click performs,
        /// and each click swaps it.
        /// </summary>
        private void button_unfolding_Click(object sender, EventArgs e)
        {
            if (button_unfolding.Text.Equals("展开"))
            {
                TreeView_machinegroup.ExpandAll();
                button_unfolding.Text = "收缩";
            }
            else
            {
                TreeView_machinegroup.CollapseAll();
                button_unfolding.Text = "展开";
            }
        }

        /// <summary>
        /// Shows the add-group panel titled for a new group and puts focus in its name box.
        /// </summary>
        private void button_machinelist_newgroup_Click(object sender, EventArgs e)
        {
            groupBox_AddGroup.Text = "新建组：";
            groupBox_AddGroup.Visible = true;
            textBox_AddGroup.Focus();
        }


        #endregion
    }
}
