/*
 * Loads a device group's saved setup from text files in that group's folder and applies it to the
 * form's controls and shared fields. ReadConfigString does the INI-style lookups that
 * ReadMergeSetupTxt uses to set the layout, sort, screen-size, screen-count, hide-merge and sync
 * controls. When ReadMergeSetupTxt is asked to, it also rebuilds the device list and tree from the
 * master and dispN entries. ReadMergeSceneTxt clears all scene queues and passes merge_scene.txt
 * to SetDataFromMergeTxt, on a worker thread for large files. ReadVideoShapePath collects existing
 * shape image paths, and SpriteArea and SortArrayHandle parse and reorder floating-text area
 * strings whose ':z' key SpriteArea skips. Every path is built from
 * g_szLastTreeViewMachineGroupSelectStr; ReadMergeSetupTxt and ReadMergeSceneTxt return early when
 * it is empty.
 */
using System;
using System.IO;
using System.Media;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Security.Cryptography;
using System.Collections.Generic;

namespace server
{
    public partial class Server : System.Windows.Forms.Form
    {
        /// <summary>
        /// Parses a floating text area of the form "...:opts(left,top,width,height)". It returns 0
        /// when the area is rejected, also when its geometry is not numeric, and 1 when it is
        /// accepted; a failure while reading the style options still returns 1. The geometry is
        /// scaled into panel coordinates and clamped to Panel_designmode.
        /// </summary>
        private int SpriteArea(string str)
        {
            // keystrarray is reused: first for the four geometry values, then for the
            // comma-separated style tokens.
            string[] keystrarray = null;
            // bGeometryRead decides the result after an exception: once all four numbers have
            // parsed, any later throw still yields 1, and the sprite fields keep whatever was set
            // before the throw.
            bool bGeometryRead = false;

            try
            {
                int j, i;
                // Only the first '(' and the first ')' are used. If ')' comes before '(', the
                // Substring length is negative and Substring throws; the catch is reached with the
                // geometry unread, so 0 is returned.
                i = str.IndexOf("(");
                if (i == -1)
                {
                    return 0;
                }
                j = str.IndexOf(")");
                if (j == -1)
                {
                    return 0;
                }

                // Stored as soon as ')' is found, so it is updated even when the area is rejected
                // below.
                nSpriteAreaEndLoc = j;

                string szAreaStr = str.Substring(i + 1, j - i - 1);
                if (string.IsNullOrEmpty(szAreaStr) == true)
                {
                    return 0;
                }
                // Exactly four comma-separated values are required, so "1,2,3" or "1,2,3,4,5"
                // returns 0. A value such as " 5" still parses, since int.Parse accepts
                // surrounding whitespace.
                keystrarray = szAreaStr.Split(',');
                if (keystrarray.Length != 4)
                {
                    return 0;
                }

                // Each value is divided by the horizontal or vertical scale and truncated toward
                // zero, giving panel coordinates; e.g. with fwScale 2, a left of 301 becomes 150.
                // A non-numeric value throws here, before bGeometryRead is set, so the result is
                // 0.
                nSpriteLeft = (int)(int.Parse(keystrarray[0]) / fwScale);
                nSpriteTop = (int)(int.Parse(keystrarray[1]) / fhScale);
                nSpriteWidth = (int)(int.Parse(keystrarray[2]) / fwScale);
                nSpriteHeight = (int)(int.Parse(keystrarray[3]) / fhScale);
                bGeometryRead = true;

                


                // A left edge at or beyond the panel's right side is moved to 0 rather than
                // rejected, and the width clamp below then uses the new left.
                if (nSpriteLeft >= this.Panel_designmode.Width)
                {
                    nSpriteLeft = 0;
                }
                // Without zero-is-full-screen mode a zero width is invalid; this test sees the
                // scaled value before the clamp below.
                if (g_bZeroIsFullScreenFlag == false)
                {
                    if (nSpriteWidth == 0)
                    {
                        return 0;
                    }
                }


                // Width is trimmed so the area ends at the panel edge; e.g. panel width 800, left
                // 700 and width 200 give width 100. Because the test uses >=, an area ending
                // exactly on the edge is recomputed to the same width.
                if ((nSpriteLeft + nSpriteWidth) >= (this.Panel_designmode.Width))
                {
                    nSpriteWidth = this.Panel_designmode.Width - nSpriteLeft;
                }

                // Same rule as the left edge: a top at or beyond the panel height is reset to 0.
                if (nSpriteTop >= this.Panel_designmode.Height)
                {
                    nSpriteTop = 0;
                }

                if (g_bZeroIsFullScreenFlag == false)
                {
                    if (nSpriteHeight == 0)
                    {
                        return 0;
                    }
                }

                // Height is trimmed like width; e.g. panel height 600, top 550 and height 100 give
                // 50.
                if ((nSpriteTop + nSpriteHeight) >= (this.Panel_designmode.Height))
                {
                    nSpriteHeight = this.Panel_designmode.Height - nSpriteTop;
                }

                // In zero-is-full-screen mode, all four values being zero means the whole panel.
                // This is checked after the resets above, so an off-panel left or top counts as
                // zero. Otherwise a zero width or height is kept only for an area anchored at 0,0
                // and is rejected anywhere else.
                if (g_bZeroIsFullScreenFlag == true)
                {
                    if (nSpriteWidth == 0 && nSpriteHeight == 0 && nSpriteLeft == 0 && nSpriteTop == 0)
                    {
                        nSpriteWidth = this.Panel_designmode.Width;
                        nSpriteHeight = this.Panel_designmode.Height;
                    }
                    else
                    {
                        if (nSpriteWidth == 0 || nSpriteHeight == 0)
                        {
                            if (nSpriteLeft != 0 || nSpriteTop != 0)
                            {
                                return 0;
                            }
                        }
                    }
                }

                // Style fields are reset only after the geometry is accepted. A rejected area
                // leaves the previous call's style values in place, while an accepted one starts
                // from zeros that absent tokens keep.
                nSpriteType = 0;
                nSpriteIntervalTime = 0;
                nSpriteSpeed = 0;
                nSpriteStayTime = 0;

                nSpriteColor = 0;
                nSpriteBackColor = 0;


                // The options are the text between the first ':' and the first '('. With no ':',
                // the text from '(' onward is split instead, so the geometry numbers become the
                // tokens. A ':' that appears after '(' makes the Substring length negative; the
                // exception is caught and 1 is returned, since the geometry was read.
                j = str.IndexOf(":");
                i = str.IndexOf("(");
                if (i == -1)
                {
                    return 1;
                }
                if (j == -1)
                {
                    str = str.Substring(i);
                }
                else
                {
                    str = str.Substring(j + 1, i - j - 1);
                }
                // An empty option list, as in "text:(...)", accepts the area with every style
                // field left at zero.
                if (string.IsNullOrEmpty(str) == true)
                {
                    return 1;
                }
                keystrarray = str.Split(',');

                // Tokens are matched by their first letter. Empty tokens, the 'z' sort key that
                // SortArrayHandle inserts, and unknown letters are ignored. A later token with the
                // same letter overwrites an earlier one. An unparsable number throws to the catch,
                // keeping the tokens already applied.
                for (j = 0; j < keystrarray.Length; j++)
                {
                    if (string.IsNullOrEmpty(keystrarray[j]) == true || keystrarray[j].StartsWith("z") == true)
                    {
                        continue;
                    }
                    if (keystrarray[j].StartsWith("i") == true)
                    {
                        nSpriteIntervalTime = int.Parse(keystrarray[j].Substring(1));
                    }
                    else if (keystrarray[j].StartsWith("p") == true)
                    {
                        // Speed is stored as a quarter of the given value using integer division;
                        // e.g. p10 gives 2 and p3 gives 0.
                        nSpriteSpeed = int.Parse(keystrarray[j].Substring(1)) / 4;
                    }
                    else if (keystrarray[j].StartsWith("r") == true)
                    {
                        nSpriteStayTime = int.Parse(keystrarray[j].Substring(1));
                    }
                    else if (keystrarray[j].StartsWith("t") == true)
                    {
                        nSpriteType = int.Parse(keystrarray[j].Substring(1));
                    }
                    else if (keystrarray[j].StartsWith("c") == true)
                    {
                        // The colour after 'c' is parsed as hexadecimal and replaced by its
                        // 1-based position in the 16-entry c_nFloatColor table; e.g. a match at
                        // index 3 stores 4. A colour not in the table stores 0, the same value
                        // used when no 'c' token is present.
                        nSpriteColor = Convert.ToInt32("0x" + keystrarray[j].Substring(1), 16);
                        for (i = 0; i < 16; i++)
                        {
                            if (c_nFloatColor[i] == nSpriteColor)
                            {
                                break;
                            }
                        }
                        if (i == 16)
                        {
                            nSpriteColor = 0;
                        }
                        else
                        {
                            nSpriteColor = i + 1;
                        }
                    }
                    else if (keystrarray[j].StartsWith("b") == true)
                    {
                        // The background colour uses the same table lookup and 1-based result, but
                        // its digits are parsed as decimal with int.Parse.
                        nSpriteBackColor = int.Parse(keystrarray[j].Substring(1));
                        for (i = 0; i < 16; i++)
                        {
                            if (c_nFloatColor[i] == nSpriteBackColor)
                            {
                                break;
                            }
                        }
                        if (i == 16)
                        {
                            nSpriteBackColor = 0;
                        }
                        else
                        {
                            nSpriteBackColor = i + 1;
                        }
                    }
                }
                return 1;
            }
            catch
            {
            }
            // Reached only through the catch: 1 if the four geometry numbers were parsed before
            // the exception, otherwise 0.
            return bGeometryRead ? 1 : 0;
        }


