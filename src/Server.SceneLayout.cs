/*
 * Loads a scene layout from merged text into the server form, and keeps the form's window preview
 * boxes, their front-to-back order and the packed layout numbers in step. SetDataFromMergeTxt
 * reads the text through ReadConfigString and restores several things: the start scene, the loop
 * settings, the QR code box, the packed geometry and text settings of every scene in
 * PictureBoxQueneListArray, the playlist combo box and the content list view.
 * PanelBringToFrontSetColorAndGetLocate reorders PictureBoxQueneList, a front-first list of window
 * type numbers kept as strings, and restyles and restacks the boxes to match. It then calls
 * SetlistBox_modeData, which rebuilds the mode list box and repacks the selected scene's row from
 * the live box positions. Button_newwindow_Click shows a new box and sends it through that same
 * path, so the list, the boxes and the packed row change together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using server.Properties;

namespace server
{
	public partial class Server : System.Windows.Forms.Form
	{

        #region 入口函数

        /***********************************************入口函数**********************************************/

        private void SetDataFromMergeTxt(Object oContentStr, bool bReadInThreadFlag = true)
        {
            // The content arrives as an object and is cast to string. When bReadInThreadFlag is
            // true, every control write goes through Invoke, which runs it on the form's thread
            // and waits for it. When it is false the controls are written directly, so that form
            // of the call has to come from the form's own thread.
            string szContentString = (string)oContentStr;
            string szTempString = "";

            // Holds the "global" value of the scene section first, then each "sceneN" entry in
            // turn.
            string szSceneToggleString = "";

            string szSceneString = "(scene,";
            string szSceneStyleString = "(scene-style,";

            string[] szContntArray = null;
            // nSceneNum stays -1 until a scene number is parsed. nCount is left equal to the
            // number of scenes read and is checked against nSceneNum after the scene loop.
            int nSceneNum = -1;
            int nStaticTime = -1;
            int nCount = 0;

            // Key names indexed by window type number: 0-1 video, 2-5 word, 6-9 picture, 10 time
            // and 11 HdmiIn. The index found in this table is the type stored in the top bits of
            // each packed word, and the first ten names are also the keys of the per-scene play
            // paths.
            string[] szPictureBoxContnt = new string[12]{"player0", "player1",                                         //视频
                                                              "word0", "word1", "word2", "word3",                       //文字
                                                              "picture0", "picture1", "picture2", "picture3",           //图片
                                                              "time",                                                   //时间
                                                              "HdmiIn"};                                                //Hdmi输入

            /************1.读[first]***************/

            szTempString = ReadConfigString(szContentString, "first", "scene", "0");
            // An empty first/scene value ends the load before any control or array is touched.
            if (string.IsNullOrEmpty(szTempString) == true) return;
            // Two forms are accepted. One is a bracketed "(scene,...)" value that may also carry a
            // "(scene-style,...)" block; the other is a bare number, handled in the else branch.
            if (szTempString.StartsWith(szSceneString))
            {
                int index;
                // The full string is kept because szTempString is cut down next, while the
                // scene-style block is searched for in the original.
                string szFirstString = szTempString;

                // Example: "(scene,2-4,5)(scene-style,i30)" loses its prefix here and is cut at
                // the first ")" to "2-4,5", which is shown whole in the loop scene box. It is then
                // cut at "," to "2-4" and at "-" to "2", so nSceneNum becomes 2.
                szTempString = szTempString.Substring(szSceneString.Length);
                index = szTempString.IndexOf(")");
                // Without a closing bracket the scene part is skipped and nSceneNum stays -1, but
                // the scene-style block is still read.
                if (index != -1)
                {
                    szTempString = szTempString.Substring(0, index);

                    // The loop scene box gets the whole bracket contents before they are reduced
                    // to the first number.
                    if (bReadInThreadFlag == true)
                        this.Invoke(new MethodInvoker(() =>textBox_fenrito_loop_scene.Text = szTempString));
                    else
                        textBox_fenrito_loop_scene.Text = szTempString;

                    index = szTempString.IndexOf(",");
                    if (index != -1)
                        szTempString = szTempString.Substring(0, index);
                    index = szTempString.IndexOf("-");
                    if (index != -1)
                        szTempString = szTempString.Substring(0, index);
                    // The scene number indexes a scene row, so it must parse and lie from 0 to
                    // c_nMaxSceneNum - 1. Otherwise a warning is shown and nothing more is loaded.
                    if (int.TryParse(szTempString, out nSceneNum) == false || (nSceneNum < 0 || nSceneNum >= c_nMaxSceneNum))
                    {
                        MessageBox.Show("上一次生成的merge_scene.txt文件有误！", "提示！");
                        return;
                    }
                }
                // The style block is searched for in the saved full string, so it may sit before
                // or after the scene block.
                index = szFirstString.IndexOf(szSceneStyleString);
                if (index != -1)
                {
                    string[] szTempStringArray;

                    // With the example above, this leaves "i30)", then "i30", which splits on
                    // commas into the single token "i30".
                    szTempString = szFirstString.Substring(index + szSceneStyleString.Length);
                    index = szTempString.IndexOf(")");
                    if (index != -1)
                    {
                        szTempString = szTempString.Substring(0, index);
                        szTempStringArray = szTempString.Split(',');

                        foreach (string szTempStringSplit in szTempStringArray)
                        {
                            string szTempStringSplit1;

                            szTempStringSplit1 = szTempStringSplit;
                            // Only the first token starting with "i" is used. Its number is the
                            // loop time and must parse and be at least 10, the limit the save
                            // button checks, so "i10" is accepted and "i9" is rejected.
                            if (szTempStringSplit1.StartsWith("i"))
                            {
                                if (int.TryParse(szTempStringSplit1.Substring(1), out nStaticTime) == false
                                    || nStaticTime < 10)
                                {
                                    MessageBox.Show("上一次生成的merge_scene.txt文件有误！", "提示！");
                                    return;
                                }
                                if (bReadInThreadFlag == true)
                                    this.Invoke(new MethodInvoker(() => textBox_fenrito_loop_time.Text = szTempStringSplit1.Substring(1)));
                                else
                                    textBox_fenrito_loop_time.Text = szTempStringSplit1.Substring(1);

                                break;
                            }
                        }
                    }
                }
            }
            else
            {
                // In the bare form, a value that does not parse leaves nSceneNum at 0, since
                // TryParse writes 0 on failure. It therefore passes the range test and selects the
                // first scene, while a parsed number out of range is refused.
                int.TryParse(szTempString, out nSceneNum);
                if (nSceneNum < 0 || nSceneNum >= c_nMaxSceneNum)
                {
                    MessageBox.Show("上一次生成的merge_scene.txt文件有误！", "提示！");
                    return;
                }
            }

            /************2.读scene数据***************/

            szSceneToggleString = ReadConfigString(szContentString, "scene", "global", "");

            // The "global" key of the scene section describes the QR code box. The box is hidden
            // first. When the value starts with "QRCode:" and SpriteArea returns nonzero, the box
            // takes the nSpriteLeft, nSpriteTop, nSpriteWidth and nSpriteHeight values read right
            // after that call, and the clear button is shown. In every other case the button
            // offers to set a code and the clear button is hidden.
            if (bReadInThreadFlag == true)
                this.Invoke(new MethodInvoker(() =>
                {
                    pictureBox_erweima.Visible = false;
                    if (szSceneToggleString.StartsWith("QRCode:"))
                    {
                        if (SpriteArea(szSceneToggleString) == 0)
                        {
                            button_erweima.Text = "设置二维码";
                            button_clearerweima.Visible = false;
                        }
                        else
                        {
                            pictureBox_erweima.Left = nSpriteLeft;
                            pictureBox_erweima.Top = nSpriteTop;
                            pictureBox_erweima.Width = nSpriteWidth;
                            pictureBox_erweima.Height = nSpriteHeight;
                            button_erweima.Text = "显示二维码";
                            button_clearerweima.Visible = true;
                        }
                    }
                    else
                    {
                        button_erweima.Text = "设置二维码";
                        button_clearerweima.Visible = false;
                    }
                }));
            else
            {
                // This branch mirrors the Invoke branch above for callers already on the form's
                // thread, so a change to one belongs in the other too.
                pictureBox_erweima.Visible = false;
                if (szSceneToggleString.StartsWith("QRCode:"))
                {
                    if (SpriteArea(szSceneToggleString) == 0)
                    {
                        button_erweima.Text = "设置二维码";
                        button_clearerweima.Visible = false;
                    }
                    else
                    {
                        pictureBox_erweima.Left = nSpriteLeft;
                        pictureBox_erweima.Top = nSpriteTop;
                        pictureBox_erweima.Width = nSpriteWidth;
                        pictureBox_erweima.Height = nSpriteHeight;
                        button_erweima.Text = "显示二维码";
                        button_clearerweima.Visible = true;
                    }
                }
                else
                {
                    button_erweima.Text = "设置二维码";
                    button_clearerweima.Visible = false;
                }
            }

            // Reads "scene0", "scene1" and so on from the scene section until a value is empty or
            // c_nMaxSceneNum is reached. Scene n fills row n of PictureBoxQueneListArray, and
            // afterwards nCount is the number of scenes found.
            for (nCount = 0; nCount < c_nMaxSceneNum; nCount++)
            {
                szSceneToggleString = ReadConfigString(szContentString, "scene", "scene" + (nCount).ToString(), "");
                if (string.IsNullOrEmpty(szSceneToggleString) == true) break;

                // Each scene value is a ';'-separated list of "name:area..." entries. It goes
                // through SortArrayHandle and is split again, so the entry index i used for the
                // slots below follows the order that SortArrayHandle returns.
                szContntArray = szSceneToggleString.Split(';');
                szSceneToggleString = SortArrayHandle(szContntArray);
                szContntArray = szSceneToggleString.Split(';');

                for (int i = 0; i < szContntArray.Length; i++)
                {
                    int nIndex;

                    nIndex = szContntArray[i].IndexOf(":");
                    if (nIndex != -1)
                    {
                        // An entry is used only if it has a non-empty name before ':' and
                        // SpriteArea returns nonzero for it. The nSprite fields are read after
                        // that call, so the call must come before the packing below.
                        if (string.IsNullOrEmpty(szContntArray[i].Substring(0, nIndex)) == false
                            && SpriteArea(szContntArray[i]) != 0)
                        {
                            int c;

                            // The name is matched against the key table to get the type number c.
                            // A name not in the table writes nothing.
                            for (c = 0; c < szPictureBoxContnt.Length; c++)
                            {
                                if (szContntArray[i].Substring(0, nIndex).Equals(szPictureBoxContnt[c]))
                                {

                                    // Entry i takes slots 4i to 4i+3. The first word packs the
                                    // type from bit 26 up, the top in bits 13-25 and the height in
                                    // bits 0-12; the second packs the left in the high 16 bits and
                                    // the width in the low 16. Example: type 6, top 100 and height
                                    // 90 give 402653184 + 819200 + 90 = 403472474; left 447 and
                                    // width 250 give 29294592 + 250 = 29294842. The fields stay
                                    // apart only while top and height are below 8192 and width is
                                    // below 65536.
                                    PictureBoxQueneListArray[nCount, i * 4] = ((c << 26) | (nSpriteTop << 13) | nSpriteHeight);
                                    PictureBoxQueneListArray[nCount, i * 4 + 1] = ((nSpriteLeft << 16) | nSpriteWidth);

                                    // An HdmiIn entry can carry up to three areas one after
                                    // another. The text after position nSpriteAreaEndLoc is parsed
                                    // for the second and third boxes, which go to the fixed
                                    // entries 12 (slots 48-49) and 13 (slots 52-53). When an area
                                    // is not found, the break leaves the type loop and those slots
                                    // are not written.
                                    if (szContntArray[i].Substring(0, nIndex).Equals(szPictureBoxContnt[c]) == true
                                        && szContntArray[i].Substring(0, nIndex).Equals("HdmiIn") == true)
                                    {
                                        string szSceneContnt;

                                        szSceneContnt = szContntArray[i].Substring(nSpriteAreaEndLoc + 1);
                                        if (SpriteArea(szSceneContnt) == 0) break;

                                        PictureBoxQueneListArray[nCount, 48] = ((c << 26) | (nSpriteTop << 13) | nSpriteHeight);
                                        PictureBoxQueneListArray[nCount, 49] = ((nSpriteLeft << 16) | nSpriteWidth);

                                        szSceneContnt = szSceneContnt.Substring(nSpriteAreaEndLoc + 1);
                                        if (SpriteArea(szSceneContnt) == 0) break;

                                        PictureBoxQueneListArray[nCount, 52] = ((c << 26) | (nSpriteTop << 13) | nSpriteHeight);
                                        PictureBoxQueneListArray[nCount, 53] = ((nSpriteLeft << 16) | nSpriteWidth);
                                    }
                                    else if (c >= 2 && c <= 9)
                                    {
                                        PictureBoxQueneListArray[nCount, i * 4 + 2] = ((nSpriteType << 29) | (nSpriteIntervalTime << 20) | (nSpriteSpeed << 13) | (nSpriteStayTime << 4));
                                        PictureBoxQueneListArray[nCount, i * 4 + 3] = ((nSpriteColor << 5) | nSpriteBackColor);
                                        // The same two settings words are kept per type at 2c and
                                        // 2c+1 in PictureBoxQueneLoopArray, where
                                        // SetlistBox_modeData picks them up again when it repacks
                                        // a row.
                                        PictureBoxQueneLoopArray[nCount, c * 2 + 0] = PictureBoxQueneListArray[nCount, i * 4 + 2];
                                        PictureBoxQueneLoopArray[nCount, c * 2 + 1] = PictureBoxQueneListArray[nCount, i * 4 + 3];
                                    }

                                    break;
                                }
                            }
                        }
                    }
                }
            }
            // The start scene must be one of the scenes read. A nSceneNum at or past nCount stops
            // the load here, after the rows were filled but before the playlist and paths are set.
            if (nSceneNum >= nCount)
            {
                MessageBox.Show("上一次生成的merge_scene.txt文件有误！", "提示！");
                return;
            }

            // Adds one playlist item per scene read, numbered from 1, then selects the start
            // scene.
            if (bReadInThreadFlag == true)
                this.Invoke(new MethodInvoker(() =>
                {
                    int nSceneCount;

                    for (nSceneCount = 0; nSceneCount < nCount; nSceneCount++)
                    {
                        comboBox_playlist.Items.Add("场景" + (nSceneCount + 1).ToString());
                    }
                    comboBox_playlist.SelectedIndex = nSceneNum;
                }));
            else
            {
                int nSceneCount;

                for (nSceneCount = 0; nSceneCount < nCount; nSceneCount++)
                {
                    comboBox_playlist.Items.Add("场景" + (nSceneCount + 1).ToString());
                }
                comboBox_playlist.SelectedIndex = nSceneNum;
            }

            // For each scene, the first ten keys (player0 to picture3) of the section "scene" plus
            // the scene number give the play path of that window, stored at the window's type
            // index.
            for (int nSceneCount = 0; nSceneCount < nCount; nSceneCount++)
            {
                for (int i = 0; i < 10; i++)
                {
                    PictureBoxPlayPathArray[nSceneCount, i] = ReadConfigString(szContentString, "scene" + nSceneCount.ToString(), 
                        szPictureBoxContnt[i], "");
                }

                // For the first five keys (player0, player1, word0 to word2), a value that is only
                // a mode prefix with no path after it, such as "loop,", is cleared to empty.
                for (int i = 0; i < 5; i++)
                {
                    if (PictureBoxPlayPathArray[nSceneCount, i].Equals("loop,")
                        || PictureBoxPlayPathArray[nSceneCount, i].Equals("loopone,")
                        || PictureBoxPlayPathArray[nSceneCount, i].Equals("random,"))
                    {
                        PictureBoxPlayPathArray[nSceneCount, i] = "";
                    }
                }

            }
            // The content list view is refreshed only while nListViewContextFlag is 0. It shows
            // the paths of the scene in g_nComboBoxPlaylistSelectedIndex, matched to rows by item
            // index, so the list may hold at most ten rows.
            if (nListViewContextFlag == 0)
            {
                if (bReadInThreadFlag == true)
                    this.Invoke(new MethodInvoker(()=>
                        {
                            foreach (ListViewItem itemsContnt in listView_content.Items)
                            {
                                string szSubItemContntString = PictureBoxPlayPathArray[g_nComboBoxPlaylistSelectedIndex, itemsContnt.Index];

                                itemsContnt.SubItems[1].Text = "";
                                itemsContnt.SubItems[2].Text = "";
                                // Both columns are cleared first, so a row with no path ends up
                                // blank.
                                if (string.IsNullOrEmpty(szSubItemContntString) == true) continue;

                                // For the first five rows, a mode prefix is cut off and named in
                                // column 2; "loop," is 5 characters, "loopone," is 8 and "random,"
                                // is 7. For example, "random,a.mp4" shows "a.mp4" with 随机播放. Rows
                                // 5 and up show their value unchanged.
                                if (itemsContnt.Index < 5)
                                {
                                    if (szSubItemContntString.StartsWith("loop,"))
                                    {
                                        itemsContnt.SubItems[2].Text = "目录循环";
                                        szSubItemContntString = szSubItemContntString.Substring(5);
                                    }
                                    else if (szSubItemContntString.StartsWith("loopone,"))
                                    {
                                        itemsContnt.SubItems[2].Text = "单曲循环";
                                        szSubItemContntString = szSubItemContntString.Substring(8);
                                    }
                                    else if (szSubItemContntString.StartsWith("random,"))
                                    {
                                        itemsContnt.SubItems[2].Text = "随机播放";
                                        szSubItemContntString = szSubItemContntString.Substring(7);
                                    }
                                    else
                                    {
                                        itemsContnt.SubItems[2].Text = "";
                                    }
                                }

                                itemsContnt.SubItems[1].Text = szSubItemContntString;
                            }
                        }));
                else
                {
                    // Same refresh as the Invoke branch above, for callers already on the form's
                    // thread.
                    foreach (ListViewItem itemsContnt in listView_content.Items)
                    {
                        string szSubItemContntString = PictureBoxPlayPathArray[g_nComboBoxPlaylistSelectedIndex, itemsContnt.Index];

                        itemsContnt.SubItems[1].Text = "";
                        itemsContnt.SubItems[2].Text = "";
                        if (string.IsNullOrEmpty(szSubItemContntString) == true) continue;

                        if (itemsContnt.Index < 5)
                        {
                            if (szSubItemContntString.StartsWith("loop,"))
                            {
                                itemsContnt.SubItems[2].Text = "目录循环";
                                szSubItemContntString = szSubItemContntString.Substring(5);
                            }
                            else if (szSubItemContntString.StartsWith("loopone,"))
                            {
                                itemsContnt.SubItems[2].Text = "单曲循环";
                                szSubItemContntString = szSubItemContntString.Substring(8);
                            }
                            else if (szSubItemContntString.StartsWith("random,"))
                            {
                                itemsContnt.SubItems[2].Text = "随机播放";
                                szSubItemContntString = szSubItemContntString.Substring(7);
                            }
                            else
                            {
                                itemsContnt.SubItems[2].Text = "";
                            }
                        }

                        itemsContnt.SubItems[1].Text = szSubItemContntString;
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds listBox_mode from PictureBoxQueneList, front element first, using typearrayc to
        /// turn each type number into its display text. The previous selection is kept when its
        /// index still exists.
        /// </summary>
        private void SetlistBox_modeData(int nChangeItemsCheckedFlag, bool bSetPictureBoxQueneListArrayFlag=true)
		{
			int nCount =0;
            int nIndex = listBox_mode.SelectedIndex;            

            listBox_mode.Items.Clear();

            if (PictureBoxQueneList.Count != 0)
            {
                for (nCount = 0; nCount < PictureBoxQueneList.Count; nCount++)
                {
                    listBox_mode.Items.Add(typearrayc[int.Parse(PictureBoxQueneList.ElementAt(nCount))]);
                }
                // A selection past the new end becomes -1 and is not restored.
                if (nIndex >= listBox_mode.Items.Count)
                    nIndex = -1;
                if (nIndex != -1)
                    listBox_mode.SelectedIndex = nIndex;

                // A nonzero flag ticks the list view row of the front element. This happens only
                // for types below 10, the rows that hold play paths, and only while
                // nListViewContextFlag is 0.
                if (nChangeItemsCheckedFlag != 0)
                {
                    nCount = int.Parse(PictureBoxQueneList.ElementAt(0));

                    if (nListViewContextFlag == 0 
                        && nCount < 10)
                    {
                        listView_content.Items[nCount].Checked = true;
                    }
                }   // if (nChangeItemsCheckedFlag != 0)
            }   // if (PictureBoxQueneList.Count != 0)
                
            // The rest repacks the selected scene's row of PictureBoxQueneListArray from the
            // current box positions. It therefore has to run after any move, resize or reorder of
            // the boxes; passing false only refreshes the list box.
            if (bSetPictureBoxQueneListArrayFlag == true)
            {
                // When no scene exists yet but a window does, a first scene "场景1" is created and
                // selected so that the row has an index.
                if (comboBox_playlist.Items.Count == 0 && PictureBoxQueneList.Count != 0)
                {
                    comboBox_playlist.Items.Add("场景1");
                    g_nComboBoxPlaylistSelectedIndex = 0;
                    comboBox_playlist.SelectedIndex = 0;
                }

                int nComboBoxPlaylistSelectedIndex = comboBox_playlist.SelectedIndex;
                if (nComboBoxPlaylistSelectedIndex != -1)
                {
                    // All 56 slots (14 entries of 4) are zeroed first, so a removed window leaves
                    // no data behind.
                    for (nCount = 0; nCount < 56; nCount++)
                    {
                        PictureBoxQueneListArray[nComboBoxPlaylistSelectedIndex, nCount] = 0;
                    }

                    // Repacking happens only for 1 to 13 list elements; with 14 or more, the row
                    // stays zeroed. The list is read from its last element to its first, so entry
                    // 0 is the back-most window. For example, the list "6","0" with 6 in front
                    // gives entry 0 type 0 and entry 1 type 6.
                    if (PictureBoxQueneList.Count != 0 && PictureBoxQueneList.Count < 14)
                    {
                        int nType = -1;
                        PictureBox picture = null;
                        for (nCount = 0; nCount < PictureBoxQueneList.Count; nCount++)
                        {
                            int nTempIndex;

                            nType = int.Parse(PictureBoxQueneList.ElementAt(PictureBoxQueneList.Count - nCount - 1));
                            // The HdmiIn type is a single list element for all HDMI boxes. The
                            // visible boxes, in PictureBoxHdmiInArrays order, fill this entry,
                            // then slots 48-49, then slots 52-53, using the same packing as
                            // SetDataFromMergeTxt.
                            if (PictureBoxQueneList.ElementAt(PictureBoxQueneList.Count - nCount - 1).Equals("11") == true)
                            {
                                nTempIndex = 0;
                                foreach (PictureBox temp in PictureBoxHdmiInArrays)
                                {
                                    if (temp.Visible == true)
                                    {
                                        nTempIndex++;
                                        if (nTempIndex == 1)
                                        {
                                            PictureBoxQueneListArray[nComboBoxPlaylistSelectedIndex, nCount * 4] = ((nType << 26) | (temp.Top << 13) | temp.Height);
                                            PictureBoxQueneListArray[nComboBoxPlaylistSelectedIndex, nCount * 4 + 1] = ((temp.Left << 16) | temp.Width);
                                        }
                                        else if (nTempIndex == 2)
                                        {
                                            PictureBoxQueneListArray[nComboBoxPlaylistSelectedIndex, 48] = ((nType << 26) | (temp.Top << 13) | temp.Height);
                                            PictureBoxQueneListArray[nComboBoxPlaylistSelectedIndex, 49] = ((temp.Left << 16) | temp.Width);
                                        }
                                        else if (nTempIndex == 3)
                                        {
                                            PictureBoxQueneListArray[nComboBoxPlaylistSelectedIndex, 52] = ((nType << 26) | (temp.Top << 13) | temp.Height);
                                            PictureBoxQueneListArray[nComboBoxPlaylistSelectedIndex, 53] = ((temp.Left << 16) | temp.Width);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Other types take their box from PictureBoxArrays by type number
                                // and pack its live Top, Height, Left and Width.
                                picture = PictureBoxArrays[nType];
                                PictureBoxQueneListArray[nComboBoxPlaylistSelectedIndex, nCount * 4] = ((nType << 26) | (picture.Top << 13) | picture.Height);
                                PictureBoxQueneListArray[nComboBoxPlaylistSelectedIndex, nCount * 4 + 1] = ((picture.Left << 16) | picture.Width);

                                // For word and picture types, the settings words saved at 2·type
                                // and 2·type+1 in PictureBoxQueneLoopArray are copied into the
                                // first entry whose type bits (the word shifted right by 26)
                                // match.
                                if (nType >= 2 && nType <= 9)
                                {
                                    for (nCount = 0; nCount < 14; nCount++)
                                    {
                                        if ((PictureBoxQueneListArray[nComboBoxPlaylistSelectedIndex, nCount * 4] >> 26) == nType)
                                        {
                                            PictureBoxQueneListArray[nComboBoxPlaylistSelectedIndex, nCount * 4 + 2] = PictureBoxQueneLoopArray[nComboBoxPlaylistSelectedIndex, nType * 2];
                                            PictureBoxQueneListArray[nComboBoxPlaylistSelectedIndex, nCount * 4 + 3] = PictureBoxQueneLoopArray[nComboBoxPlaylistSelectedIndex, nType * 2 + 1];
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }   // if (PictureBoxQueneList.Count != 0) 
                }   // if (nComboBoxPlaylistSelectedIndex != -1)
            }
            
		}

        /// <summary>
        /// Reorders PictureBoxQueneList around the clicked box and restyles the boxes to match. The
        /// front box gets Cyan with its even BitmapArrays image (type·2), a box pushed behind gets
        /// Gray with the odd image (type·2+1), and HDMI boxes are styled as a group, with the
        /// active one in DarkCyan. frontflag chooses between moving to the front and moving to the
        /// back; addnumflag true means the tag is not yet listed and is simply added.
        /// </summary>
        private void PanelBringToFrontSetColorAndGetLocate(PictureBox InputSender, bool addnumflag, bool frontflag)
        {
            PictureBox sender = InputSender;
            // A box tagged 14 skips all reordering and restyling. It only gets its geometry shown
            // below, with no list box refresh.
            if (Convert.ToInt32(InputSender.Tag) != 14)
            {

                if (frontflag == true)  /*前排*/
                {
                    // With addnumflag false the tag is already listed. If it is already in front,
                    // only the HDMI highlight and the edit boxes are refreshed and the method
                    // returns without setting g_bSceneChangeFlag. Otherwise the old element is
                    // removed so that AddFirst does not list it twice.
                    if (!addnumflag)
                    {
                        if (PictureBoxQueneList.ElementAt(0).Equals((string)InputSender.Tag))
                        {
                            // For HdmiIn, the DarkCyan mark moves from whichever box in
                            // PictureBoxArrays has it to the clicked box, which is also raised.
                            if (Convert.ToInt32(InputSender.Tag) == 11)
                            {
                                InputSender.BackgroundImage = BitmapArrays[11 * 2];
                                foreach (PictureBox temp in PictureBoxArrays)
                                {
                                    if (temp.BackColor == Color.DarkCyan)
                                    {
                                        temp.BackgroundImage = server.Properties.Resources.hdmiins;
                                        temp.BackColor = Color.Cyan;
                                        break;
                                    }
                                }
                                InputSender.BackgroundImage = Resources.hdmiinsh;
                                InputSender.BackColor = Color.DarkCyan;
                                InputSender.BringToFront();
                            }
                            // Same scaled and truncated display as at the end of the method.
                            textBox_x.Text = ((int)(InputSender.Left * fwEditBoxScale)).ToString();
                            textBox_y.Text = ((int)(InputSender.Top * fhEditBoxScale)).ToString();
                            textBox_w.Text = ((int)(InputSender.Width * fwEditBoxScale)).ToString();
                            textBox_h.Text = ((int)(InputSender.Height * fhEditBoxScale)).ToString();
                            SetlistBox_modeData(1);
                            return;
                        }
                        else
                        {
                            foreach (string va in PictureBoxQueneList)
                            {
                                if (va.Equals((string)InputSender.Tag))
                                {
                                    // The break leaves the loop right after Remove, so the
                                    // enumeration does not go on over the changed list.
                                    PictureBoxQueneList.Remove(va);
                                    break;
                                }
                            }

                        }
                    }   // if (addnumflag == false)
                    // The clicked tag becomes the front element.
                    PictureBoxQueneList.AddFirst((string)InputSender.Tag);
                    // For HdmiIn, every visible HDMI box is set to Cyan and raised, and then the
                    // clicked one is marked DarkCyan. Other types just get Cyan and are raised.
                    if (Convert.ToInt32(InputSender.Tag) == 11)
                    {
                        foreach (PictureBox temp in PictureBoxHdmiInArrays)
                        {
                            if (temp.Visible == true)
                            {
                                temp.BackgroundImage = BitmapArrays[11 * 2];
                                temp.BackColor = Color.Cyan;
                                temp.BringToFront();
                            }
                        }
                        InputSender.BackgroundImage = Resources.hdmiinsh;
                        InputSender.BackColor = Color.DarkCyan;
                    }
                    else
                    {
                        InputSender.BackgroundImage = BitmapArrays[int.Parse((string)InputSender.Tag) * 2];
                        InputSender.BackColor = Color.Cyan;
                        InputSender.BringToFront();
                    }
                    // The element now second, which is the former front, is greyed with its odd
                    // image. For HdmiIn, every visible HDMI box is greyed.
                    if (PictureBoxQueneList.Count > 1)
                    {
                        sender = PictureBoxArrays[int.Parse(PictureBoxQueneList.ElementAt(1))];
                        if (PictureBoxQueneList.ElementAt(1).Equals("11") == true)
                        {
                            foreach (PictureBox temp in PictureBoxHdmiInArrays)
                            {
                                if (temp.Visible == true)
                                {
                                    temp.BackgroundImage = BitmapArrays[11 * 2 + 1];
                                    temp.BackColor = Color.Gray;
                                }
                            }
                        }
                        else
                        {
                            sender.BackgroundImage = BitmapArrays[int.Parse((string)sender.Tag) * 2 + 1];
                            sender.BackColor = Color.Gray;
                        }
                    }

                    // The combo box and edit boxes below show the clicked box.
                    sender = InputSender;
                }
                else                    /*后排*/
                {
                    // Sending back applies only to the front box and only when another box exists.
                    // Otherwise nothing changes and g_bSceneChangeFlag is not set.
                    if ((PictureBoxQueneList.Count == 1) || (!PictureBoxQueneList.ElementAt(0).Equals((string)InputSender.Tag)))
                    {
                        return;
                    }

                    // The front tag moves to the end, and its box is greyed and lowered. For
                    // HdmiIn, all visible HDMI boxes follow.
                    PictureBoxQueneList.RemoveFirst();
                    PictureBoxQueneList.AddLast((string)InputSender.Tag);
                    InputSender.BackgroundImage = BitmapArrays[int.Parse((string)InputSender.Tag) * 2 + 1];
                    InputSender.BackColor = Color.Gray;
                    InputSender.SendToBack();

                    if (Convert.ToInt32(InputSender.Tag) == 11)
                    {
                        foreach (PictureBox temp in PictureBoxHdmiInArrays)
                        {
                            if (temp.Visible == true)
                            {
                                temp.BackgroundImage = BitmapArrays[11 * 2 + 1];
                                temp.BackColor = Color.Gray;
                                temp.SendToBack();
                            }
                        }
                    }

                    // The new front element is highlighted and becomes the box whose geometry is
                    // shown. For HdmiIn, the first visible HDMI box gets DarkCyan and the rest get
                    // Cyan, all of them raised.
                    sender = PictureBoxArrays[int.Parse(PictureBoxQueneList.ElementAt(0))];
                    if (PictureBoxQueneList.ElementAt(0).Equals("11") == true)
                    {
                        int nTempCount;

                        nTempCount = 0;
                        foreach (PictureBox temp in PictureBoxHdmiInArrays)
                        {
                            if (temp.Visible == true)
                            {
                                if (nTempCount == 0)
                                {
                                    temp.BackgroundImage = Resources.hdmiinsh;
                                    temp.BackColor = Color.DarkCyan;
                                }
                                else
                                {
                                    temp.BackgroundImage = BitmapArrays[11 * 2];
                                    temp.BackColor = Color.Cyan;
                                }
                                temp.BringToFront();
                                nTempCount++;
                            }
                        }
                    }
                    else
                    {
                        sender.BackgroundImage = BitmapArrays[int.Parse((string)sender.Tag) * 2];
                        sender.BackColor = Color.Cyan;
                        sender.BringToFront();
                    }
                }
            }
            

            // The combo box index is taken to be the type number in the tag.
            comboBox_mode.SelectedIndex = int.Parse((string)sender.Tag);
            // The edit boxes show geometry scaled by fwEditBoxScale and fhEditBoxScale and
            // truncated by the int cast. For example, if fwEditBoxScale were 2.5, a Left of 447
            // would give 1117.5 and show as 1117.
            textBox_x.Text = ((int)(sender.Left * fwEditBoxScale)).ToString();
            textBox_y.Text = ((int)(sender.Top * fhEditBoxScale)).ToString();
            textBox_w.Text = ((int)(sender.Width * fwEditBoxScale)).ToString();
            textBox_h.Text = ((int)(sender.Height * fhEditBoxScale)).ToString();

            // For tag 14, the list box and the packed row are left as they are.
            if (Convert.ToInt32(InputSender.Tag) != 14)
                SetlistBox_modeData(1);

            // Reached by every path except the two early returns above.
            g_bSceneChangeFlag = true;
        }

        #endregion 入口函数

        #region 模块定义

        /***********************************************模块定义*************************************/

        private void Button_newwindow_Click(object sender, EventArgs e)
        {
            // Shows the first hidden preview box of the kind picked by the radio buttons, at a
            // fixed start place and size. It then passes the box to
            // PanelBringToFrontSetColorAndGetLocate with addnumflag true, so its type enters at
            // the front of the list. When every box of that kind is already shown, a message says
            // so.
            if (RadioButton_videoofmode.Checked == true)
            {
                int x;
                int y;
                int nWidth = 576;
                int nHeight = 324;

                x = 32;
                y = 32;
                if (pictureBox_video0.Visible == false)
                {
                    pictureBox_video0.Left = x;
                    pictureBox_video0.Top = y;

                    // bModeShupingFlag switches to a smaller size, but only for video0; video1
                    // always uses 576x324 at 64,64.
                    if (bModeShupingFlag == false)
                    {
                        pictureBox_video0.Width = nWidth;
                        pictureBox_video0.Height = nHeight;
                    }
                    else
                    {
                        pictureBox_video0.Width = 240;
                        pictureBox_video0.Height = 135;
                    }
                    pictureBox_video0.Visible = true;
                    PanelBringToFrontSetColorAndGetLocate(pictureBox_video0, true, true);
                }
                else if (pictureBox_video1.Visible == false)
                {
                    pictureBox_video1.Left = x * 2;
                    pictureBox_video1.Top = y * 2;
                    pictureBox_video1.Width = nWidth;
                    pictureBox_video1.Height = nHeight;
                    pictureBox_video1.Visible = true;
                    PanelBringToFrontSetColorAndGetLocate(pictureBox_video1, true, true);
                }
                else
                {
                    MessageBox.Show("只能建立两个视频窗口！");
                }
            }
            else if (RadioButton_imageofmode.Checked == true)
            {
                // Picture boxes stand in one column at Top 32, 128, 224 and 320 (32 plus 96 per
                // box), at Left 447, or at Left 15 when bModeShupingFlag is set.
                int nWidth = 250;
                int nHeight = 90;
                int nCol = 447;
                int nRow = 32;
                int nInterval = 96;

                if (pictureBox_pic1.Visible == false)
                {
                    if (bModeShupingFlag == false)
                    {
                        pictureBox_pic1.Left = nCol;
                    }
                    else
                    {
                        pictureBox_pic1.Left = 15;
                    }
                    pictureBox_pic1.Top = nRow;
                    pictureBox_pic1.Width = nWidth;
                    pictureBox_pic1.Height = nHeight;
                    pictureBox_pic1.Visible = true;
                    PanelBringToFrontSetColorAndGetLocate(pictureBox_pic1, true, true);
                }
                else if (pictureBox_pic2.Visible == false)
                {
                    if (bModeShupingFlag == false)
                    {
                        pictureBox_pic2.Left = nCol;
                    }
                    else
                    {
                        pictureBox_pic2.Left = 15;
                    }
                    pictureBox_pic2.Top = nRow + nInterval;
                    pictureBox_pic2.Width = nWidth;
                    pictureBox_pic2.Height = nHeight;
                    pictureBox_pic2.Visible = true;
                    PanelBringToFrontSetColorAndGetLocate(pictureBox_pic2, true, true);
                }
                else if (pictureBox_pic3.Visible == false)
                {
                    if (bModeShupingFlag == false)
                    {
                        pictureBox_pic3.Left = nCol;
                    }
                    else
                    {
                        pictureBox_pic3.Left = 15;
                    }
                    pictureBox_pic3.Top = nRow + nInterval * 2;
                    pictureBox_pic3.Width = nWidth;
                    pictureBox_pic3.Height = nHeight;
                    pictureBox_pic3.Visible = true;
                    PanelBringToFrontSetColorAndGetLocate(pictureBox_pic3, true, true);
                }
                else if (pictureBox_pic4.Visible == false)
                {
                    if (bModeShupingFlag == false)
                    {
                        pictureBox_pic4.Left = nCol;
                    }
                    else
                    {
                        pictureBox_pic4.Left = 15;
                    }
                    pictureBox_pic4.Top = nRow + nInterval * 3;
                    pictureBox_pic4.Width = nWidth;
                    pictureBox_pic4.Height = nHeight;
                    pictureBox_pic4.Visible = true;
                    PanelBringToFrontSetColorAndGetLocate(pictureBox_pic4, true, true);
                }
                else
                {
                    MessageBox.Show("只能建立四个图片窗口！");
                }
            }
            else if (RadioButton_floatofmode.Checked == true)
            {
                // Only one word box is offered unless nWordMaxNum is 4. In that case four boxes
                // stack at Top 114, 187, 260 and 333 (73 apart), with width 617, or 150 under
                // bModeShupingFlag.
                if (pictureBox_float0.Visible == false)
                {
                    pictureBox_float0.Left = 95;
                    pictureBox_float0.Top = 114;
                    if (bModeShupingFlag == false)
                        pictureBox_float0.Width = 617;
                    else
                        pictureBox_float0.Width = 150;
                    pictureBox_float0.Height = 58;
                    pictureBox_float0.Visible = true;
                    PanelBringToFrontSetColorAndGetLocate(pictureBox_float0, true, true);
                }
                else if (nWordMaxNum == 4 && pictureBox_float1.Visible == false)
                {
                    pictureBox_float1.Left = 95;
                    pictureBox_float1.Top = 187;
                    if (bModeShupingFlag == false)
                        pictureBox_float1.Width = 617;
                    else
                        pictureBox_float1.Width = 150;
                    pictureBox_float1.Height = 58;
                    pictureBox_float1.Visible = true;
                    PanelBringToFrontSetColorAndGetLocate(pictureBox_float1, true, true);
                }
                else if (nWordMaxNum == 4 && pictureBox_float2.Visible == false)
                {
                    pictureBox_float2.Left = 95;
                    pictureBox_float2.Top = 260;
                    if (bModeShupingFlag == false)
                        pictureBox_float2.Width = 617;
                    else
                        pictureBox_float2.Width = 150;
                    pictureBox_float2.Height = 58;
                    pictureBox_float2.Visible = true;
                    PanelBringToFrontSetColorAndGetLocate(pictureBox_float2, true, true);
                }
                else if (nWordMaxNum == 4 && pictureBox_float3.Visible == false)
                {
                    pictureBox_float3.Left = 95;
                    pictureBox_float3.Top = 333;
                    if (bModeShupingFlag == false)
                        pictureBox_float3.Width = 617;
                    else
                        pictureBox_float3.Width = 150;
                    pictureBox_float3.Height = 58;
                    pictureBox_float3.Visible = true;
                    PanelBringToFrontSetColorAndGetLocate(pictureBox_float3, true, true);
                }
                else if(nWordMaxNum == 4)
                {
                    MessageBox.Show("只能建立四个滚动字幕窗口！");
                }
                else
                    MessageBox.Show("只能建立一个滚动字幕窗口！");
            }
            else if (RadioButton_timeofmode.Checked == true)
            {
                if (pictureBox_time.Visible == false)
                {
                    // The single time box sits at Left 557, or at Left 10 when bModeShupingFlag is
                    // set.
                    if (bModeShupingFlag == false)
                        pictureBox_time.Left = 557;
                    else
                        pictureBox_time.Left = 10;
                    pictureBox_time.Top = 37;
                    pictureBox_time.Width = 168;
                    pictureBox_time.Height = 58;
                    pictureBox_time.Visible = true;
                    PanelBringToFrontSetColorAndGetLocate(pictureBox_time, true, true);
                }
                else
                {
                    MessageBox.Show("只能建立一个时间日期窗口！");
                }
            }
            else if (RadioButton_hdmiofmode.Checked == true)
            {
                // HDMI boxes take Left 584 at Top 18, 84 and 150 and set their bHdmi flags. The
                // list holds one HdmiIn element for all of them, so a box shown while another HDMI
                // box is visible is passed with addnumflag false; that moves the existing element
                // to the front instead of adding it twice. With all three shown, the click does
                // nothing.
                if (pictureBox_hdmi1.Visible == false)
                {
                    pictureBox_hdmi1.Left = 584;
                    pictureBox_hdmi1.Top = 18;
                    pictureBox_hdmi1.Width = 168;
                    pictureBox_hdmi1.Height = 58;
                    pictureBox_hdmi1.Visible = true;
                    bHdmi1Flag = true;
                    if (pictureBox_hdmi2.Visible == false && pictureBox_hdmi3.Visible == false)
                        PanelBringToFrontSetColorAndGetLocate(pictureBox_hdmi1, true, true);
                    else
                        PanelBringToFrontSetColorAndGetLocate(pictureBox_hdmi1, false, true);
                }
                else if (pictureBox_hdmi2.Visible == false)
                {
                    pictureBox_hdmi2.Left = 584;
                    pictureBox_hdmi2.Top = 84;
                    pictureBox_hdmi2.Width = 168;
                    pictureBox_hdmi2.Height = 58;
                    pictureBox_hdmi2.Visible = true;
                    bHdmi2Flag = true;
                    PanelBringToFrontSetColorAndGetLocate(pictureBox_hdmi2, false, true);
                }
                else if (pictureBox_hdmi3.Visible == false)
                {
                    pictureBox_hdmi3.Left = 584;
                    pictureBox_hdmi3.Top = 150;
                    pictureBox_hdmi3.Width = 168;
                    pictureBox_hdmi3.Height = 58;
                    pictureBox_hdmi3.Visible = true;
                    bHdmi3Flag = true;
                    PanelBringToFrontSetColorAndGetLocate(pictureBox_hdmi3, false, true);
                }
            }
        }
        #endregion 模块定义
    }
    //eof Server
}
//eof server
