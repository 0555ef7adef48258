/*
 * Handles the adjustment controls of the Server form: the buttons, radio buttons, checkbox and
 * navigation icons. Most command handlers first refresh the room state through GetRoomMachineInfo
 * when it is in error. They stop when g_nRoomMachineState is not above c_nRoomStateNoMachine, and
 * otherwise pass a numeric command and argument, with the current nDebugMode, to
 * SocketSendDebugCmd for g_szSelectedIp. The mode radio buttons set nDebugMode and the panels, so
 * every later move, density, rotate and size command carries that mode. Picture-changing handlers
 * set g_bMergeChangeFlag, Save clears it, and LeaveMergeAndSceneHandle reads it before a page
 * switch, while hotkeys are held only while page 1 is shown and the window is active. The file
 * also runs the name dialog and fills the sync box with the distinct IPs of the group list.
 */
using System;
using System.Windows.Forms;
using System.Net.Sockets;
using System.IO;
using System.Security.Cryptography;

namespace server
{
    public partial class Server : System.Windows.Forms.Form
    {
        /// <summary>
        /// Runs when the light radio button changes. CheckedChanged fires for the button being
        /// unchecked as well as for the one being checked, so the early return leaves the work to
        /// the newly checked one.
        /// </summary>
        private void radioButton_light_CheckedChanged(object sender, System.EventArgs e)
        {
            if (false == radioButton_light.Checked)
            {
                return;
            }

            // A room state in error is refreshed once through GetRoomMachineInfo, which may change
            // g_nRoomMachineState. The next test then stops on any value not above
            // c_nRoomStateNoMachine, so nothing is sent while no machine is known. The command
            // handlers below start with this same pair of tests.
            if (c_nRoomStateError == g_nRoomMachineState)
            {
                GetRoomMachineInfo();
            }
            if (c_nRoomStateNoMachine >= g_nRoomMachineState)
            {
                return;
            }

            // Without a selected IP there is no target for the socket command, so the user is told
            // and nDebugMode is left unchanged.
            if (String.IsNullOrEmpty(g_szSelectedIp) == true)
            {
                MessageBox.Show("主控不在线！", "提示！");
                return;
            }

            // nDebugMode is stored before sending because every later command handler passes it to
            // SocketSendDebugCmd. Command 109 with argument 0 is what each of the three mode
            // buttons sends; they differ only in the mode value.
            nDebugMode = g_nDebugMode_Light;
            SocketSendDebugCmd(g_szSelectedIp, nDebugMode, 109, 0);

            // In this handler the show-info flag is reset only after the guards pass, whereas the
            // chromatic and shade handlers reset it before them.
            if ((int)enumShowInfoFlag.ShowInfo_Clear != g_nShowInfoFlag)
            {
                g_nShowInfoFlag = (int)enumShowInfoFlag.ShowInfo_Clear;
            }

            panel_point_move_zhi.Visible = true;
            panel_point_move_qu.Visible = false;

            panel_full.Visible = false;
            panel_point.Visible = false;

            // Unchecking the box raises its CheckedChanged only if it was checked. That handler
            // toggles g_nBigMoveType rather than reading Checked, so this brings the type back to
            // 0 and the captions back to the plain arrows when box and type were in step.
            checkBox_bigmove.Checked = false;
            checkBox_bigmove.Visible = false;

            // Captions are rewritten because checkBox_bigmove_CheckedChanged may have left the
            // shift variants on them.
            button_move_up.Text = "上(↑)";
            button_move_down.Text = "下(↓)";
            button_move_left.Text = "左(←)";
            button_move_right.Text = "右(→)";
            button_move_up.Visible = true;
            button_move_down.Visible = true;
            button_move_left.Visible = true;
            button_move_right.Visible = true;

            // Light mode shows none of the four density buttons and no rotate panel.
            button_density_hor_add.Visible = false;
            button_density_hor_dec.Visible = false;
            button_density_ver_add.Visible = false;
            button_density_ver_dec.Visible = false;

            panel_rotate.Visible = false;

            return;
        }

        /// <summary>
        /// Same flow as the light handler but with the chromatic mode. Here the show-info flag is
        /// reset before the room state tests, so it is cleared even when the handler returns early.
        /// </summary>
        private void radioButton_chromatic_CheckedChanged(object sender, System.EventArgs e)
        {
            if (false == radioButton_chromatic.Checked)
            {
                return;
            }

            if ((int)enumShowInfoFlag.ShowInfo_Clear != g_nShowInfoFlag)
            {
                g_nShowInfoFlag = (int)enumShowInfoFlag.ShowInfo_Clear;
            }

            if (c_nRoomStateError == g_nRoomMachineState)
            {
                GetRoomMachineInfo();
            }
            if (c_nRoomStateNoMachine >= g_nRoomMachineState)
            {
                return;
            }

            if (String.IsNullOrEmpty(g_szSelectedIp) == true)
            {
                MessageBox.Show("主控不在线！", "提示！");
                return;
            }

            nDebugMode = g_nDebugMode_Chromatic;
            SocketSendDebugCmd(g_szSelectedIp, nDebugMode, 109, 0);

            panel_point_move_zhi.Visible = true;
            panel_point_move_qu.Visible = false;

            panel_full.Visible = false;
            // Unlike light mode, the point panel and its up and down selection buttons are shown.
            panel_point.Visible = true;

            button_sel_up.Visible = true;
            button_sel_down.Visible = true;

            checkBox_bigmove.Checked = false;
            checkBox_bigmove.Visible = false;

            button_move_up.Text = "上(↑)";
            button_move_down.Text = "下(↓)";
            button_move_left.Text = "左(←)";
            button_move_right.Text = "右(→)";
            button_move_up.Visible = true;
            button_move_down.Visible = true;
            button_move_left.Visible = true;
            button_move_right.Visible = true;

            button_density_hor_add.Visible = false;
            button_density_hor_dec.Visible = false;
            button_density_ver_add.Visible = false;
            button_density_ver_dec.Visible = false;

            panel_rotate.Visible = false;

            return;
        }