        /// <summary>
        /// Looks up sKey in section [sSection] of an INI-style text and returns its value. It
        /// returns sDefine when the text is null or empty, when the section or key is missing, or
        /// when no line break follows the value. E.g. with "[base]\r\nsyncplayer=ok\r\n", section
        /// base and key syncplayer give "ok".
        /// </summary>
        private string ReadConfigString(string sTotalString, string sSection, string sKey, string sDefine)
        {
            
            string Value = sDefine;

            string ssectiondata = null;
            if (string.IsNullOrEmpty(sTotalString) == false)
            {
                // Only the first occurrence of "[section]" is used. The section body runs to the
                // next '[' anywhere, so a '[' inside a value ends the section early.
                int nloc = sTotalString.IndexOf("[" + sSection + "]");
                if (nloc != -1)
                {
                    ssectiondata = sTotalString.Substring(nloc + sSection.Length + 2);

                    nloc = ssectiondata.IndexOf("[");
                    if (nloc != -1)
                    {
                        ssectiondata = ssectiondata.Substring(0, nloc);
                    }
                    // The key is found by plain substring search within the section, so the first
                    // text ending in sKey + "=" wins, including text inside a longer key name or
                    // inside a value.
                    nloc = ssectiondata.IndexOf(sKey + "=");
                    if (nloc != -1)
                    {
                        ssectiondata = ssectiondata.Substring(nloc + sKey.Length + 1);

                        // The value is the rest of the line and is not trimmed. A CRLF ending is
                        // looked for first and a bare LF is also accepted. A value on the last
                        // line with no line break after it returns sDefine.
                        nloc = ssectiondata.IndexOf("\r\n");
                        if (nloc != -1)
                        {
                            Value = ssectiondata.Substring(0, nloc);
                        }
                        else
                        {
                            nloc = ssectiondata.IndexOf("\n");
                            if (nloc != -1)
                            {
                                Value = ssectiondata.Substring(0, nloc);
                            }
                        }
                    }
                }
            }
            return Value;
        }


