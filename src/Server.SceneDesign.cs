/*
 * Lets a user lay out the windows of numbered scenes on a design panel, stores each scene in
 * packed integer arrays, turns a stored scene into a text description, and checks which room
 * machines are assigned. The slots of each scene are unpacked by ReadPictureBoxQueneListArray into
 * PictureBoxes and into PictureBoxQueneList, a list of window-type strings whose first element is
 * the selected, topmost window. ShowPictureBoxFromPictureBoxQueneList then stacks and highlights
 * the boxes from that list. The delete, mouse and scene-button handlers all change that shared
 * list, the bHdmi1Flag/bHdmi2Flag/bHdmi3Flag flags and g_nComboBoxPlaylistSelectedIndex.
 * SaveSceneTxt reads the packed arrays directly, and SetAreaStringFromPictureBoxQueneListArray
 * turns each slot into a scaled "(x,y,w,h)" area.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Linq;
using server.Properties;

using System.Resources;

using System.Net.Sockets;

namespace server
{
    public partial class Server : Form
    {
        /// <summary>
        /// Removes the selected window, which is the first entry of PictureBoxQueneList, and then
        /// selects the next entry. HDMI windows share the single queue entry "11", so removing one
        /// of several HDMI windows only hides it and leaves the entry in place.
        /// </summary>
        private void Button_delwindow_Click(object sender, EventArgs e)
        {
            // With no window in the queue there is nothing to delete; ElementAt(0) below would
            // throw on an empty list.
            if (PictureBoxQueneList.Count == 0)
            {
                return;
            }
            // Queue entries are window-type numbers kept as strings, and the number is also the
            // index into PictureBoxArrays.
            Int32 nOriginFirstNode = Int32.Parse(PictureBoxQueneList.ElementAt(0));
            // Only when nListViewContextFlag is 0 does the content list mirror the play paths, and
            // only types 0–9 have a row there, so other types leave the list alone.
            if (nListViewContextFlag == 0)
            {
                if (nOriginFirstNode >= 0 && nOriginFirstNode <= 9)
                {
                    // Column 1 holds the path and column 2 the play-mode label. Both are blanked
                    // together with the stored path of the current scene, so a deleted window
                    // leaves no path behind.
                    listView_content.Items[nOriginFirstNode].SubItems[1].Text = "";
                    if(g_nComboBoxPlaylistSelectedIndex != -1)
                    {
                        PictureBoxPlayPathArray[g_nComboBoxPlaylistSelectedIndex, nOriginFirstNode] = "";
                    }                    
                    listView_content.Items[nOriginFirstNode].SubItems[2].Text = "";
                }
            }
            // Defaults to the box at the type index. For HDMI, box 11 is replaced below by
            // whichever HDMI box is highlighted.
            PictureBox temp = PictureBoxArrays[nOriginFirstNode];
            // HDMI inputs are boxes 11–13 in PictureBoxHdmiInArrays. The highlighted one has
            // BackColor DarkCyan, and this loop counts the visible boxes and finds that
            // highlighted one.
            if (PictureBoxQueneList.ElementAt(0).Equals("11"))
            {
                 Int32 nHdmiCount=0;
                 PictureBox temp_hdmi=null;
                 foreach (PictureBox eachHdmi in PictureBoxHdmiInArrays)
                 {
                     if (eachHdmi.Visible)
                     {
                         nHdmiCount++;
                         if(eachHdmi.BackColor == Color.DarkCyan)
                         {
                             temp_hdmi = eachHdmi;
                         }
                     }
                 }

                 // When one HDMI window is left, it is removed the normal way below, together with
                 // the "11" queue entry.
                 if (nHdmiCount == 1)
                 {
                     temp = temp_hdmi;
                 }
                 else
                 {
                     // When several are visible, only the highlighted one is hidden. The first box
                     // that is still visible takes over the highlight, and the method returns
                     // before RemoveFirst, so "11" stays at the front. When none is highlighted,
                     // nothing changes.
                     if (temp_hdmi != null)
                     {
                         temp_hdmi.Visible = false;
                         foreach (PictureBox eachHdmi in PictureBoxHdmiInArrays)
                         {
                             if (eachHdmi.Visible)
                             {
                                 eachHdmi.BackgroundImage = Resources.hdmiinsh;
                                 eachHdmi.BackColor = Color.DarkCyan;
                                 break;
                             }
                         }

                         // The bHdmiN flags record which HDMI boxes are in use, and
                         // ShowPictureBoxFromPictureBoxQueneList reads them to decide which boxes
                         // to show.
                         if (temp_hdmi == pictureBox_hdmi1)
                         {
                             bHdmi1Flag = false;
                         }
                         else if (temp_hdmi == pictureBox_hdmi2)
                         {
                             bHdmi2Flag = false;
                         }
                         else if (temp_hdmi == pictureBox_hdmi3)
                         {
                             bHdmi3Flag = false;
                         }
                     }
                    return;
                 }
            }
            // Drops the deleted window's type so that the next entry becomes the selected window.
            PictureBoxQueneList.RemoveFirst();

            temp.Visible = false;
            {
                    // The same flag clearing as above, for the case where the last HDMI window or
                    // an ordinary box is removed.
                    if (temp == pictureBox_hdmi1)
                    {
                        bHdmi1Flag = false;
                    }
                    else if (temp == pictureBox_hdmi2)
                    {
                        bHdmi2Flag = false;
                    }
                    else if (temp == pictureBox_hdmi3)
                    {
                        bHdmi3Flag = false;
                    }
            }

            {
                Int32 i=0;
                // An empty queue leaves no selection, so the mode combo and the four coordinate
                // boxes are cleared.
                if (PictureBoxQueneList.Count == 0)
                {
                    comboBox_mode.SelectedIndex = -1;
                    textBox_x.Text = "";
                    textBox_y.Text = "";
                    textBox_w.Text = "";
                    textBox_h.Text = "";
                }
                else
                {
                    // The new front entry becomes the selected window. Its Tag holds its mode
                    // index as a string, and that index also picks its bitmap pair.
                    temp = PictureBoxArrays[Int32.Parse(PictureBoxQueneList.ElementAt(0))];
                    comboBox_mode.SelectedIndex = Int32.Parse((String)temp.Tag);
                    // For HDMI, the first visible box gets the highlighted image and DarkCyan, and
                    // any others get the plain image and Cyan. The counter i makes sure only one
                    // box is highlighted.
                    if (PictureBoxQueneList.ElementAt(0).Equals("11"))
                    {
                        foreach (PictureBox eachHdmi in PictureBoxHdmiInArrays)
                        {
                            if (eachHdmi.Visible)
                            {
                                if (i == 0)
                                {
                                    eachHdmi.BackgroundImage = Resources.hdmiinsh;
                                    eachHdmi.BackColor = Color.DarkCyan;
                                    i++;
                                }
                                else
                                {
                                    eachHdmi.BackgroundImage = Resources.hdmiins;
                                    eachHdmi.BackColor = Color.Cyan;
                                }
                            }
                        }
                    }
                    else
                    {
                        // BitmapArrays holds two images per mode: index mode*2 is the selected
                        // look and mode*2+1 the inactive look. For example, mode 3 uses 6 here.
                        temp.BackgroundImage = BitmapArrays[comboBox_mode.SelectedIndex * 2];
                        temp.BackColor = Color.Cyan;
                    }

                    // The edit boxes show panel pixels scaled by fwEditBoxScale and
                    // fhEditBoxScale. For example, Left 100 with a scale of 1.5 is shown as "150".
                    textBox_x.Text = ((Int32)(temp.Left*fwEditBoxScale)).ToString();
                    textBox_y.Text = ((Int32)(temp.Top*fhEditBoxScale)).ToString();
                    textBox_w.Text = ((Int32)(temp.Width*fwEditBoxScale)).ToString();
                    textBox_h.Text = ((Int32)(temp.Height*fhEditBoxScale)).ToString();
                }
                SetlistBox_modeData(1, true);
                return;
            }
        }

        /// <summary>
        /// Reloads the design panel only when the selected scene really changes. Callers that need
        /// a forced reload set g_nComboBoxPlaylistSelectedIndex to -1 first and then call this
        /// method.
        /// </summary>
        private void comboBox_playlist_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (g_nComboBoxPlaylistSelectedIndex != comboBox_playlist.SelectedIndex)
            {
                g_nComboBoxPlaylistSelectedIndex = comboBox_playlist.SelectedIndex;
                // An index of -1 means no scene is selected. The stored index is still updated,
                // but nothing is loaded or sent.
                if (g_nComboBoxPlaylistSelectedIndex != -1)
                {
                    listBox_mode.SelectedIndex = -1;
                    ReadPictureBoxQueneListArray();
                    // Passes the master machine's IP and the scene index, cast to UInt16, to
                    // SocketSceneUse after the panel has been rebuilt.
                    SocketSceneUse(g_szMasterIp, (UInt16)g_nComboBoxPlaylistSelectedIndex);
                }

            }

        }

        /// <summary>
        /// Rebuilds the panel for the current scene from its 56 packed ints: 14 slots of 4 values.
        /// It resets the HDMI flags, the queue and the visibility of every box, and then refills
        /// them.
        /// </summary>
        private void ReadPictureBoxQueneListArray()
        {
            PictureBox temp = null;
            bHdmi1Flag = bHdmi2Flag = bHdmi3Flag = false;

            PictureBoxQueneList.Clear();
            foreach (PictureBox eachPictureBox in PictureBoxArrays)
            {
                eachPictureBox.Visible = false;
            }
            int value;
            int i;
            // Slot i uses ints i*4 (type, top, height) and i*4+1 (left, width). The other two
            // ints, loop settings and colours, are only read by SaveSceneTxt. A first int of 0
            // marks an empty slot.
            for (i = 0; i < 14; i++)
            {
                Int32 pictureValue = PictureBoxQueneListArray[g_nComboBoxPlaylistSelectedIndex, i * 4 ];
                Int32 pictureValue2 = PictureBoxQueneListArray[g_nComboBoxPlaylistSelectedIndex, i * 4 +1];

                if (pictureValue != 0)
                {
                    // The top 6 bits hold the window type. Bits 13–25 hold Top and bits 0–12
                    // Height. For example, (6<<26)|(100<<13)|50 unpacks to type 6, Top 100, Height
                    // 50.
                    value = (pictureValue >> 26);
                    if (value == 11)
                    {
                        // HDMI in slots 0–11 is the first HDMI box and is queued as "11". Slots 12
                        // and 13 hold the second and third HDMI boxes, map to boxes 12 and 13, and
                        // are never queued; they are shown only through their flags.
                        if (i < 12)
                        {
                            PictureBoxQueneList.AddFirst(value.ToString());
                            bHdmi1Flag = true;
                        }
                        else if (i == 12)
                        {
                            // A type 11 found in slot 12 or 13 is redirected to box 12 or 13 so
                            // that its geometry is not written onto box 11.
                            value = 12;
                            bHdmi2Flag = true;
                        }
                        else if (i == 13)
                        {
                            value = 13;
                            bHdmi3Flag = true;
                        }
                    }
                    else
                    {
                        // AddFirst puts slots read later nearer the front, so the highest filled
                        // slot ends up as the selected window and is drawn on top.
                        PictureBoxQueneList.AddFirst(value.ToString());
                    }
                    temp = PictureBoxArrays[value];
                    temp.Top = (pictureValue & (0x3ffffff)) >> 13;
                    // When g_bZeroIsFullScreenFlag is set, a top of 0 with a height of 0 means
                    // "fill the panel height" rather than a zero-height box. Width is handled the
                    // same way below.
                    if (temp.Top == 0 && g_bZeroIsFullScreenFlag && (pictureValue & (0x1fff)) == 0)
                    {
                        temp.Height = Panel_designmode.Height;
                    }
                    else
                    {
                        temp.Height = pictureValue & (0x1fff);
                    }

                    // The second int holds Left in its upper 16 bits and Width in its lower 16
                    // bits.
                    temp.Left = pictureValue2 >> 16;
                    if (temp.Left == 0 && g_bZeroIsFullScreenFlag && (pictureValue2 & (0xffff)) == 0)
                    {
                        temp.Width = Panel_designmode.Width;
                    }
                    else
                    {
                        temp.Width = pictureValue2 & (0xffff);
                    }
                }
            }

            if (nListViewContextFlag == 0)
            {
                String temppath;
                foreach (ListViewItem eachString in listView_content.Items)
                {
                    // Each content row reads the current scene's stored path for its own row
                    // index. Both columns are cleared first so that rows left over from the
                    // previous scene do not stay.
                    temppath = PictureBoxPlayPathArray[g_nComboBoxPlaylistSelectedIndex, eachString.Index];
                    eachString.SubItems[1].Text = "";
                    eachString.SubItems[2].Text = "";                    
                    if (!String.IsNullOrEmpty(temppath))
                    {
                        // Only rows 0–4 can carry a play-mode prefix. The prefix is shown as a
                        // label in column 2 and stripped before the path is shown; the Substring
                        // lengths 5, 8 and 7 match "loop,", "loopone," and "random,".
                        if (eachString.Index < 5)
                        {
                            if (temppath.StartsWith("loop,"))
                            {
                                eachString.SubItems[2].Text = "目录循环";
                                temppath = temppath.Substring(5);
                            }
                            else if (temppath.StartsWith("loopone,"))
                            {
                                eachString.SubItems[2].Text = "单曲循环";
                                temppath = temppath.Substring(8);

                            }
                            else if (temppath.StartsWith("random,"))
                            {
                                eachString.SubItems[2].Text = "随机播放";
                                temppath = temppath.Substring(7);

                            }
                            else
                            {
                                eachString.SubItems[2].Text = "";
                            }
                        }
                        eachString.SubItems[1].Text = temppath;
                    }
                }
            }

            // Boxes are shown and highlighted only after the queue and geometry are complete,
            // because the show step depends on queue order.
            ShowPictureBoxFromPictureBoxQueneList();
            SetlistBox_modeData(1, false);
        }

        /// <summary>
        /// Walks the queue from its last entry to its first and calls BringToFront on each box, so
        /// entry 0 ends up topmost. Entry 0 is drawn with the selected look and its coordinates go
        /// into the edit boxes; every other box is drawn grey.
        /// </summary>
        private void ShowPictureBoxFromPictureBoxQueneList()
        {
            for (int i = PictureBoxQueneList.Count - 1; i >= 0; i--)
            {
                int nWindowType = Int32.Parse(PictureBoxQueneList.ElementAt(i));
                PictureBox temp1 = null;
                // The single "11" entry stands for every HDMI box whose flag is set. Going from
                // j=3 down to 1 brings box 11 to the front last, so it lies above 12 and 13, and
                // temp1 ends up as the last box that was shown.
                if (PictureBoxQueneList.ElementAt(i).Equals("11"))
                {
                    for (int j = 3; j != 0; j--)
                    {
                        if ((j == 3 && bHdmi3Flag == true) || (j == 2 && bHdmi2Flag == true) || (j == 1 && bHdmi1Flag == true))
                        {
                            if (j == 3)
                            {
                                temp1 = PictureBoxArrays[13];
                            }
                            else if (j == 2)
                            {
                                temp1 = PictureBoxArrays[12];
                            }
                            else if (j == 1)
                            {
                                temp1 = PictureBoxArrays[11];
                            }
                            temp1.Visible = true;
                            temp1.BringToFront();
                            // For HDMI, this per-box styling is overwritten below for temp1, the
                            // last box shown; the other HDMI boxes keep it.
                            if (i == 0)
                            {
                                temp1.BackgroundImage = BitmapArrays[nWindowType * 2];
                                temp1.BackColor = Color.Cyan;
                            }
                            else
                            {
                                temp1.BackgroundImage = BitmapArrays[nWindowType * 2 + 1];
                                temp1.BackColor = Color.Gray;
                            }
                        }
                    }
                }
                else
                {
                    // Ordinary windows map directly from type to box index.
                    temp1 = PictureBoxArrays[nWindowType];
                    temp1.Visible = true;
                    temp1.BringToFront();
                }

                // Entry 0 is the selected window. HDMI uses its own highlighted image and
                // DarkCyan, matching the test in Button_delwindow, which finds the selected HDMI
                // box by that colour.
                if (i == 0)
                {
                    temp1.BackColor = Color.Cyan;
                    if (nWindowType == 11)
                    {
                        temp1.BackgroundImage = Resources.hdmiinsh;
                        temp1.BackColor = Color.DarkCyan;
                    }
                    else
                    {
                        temp1.BackgroundImage = BitmapArrays[nWindowType * 2];
                        temp1.BackColor = Color.Cyan;
                    }

                    // Setting the mode combo to the type keeps the combo in step with the selected
                    // window, as Button_delwindow does with the Tag.
                    comboBox_mode.SelectedIndex = nWindowType;
                    textBox_x.Text = ((Int32)(temp1.Left * fwEditBoxScale)).ToString();
                    textBox_y.Text = ((Int32)(temp1.Top * fhEditBoxScale)).ToString();
                    textBox_w.Text = ((Int32)(temp1.Width * fwEditBoxScale)).ToString();
                    textBox_h.Text = ((Int32)(temp1.Height * fhEditBoxScale)).ToString();
                }
                else
                {
                    temp1.BackgroundImage = BitmapArrays[nWindowType * 2 + 1];
                    temp1.BackColor = Color.Gray;
                }//end else
            }//end for
        }//ShowPictureBoxFromPictureBoxQueneList

        /// <summary>
        /// Adds a scene, up to c_nMaxSceneNum of them. A scene may be added only when the panel has
        /// windows and every existing scene has a window in slot 0.
        /// </summary>
        private void button_newp_Click(object sender, EventArgs e)
        {
            int i = comboBox_playlist.Items.Count;
            if (i >= c_nMaxSceneNum)
            {
                MessageBox.Show("场景个数已经达到" + c_nMaxSceneNum.ToString() +"个的限制！", "提示！");
                return;
            }
            // An empty queue is accepted only to create the very first scene. Selecting it fires
            // the change handler, which loads that scene.
            if (PictureBoxQueneList.Count == 0)
            {
                if (i == 0)
                {
                    comboBox_playlist.Items.Add("场景1");
                    comboBox_playlist.SelectedIndex = 0;
                    return;
                }
                else
                {
                    MessageBox.Show("您还没有给该场景设置窗口！", "提示！");
                    return;
                }

            }
            else
            {
                //判断是否还存在空场景
                for (int j = 0; j < i; j++)
                {
                    // A scene whose first packed int is 0 has no windows. Because slots fill in
                    // order, checking slot 0 is enough.
                    if (PictureBoxQueneListArray[j, 0] == 0)
                    {
                        MessageBox.Show("您还没有给场景" + ((j+1).ToString())+ "设置窗口！", "提示！");
                        return;
                    }
                }
                
                // Scene names are numbered from their position, so the new one is "场景" followed by
                // count+1.
                comboBox_playlist.Items.Add("场景" + (i+1).ToString());
                
                // Setting the stored index before SelectedIndex makes the change handler see no
                // change. It neither reloads nor sends; the blank panel comes from the clearing
                // below.
                g_nComboBoxPlaylistSelectedIndex = i;
                comboBox_playlist.SelectedIndex = i;
            }
            PictureBoxQueneList.Clear();

            foreach (PictureBox eachPictureBox in PictureBoxArrays)
            {
                eachPictureBox.Visible = false;
            }
        }

        /// <summary>
        /// Deletes the selected scene after confirmation. It shifts the later scenes' layout, loop
        /// and path data down one place and then reloads the panel.
        /// </summary>
        private void button_delp_Click(object sender, EventArgs e)
        {
            int i = 0;
            int j = this.comboBox_playlist.SelectedIndex;
            int nComboBoxPlaylistCount = this.comboBox_playlist.Items.Count;
            if (j == -1)
            {
                MessageBox.Show("当前还没有场景！", "提示！");
                return;
            }
            DialogResult dr = MessageBox.Show("您确定需要删除该模板吗？", "警告！", MessageBoxButtons.OKCancel);
            if (dr == DialogResult.OK)
            {
                // A scene at the last allowed index has no later scene, so its 56 layout ints and
                // 28 loop ints are simply zeroed.
                if (j == (c_nMaxSceneNum - 1))
                {
                    for (i = 0; i < 56; i++)
                    {
                        PictureBoxQueneListArray[j, i] = 0;
                    }

                    for (i = 0; i < 28; i++)
                    {
                        PictureBoxQueneLoopArray[j, i] = 0;
                    }
                }
                else if (j < c_nMaxSceneNum)
                {
                    // Every scene from the selected one up to the last takes the next scene's
                    // data. The ternary keeps j+1 inside the arrays and fills the freed last place
                    // with 0, or null for paths.
                    for (j = this.comboBox_playlist.SelectedIndex; j < nComboBoxPlaylistCount; j++)
                    {
                        for (i = 0; i < 56; i++)
                        {
                            PictureBoxQueneListArray[j, i] = (j + 1 < c_nMaxSceneNum) ? PictureBoxQueneListArray[j + 1, i] : 0;
                        }
                    }
                    for (j = this.comboBox_playlist.SelectedIndex; j < nComboBoxPlaylistCount; j++)
                    {
                        for (i = 0; i < 28; i++)
                        {
                            PictureBoxQueneLoopArray[j, i] = (j + 1 < c_nMaxSceneNum) ? PictureBoxQueneLoopArray[j + 1, i] : 0;
                        }
                        for (i = 0; i < 10; i++) { PictureBoxPlayPathArray[j, i] = (j + 1 < c_nMaxSceneNum) ? PictureBoxPlayPathArray[j + 1, i] : null; }
                    }
                }
                // j was reused by the loops, so the selected index is read again before choosing
                // how to update the combo box.
                j = this.comboBox_playlist.SelectedIndex;
                if (j + 1 == nComboBoxPlaylistCount)
                {
                    // When the only scene is deleted, its item is kept. Forcing the handler
                    // reloads index 0, which now holds the shifted data.
                    if (nComboBoxPlaylistCount == 1)
                    {
                        g_nComboBoxPlaylistSelectedIndex = -1;
                        comboBox_playlist_SelectedIndexChanged(this.comboBox_playlist, null);
                    }
                    else
                    {
                        // When the last of several scenes is deleted, its item is removed and the
                        // previous one selected, which fires the handler and loads that scene.
                        this.comboBox_playlist.Items.RemoveAt(nComboBoxPlaylistCount - 1);
                        this.comboBox_playlist.SelectedIndex = j - 1;
                }


                }
                else
                {
                    // For a scene in the middle, the last item is removed because the names are
                    // positional; the data of the later scenes has already moved down. Setting -1
                    // forces a reload of the same index, which now holds what was the next scene.
                    this.comboBox_playlist.Items.RemoveAt(nComboBoxPlaylistCount - 1);
                    g_nComboBoxPlaylistSelectedIndex = -1;
                    comboBox_playlist_SelectedIndexChanged(this.comboBox_playlist, null);
                }
            }
        }

        #region 模式调整控制

        /// <summary>
        /// Switches between the playlist-edit group and the mode-adjust group. The button text and
        /// g_nModeUpAndDownFlag track which one is showing; the flag is set to
        /// c_nModeUpAndDownBackTime on entering adjust mode and to 0 on return.
        /// </summary>
        private void button_up_down_Click(object sender, EventArgs e)
        {
            if (g_nModeUpAndDownFlag == 0)
            {
                GroupBox_editplaylistofmode.Visible = false;
                groupBox_editmodeofmode.Visible = true;
                button_up_down.Text = "返回";
                g_nModeUpAndDownFlag = c_nModeUpAndDownBackTime;
            }
            else
            {
                GroupBox_editplaylistofmode.Visible = true;
                groupBox_editmodeofmode.Visible = false;
                button_up_down.Text = "调整";
                g_nModeUpAndDownFlag = 0;
            }
        }

        private void pictureBox_video_MouseDown(object sender, MouseEventArgs e)
        {
            // A right click selects a window without starting a drag; a left click arms move or
            // resize.
            Boolean bDragFlag = true;
            if (e.Button.Equals(MouseButtons.Right))
            {
                bDragFlag = false;
            }
            // The press point is relative to the box. MouseMove measures its deltas from this
            // point.
            nImageX = e.X;
            nImageY = e.Y;
            bImageMouseDownFlag = bDragFlag;
            // The stretch flag is set by MouseMove while the cursor hovers near the bottom-right
            // corner, so a press there starts a resize. The size at the press is the base for it.
            if (bImageMouseStrenchFlag)
            {
                nImageW = ((PictureBox)sender).Width;
                nImageH = ((PictureBox)sender).Height;
            }
            PanelBringToFrontSetColorAndGetLocate((PictureBox)sender, false, bDragFlag);
            if (PictureBoxQueneList.Count == 0)
            {
                return;
            }
            // After the press is handled, the front queue entry is the window to act on. It takes
            // keyboard focus so that key handling works on it.
            Int32 i = Int32.Parse(PictureBoxQueneList.ElementAt(0));
            PictureBox temp = PictureBoxArrays[i];
            //与键盘同步
            temp.Focus();

            // Types 2–9 are the word and picture windows, the only types with loop settings, so
            // only they show the loop panel.
            if (i >= 2 && i <= 9)
            {
                panel_pictureloopinfo.Visible = true;
                GetLoopSetup();
            }
            else
            {
                panel_pictureloopinfo.Visible = false;
            }
        }

        /// <summary>
        /// Does one of three things: moves or resizes the pressed box inside the design panel, or,
        /// when no button is down, switches the resize cursor on and off near the bottom-right
        /// corner.
        /// </summary>
        private void pictureBox_video_MouseMove(object sender, MouseEventArgs e)
        {
            // A box may not be smaller than 10 px, and the corner hot zone is also 10 px.
            Int32 nMinLengthFlag = 10;
            if (bImageMouseDownFlag == true)
            {
                Int32 w, h;
                if (bImageMouseStrenchFlag == true)
                {
                    // During a resize the box does not move, so e.X is still measured from the
                    // same origin. The new size is the starting size plus the mouse travel since
                    // the press.
                    w = nImageW + e.X - nImageX;
                    h = nImageH + e.Y - nImageY;
                    // Each axis is changed only if the box stays inside the panel and at least 10
                    // px; a rejected axis keeps its old size.
                    if (w + ((PictureBox)sender).Left <= Panel_designmode.Width  && w >= nMinLengthFlag)
                    {
                        ((PictureBox)sender).Width = w;
                    }
                    if (h + ((PictureBox)sender).Top <= Panel_designmode.Height && h >= nMinLengthFlag)
                    {
                        ((PictureBox)sender).Height = h;
                    }
                    textBox_w.Text = ((Int32)(((PictureBox)sender).Width * fwEditBoxScale)).ToString();
                    textBox_h.Text = ((Int32)(((PictureBox)sender).Height * fhEditBoxScale)).ToString();

                }
                else
                {
                    // During a move the box follows the mouse, so e.X - nImageX is the travel
                    // since the last event. For example, pressing at X=20 and moving to X=25
                    // shifts Left by 5.
                    w = ((PictureBox)sender).Left + e.X - nImageX;
                    h = ((PictureBox)sender).Top + e.Y - nImageY;
                    // Each axis moves only while the whole box stays inside the panel, so it stops
                    // at the edge instead of being clipped.
                    if (w >= 0
                        &&
                    (w + ((PictureBox)sender).Width <= Panel_designmode.Width))
                    {
                        ((PictureBox)sender).Left = w;
                    }
                    if (h >= 0 && (h + ((PictureBox)sender).Height <= Panel_designmode.Height))
                    {
                        ((PictureBox)sender).Top = h;
                    }
                    textBox_x.Text = ((Int32)(((PictureBox)sender).Left * fwEditBoxScale)).ToString();
                    textBox_y.Text = ((Int32)(((PictureBox)sender).Top * fhEditBoxScale)).ToString();
                }
                // Any drag or resize marks the scene as changed.
                g_bSceneChangeFlag = true;
            }
            else
            {
                // Hovering in the bottom-right 10×10 area arms a resize. The flag test avoids
                // setting the cursor again on every move.
                if (e.X >= (((PictureBox)sender).Width - nMinLengthFlag) && e.Y >= (((PictureBox)sender).Height - nMinLengthFlag))
                {
                    if (bImageMouseStrenchFlag == false)
                    {
                        ((PictureBox)sender).Cursor = Cursors.SizeNWSE;
                        bImageMouseStrenchFlag = true;
                    }
                }
                else
                {
                    ((PictureBox)sender).Cursor = Cursors.Default;
                    bImageMouseStrenchFlag = false;
                }
            }
        }

        /// <summary>
        /// Ends a move or resize and calls SetlistBox_modeData(0, true). g_nSendMergeSceneFlag is
        /// set to 5, and that value is read outside these methods.
        /// </summary>
        private void pictureBox_video_MouseUp(object sender, MouseEventArgs e)
        {
            bImageMouseDownFlag = false;
            bImageMouseStrenchFlag = false;

            SetlistBox_modeData(0,true);

            g_nSendMergeSceneFlag = 5;
        }
        #endregion

        /// <summary>
        /// Resets the master and selected IPs, the storage name and the merge index, and puts the
        /// room state into error.
        /// </summary>
        private void ClearRoomMachineInfo()
        {
            g_szMasterIp = "";
            g_szSelectedIp = "";
            g_szStorageName = "";

            g_nRoomMachineState = c_nRoomStateError;
            g_nMergeMachineItemIndex = 0;
        }

        /// <summary>
        /// Checks the machines in listView_group for the selected room and sets
        /// g_nRoomMachineState, the master IP and the merge index. label_info shows the first
        /// problem found.
        /// </summary>
        private void GetRoomMachineInfo()
        {
            if (String.IsNullOrEmpty(g_szLastTreeViewMachineGroupSelectStr))
            {
                label_info.Text = "请选择一个包厢！";
                label_info.Visible = true;
                g_nRoomMachineState = c_nRoomStateNoRoom;
                return;
            }
            if (listView_group.Items.Count == 0)
            {
                label_info.Text = "请至少添加一台机器！";
                label_info.Visible = true;
                g_nRoomMachineState = c_nRoomStateNoMachine;
                return;
            }
            // One machine counts only if it is the master. A single non-master row falls through
            // to the error state at the end.
            if (listView_group.Items.Count == 1)
            {
                if (listView_group.Items[0].Text.Equals(c_szMasterMachineStr))
                {
                    label_info.Visible = false;
                    g_szMasterIp = listView_group.Items[0].SubItems[c_nlistView_group_ip_loc].Text;
                    g_szSelectedIp = g_szMasterIp;
                    g_nRoomMachineState = c_nRoomStateOneMasterAssigned;
                    g_nMergeMachineItemIndex = 1;
                    return;
                }
            }
            else if (listView_group.Items.Count == 2)
            {
                // Exactly two rows are always reported as needing the single machine to be set as
                // master.
                label_info.Text = "如果只有一台机器，请直接设为主控！";
                label_info.Visible = true;
                g_nRoomMachineState = c_nRoomStateOneMasterNotAssign;
                return;
            }
            else
            {
                // With three or more rows, every screen from 1 to the number in textBox_screennum
                // needs a row of its own. Text that cannot be parsed counts as machines left
                // unassigned.
                int i = 0;
                String szMachineStr = "";
                int nScreenNum = 0;
                if (!Int32.TryParse(textBox_screennum.Text, out nScreenNum))
                {
                    label_info.Text = "还有未分配的机器，请确认！";
                    label_info.Visible = true;
                    g_nRoomMachineState = c_nRoomStateMasterSonNotAssign;
                    return;
                }
                bool bFoundFlag = false;
                // A screen count of 0 or less skips this check entirely.
                for (i = 1; i <= nScreenNum; i++)
                {
                    bFoundFlag = false;
                    foreach (ListViewItem eachRow in listView_group.Items)
                    {
                        // The master IP is picked up inside the screen loop and looked up again on
                        // each pass.
                        if (eachRow.Text.Equals(c_szMasterMachineStr))
                        {
                            g_szMasterIp = eachRow.SubItems[c_nlistView_group_ip_loc].Text;
                            g_szSelectedIp = g_szMasterIp;
                            break;
                        }
                    }
                    // Screen names are c_szScreenMachineStr followed by a two-digit number; screen
                    // 3 becomes that prefix plus "03".
                    szMachineStr = c_szScreenMachineStr+i.ToString("D2");
                    foreach (ListViewItem eachRow in listView_group.Items)
                    {
                        if (eachRow.Text.Equals(szMachineStr))
                        {
                            bFoundFlag = true;
                            break;
                        }
                    }
                    if (!bFoundFlag)
                    {
                        label_info.Text = "还有未分配的机器，请确认！";
                        label_info.Visible = true;
                        g_nRoomMachineState = c_nRoomStateMasterSonNotAssign;
                        return;
                    }
                }
                // In sync mode the first row's IP is used as master whatever that row is named,
                // and no master row is required.
                if (checkBox_sync.Checked)
                {
                    g_szMasterIp = listView_group.Items[0].SubItems[c_nlistView_group_ip_loc].Text;
                    g_szSelectedIp = g_szMasterIp;
                    label_info.Visible = false;
                    g_nRoomMachineState = c_nRoomStateSync;
                    SetComboboxSyncInfo();
                    return;
                }
                // Without sync a row named as master must exist. The merge index then starts at 1,
                // the first row after row 0.
                bFoundFlag = false;
                foreach (ListViewItem eachRow in listView_group.Items)
                {
                    if (eachRow.Text.Equals(c_szMasterMachineStr))
                    {
                        g_szMasterIp = eachRow.SubItems[c_nlistView_group_ip_loc].Text;
                        g_szSelectedIp = g_szMasterIp;
                        bFoundFlag = true;
                        break;
                    }
                }
                if (!bFoundFlag)
                {
                    label_info.Text = "没有分配主控，请确认！";
                    label_info.Visible = true;
                    g_nRoomMachineState = c_nRoomStateMasterSonNotAssign;
                    return;
                }
                label_info.Visible = false;
                g_nRoomMachineState = c_nRoomStateMasterSonAssigned;
                g_nMergeMachineItemIndex = 1;
                return;

            }
            g_nRoomMachineState = c_nRoomStateError;
        }

        /// <summary>
        /// Returns the IP to target. A single master row returns its IP. Otherwise the groups are
        /// checked like GetRoomMachineInfo, and a failed check returns "" and shows a message.
        /// nFlag 1 or 2 then steps g_nMergeMachineItemIndex backward or forward before the IP of
        /// that row is read.
        /// </summary>
        private String GetSelectIp(int nFlag)
        {
            String szSelectIp = "";
            if (listView_group.Items.Count == 1)
            {
                if (listView_group.Items[0].Text.Equals(c_szMasterMachineStr))
                {
                    szSelectIp = listView_group.Items[0].SubItems[c_nlistView_group_ip_loc].Text;
                }
            }
            else
            {
                int i = 0;
                String szMachineStr = "";
                int nScreenNum = 0;
                if (!Int32.TryParse(textBox_screennum.Text, out nScreenNum))
                {
                    label_info.Text = "还有未分配的机器，请确认！";
                    label_info.Visible = true;
                    return "";
                }
                bool bFoundFlag = false;
                for (i = 1; i <= nScreenNum; i++)
                {
                    szMachineStr = c_szScreenMachineStr + i.ToString("D2");
                    bFoundFlag = false;
                    foreach (ListViewItem eachRow in listView_group.Items)
                    {
                        if (eachRow.Text.Equals(szMachineStr))
                        {
                            bFoundFlag = true;
                            break;
                        }
                    }
                    if (!bFoundFlag)
                    {
                        label_info.Text = "还有未分配的机器，请确认！";
                        label_info.Visible = true;
                        return "";
                    }
                }
                bFoundFlag = false;
                foreach (ListViewItem eachRow in listView_group.Items)
                {
                    if (eachRow.Text.Equals(c_szMasterMachineStr))
                    {
                        bFoundFlag = true;
                        break;
                    }
                }
                if (!bFoundFlag)
                {
                    label_info.Text = "没有分配主控，请确认！";
                    label_info.Visible = true;
                    return "";
                }
                label_info.Visible = false;
                // The index cycles through rows 1 to Count-1 and never lands on row 0. With 4
                // rows, stepping back from 1 gives 0, which wraps to 3; stepping forward from 3
                // gives 4, which equals Count and wraps to 1.
                if (nFlag == 1)
                {
                    g_nMergeMachineItemIndex--;
                    if (g_nMergeMachineItemIndex == 0)
                    {
                        g_nMergeMachineItemIndex = listView_group.Items.Count - 1;
                    }
                }
                else if (nFlag == 2)
                {
                    g_nMergeMachineItemIndex++;
                    if (g_nMergeMachineItemIndex == listView_group.Items.Count)
                    {
                        g_nMergeMachineItemIndex = 1;
                    }
                }
                // Any other nFlag leaves the index unchanged. An index out of range, such as 0
                // after ClearRoomMachineInfo or a stale value after rows were removed, is reset to
                // 1.
                if (g_nMergeMachineItemIndex == 0 || g_nMergeMachineItemIndex >= listView_group.Items.Count)
                {
                    g_nMergeMachineItemIndex = 1;
                }
                szSelectIp = listView_group.Items[g_nMergeMachineItemIndex].SubItems[c_nlistView_group_ip_loc].Text;               
            }
            return szSelectIp;
        }

        #region 模板显示界面拖动
        //窗口移动
        private void Server_MouseDown(object sender, MouseEventArgs e)
        {
            // Dragging the form with the left button holds the cursor at the same place on the
            // form. The offset is the negative click point adjusted by the frame border and
            // caption height, and MouseMove adds it to the screen cursor position.
            formPoint = new Point();
            if (e.Button == MouseButtons.Left)
            {
                int x = -e.X - SystemInformation.FrameBorderSize.Width;
                int y = -e.Y - SystemInformation.CaptionHeight - SystemInformation.FrameBorderSize.Height;
                formPoint = new Point(x, y);
                formMove = true;
            }

        }

        /// <summary>
        /// MousePosition is in screen coordinates, so adding the stored offset gives the new form
        /// Location directly.
        /// </summary>
        private void Server_MouseMove(object sender, MouseEventArgs e)
        {
            if (formMove)
            {
                Point mp = System.Windows.Forms.Control.MousePosition;
                mp.Offset(formPoint.X, formPoint.Y);
                Location = mp;
            }
        }

        private void Server_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                formMove = false;
            }
        }

        #endregion

        /// <summary>
        /// Builds one area field for the scene text: optional loop and colour prefixes followed by
        /// "(x,y,w,h)" in output coordinates. value1 and value2 are a slot's first two packed ints,
        /// with the same layout that ReadPictureBoxQueneListArray unpacks.
        /// </summary>
        private String SetAreaStringFromPictureBoxQueneListArray(int value1, int value2, int value3 = 0, int value4 = 0)
        {
            String szString = "";
            Int32 y = (value1 & (0x3ffffff)) >> 13;
            Int32 h = value1 & (0x1fff);
            Int32 x = value2 >> 16;
            Int32 w = value2 & (0xffff);

            // value3 packs the picture-loop settings. The loop type is in bits 29–30, the
            // interval in bits 20–28, the speed in bits 13–19 and the stay time in bits 4–12. A
            // value3 of zero means no loop settings, and then no "i,p,r,t" prefix is written.
            int nLoopType = (value3 & 0x60000000) >> 29;
            int nIntervalTime = (value3 & 0x1ff00000) >> 20;
            int nSpeed = (value3 & 0x000FE000) >> 13;
            int nStayTime = (value3 & 0x00001FF0) >> 4;

            // value4 packs two 5-bit colour indexes: the text colour in bits 5–9 and the background
            // colour in bits 0–4.
            int nFloatColorValue = (value4 & 0x000003E0) >> 5;
            int nFloatBackColorValue = value4 & 0x0000001F;
            if (value3 != 0)
            {
                // The stored speed is multiplied by 4 before it is written as the "p" field.
                szString = "i" + nIntervalTime + ",p" + (nSpeed * 4) + ",r" + nStayTime + ",t" + nLoopType + ",";
            }
            if (g_bAddFloatBackColor)
            {
                // Colour indexes are 1-based, so entry nFloatColorValue-1 is used. The back index is
                // looked up as it stands and may go up to 17. Indexes outside these ranges add no
                // colour field at all.
                if (value4 != 0 && nFloatColorValue >= 1 && nFloatColorValue <= 16 && nFloatBackColorValue >= 1 && nFloatBackColorValue <= 17)
                {
                    szString += "c" + c_nFloatColor[nFloatColorValue - 1].ToString("x6") + ",b" + c_nFloatColor[nFloatBackColorValue] .ToString("x6")+",";
                }
            }
            else
            {
                if (value4 != 0 && nFloatColorValue >= 1 && nFloatColorValue <= 16)
                {
                    szString += "c" + c_nFloatColor[nFloatColorValue - 1].ToString("x6") + ",";
                }
            }

            // A window that covers exactly the whole design panel is written as "(0,0,0,0)"
            // instead of its real size.
            if (x == 0 && y == 0 && w == Panel_designmode.Width && h == Panel_designmode.Height)
            {
                szString += "(0,0,0,0)";
            }
            else
            {
                // The other areas are converted from panel pixels with fwScale and fhScale. For
                // example, x=100 with fwScale 2.0 is written as 200.
                szString += "(" + ((int)(x * fwScale)).ToString() +
                            "," + ((int)(y * fhScale)).ToString() +
                            "," + ((int)(w * fwScale)).ToString() +
                            "," + ((int)(h * fhScale)).ToString() + ")";
            }
            return szString;
        }
        /// <summary>
        /// Builds a text description of the scene at nInputIndex from its packed slots, with
        /// entries like "word1:z3,...(x,y,w,h)" joined by ";". An index outside 0 to
        /// c_nMaxSceneNum-1 returns "".
        /// </summary>
        private string SaveSceneTxt(int nInputIndex)
        {
            if (nInputIndex < 0 || nInputIndex >= c_nMaxSceneNum)
            {
                return "";
            }
            String szSceneString = "";
            String temppath = "";
            int i; int value;
            Int32 value1 = 0;
            Int32 value2 = 0;
            Int32 value3 = 0;
            Int32 value4 = 0;
            Int32 nSeparatorFlag = 0;

            Int32 nZIndexFlag = 0;
            // Only slots 0–11 hold listed windows; slots 12 and 13 are read as extra HDMI areas.
            // The first empty slot ends the scan, so later slots are not written.
            for (i = 0; i < 12; i++)
            {
                // The z value is the slot index, capped at 8, so slots 8–11 all get z8.
                if (i >= 8)
                {
                    nZIndexFlag = 8;
                }
                else
                {
                    nZIndexFlag = i;
                }
                value1 = PictureBoxQueneListArray[nInputIndex, i * 4];
                value2 = PictureBoxQueneListArray[nInputIndex, i * 4 + 1];
                value3 = PictureBoxQueneListArray[nInputIndex, i * 4 + 2];
                value4 = PictureBoxQueneListArray[nInputIndex, i * 4 + 3];
                if (value1 == 0)
                {
                    break;

                }
                else
                {
                    value = value1 >> 26;
                    // Types 0–10 are written as player, word, picture and time entries. Type 11
                    // writes HDMI with up to three areas. Any other type writes nothing and adds
                    // no separator.
                    switch (value)
                    {
                         case 0:
                        case 1:
                        case 2:
                        case 3:
                        case 4:
                        case 5:
                        case 6:
                        case 7:
                        case 8:
                        case 9:
                        case 10:
                            // nSeparatorFlag adds ";" before every entry except the first one
                            // written.
                            if (nSeparatorFlag != 0)
                            {
                                szSceneString += ";";
                            }
                            nSeparatorFlag = 1;


                            if (value == 0 || value == 1)
                            {
                                Int32 nVideoIndex = value;

                                szSceneString += "player" + nVideoIndex + ":z" + nZIndexFlag + ",";

                                //与之前的程序兼容，如果场景没有分开时，一直使用0号场景文件的路径。

                                Int32 ncomboBoxPlaylistSelectedIndex = comboBox_playlist.SelectedIndex;
                                if (!bDifferentiateSceneFlag)
                                {
                                    ncomboBoxPlaylistSelectedIndex = 0;
                                }

                                // The path is looked up under the combo box's selected scene, or
                                // scene 0, and not under nInputIndex. An "f" field is added only
                                // when a path exists.
                                temppath = this.VideoShapePathArray[ncomboBoxPlaylistSelectedIndex, nVideoIndex];

                                if (!String.IsNullOrEmpty(temppath))
                                {
                                    szSceneString += "f" + nVideoIndex + ",";
                                }

                                szSceneString += SetAreaStringFromPictureBoxQueneListArray(value1, value2);
                            }
                            else if (value >= 2 && value <= 5)
                            {
                                // Word windows are numbered 0–3 from types 2–5 and pass both the
                                // loop and colour ints. Picture windows, from types 6–9, pass only
                                // the loop int, so they get no colour field.
                                szSceneString += "word" + (value - 2) + ":z" + nZIndexFlag + ","
                                    + SetAreaStringFromPictureBoxQueneListArray(value1, value2, value3, value4);
                            }
                            else if (value >= 6 && value <= 9)
                            {
                                szSceneString += "picture" + (value - 6) + ":z" + nZIndexFlag + ","
                                    + SetAreaStringFromPictureBoxQueneListArray(value1, value2, value3);
                            }
                            else if (value == 10)
                            {
                                szSceneString += "time" + ":z" + nZIndexFlag + ","
                                    + SetAreaStringFromPictureBoxQueneListArray(value1, value2);
                            }


                            break;
                        case 11:
                            if (nSeparatorFlag != 0)
                            {
                                szSceneString += ";";
                            }
                            nSeparatorFlag = 1;

                            // The HDMI path is checked at column 2 of the same path table the
                            // players use.
                            szSceneString += "HdmiIn" + ":z" + nZIndexFlag + ",";

                            // The HDMI path is read like the video paths above: from scene 0 when
                            // scenes are not kept apart, otherwise from the selected scene.
                            if (!String.IsNullOrEmpty(VideoShapePathArray[bDifferentiateSceneFlag ? comboBox_playlist.SelectedIndex : 0, 2]))
                            {
                                szSceneString += "f" + 2 + ",";
                            }

                            szSceneString += SetAreaStringFromPictureBoxQueneListArray(value1, value2);

                            // Slots 12 and 13 start at ints 48 and 52. Their areas are appended to
                            // this entry with a comma, and the third is read only when the second
                            // exists.
                            value1 = PictureBoxQueneListArray[nInputIndex, 48];
                            value2 = PictureBoxQueneListArray[nInputIndex, 49];
                            if (value1 != 0)
                            {                                
                                szSceneString += "," + SetAreaStringFromPictureBoxQueneListArray(value1, value2);

                                value1 = PictureBoxQueneListArray[nInputIndex, 52];
                                value2 = PictureBoxQueneListArray[nInputIndex, 53];
                                if (value1 != 0)
                                {
                                    szSceneString += "," + SetAreaStringFromPictureBoxQueneListArray(value1, value2);
                                }
                            }
                            break;
                    }//end switch
                }//end else value != 0
            }
            return szSceneString;
        }

    }
}