        /// <summary>
        /// Same flow as the chromatic handler with the shade mode. It also shows the two horizontal
        /// density buttons under new captions and hotkey letters.
        /// </summary>
        private void radioButton_shade_CheckedChanged(object sender, System.EventArgs e)
        {
            if (false == radioButton_shade.Checked)
            {
                return;
            }

            if ((int)enumShowInfoFlag.ShowInfo_Clear != g_nShowInfoFlag)
            {
                g_nShowInfoFlag = (int)enumShowInfoFlag.ShowInfo_Clear;
            }

            if (c_nRoomStateError == g_nRoomMachineState)
            {
                GetRoomMachineInfo();
            }
            if (c_nRoomStateNoMachine >= g_nRoomMachineState)
            {
                return;
            }

            if (String.IsNullOrEmpty(g_szSelectedIp) == true)
            {
                MessageBox.Show("主控不在线！", "提示！");
                return;
            }

            nDebugMode = g_nDebugMode_Shade;
            SocketSendDebugCmd(g_szSelectedIp, nDebugMode, 109, 0);

            panel_point_move_zhi.Visible = true;
            panel_point_move_qu.Visible = false;

            panel_full.Visible = false;
            panel_point.Visible = true;

            button_sel_up.Visible = true;
            button_sel_down.Visible = true;

            checkBox_bigmove.Checked = false;
            checkBox_bigmove.Visible = false;

            button_move_up.Text = "上(↑)";
            button_move_down.Text = "下(↓)";
            button_move_left.Text = "左(←)";
            button_move_right.Text = "右(→)";
            button_move_up.Visible = true;
            button_move_down.Visible = true;
            button_move_left.Visible = true;
            button_move_right.Visible = true;

            // The horizontal density buttons are reused here with new captions, while the vertical
            // ones stay hidden.
            button_density_hor_add.Text = "减少节点(j)";
            button_density_hor_add.Visible = true;
            button_density_hor_dec.Text = "增加节点(i)";
            button_density_hor_dec.Visible = true;

            button_density_ver_add.Visible = false;
            button_density_ver_dec.Visible = false;

            panel_rotate.Visible = false;

            return;
        }

        /// <summary>
        /// Sends command 99 only when the room is in one of the three assigned or sync states. The
        /// argument is 3 when the Save button's caption is exactly the save-all text set elsewhere,
        /// and 0 otherwise.
        /// </summary>
        private void button_Save_Click(System.Object sender, System.EventArgs e)
        {
            if (c_nRoomStateError == g_nRoomMachineState)
            {
                GetRoomMachineInfo();
            }
            if (c_nRoomStateNoMachine >= g_nRoomMachineState)
            {
                return;
            }

            if (String.IsNullOrEmpty(g_szSelectedIp) == true)
            {
                MessageBox.Show("主控不在线！", "提示！");
                return;
            }

            if ((c_nRoomStateOneMasterAssigned == g_nRoomMachineState) || (c_nRoomStateMasterSonAssigned == g_nRoomMachineState) || (c_nRoomStateSync == g_nRoomMachineState))
            {
                if (true == button_Save.Text.Equals("保存所有参数(ctrl+shift+c)"))
                {
                    SocketSendDebugCmd(g_szSelectedIp, nDebugMode, 99, 3);
                }
                else
                {
                    SocketSendDebugCmd(g_szSelectedIp, nDebugMode, 99, 0);
                }
            }

            // Clearing the flag is what lets LeaveMergeAndSceneHandle switch pages or close
            // without asking. It happens once the guards pass, whether or not a command was sent.
            g_bMergeChangeFlag = false;

            return;
        }

        /// <summary>
        /// Sends command 122 with argument 1 in any of the three assigned or sync states. The three
        /// branches send the same thing, and other states send nothing.
        /// </summary>
        private void button_Reset_Click(System.Object sender, System.EventArgs e)
        {
            if (c_nRoomStateError == g_nRoomMachineState)
            {
                GetRoomMachineInfo();
            }
            if (c_nRoomStateNoMachine >= g_nRoomMachineState)
            {
                return;
            }

            if (String.IsNullOrEmpty(g_szSelectedIp) == true)
            {
                MessageBox.Show("主控不在线！", "提示！");
                return;
            }

            if (c_nRoomStateOneMasterAssigned == g_nRoomMachineState)
            {
                SocketSendDebugCmd(g_szSelectedIp, nDebugMode, 122, 1);
            }
            else if (c_nRoomStateMasterSonAssigned == g_nRoomMachineState)
            {
                SocketSendDebugCmd(g_szSelectedIp, nDebugMode, 122, 1);
            }
            else if (c_nRoomStateSync == g_nRoomMachineState)
            {
                SocketSendDebugCmd(g_szSelectedIp, nDebugMode, 122, 1);
            }

            // After a reset the flag is set, so leaving page 1 or closing will prompt.
            g_bMergeChangeFlag = true;

            return;
        }