        /// <summary>
        /// Applies the selected group's merge_setup.txt to the layout, sort, screen-size,
        /// screen-count, hide-merge and sync controls. With bReadFlag true it also rebuilds
        /// listView_group and the group's tree node from the file's master and dispN entries,
        /// reusing the address data of devices already listed. It does nothing when no group is
        /// selected or the file is absent.
        /// </summary>
        private void ReadMergeSetupTxt(bool bReadFlag = false)
        {
            if (string.IsNullOrEmpty(g_szLastTreeViewMachineGroupSelectStr) == true)
            {
                return;
            }

            int i, j;
            // E.g. group "G1" reads szDirectory + g_szMergeUserDirectoryName +
            // "G1\merge_setup.txt". The strings are joined as they are, so the two directory
            // strings must carry their own trailing separators.
            string szFilePath = szDirectory + g_szMergeUserDirectoryName + g_szLastTreeViewMachineGroupSelectStr + "\\merge_setup.txt";
            string szReadStr = null;



            if (File.Exists(szFilePath) == false)
            {
                return;
            }

            // The reader is opened before the try, so a failure while opening leaves the method
            // directly. The finally disposes the reader on every later path, including the early
            // return when the group list is empty.
            StreamReader str = new StreamReader(szFilePath);
            try
            {
                szReadStr = str.ReadToEnd();
                if (szReadStr != null)
                {
                    // Layout counts come from [capture]. The [base] max_xnum and max_ynum are used
                    // only when both capture keys are missing or empty, not when just one of them
                    // is.
                    string szxnum = ReadConfigString(szReadStr, "capture", "Layout_XCnt", "");
                    string szynum = ReadConfigString(szReadStr, "capture", "Layout_YCnt", "");



                    int y_num = 0;
                    int x_num = 0;
                    int screen_num = 0;

                    string szsorttype = ReadConfigString(szReadStr, "capture", "SortType", "");
                    // Only the exact value "1" selects sort index 1; a missing, empty or any other
                    // value selects 0.
                    if (szsorttype.Equals("1") == true)
                    {
                        comboBox_sorttype.SelectedIndex = 1;
                    }
                    else
                    {
                        comboBox_sorttype.SelectedIndex = 0;
                    }

                    if (szxnum.Equals("") && szynum.Equals(""))
                    {
                        szxnum = ReadConfigString(szReadStr, "base", "max_xnum", "");
                        szynum = ReadConfigString(szReadStr, "base", "max_ynum", "");
                    }

                    // TryParse leaves 0 on failure, so a missing or non-numeric count is handled
                    // by the range checks below.
                    int.TryParse(szynum, out y_num);
                    int.TryParse(szxnum, out x_num);

                    // Rows run from 1 to the number of comboBox_buju01 items and map to index rows
                    // - 1; a value of 0 or one that is too large becomes 1. E.g. Layout_YCnt=3
                    // with 4 items selects index 2.
                    if (y_num == 0 || y_num > this.comboBox_buju01.Items.Count)
                    {
                        y_num = 1;
                    }
                    if (comboBox_buju01.SelectedIndex != (y_num - 1))
                    {
                        // The flag is cleared just before the index change, which raises
                        // SelectedIndexChanged, so it is false while that event runs. It is not
                        // touched when the index already matches.
                        g_bComboBoxBuju01ChangeFlag = false;
                        comboBox_buju01.SelectedIndex = y_num - 1;
                    }

                    // Columns follow the same 1-based range rule, checked against comboBox_buju02.
                    if (x_num == 0 || x_num > this.comboBox_buju02.Items.Count)
                    {
                        x_num = 1;
                    }
                    if (comboBox_buju02.SelectedIndex != (x_num - 1))
                    {
                        g_bComboBoxBuju02ChangeFlag = false;
                        comboBox_buju02.SelectedIndex = x_num - 1;
                    }



                    string szdispFormat0 = ReadConfigString(szReadStr, "base", "dispFormat0", "");
                    // Only the exact value "720p" selects screen size index 1; anything else
                    // selects 0.
                    if (szdispFormat0.Equals("720p"))
                    {
                        comboBox_screensize.SelectedIndex = 1;
                    }
                    else
                    {
                        comboBox_screensize.SelectedIndex = 0;
                    }

                    string szTotalNum = ReadConfigString(szReadStr, "capture", "TotalNum", "");


                    int.TryParse(szTotalNum, out screen_num);

                    // TotalNum is capped at the layout's cell count and defaults to it; e.g. a 2
                    // by 3 layout with TotalNum 8 or 0 shows 6. This count also bounds the
                    // hide-merge and dispN loops below.
                    if (screen_num == 0 || screen_num > y_num * x_num)
                    {
                        screen_num = y_num * x_num;
                    }
                    textBox_screennum.Text = screen_num.ToString();




                    string szright_flagnum;
                    string szleft_flagnum;

                    // Hide-merge checks apply only with more than two screens and the non-default
                    // sort type. Row i is checked when both i-right and (i+1)-left are "1"; e.g.
                    // row 0 needs 0-right and 1-left. Rows are only set checked here, never
                    // cleared, and indexes beyond the list's item count are skipped.
                    if (screen_num > 2 && comboBox_sorttype.SelectedIndex != 0)
                    {
                        for (i = 0; i < screen_num; i++)
                        {
                            szright_flagnum = ReadConfigString(szReadStr, "hideMerge", i + "-right", "");
                            szleft_flagnum = ReadConfigString(szReadStr, "hideMerge", (i + 1) + "-left", "");
                            if (szright_flagnum.Equals("1") == true && szleft_flagnum.Equals("1") == true && listView_hideronghe.Items.Count > i)
                            {
                                this.listView_hideronghe.Items[i].Checked = true;
                            }
                        }
                    }

                    string szsyncplayer = ReadConfigString(szReadStr, "base", "syncplayer", "");
                    // The file's syncplayer value is applied only while nSyncPlayerFlag is 0; any
                    // value other than "ok" unchecks the box.
                    if (nSyncPlayerFlag == 0)
                    {
                        if (szsyncplayer.Equals("ok") == true)
                        {
                            checkBox_sync.Checked = true;
                        }
                        else
                        {
                            checkBox_sync.Checked = false;
                        }
                    }

                    if (bReadFlag == true)
                    {
                        // The current rows (column 2 text and the item Name) are snapshotted
                        // before the list is cleared, so devices can be matched back to their
                        // previous address data after the rebuild. A row whose text is shorter
                        // than a 17-character MAC matches nothing.
                        int nGroupDataLen = this.listView_group.Items.Count;
                        string[,] szGroupDataArray = null;
                        if (nGroupDataLen != 0)
                        {
                            szGroupDataArray = new string[nGroupDataLen, 2];
                            foreach (ListViewItem li in this.listView_group.Items)
                            {
                                szGroupDataArray[li.Index, 0] = li.SubItems[c_nlistView_group_mac_loc].Text;
                                szGroupDataArray[li.Index, 1] = li.Name;
                            }
                        }
                        else
                        {
                            // An empty list stops the rebuild before anything is cleared, while
                            // the control values set above stay applied.
                            System.Windows.Forms.MessageBox.Show(g_szLastTreeViewMachineGroupSelectStr + "组中并没有设备！", "提示！");
                            return;
                        }


                        // Only a top-level node whose text equals the group name is emptied; its
                        // children are added again below through AddIntoTreeViewMachinegroup.
                        foreach (TreeNode trenode in this.TreeView_machinegroup.Nodes)
                        {
                            if (trenode.Text.Equals(g_szLastTreeViewMachineGroupSelectStr) == true)
                            {
                                trenode.Nodes.Clear();
                                break;
                            }
                        }

                        this.listView_group.Items.Clear();


                        int n;

                        string szFileMachineName;
                        string szFileScreenNum;
                        string szOutMachineName;

                        int nloc;
                        bool bcheck;


                        bool bfilterflag;

                        string szbackMachineName;

                        ListViewItem _listitem;
                        TreeNode _treenode = null;


                        string szIpAddrStr = "";
                        string szIpStr = "";
                        int nFindState = 0;



                        // The master row comes first. With no master key, the first snapshot row
                        // supplies the MAC from its first 17 characters and the address data from
                        // its Name. If that row is shorter than 17 characters, no master row is
                        // added and g_szMasterIp is left unchanged.
                        string szMasterMac = ReadConfigString(szReadStr, "capture", "master", "");

                        if (string.IsNullOrEmpty(szMasterMac) == true)
                        {
                            if (nGroupDataLen != 0 && szGroupDataArray[0, 0].Length >= 17)
                            {
                                szMasterMac = szGroupDataArray[0, 0].Substring(0, 17);
                                szIpAddrStr = szGroupDataArray[0, 1];

                                _listitem = new ListViewItem();
                                _listitem.Text = c_szMasterMachineStr;
                                _listitem.SubItems.Add("");
                                _listitem.SubItems.Add(szMasterMac);
                                // The text after the first ',' of the address data is taken as the
                                // IP. With no comma or an empty IP, the row is marked offline and
                                // its IP and version columns are empty.
                                nloc = szIpAddrStr.IndexOf(",");
                                if (nloc != -1)
                                {
                                    szIpStr = szIpAddrStr.Substring(nloc + 1);
                                }

                                if (string.IsNullOrEmpty(szIpStr))
                                {
                                    _listitem.SubItems.Add("离线");
                                    _listitem.SubItems.Add("");
                                    _listitem.SubItems.Add("");
                                }
                                else
                                {
                                    _listitem.SubItems.Add("在线");
                                    _listitem.SubItems.Add(szIpStr);
                                    _listitem.SubItems.Add(GetIpVersion(szIpStr));
                                }

                                _listitem.Name = szIpAddrStr;
                                this.listView_group.Items.Add(_listitem);

                                AddIntoTreeViewMachinegroup(g_szLastTreeViewMachineGroupSelectStr, szMasterMac, "0", 0, szIpAddrStr);

                                // g_szMasterIp becomes the master's IP, or empty when the master
                                // is offline; it is copied to g_szSelectedIp at the end of the
                                // rebuild.
                                g_szMasterIp = szIpStr;
                            }
                        }
                        else
                        {
                            _listitem = new ListViewItem();
                            _listitem.Text = c_szMasterMachineStr;
                            _listitem.SubItems.Add("");
                            _listitem.SubItems.Add(szMasterMac);

                            // The configured master is looked up first in the snapshot by its
                            // first 17 characters (state 1), then among the children of the tree's
                            // first root node by text (state 2). If neither matches, the row is
                            // still added, offline and with empty address data.
                            for (i = 0; i < nGroupDataLen; i++)
                            {
                                if (szGroupDataArray[i, 0].Length >= 17 && szGroupDataArray[i, 0].Substring(0, 17).Equals(szMasterMac))
                                {
                                    szIpAddrStr = szGroupDataArray[i, 1];
                                    nFindState = 1;
                                    break;
                                }
                            }
                            if (nFindState == 0)
                            {
                                // TreeView_machinegroup.Nodes[0] must exist, otherwise the indexer
                                // throws; the exception then leaves the method after the finally
                                // disposes the reader.
                                foreach (TreeNode _child_node in this.TreeView_machinegroup.Nodes[0].Nodes)
                                {
                                    if (_child_node.Text.Equals(szMasterMac))
                                    {
                                        szIpAddrStr = _child_node.Name;
                                        _treenode = _child_node;
                                        nFindState = 2;
                                        break;
                                    }
                                }
                            }

                            nloc = szIpAddrStr.IndexOf(",");
                            if (nloc != -1)
                            {
                                szIpStr = szIpAddrStr.Substring(nloc + 1);
                            }

                            if (string.IsNullOrEmpty(szIpStr))
                            {
                                _listitem.SubItems.Add("离线");
                                _listitem.SubItems.Add("");
                                _listitem.SubItems.Add("");
                            }
                            else
                            {
                                _listitem.SubItems.Add("在线");
                                _listitem.SubItems.Add(szIpStr);
                                _listitem.SubItems.Add(GetIpVersion(szIpStr));
                            }

                            _listitem.Name = szIpAddrStr;
                            this.listView_group.Items.Add(_listitem);

                            AddIntoTreeViewMachinegroup(g_szLastTreeViewMachineGroupSelectStr, szMasterMac, "0", 0, szIpAddrStr);

                            // A node found under the first root is removed from there only after
                            // AddIntoTreeViewMachinegroup has run with its address data.
                            if (nFindState == 2 && _treenode != null)
                            {
                                this.TreeView_machinegroup.Nodes[0].Nodes.Remove(_treenode);
                            }

                            g_szMasterIp = szIpStr;
                        }


                        szFileMachineName = "";
                        szFileScreenNum = "";
                        szOutMachineName = "";
                        n = 0;
                        nloc = -1;
                        bcheck = false;



                        // Each dispN entry must have "-0" or "-1" right after its 17-character MAC,
                        // which is shown as "-1" or "-2". Any other suffix shows an error and
                        // stops reading the remaining displays.
                        for (i = 0; i < screen_num; i++)
                        {
                            szFileMachineName = ReadConfigString(szReadStr, "capture", "disp" + i, "");
                            // Entries shorter than 19 characters are skipped without a row, but i
                            // still counts them, so row labels and tree numbers keep the display
                            // position; e.g. if disp1 is missing, disp2 is still labelled 03.
                            if (!string.IsNullOrEmpty(szFileMachineName) && szFileMachineName.Length >= 19)
                            {
                                if (szFileMachineName.Substring(17, 2).Equals("-0") == true)
                                {
                                    szOutMachineName = szFileMachineName.Substring(0, 17) + "-1";
                                }
                                else if (szFileMachineName.Substring(17, 2).Equals("-1") == true)
                                {
                                    szOutMachineName = szFileMachineName.Substring(0, 17) + "-2";
                                }
                                else
                                {
                                    System.Windows.Forms.MessageBox.Show("板卡上的merge_setup.txt文件有误，请重新配置或联系工程人员！", "提示！");
                                    break;
                                }
                                // The capture index after "-CAPTURE:" (matched in any case) is
                                // 0-based in the file and shown 1-based; e.g. "-CAPTURE:2" shows
                                // 3. A non-numeric or negative value leaves the capture column
                                // empty.
                                n = szFileMachineName.IndexOf("-CAPTURE:", StringComparison.OrdinalIgnoreCase);
                                szFileScreenNum = "";
                                if (n != -1)
                                {
                                    szFileScreenNum = szFileMachineName.Substring(n + 9);
                                }
                                if (!string.IsNullOrEmpty(szFileScreenNum))
                                {
                                    nloc = -1;
                                    bcheck = int.TryParse(szFileScreenNum, out nloc);
                                    if (bcheck == false || nloc < 0)
                                    {
                                        szFileScreenNum = "";
                                    }
                                    else
                                    {
                                        szFileScreenNum = (nloc + 1).ToString();
                                    }
                                }


                                // Both are reset for each display so that an unmatched device does
                                // not inherit the previous row's address data or IP.
                                szIpAddrStr = "";
                                szIpStr = "";

                                nFindState = 0;
                                _treenode = null;


                                _listitem = new ListViewItem();
                                // The row label is the screen prefix plus the 1-based position as
                                // two digits; e.g. i = 4 gives "05".
                                _listitem.Text = c_szScreenMachineStr + (i + 1).ToString("D2");
                                if (string.IsNullOrEmpty(szFileScreenNum))
                                {
                                    _listitem.SubItems.Add(szFileScreenNum);
                                }
                                else
                                {
                                    _listitem.SubItems.Add(c_szCaptureMachineStr + szFileScreenNum);
                                }
                                _listitem.SubItems.Add(szOutMachineName);

                                // Address data is sought in the snapshot (state 1), then under the
                                // tree's first root (state 2), then among rows already added in
                                // this rebuild, such as the master. That last match sets no state
                                // and removes no node.
                                for (j = 0; j < nGroupDataLen; j++)
                                {
                                    if (szGroupDataArray[j, 0].Length >= 17 && szGroupDataArray[j, 0].Substring(0, 17).Equals(szOutMachineName.Substring(0, 17)))
                                    {
                                        szIpAddrStr = szGroupDataArray[j, 1];
                                        nFindState = 1;
                                        break;
                                    }
                                }
                                if (nFindState == 0)
                                {
                                    foreach (TreeNode _child_node in this.TreeView_machinegroup.Nodes[0].Nodes)
                                    {
                                        if (_child_node.Text.Equals(szOutMachineName.Substring(0, 17)))
                                        {
                                            szIpAddrStr = _child_node.Name;
                                            _treenode = _child_node;
                                            nFindState = 2;
                                            break;
                                        }
                                    }
                                }
                                if (nFindState == 0)
                                {
                                    foreach (ListViewItem _child_item in this.listView_group.Items)
                                    {
                                        if (_child_item.SubItems[c_nlistView_group_mac_loc].Text.Substring(0, 17).Equals(szOutMachineName.Substring(0, 17)))
                                        {
                                            szIpAddrStr = _child_item.Name;
                                            break;
                                        }
                                    }
                                }

                                nloc = szIpAddrStr.IndexOf(",");
                                if (nloc != -1)
                                {
                                    szIpStr = szIpAddrStr.Substring(nloc + 1);
                                }

                                if (string.IsNullOrEmpty(szIpStr))
                                {
                                    _listitem.SubItems.Add("离线");
                                    _listitem.SubItems.Add("");
                                    _listitem.SubItems.Add("");
                                }
                                else
                                {
                                    _listitem.SubItems.Add("在线");
                                    _listitem.SubItems.Add(szIpStr);
                                    _listitem.SubItems.Add(GetIpVersion(szIpStr));
                                }

                                _listitem.Name = szIpAddrStr;
                                this.listView_group.Items.Add(_listitem);

                                // The tree label is the 1-based position, or the position and
                                // capture number joined by 'x'; e.g. the second display on
                                // "-CAPTURE:2" gives "2x3".
                                if (string.IsNullOrEmpty(szFileScreenNum))
                                {
                                    AddIntoTreeViewMachinegroup(g_szLastTreeViewMachineGroupSelectStr, szOutMachineName, (i + 1).ToString(), i + 1, szIpAddrStr);
                                }
                                else
                                {
                                    AddIntoTreeViewMachinegroup(g_szLastTreeViewMachineGroupSelectStr, szOutMachineName, (i + 1).ToString() + "x" + szFileScreenNum, i + 1, szIpAddrStr);
                                }

                                if (nFindState == 2 && _treenode != null)
                                {
                                    this.TreeView_machinegroup.Nodes[0].Nodes.Remove(_treenode);
                                }
                            }
                        }




                        // Snapshot devices that are missing from the rebuilt list are passed on to
                        // ComputeTreeViewMachinegroup. Only plain 17-character MACs and entries
                        // ending in "-1" are considered, so a device whose "-1" and "-2" outputs
                        // were both listed is handled once. bcheck tells whether
                        // listView_machinelist_back has a row whose column 1 equals the MAC, and
                        // szbackMachineName carries that row's Name.
                        for (i = 0; i < nGroupDataLen; i++)
                        {
                            if (szGroupDataArray[i, 0].Length >= 17)
                            {
                                if (szGroupDataArray[i, 0].Length == 17 || szGroupDataArray[i, 0].EndsWith("-1") == true)
                                {
                                    bfilterflag = false;
                                    szFileMachineName = szGroupDataArray[i, 0].Substring(0, 17);
                                    foreach (ListViewItem _child_item in this.listView_group.Items)
                                    {
                                        if (szFileMachineName.Equals(_child_item.SubItems[c_nlistView_group_mac_loc].Text.Substring(0, 17)))
                                        {
                                            bfilterflag = true;
                                            break;
                                        }
                                    }
                                    if (bfilterflag == false)
                                    {
                                        
                                        szbackMachineName = "";
                                        bcheck = false;
                                        foreach (ListViewItem liback in this.listView_machinelist_back.Items)
                                        {
                                            if (liback.SubItems[1].Text.Equals(szFileMachineName))
                                            {
                                                bcheck = true;
                                                szbackMachineName = liback.Name;
                                                break;
                                            }
                                        }
                                        ComputeTreeViewMachinegroup(szFileMachineName, bcheck, szbackMachineName);
                                    }
                                }
                            }
                        }

                        
                        // The selection follows the master IP: it is empty when the master was
                        // offline, and keeps g_szMasterIp's earlier value when no master row was
                        // added.
                        g_szSelectedIp = g_szMasterIp;
                    }

                }
            }
            finally
            {
                if (str != null)
                {
                    str.Dispose();
                }
            }
        }