        /// <summary>
        /// Sends command 98 with argument 1 in the same three states as Reset. Unlike Reset and
        /// Save, it leaves g_bMergeChangeFlag as it was.
        /// </summary>
        private void button_Reload_Click(System.Object sender, System.EventArgs e)
        {
            if (c_nRoomStateError == g_nRoomMachineState)
            {
                GetRoomMachineInfo();
            }
            if (c_nRoomStateNoMachine >= g_nRoomMachineState)
            {
                return;
            }

            if (String.IsNullOrEmpty(g_szSelectedIp) == true)
            {
                MessageBox.Show("主控不在线！", "提示！");
                return;
            }

            if (c_nRoomStateOneMasterAssigned == g_nRoomMachineState)
            {
                SocketSendDebugCmd(g_szSelectedIp, nDebugMode, 98, 1);
            }
            else if (c_nRoomStateMasterSonAssigned == g_nRoomMachineState)
            {
                SocketSendDebugCmd(g_szSelectedIp, nDebugMode, 98, 1);
            }
            else if (c_nRoomStateSync == g_nRoomMachineState)
            {
                SocketSendDebugCmd(g_szSelectedIp, nDebugMode, 98, 1);
            }

            return;
        }

        /// <summary>
        /// Picks the command by nDebugMode: 50 when no debug mode is set, otherwise 106. There is
        /// no full-mode branch, so full mode also gets 106.
        /// </summary>
        private void button_density_hor_add_Click(System.Object sender, System.EventArgs e)
        {
            if (c_nRoomStateError == g_nRoomMachineState)
            {
                GetRoomMachineInfo();
            }
            if (c_nRoomStateNoMachine >= g_nRoomMachineState)
            {
                return;
            }

            // In none mode the density buttons send 50, 49, 52 and 51, the same codes the width
            // and height buttons send in full mode.
            if (g_nDebugMode_None == nDebugMode)
            {
                SocketSendDebugCmd(g_szSelectedIp, nDebugMode, 50, 0);
                return;
            }

            SocketSendDebugCmd(g_szSelectedIp, nDebugMode, 106, 0);

            return;
        }

        /// <summary>
        /// Three-way choice on nDebugMode: 49 in none mode, 64 in full mode and 105 in any other
        /// mode. Density handlers do not set g_bMergeChangeFlag.
        /// </summary>
        private void button_density_hor_dec_Click(System.Object sender, System.EventArgs e)
        {
            if (c_nRoomStateError == g_nRoomMachineState)
            {
                GetRoomMachineInfo();
            }
            if (c_nRoomStateNoMachine >= g_nRoomMachineState)
            {
                return;
            }

            if (g_nDebugMode_None == nDebugMode)
            {
                SocketSendDebugCmd(g_szSelectedIp, nDebugMode, 49, 0);
                return;
            }
            else if (g_nDebugMode_Full == nDebugMode)
            {
                SocketSendDebugCmd(g_szSelectedIp, nDebugMode, 64, 0);
                return;
            }

            SocketSendDebugCmd(g_szSelectedIp, nDebugMode, 105, 0);

            return;
        }

        /// <summary>
        /// Sends 52 in none mode, 33 in full mode and 107 otherwise.
        /// </summary>
        private void button_density_ver_add_Click(System.Object sender, System.EventArgs e)
        {
            if (c_nRoomStateError == g_nRoomMachineState)
            {
                GetRoomMachineInfo();
            }
            if (c_nRoomStateNoMachine >= g_nRoomMachineState)
            {
                return;
            }

            if (g_nDebugMode_None == nDebugMode)
            {
                SocketSendDebugCmd(g_szSelectedIp, nDebugMode, 52, 0);
                return;
            }
            else if (g_nDebugMode_Full == nDebugMode)
            {
                SocketSendDebugCmd(g_szSelectedIp, nDebugMode, 33, 0);
                return;
            }

            SocketSendDebugCmd(g_szSelectedIp, nDebugMode, 107, 0);

            return;
        }

        /// <summary>
        /// Sends 51 in none mode and 111 otherwise, with no full-mode branch.
        /// </summary>
        private void button_density_ver_dec_Click(System.Object sender, System.EventArgs e)
        {
            if (c_nRoomStateError == g_nRoomMachineState)
            {
                GetRoomMachineInfo();
            }
            if (c_nRoomStateNoMachine >= g_nRoomMachineState)
            {
                return;
            }

            if (g_nDebugMode_None == nDebugMode)
            {
                SocketSendDebugCmd(g_szSelectedIp, nDebugMode, 51, 0);
                return;
            }

            SocketSendDebugCmd(g_szSelectedIp, nDebugMode, 111, 0);

            return;
        }