        /// <summary>
        /// Fills VideoShapePathArray with the full paths of the shape images found in the group's
        /// folder, three slots per scene, leaving "" where a file is absent. Without scene
        /// differentiation only row 0 is cleared and filled, from scene 000's files, and the other
        /// rows keep their previous contents.
        /// </summary>
        private void ReadVideoShapePath()
        {
            int i, j;

            int nmaxscenenum = c_nMaxSceneNum;
            if (bDifferentiateSceneFlag == false)
            {
                nmaxscenenum = 1;
            }

            for (i = 0; i < nmaxscenenum; i++)
            {
                for (j = 0; j <= 2; j++)
                {
                    VideoShapePathArray[i, j] = "";
                }
            }

            for (i = 0; i < nmaxscenenum; i++)
            {
                for (j = 0; j <= 2; j++)
                {
                    int n = i;
                    if (bDifferentiateSceneFlag == false)
                    {
                        n = 0;
                    }
                    // A file name is the fixed prefix, the scene number as three digits, then the
                    // slot; e.g. scene 5, slot 2 gives "11480052.png".
                    string szFile = "1148" + n.ToString("000") + j + ".png";
                    if (File.Exists(szDirectory + g_szMergeUserDirectoryName + g_szLastTreeViewMachineGroupSelectStr + "\\" + szFile))
                    {
                        VideoShapePathArray[i, j] = szDirectory + g_szMergeUserDirectoryName + g_szLastTreeViewMachineGroupSelectStr + "\\" + szFile;
                    }
                }
            }
            

            return;
        }