        /// <summary>
        /// Moves send the direction code (105 up, 106 left, 108 right, 107 down) as the command and
        /// the step as the argument. The argument is 4 when g_nBigMoveType is 0 and 5 when the
        /// big-move checkbox has set it to 1; for example, up with big move on sends 105 with 5.
        /// </summary>
        private void button_move_up_Click(System.Object sender, System.EventArgs e)
        {
            if (c_nRoomStateError == g_nRoomMachineState)
            {
                GetRoomMachineInfo();
            }
            if (c_nRoomStateNoMachine >= g_nRoomMachineState)
            {
                return;
            }

            if (0 == g_nBigMoveType)
            {
                SocketSendDebugCmd(g_szSelectedIp, nDebugMode, 105, 4);
            }
            else
            {
                SocketSendDebugCmd(g_szSelectedIp, nDebugMode, 105, 5);
            }

            // Move, ctrl, rotate and size handlers mark the blend parameters as changed, so
            // leaving page 1 asks for confirmation.
            g_bMergeChangeFlag = true;

            return;
        }

        /// <summary>
        /// Same as move up, with code 106.
        /// </summary>
        private void button_move_left_Click(System.Object sender, System.EventArgs e)
        {
            if (c_nRoomStateError == g_nRoomMachineState)
            {
                GetRoomMachineInfo();
            }
            if (c_nRoomStateNoMachine >= g_nRoomMachineState)
            {
                return;
            }

            if (0 == g_nBigMoveType)
            {
                SocketSendDebugCmd(g_szSelectedIp, nDebugMode, 106, 4);
            }
            else
            {
                SocketSendDebugCmd(g_szSelectedIp, nDebugMode, 106, 5);
            }

            g_bMergeChangeFlag = true;

            return;
        }

        /// <summary>
        /// Same as move up, with code 108.
        /// </summary>
        private void button_move_right_Click(System.Object sender, System.EventArgs e)
        {
            if (c_nRoomStateError == g_nRoomMachineState)
            {
                GetRoomMachineInfo();
            }
            if (c_nRoomStateNoMachine >= g_nRoomMachineState)
            {
                return;
            }

            if (0 == g_nBigMoveType)
            {
                SocketSendDebugCmd(g_szSelectedIp, nDebugMode, 108, 4);
            }
            else
            {
                SocketSendDebugCmd(g_szSelectedIp, nDebugMode, 108, 5);
            }

            g_bMergeChangeFlag = true;

            return;
        }

        /// <summary>
        /// Same as move up, with code 107.
        /// </summary>
        private void button_move_down_Click(System.Object sender, System.EventArgs e)
        {
            if (c_nRoomStateError == g_nRoomMachineState)
            {
                GetRoomMachineInfo();
            }
            if (c_nRoomStateNoMachine >= g_nRoomMachineState)
            {
                return;
            }

            if (0 == g_nBigMoveType)
            {
                SocketSendDebugCmd(g_szSelectedIp, nDebugMode, 107, 4);
            }
            else
            {
                SocketSendDebugCmd(g_szSelectedIp, nDebugMode, 107, 5);
            }

            g_bMergeChangeFlag = true;

            return;
        }

        /// <summary>
        /// Sends the same direction codes as the move buttons but always with argument 6, whatever
        /// g_nBigMoveType is.
        /// </summary>
        private void button_ctrl_up_Click(System.Object sender, System.EventArgs e)
        {
            if (c_nRoomStateError == g_nRoomMachineState)
            {
                GetRoomMachineInfo();
            }
            if (c_nRoomStateNoMachine >= g_nRoomMachineState)
            {
                return;
            }

            SocketSendDebugCmd(g_szSelectedIp, nDebugMode, 105, 6);

            g_bMergeChangeFlag = true;

            return;
        }

        /// <summary>
        /// Left counterpart of ctrl up, with code 106 and argument 6.
        /// </summary>
        private void button_ctrl_left_Click(System.Object sender, System.EventArgs e)
        {
            if (c_nRoomStateError == g_nRoomMachineState)
            {
                GetRoomMachineInfo();
            }
            if (c_nRoomStateNoMachine >= g_nRoomMachineState)
            {
                return;
            }

            SocketSendDebugCmd(g_szSelectedIp, nDebugMode, 106, 6);

            g_bMergeChangeFlag = true;

            return;
        }

        /// <summary>
        /// Right counterpart of ctrl up, with code 108 and argument 6.
        /// </summary>
        private void button_ctrl_right_Click(System.Object sender, System.EventArgs e)
        {
            if (c_nRoomStateError == g_nRoomMachineState)
            {
                GetRoomMachineInfo();
            }
            if (c_nRoomStateNoMachine >= g_nRoomMachineState)
            {
                return;
            }

            SocketSendDebugCmd(g_szSelectedIp, nDebugMode, 108, 6);

            g_bMergeChangeFlag = true;

            return;
        }

        /// <summary>
        /// Down counterpart of ctrl up, with code 107 and argument 6.
        /// </summary>
        private void button_ctrl_down_Click(System.Object sender, System.EventArgs e)
        {
            if (c_nRoomStateError == g_nRoomMachineState)
            {
                GetRoomMachineInfo();
            }
            if (c_nRoomStateNoMachine >= g_nRoomMachineState)
            {
                return;
            }

            SocketSendDebugCmd(g_szSelectedIp, nDebugMode, 107, 6);

            g_bMergeChangeFlag = true;

            return;
        }

        /// <summary>
        /// Both screen stepping buttons retarget g_szSelectedIp to g_szMasterIp before sending.
        /// Every later command in this file then goes to the master until the selection changes.
        /// The command is 101 here and 114 in the next handler, and it is sent only in the three
        /// assigned or sync states.
        /// </summary>
        private void button_Screen_prev_Click(System.Object sender, System.EventArgs e)
        {
            if (c_nRoomStateError == g_nRoomMachineState)
            {
                GetRoomMachineInfo();
            }
            if (c_nRoomStateNoMachine >= g_nRoomMachineState)
            {
                return;
            }

            if ((c_nRoomStateError != g_nRoomMachineState)
                && ((c_nRoomStateMasterSonAssigned == g_nRoomMachineState)||(c_nRoomStateOneMasterAssigned == g_nRoomMachineState)||(c_nRoomStateSync == g_nRoomMachineState)))
            {
                g_szSelectedIp = g_szMasterIp;
                // Writes the merge item index and the target IP to the console for tracing.
                System.Console.WriteLine("Dana prev1 " + g_nMergeMachineItemIndex+ " "  +g_szSelectedIp);
                SocketSendDebugCmd(g_szSelectedIp, nDebugMode, 101, 0);
            }
            return;
        }

        /// <summary>
        /// Same as the previous-screen handler, but sends 114.
        /// </summary>
        private void button_Screen_next_Click(System.Object sender, System.EventArgs e)
        {
            if (c_nRoomStateError == g_nRoomMachineState)
            {
                GetRoomMachineInfo();
            }
            if (c_nRoomStateNoMachine >= g_nRoomMachineState)
            {
                return;
            }

            if ((c_nRoomStateError != g_nRoomMachineState)
                && ((c_nRoomStateMasterSonAssigned == g_nRoomMachineState)||(c_nRoomStateOneMasterAssigned == g_nRoomMachineState)||(c_nRoomStateSync == g_nRoomMachineState)))
            {
                g_szSelectedIp = g_szMasterIp;
                System.Console.WriteLine("Dana next1 " + g_nMergeMachineItemIndex + " " + g_szSelectedIp);
                SocketSendDebugCmd(g_szSelectedIp, nDebugMode, 114, 0);
            }
            return;
        }

        /// <summary>
        /// Selection buttons send 119, 115, 97 and 100 for up, down, left and right, each with
        /// argument 0. They do not mark the parameters as changed.
        /// </summary>
        private void button_sel_up_Click(System.Object sender, System.EventArgs e)
        {
            if (c_nRoomStateError == g_nRoomMachineState)
            {
                GetRoomMachineInfo();
            }
            if (c_nRoomStateNoMachine >= g_nRoomMachineState)
            {
                return;
            }

            SocketSendDebugCmd(g_szSelectedIp, nDebugMode, 119, 0);

            return;
        }

        private void button_sel_down_Click(System.Object sender, System.EventArgs e)
        {
            if (c_nRoomStateError == g_nRoomMachineState)
            {
                GetRoomMachineInfo();
            }
            if (c_nRoomStateNoMachine >= g_nRoomMachineState)
            {
                return;
            }

            SocketSendDebugCmd(g_szSelectedIp, nDebugMode, 115, 0);

            return;
        }

        private void button_sel_left_Click(System.Object sender, System.EventArgs e)
        {
            if (c_nRoomStateError == g_nRoomMachineState)
            {
                GetRoomMachineInfo();
            }
            if (c_nRoomStateNoMachine >= g_nRoomMachineState)
            {
                return;
            }

            SocketSendDebugCmd(g_szSelectedIp, nDebugMode, 97, 0);

            return;
        }

        private void button_sel_right_Click(System.Object sender, System.EventArgs e)
        {
            if (c_nRoomStateError == g_nRoomMachineState)
            {
                GetRoomMachineInfo();
            }
            if (c_nRoomStateNoMachine >= g_nRoomMachineState)
            {
                return;
            }

            SocketSendDebugCmd(g_szSelectedIp, nDebugMode, 100, 0);

            return;
        }

        /// <summary>
        /// Toggles nRotateType between 0 and 1 and sends nothing. It relabels the toggle and the
        /// four corner buttons, including their hotkey hints; button_rotate_4 keeps its caption.
        /// </summary>
        private void button_rotate_type_Click(System.Object sender, System.EventArgs e)
        {
            if (nRotateType == 0)
            {
                nRotateType = 1;
                button_rotate_type.Text = "逆时针旋转";
                button_rotate_0.Text = "绕左上角旋转(5)";
                button_rotate_1.Text = "绕右上角旋转(6)";
                button_rotate_2.Text = "绕左下角旋转(7)";
                button_rotate_3.Text = "绕右下角旋转(8)";
            }
            else
            {
                nRotateType = 0;
                button_rotate_type.Text = "顺时针旋转";
                button_rotate_0.Text = "绕左上角旋转(shift+5)";
                button_rotate_1.Text = "绕右上角旋转(shift+6)";
                button_rotate_2.Text = "绕左下角旋转(shift+7)";
                button_rotate_3.Text = "绕右下角旋转(shift+8)";
            }

            return;
        }

        /// <summary>
        /// Each rotate button has one code per nRotateType: button 0 sends 37 or 53, button 1 38 or
        /// 55, button 2 94 or 54, button 3 42 or 56 and button 4 95 or 45. Argument 0 is used
        /// throughout.
        /// </summary>
        private void button_rotate_0_Click(System.Object sender, System.EventArgs e)
        {
            if (c_nRoomStateError == g_nRoomMachineState)
            {
                GetRoomMachineInfo();
            }
            if (c_nRoomStateNoMachine >= g_nRoomMachineState)
            {
                return;
            }

            if (nRotateType == 0)
            {
                SocketSendDebugCmd(g_szSelectedIp, nDebugMode, 37, 0);
            }
            else
            {
                SocketSendDebugCmd(g_szSelectedIp, nDebugMode, 53, 0);
            }

            g_bMergeChangeFlag = true;

            return;
        }