        /// <summary>
        /// Orders area strings by their ':z' key and joins them with ';', changing the array in
        /// place. Entries without ':' are blanked and so dropped. Entries without a ':z' key get
        /// the key min(entry count, 9). E.g. ["b:z0,x(...)", "a:y(...)", "c"] gives
        /// "b:z0,x(...);a:z3,y(...)".
        /// </summary>
        private string SortArrayHandle(string[] keystrarray)
        {
            string str = "";
            if (keystrarray != null)
            {
                int j, i;

                int nloc = -1;

                int nstrlen = keystrarray.Length;
                if (nstrlen > 9)
                {
                    nstrlen = 9;
                }

                for (j = 0; j < keystrarray.Length; j++)
                {
                    nloc = keystrarray[j].IndexOf(":");
                    if (nloc == -1)
                    {
                        keystrarray[j] = "";
                    }
                    else
                    {
                        nloc = keystrarray[j].IndexOf(":z");
                        if (nloc == -1)
                        {
                            // Every ':' gets the key, because String.Replace replaces them all,
                            // not only the first. For example, with 3 entries, "a:b" becomes
                            // "a:z3,b".
                            keystrarray[j] = keystrarray[j].Replace(":", ":z" + nstrlen + ",");
                        }
                    }
                }
                // Keys 0 to 9 are emitted in order, and entries sharing a key keep their array
                // order. Only ":zN," with a single digit followed by a comma matches, so an entry
                // keyed ":z12," or ":z5" without a comma is left out.
                for (i = 0; i <= 9; i++)
                {
                    for (j = 0; j < keystrarray.Length; j++)
                    {
                        nloc = keystrarray[j].IndexOf(":z" + i + ",");
                        if (nloc != -1)
                        {
                            if (!string.IsNullOrEmpty(str))
                            {
                                str += ";";
                            }
                            str += keystrarray[j];
                        }
                    }
                }
            }
            return str;
        }