        /// <summary>
        /// Sends 38 when nRotateType is 0, else 55.
        /// </summary>
        private void button_rotate_1_Click(System.Object sender, System.EventArgs e)
        {
            if (c_nRoomStateError == g_nRoomMachineState)
            {
                GetRoomMachineInfo();
            }
            if (c_nRoomStateNoMachine >= g_nRoomMachineState)
            {
                return;
            }

            if (nRotateType == 0)
            {
                SocketSendDebugCmd(g_szSelectedIp, nDebugMode, 38, 0);
            }
            else
            {
                SocketSendDebugCmd(g_szSelectedIp, nDebugMode, 55, 0);
            }

            g_bMergeChangeFlag = true;

            return;
        }

        /// <summary>
        /// Sends 94 when nRotateType is 0, else 54.
        /// </summary>
        private void button_rotate_2_Click(System.Object sender, System.EventArgs e)
        {
            if (c_nRoomStateError == g_nRoomMachineState)
            {
                GetRoomMachineInfo();
            }
            if (c_nRoomStateNoMachine >= g_nRoomMachineState)
            {
                return;
            }


            if (nRotateType == 0)
            {
                SocketSendDebugCmd(g_szSelectedIp, nDebugMode, 94, 0);
            }
            else
            {
                SocketSendDebugCmd(g_szSelectedIp, nDebugMode, 54, 0);
            }

            g_bMergeChangeFlag = true;

            return;
        }

        /// <summary>
        /// Sends 42 when nRotateType is 0, else 56.
        /// </summary>
        private void button_rotate_3_Click(System.Object sender, System.EventArgs e)
        {
            if (c_nRoomStateError == g_nRoomMachineState)
            {
                GetRoomMachineInfo();
            }
            if (c_nRoomStateNoMachine >= g_nRoomMachineState)
            {
                return;
            }


            if (nRotateType == 0)
            {
                SocketSendDebugCmd(g_szSelectedIp, nDebugMode, 42, 0);
            }
            else
            {
                SocketSendDebugCmd(g_szSelectedIp, nDebugMode, 56, 0);
            }

            g_bMergeChangeFlag = true;

            return;
        }

        /// <summary>
        /// Sends 95 when nRotateType is 0, else 45. The rotate type toggle does not relabel this
        /// button.
        /// </summary>
        private void button_rotate_4_Click(System.Object sender, System.EventArgs e)
        {
            if (c_nRoomStateError == g_nRoomMachineState)
            {
                GetRoomMachineInfo();
            }
            if (c_nRoomStateNoMachine >= g_nRoomMachineState)
            {
                return;
            }

            if (nRotateType == 0)
            {
                SocketSendDebugCmd(g_szSelectedIp, nDebugMode, 95, 0);
            }
            else
            {
                SocketSendDebugCmd(g_szSelectedIp, nDebugMode, 45, 0);
            }

            g_bMergeChangeFlag = true;

            return;
        }

        /// <summary>
        /// The width and height buttons send only in full mode: 50, 49, 52 and 51 for add width,
        /// reduce width, add height and reduce height. In other modes nothing is sent, but
        /// g_bMergeChangeFlag is still set.
        /// </summary>
        private void button_addw_Click(System.Object sender, System.EventArgs e)
        {
            if (c_nRoomStateError == g_nRoomMachineState)
            {
                GetRoomMachineInfo();
            }
            if (c_nRoomStateNoMachine >= g_nRoomMachineState)
            {
                return;
            }

            if (g_nDebugMode_Full == nDebugMode)
            {
                SocketSendDebugCmd(g_szSelectedIp, nDebugMode, 50, 0);
            }

            g_bMergeChangeFlag = true;

            return;
        }

        /// <summary>
        /// Full-mode width decrease with code 49.
        /// </summary>
        private void button_decw_Click(System.Object sender, System.EventArgs e)
        {
            if (c_nRoomStateError == g_nRoomMachineState)
            {
                GetRoomMachineInfo();
            }
            if (c_nRoomStateNoMachine >= g_nRoomMachineState)
            {
                return;
            }

            if (g_nDebugMode_Full == nDebugMode)
            {
                SocketSendDebugCmd(g_szSelectedIp, nDebugMode, 49, 0);
            }

            g_bMergeChangeFlag = true;

            return;
        }

        /// <summary>
        /// Full-mode height increase with code 52.
        /// </summary>
        private void button_addh_Click(System.Object sender, System.EventArgs e)
        {
            if (c_nRoomStateError == g_nRoomMachineState)
            {
                GetRoomMachineInfo();
            }
            if (c_nRoomStateNoMachine >= g_nRoomMachineState)
            {
                return;
            }

            if (g_nDebugMode_Full == nDebugMode)
            {
                SocketSendDebugCmd(g_szSelectedIp, nDebugMode, 52, 0);
            }

            g_bMergeChangeFlag = true;

            return;
        }

        /// <summary>
        /// Full-mode height decrease with code 51.
        /// </summary>
        private void button_dech_Click(System.Object sender, System.EventArgs e)
        {
            if (c_nRoomStateError == g_nRoomMachineState)
            {
                GetRoomMachineInfo();
            }
            if (c_nRoomStateNoMachine >= g_nRoomMachineState)
            {
                return;
            }

            if (g_nDebugMode_Full == nDebugMode)
            {
                SocketSendDebugCmd(g_szSelectedIp, nDebugMode, 51, 0);
            }

            g_bMergeChangeFlag = true;

            return;
        }

        /// <summary>
        /// Hotkeys are dropped whenever the form loses focus, so they do not act while another
        /// window is active.
        /// </summary>
        private void Server_Deactivate(System.Object sender, System.EventArgs e)
        {
            HotUnKeyRegister();
            return;
        }

        private void Server_Activated(System.Object sender, System.EventArgs e)
        {
            // Registers the hotkeys again only when page 1 is the current page, matching
            // pictureBox_group_Click.
            if (1 == g_nNowGroupNum)
            {
                HotKeyRegister();
            }
            return;
        }

        /// <summary>
        /// Click of the five navigation icons. Each icon's Tag holds the index of its page in
        /// pGbArray, which becomes g_nNowGroupNum. The hotkeys belong to the adjust page (1) only,
        /// as in Server_Activated and Server_Deactivate.
        /// </summary>
        private void pictureBox_group_Click(object sender, EventArgs e)
        {
            // Tag must be a string holding an integer, since int.Parse throws otherwise. The index
            // is used directly as a page, so it should lie within pGbArray.
            int nGroupNum = int.Parse((string)((PictureBox)sender).Tag);
            if (nGroupNum == g_nNowGroupNum)
            {
                return;
            }
            // The confirmation comes before any change. Choosing to stay leaves the page, the
            // hotkeys and g_nNowGroupNum untouched.
            if (LeaveMergeAndSceneHandle(nGroupNum) != 0)
            {
                return;
            }
            // Unregistering tests the old page number, so it must run before g_nNowGroupNum is
            // overwritten. The registration after the update adds the hotkeys back only when the
            // new page is 1.
            if (1 == g_nNowGroupNum)
            {
                HotUnKeyRegister();
            }
            for (int i = 0; i < pGbArray.Length; i++)
            {
                pGbArray[i].Visible = (i == nGroupNum);
            }
            g_nNowGroupNum = nGroupNum;
            if (1 == g_nNowGroupNum)
            {
                HotKeyRegister();
            }
            return;
        }