        /// <summary>
        /// Resets all scene and playlist state, then loads the selected group's merge_scene.txt
        /// through SetDataFromMergeTxt. The reset runs before the file check, so a group without
        /// the file is left with an empty playlist, zeroed queues and hidden picture boxes.
        /// </summary>
        private void ReadMergeSceneTxt()
        {
            if (string.IsNullOrEmpty(g_szLastTreeViewMachineGroupSelectStr) == true)
            {
                return;
            }

            int i;
            int j;

            this.comboBox_playlist.Items.Clear();

            bHdmi1Flag = bHdmi2Flag = bHdmi3Flag = false;


            this.PictureBoxQueneList.Clear();


            // For each scene, 56 queue entries, 28 loop entries and 10 play paths are cleared, so
            // each array's second dimension must be at least that wide.
            for (i = 0; i < c_nMaxSceneNum; i++)
            {
                for (j = 0; j < 10 * 5 + 6; j++)
                {
                    PictureBoxQueneListArray[i, j] = 0;
                }
                for (j = 0; j < 10 * 3 - 2; j++)
                {
                    PictureBoxQueneLoopArray[i, j] = 0;
                }
                for (j = 0; j < 10; j++)
                {
                    PictureBoxPlayPathArray[i, j] = "";
                }
            }



            foreach (PictureBox _ctl in PictureBoxArrays)
            {
                _ctl.Visible = false;
            }


            // Set to -1 to match the emptied comboBox_playlist.
            g_nComboBoxPlaylistSelectedIndex = -1;


            string szFilePath = szDirectory + g_szMergeUserDirectoryName + g_szLastTreeViewMachineGroupSelectStr + "\\merge_scene.txt";
            string szReadStr = null;



            if (File.Exists(szFilePath) == false)
            {
                return;
            }

            StreamReader str = new StreamReader(szFilePath);
            try
            {
                szReadStr = str.ReadToEnd();
                if (szReadStr != null)
                {
                    bool bflag = false;
                    // Contents of 1000 characters or more are parsed on a new thread through the
                    // one-argument overload, and this method returns without waiting. Shorter
                    // contents are parsed inline with false. The whole file is read before either
                    // path, so disposing the reader in the finally does not affect the thread.
                    if (szReadStr.Length >= 1000)
                    {
                        bflag = true;
                    }
                    if (bflag == true)
                    {
                        Thread thr_f1 = new Thread(new ParameterizedThreadStart(this.SetDataFromMergeTxt));
                        thr_f1.Start(szReadStr);
                    }
                    else
                    {
                        SetDataFromMergeTxt(szReadStr, false);
                    }
                }
            }
            finally
            {
                if (str != null)
                {
                    str.Dispose();
                }
            }
            
        }

        /// <summary>
        /// Thread entry matching ParameterizedThreadStart, which requires a single object
        /// parameter. It forwards to the two-argument overload with true, whereas the inline call
        /// in ReadMergeSceneTxt passes false.
        /// </summary>
        private void SetDataFromMergeTxt(Object oContentStr)
        {
            SetDataFromMergeTxt(oContentStr, true);
        }
    }
}