        /// <summary>
        /// Asks before unsaved changes are left behind: blend parameters when the adjust page (1)
        /// is left, the scene when the scene page (2) is left, both when the window closes.
        /// nGroupNum is the page about to be shown, or -1 for closing. A nonzero result means the
        /// user chose to stay. The flags stay set, since the changes are still unsaved.
        /// </summary>
        private int LeaveMergeAndSceneHandle(int nGroupNum)
        {
            string szInfo = "";
            // Leaving page 1 with both flags set names only the blend parameters, since the scene
            // test needs page 2. Closing with both set joins the two with "和". Leaving page 1 with
            // only the scene flag set returns 0 with no prompt.
            if (g_bMergeChangeFlag && (-1 == nGroupNum || 1 == g_nNowGroupNum))
            {
                szInfo = "融合参数";
            }
            if (g_bSceneChangeFlag && (-1 == nGroupNum || 2 == g_nNowGroupNum))
            {
                szInfo += (szInfo.Length == 0 ? "" : "和") + "场景";
            }
            if (szInfo.Length == 0)
            {
                return 0;
            }
            if (MessageBox.Show(szInfo + "已修改但未保存，确定要离开吗？", "提示！", MessageBoxButtons.OKCancel) != DialogResult.OK)
            {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Toggles g_nBigMoveType instead of reading Checked, so it stays correct only while each
        /// change of the box raises this event once; the mode radio handlers rely on that when they
        /// uncheck the box. Big moves get the shift captions.
        /// </summary>
        private void checkBox_bigmove_CheckedChanged(System.Object sender, System.EventArgs e)
        {
            if (0 == g_nBigMoveType)
            {
                g_nBigMoveType = 1;
                button_move_up.Text = "上(shift+↑)";
                button_move_down.Text = "下(shift+↓)";
                button_move_left.Text = "左(shift+←)";
                button_move_right.Text = "右(shift+→)";
            }
            else
            {
                g_nBigMoveType = 0;
                button_move_up.Text = "上(↑)";
                button_move_down.Text = "下(↓)";
                button_move_left.Text = "左(←)";
                button_move_right.Text = "右(→)";
            }

            return;
        }

        /// <summary>
        /// Hides the name dialog and clears its text without applying anything.
        /// </summary>
        private void button_AddGroupCancel_Click(object sender, EventArgs e)
        {
            groupBox_AddGroup.Visible = false;
            textBox_AddGroup.Text = "";

            return;
        }

        private void button_AddGroupEnter_Click(object sender, EventArgs e)
        {
            // The name is trimmed, so one made only of spaces counts as empty and is ignored with
            // the dialog left open.
            string szNewGroupName = textBox_AddGroup.Text.Trim();
            if (String.IsNullOrEmpty(szNewGroupName) == true)
            {
                return;
            }

            // Names containing square brackets are rejected, and the captions below wrap the group
            // name in brackets. The unassigned-machines label is reserved. Every rejection returns
            // silently, keeping the dialog open with the typed text.
            if (c_szNotAssignedMachineStr.Equals(szNewGroupName) || (-1 != szNewGroupName.IndexOf("[")) || (-1 != szNewGroupName.IndexOf("]")))
            {
                return;
            }

            // The dialog caption selects the action: new group, rename, or project name. A caption
            // that matches none of them goes straight to closing the dialog.
            if (groupBox_AddGroup.Text.Equals("新建组："))
            {
                // The duplicate check covers only top-level nodes and compares exactly, case
                // included.
                foreach (TreeNode tn in TreeView_machinegroup.Nodes)
                {
                    if (szNewGroupName.Equals(tn.Text))
                    {
                        return;
                    }
                }

                TreeNode TreeNodeNew = new TreeNode();
                TreeNodeNew.Text = szNewGroupName;
                TreeView_machinegroup.Nodes.Add(TreeNodeNew);
            }
            else if (groupBox_AddGroup.Text.Equals("改名："))
            {
                TreeNode TreeNodeOld = TreeView_machinegroup.SelectedNode;

                // The node being renamed is skipped, so keeping its current name is allowed.
                foreach (TreeNode tn in TreeView_machinegroup.Nodes)
                {
                    if (false == TreeNodeOld.Equals(tn) && szNewGroupName.Equals(tn.Text))
                    {
                        return;
                    }
                }

                // The folder and captions change only if the name differs from
                // g_szLastTreeViewMachineGroupSelectStr. The tree node text is set either way.
                if (false == g_szLastTreeViewMachineGroupSelectStr.Equals(szNewGroupName))
                {
                    // The per-group folder is moved only if it exists, so a group that never saved
                    // files can still be renamed. A folder that cannot be moved, for example
                    // because one of the new name is already there, keeps the old name and the
                    // dialog open.
                    if (Directory.Exists(szDirectory + g_szMergeUserDirectoryName + g_szLastTreeViewMachineGroupSelectStr))
                    {
                        try
                        {
                            Directory.Move(szDirectory + g_szMergeUserDirectoryName + g_szLastTreeViewMachineGroupSelectStr, szDirectory + g_szMergeUserDirectoryName + szNewGroupName);
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show("改名失败：" + ex.Message, "提示！");
                            return;
                        }
                    }

                    // Captions are updated only after any folder move has succeeded, so a failed
                    // move leaves every caption on the old name.
                    g_szLastTreeViewMachineGroupSelectStr = szNewGroupName;
                    groupBox_group.Text = g_szLastTreeViewMachineGroupSelectStr + "：";
                    groupBox_debug.Text = "[" + g_szLastTreeViewMachineGroupSelectStr + "]屏幕调试：";
                    groupBox_boardfile.Text = "[" + g_szLastTreeViewMachineGroupSelectStr + "]板卡文件：";
                }
                TreeNodeOld.Text = szNewGroupName;
            }
            else if (groupBox_AddGroup.Text.Equals("输入名称："))
            {
                if ((-1 != szNewGroupName.IndexOf("[")) || (-1 != szNewGroupName.IndexOf("]")))
                {
                    return;
                }

                // The title label shows the project name followed by g_szPcControlVersion, and
                // g_szProjectStr keeps the bare name.
                label_ProjectName.Text = szNewGroupName + g_szPcControlVersion;
                g_szProjectStr = szNewGroupName;
            }

            // Reached only after an accepted name, so the dialog closes and its text is cleared
            // only on success.
            groupBox_AddGroup.Visible = false;
            textBox_AddGroup.Text = "";

            return;
        }

        /// <summary>
        /// Rebuilds comboBox_sync as "全部" followed by each distinct IP from the list's IP column,
        /// in first-seen order, then selects "全部". For example, rows with IPs A, B, A give the
        /// items 全部, A, B at index 0. An empty list leaves the box cleared with nothing selected.
        /// </summary>
        private void SetComboboxSyncInfo()
        {
            int i;
            int nItemCount = listView_group.Items.Count;
            int nBoardIpCount = 0;
            comboBox_sync.Items.Clear();
            if (0 == nItemCount)
            {
                return;
            }

            // Sized to the row count because there cannot be more distinct IPs than rows.
            // Unused slots stay null and mark the end of the list.
            string[] szBoardIps = new string[nItemCount];
            for (i = 0; i < nItemCount; i++)
            {
                szBoardIps[i] = null;
            }

            bool bNewFlag;
            foreach (ListViewItem MachineItem in listView_group.Items)
            {
                bNewFlag = true;
                // Only the first nBoardIpCount slots are searched, so this is a linear scan
                // that costs O(n²) over the rows.
                for (i = 0; i < nBoardIpCount; i++)
                {
                    if ((szBoardIps[i] != null) && (szBoardIps[i].Equals(MachineItem.SubItems[c_nlistView_group_ip_loc].Text)))
                    {
                        bNewFlag = false;
                        break;
                    }
                }
                if (bNewFlag)
                {
                    szBoardIps[nBoardIpCount] = MachineItem.SubItems[c_nlistView_group_ip_loc].Text;
                    nBoardIpCount++;
                }
            }

            comboBox_sync.Items.Add("全部");
            // Stops at the first null slot, which is the same as stopping at nBoardIpCount.
            for (i = 0; i < nItemCount; i++)
            {
                if (null == szBoardIps[i])
                {
                    break;
                }
                comboBox_sync.Items.Add(szBoardIps[i]);
            }
            comboBox_sync.SelectedIndex = 0;

            return;
        }
    }
}
