/*
 * Turns global hotkey presses and debug-mode radio-button changes into debug commands, sent
 * through SocketSendDebugCmd to the address held in g_szSelectedIp. WndProc catches each hotkey
 * message, refreshes the room-machine info while nothing is linked, and passes the press to
 * ProcessHotkey only once g_nRoomMachineState is past machinestate_link_noinfo. ProcessHotkey
 * either sends a command itself or checks a radio button. For the handlers shown, that button's
 * CheckedChanged handler then sets nDebugMode, sends 'm' and rearranges the controls for the new
 * mode. All of them share form-level state (nDebugMode, g_nRoomMachineState, g_nBigMoveType,
 * g_nShowInfoFlag, g_bMergeChangeFlag), so the mode chosen earlier decides which later hotkeys
 * have any effect.
 */
using System;
using System.Windows.Forms;
using System.Net.Sockets;
using System.Runtime.InteropServices;

namespace server
{
    public partial class Server : Form
    {
        #region HotKey
        /// <summary>
        /// Maps one hotkey press to one action. Most actions answer to two ids, for example "100"
        /// and "131", so either registration reaches the same branch. Every command goes to
        /// g_szSelectedIp with the current nDebugMode. The fourth argument of SocketSendDebugCmd is
        /// what separates commands that share a letter: 'j' goes out with plus from ids 110/140,
        /// with minus from 115/145, with 5 from 183 and with 6 from 188.
        /// </summary>
        private void ProcessHotkey(Message m)
        {
            // IntPtr.ToString renders the id in decimal, so hotkey id 100 arrives as "100" and
            // matches the first case label below.
            string szEventType = m.WParam.ToString();
       
            // Every id from 100 through 195 has a case label, written as decimal text. A new
            // hotkey id therefore needs a new string label here. Any other id falls to default and
            // is ignored.
            switch (szEventType)
            {
                // Steps the mode radio buttons forward around the fixed ring None, Full, Line,
                // Point, area, aberration, width, light, chromatic, shade and back to None. Only
                // one else-if branch runs per press, so a press moves exactly one step. If none of
                // the ten is checked, nothing changes. Setting Checked raises that button's
                // CheckedChanged handler synchronously, and the handler does the mode switch.
                case "100":
                case "131": 
                    if (radioButton_None.Checked == true)
                    {
                        radioButton_Full.Checked = true;
                    }
                    else if (radioButton_Full.Checked == true)
                    {
                        radioButton_Line.Checked = true;
                    }
                    else if (radioButton_Line.Checked == true)
                    {
                        radioButton_Point.Checked = true;
                    }
                    else if (radioButton_Point.Checked == true)
                    {
                        radioButton_area.Checked = true;
                    }
                    else if (radioButton_area.Checked == true)
                    {
                        radioButton_aberration.Checked = true;
                    }
                    else if (radioButton_aberration.Checked == true)
                    {
                        radioButton_width.Checked = true;
                    }
                    else if (radioButton_width.Checked == true)
                    {
                        radioButton_light.Checked = true;
                    }
                    else if (radioButton_light.Checked == true)
                    {
                        radioButton_chromatic.Checked = true;
                    }
                    else if (radioButton_chromatic.Checked == true)
                    {
                        radioButton_shade.Checked = true;
                    }
                    else if (radioButton_shade.Checked == true)
                    {
                        radioButton_None.Checked = true;
                    }
                    break;
                // Walks the same ring backwards: from None it wraps to shade, from Full it returns
                // to None, and from area one press lands on Point.
                case "101":
                    if (radioButton_None.Checked == true)
                    {
                        radioButton_shade.Checked = true;
                    }
                    else if (radioButton_Full.Checked == true)
                    {
                        radioButton_None.Checked = true;
                    }
                    else if (radioButton_Line.Checked == true)
                    {
                        radioButton_Full.Checked = true;
                    }
                    else if (radioButton_Point.Checked == true)
                    {
                        radioButton_Line.Checked = true;
                    }
                    else if (radioButton_area.Checked == true)
                    {
                        radioButton_Point.Checked = true;
                    }
                    else if (radioButton_aberration.Checked == true)
                    {
                        radioButton_area.Checked = true;
                    }
                    else if (radioButton_width.Checked == true)
                    {
                        radioButton_aberration.Checked = true;
                    }
                    else if (radioButton_light.Checked == true)
                    {
                        radioButton_width.Checked = true;
                    }
                    else if (radioButton_chromatic.Checked == true)
                    {
                        radioButton_light.Checked = true;
                    }
                    else if (radioButton_shade.Checked == true)
                    {
                        radioButton_chromatic.Checked = true;
                    }
                    break;
                // These density keys send in every mode. Ids 123–126 send the same four letters
                // but only in full, line or point mode.
                case "102":
                case "132":
                    SocketSendDebugCmd(g_szSelectedIp, nDebugMode, (int)'a', 0);  //机器K减少横向密度
                    break;
                case "103":
                case "133":
                    SocketSendDebugCmd(g_szSelectedIp, nDebugMode, (int)'d', 0);  //机器K增加横向密度
                    break;
                case "104":
                case "134":
                    SocketSendDebugCmd(g_szSelectedIp, nDebugMode, (int)'w', 0);  //机器K减少纵向密度
                    break;
                case "105":
                case "135":
                    SocketSendDebugCmd(g_szSelectedIp, nDebugMode, (int)'s', 0);  //机器K增加纵向密度
                    break;
                case "106":
                case "136":
                    // The one-cell moves act only in full, line or point mode. In any other mode
                    // the press sends nothing.
                    if (nDebugMode == (int)enumDebugMode.DebugMode_full || nDebugMode == (int)enumDebugMode.DebugMode_line 
                        || nDebugMode == (int)enumDebugMode.DebugMode_point)
                    {
                        // When big-move is off, checkBox_bigmove is ticked before the step is
                        // sent, so any CheckedChanged handler on that box runs first.
                        // g_nBigMoveType itself is only read here, not assigned.
                        if ((int)enumBigMoveType.bigmove_nobigmove == g_nBigMoveType)
                        {
                            checkBox_bigmove.Checked = true;
                        }
                        SocketSendDebugCmd(g_szSelectedIp, nDebugMode, (int)'A', 0);  //向上移动一格
                    }
                    break;
                case "107":
                case "137":
                    if (nDebugMode == (int)enumDebugMode.DebugMode_full || nDebugMode == (int)enumDebugMode.DebugMode_line
                        || nDebugMode == (int)enumDebugMode.DebugMode_point)
                    {
                        if ((int)enumBigMoveType.bigmove_nobigmove == g_nBigMoveType)
                        {
                            checkBox_bigmove.Checked = true;
                        }
                        SocketSendDebugCmd(g_szSelectedIp, nDebugMode, (int)'D', 0);  //向下移动一格
                    }
                    break;
                case "108":
                case "138":
                    if (nDebugMode == (int)enumDebugMode.DebugMode_full || nDebugMode == (int)enumDebugMode.DebugMode_line
                        || nDebugMode == (int)enumDebugMode.DebugMode_point)
                    {
                        if ((int)enumBigMoveType.bigmove_nobigmove == g_nBigMoveType)
                        {
                            checkBox_bigmove.Checked = true;
                        }
                        SocketSendDebugCmd(g_szSelectedIp, nDebugMode, (int)'W', 0);  //向左移动一格
                    }
                    break;
                case "109":
                case "139":
                    if (nDebugMode == (int)enumDebugMode.DebugMode_full || nDebugMode == (int)enumDebugMode.DebugMode_line
                        || nDebugMode == (int)enumDebugMode.DebugMode_point)
                    {
                        if ((int)enumBigMoveType.bigmove_nobigmove == g_nBigMoveType)
                        {
                            checkBox_bigmove.Checked = true;
                        }
                        SocketSendDebugCmd(g_szSelectedIp, nDebugMode, (int)'S', 0);  //向右移动一格
                    }
                    break;
                // The fixed-distance moves send in every mode, with plus as the fourth argument.
                // Before sending, the checkbox is cleared only when the type is exactly
                // bigmove_01; other big-move types leave it as it is. Each of these four keys then
                // sets g_bMergeChangeFlag, which the save keys later clear.
                case "110":
                case "140":
                    if ((int)enumBigMoveType.bigmove_01 == g_nBigMoveType)
                    {
                        checkBox_bigmove.Checked = false;
                    }
                    SocketSendDebugCmd(g_szSelectedIp, nDebugMode, (int)'j', (int)enumplus_minus.plus);  //机器K向上移动指定距离
                    g_bMergeChangeFlag = true;
                    break;
                case "111":
                case "141":
                    if ((int)enumBigMoveType.bigmove_01 == g_nBigMoveType)
                    {
                        checkBox_bigmove.Checked = false;
                    }
                    SocketSendDebugCmd(g_szSelectedIp, nDebugMode, (int)'l', (int)enumplus_minus.plus);  //机器K向下移动指定距离
                    g_bMergeChangeFlag = true;
                    break;
                case "112":
                case "142":
                    if ((int)enumBigMoveType.bigmove_01 == g_nBigMoveType)
                    {
                        checkBox_bigmove.Checked = false;
                    }
                    SocketSendDebugCmd(g_szSelectedIp, nDebugMode, (int)'i', (int)enumplus_minus.plus);  //机器K向左移动指定距离
                    g_bMergeChangeFlag = true;
                    break;
                case "113":
                case "143":
                    if ((int)enumBigMoveType.bigmove_01 == g_nBigMoveType)
                    {
                        checkBox_bigmove.Checked = false;
                    }
                    SocketSendDebugCmd(g_szSelectedIp, nDebugMode, (int)'k', (int)enumplus_minus.plus);  //机器K向右移动指定距离
                    g_bMergeChangeFlag = true;
                    break;
                // These keys use the same letters as the fixed-distance moves ('i', 'j', 'k') but
                // send minus as the fourth argument, which is what keeps the resolution commands
                // apart from the moves. The mapping is 114 'i', 115 'j', 116 'o' and 117 'k'. None
                // of them touches g_bMergeChangeFlag.
                case "114":
                case "144":  //减小空间分辨率
                    SocketSendDebugCmd(g_szSelectedIp, nDebugMode, (int)'i', (int)enumplus_minus.minus);  //空间分辨率       
                    break;
                case "115":
                case "145":  //增加空间分辨率
                    SocketSendDebugCmd(g_szSelectedIp, nDebugMode, (int)'j', (int)enumplus_minus.minus);  //空间分辨率
                    break;
                case "116":
                case "146":
                    SocketSendDebugCmd(g_szSelectedIp, nDebugMode, (int)'o', (int)enumplus_minus.minus);  //时间分辨率
                    break;
                case "117":
                case "147":
                    SocketSendDebugCmd(g_szSelectedIp, nDebugMode, (int)'k', (int)enumplus_minus.minus);  //时间分辨率
                    break;
                case "118":
                case "148":
                    // Saving works only in the three read_but_notsetupfile states. In any other
                    // state the key sends nothing and the flag is left alone. After 'c' is sent
                    // with 0, the flag is cleared only when button_Save's text differs from the
                    // ctrl+shift+c label.
                    if (g_nRoomMachineState == (int)enumRoomMachineState.machinestate_read_but_notsetupfile
                        || g_nRoomMachineState == (int)enumRoomMachineState.machinestate_master_light_shade_read_but_notsetupfile
                        || g_nRoomMachineState == (int)enumRoomMachineState.machinestate_master_interface_read_but_notsetupfile)
                    {
                        SocketSendDebugCmd(g_szSelectedIp, nDebugMode, (int)'c', 0);  //保存所有机器所有实验参数
                        if (button_Save.Text.Equals("保存所有参数(ctrl+shift+c)") != true)
                        {
                            g_bMergeChangeFlag = false;
                        }                       
                    }
                    break;
                case "119":
                case "149":
                    // All three branches send the same 'b' command with 1, so the chain only
                    // limits which states send. g_bMergeChangeFlag is set after the chain whatever
                    // the state was.
                    if (g_nRoomMachineState == (int)enumRoomMachineState.machinestate_read_but_notsetupfile)
                    {
                        SocketSendDebugCmd(g_szSelectedIp, nDebugMode, (int)'b', 1);
                    }
                    else if (g_nRoomMachineState == (int)enumRoomMachineState.machinestate_master_light_shade_read_but_notsetupfile)
                    {
                        SocketSendDebugCmd(g_szSelectedIp, nDebugMode, (int)'b', 1);
                    }
                    else if (g_nRoomMachineState == (int)enumRoomMachineState.machinestate_master_interface_read_but_notsetupfile)
                    {
                        SocketSendDebugCmd(g_szSelectedIp, nDebugMode, (int)'b', 1);
                    }
                    g_bMergeChangeFlag = true;
                    break;
                case "120":
                case "150":
                    // Same pattern as ids 119/149, with 'z': the command is sent in any of the
                    // three read states, and the flag is set afterwards in every state.
                    if (g_nRoomMachineState == (int)enumRoomMachineState.machinestate_read_but_notsetupfile)
                    {
                        SocketSendDebugCmd(g_szSelectedIp, nDebugMode, (int)'z', 1);
                    }
                    else if (g_nRoomMachineState == (int)enumRoomMachineState.machinestate_master_light_shade_read_but_notsetupfile)
                    {
                        SocketSendDebugCmd(g_szSelectedIp, nDebugMode, (int)'z', 1);
                    }
                    else if (g_nRoomMachineState == (int)enumRoomMachineState.machinestate_master_interface_read_but_notsetupfile)
                    {
                        SocketSendDebugCmd(g_szSelectedIp, nDebugMode, (int)'z', 1);
                    }
                    g_bMergeChangeFlag = true;
                    break;
                // Only in the two master read states and the master_ronghe state. Selection is
                // forced onto the master before sending, and that change persists after the key.
                case "121":
                case "151":
                    if (g_nRoomMachineState == (int)enumRoomMachineState.machinestate_master_light_shade_read_but_notsetupfile
                        || g_nRoomMachineState == (int)enumRoomMachineState.machinestate_master_interface_read_but_notsetupfile
                        || g_nRoomMachineState == (int)enumRoomMachineState.machinestate_master_ronghe)
                    {
                        g_szSelectedIp = g_szMasterIp;

                        // g_nMergeMachineItemIndex is only logged here; this method never changes
                        // it.
                        Console.WriteLine("Galdenex prev2 " + g_nMergeMachineItemIndex + " " + g_szSelectedIp);

                        // Sends the numeric command 101 rather than a character code. The paired
                        // next key, ids 122/152, sends 'r'.
                        SocketSendDebugCmd(g_szSelectedIp, nDebugMode, 101, 0);                        
                    }
                    break;
                case "122":
                case "152":
                    if (g_nRoomMachineState == (int)enumRoomMachineState.machinestate_master_light_shade_read_but_notsetupfile
                        || g_nRoomMachineState == (int)enumRoomMachineState.machinestate_master_interface_read_but_notsetupfile
                        || g_nRoomMachineState == (int)enumRoomMachineState.machinestate_master_ronghe)
                    {
                        g_szSelectedIp = g_szMasterIp;
                        
                        Console.WriteLine("Galdenex next2 " + g_nMergeMachineItemIndex + " " + g_szSelectedIp);

                        SocketSendDebugCmd(g_szSelectedIp, nDebugMode, (int)'r', 0);                                                
                    }
                    break;
                case "123":
                case "153":
                    // This is the gated form of ids 102–105: outside full, line and point mode the
                    // press sends nothing.
                    if (nDebugMode == (int)enumDebugMode.DebugMode_full || nDebugMode == (int)enumDebugMode.DebugMode_line
                        || nDebugMode == (int)enumDebugMode.DebugMode_point)
                    {
                        SocketSendDebugCmd(g_szSelectedIp, nDebugMode, (int)'a', 0);  //机器K减少横向密度
                    }
                    break;
                case "124":
                case "154":
                    if (nDebugMode == (int)enumDebugMode.DebugMode_full || nDebugMode == (int)enumDebugMode.DebugMode_line
                        || nDebugMode == (int)enumDebugMode.DebugMode_point)
                    {
                        SocketSendDebugCmd(g_szSelectedIp, nDebugMode, (int)'d', 0);  //机器K增加横向密度
                    }
                    break;
                case "125":
                case "155":
                    if (nDebugMode == (int)enumDebugMode.DebugMode_full || nDebugMode == (int)enumDebugMode.DebugMode_line
                        || nDebugMode == (int)enumDebugMode.DebugMode_point)
                    {
                        SocketSendDebugCmd(g_szSelectedIp, nDebugMode, (int)'w', 0);  //机器K减少纵向密度
                    }
                    break;
                case "126":
                case "156":
                    if (nDebugMode == (int)enumDebugMode.DebugMode_full || nDebugMode == (int)enumDebugMode.DebugMode_line
                        || nDebugMode == (int)enumDebugMode.DebugMode_point)
                    {
                        SocketSendDebugCmd(g_szSelectedIp, nDebugMode, (int)'s', 0);  //机器K增加纵向密度
                    }
                    break;
                // Layer keys send '5' for -1, '6' for -10, '7' for +1 and '8' for +10. They work
                // in the chromatic, area, width, aberration and shade modes. A complex rotate
                // type is first toggled through the rotate-type button handler, with a null
                // EventArgs, so the layer step is never sent while the rotate type is still
                // complex.
                case "127":     //层-1
                case "157":
                    if (nDebugMode == (int)enumDebugMode.DebugMode_chromatic || nDebugMode == (int)enumDebugMode.DebugMode_area
                        || nDebugMode == (int)enumDebugMode.DebugMode_width || nDebugMode == (int)enumDebugMode.DebugMode_aberration
                        || nDebugMode == (int)enumDebugMode.DebugMode_shade)
                    {
                        if (nRotateType == (int)enumRotateType.RotateType_complex)
                        {
                            // The click handler is invoked directly with a null EventArgs, so that
                            // handler must not read its e argument.
                            button_rotate_type_Click(this, null);
                        }

                        SocketSendDebugCmd(g_szSelectedIp, nDebugMode, (int)'5', 0);  //机器K//-1
                        // The merge flag is set only when the mode check passed and a layer
                        // command was actually sent.
                        g_bMergeChangeFlag = true;
                    }
                    break;
                case "128":     //层-10
                case "158":
                    if (nDebugMode == (int)enumDebugMode.DebugMode_chromatic || nDebugMode == (int)enumDebugMode.DebugMode_area
                        || nDebugMode == (int)enumDebugMode.DebugMode_width || nDebugMode == (int)enumDebugMode.DebugMode_aberration
                        || nDebugMode == (int)enumDebugMode.DebugMode_shade)
                    {
                        if (nRotateType == (int)enumRotateType.RotateType_complex)
                        {
                            button_rotate_type_Click(this, null);
                        }

                        SocketSendDebugCmd(g_szSelectedIp, nDebugMode, (int)'6', 0);  //机器K//-10
                        g_bMergeChangeFlag = true;
                    }
                    break;
                case "129":     //层+1
                case "159":
                    if (nDebugMode == (int)enumDebugMode.DebugMode_chromatic || nDebugMode == (int)enumDebugMode.DebugMode_area
                        || nDebugMode == (int)enumDebugMode.DebugMode_width || nDebugMode == (int)enumDebugMode.DebugMode_aberration
                        || nDebugMode == (int)enumDebugMode.DebugMode_shade)
                    {
                        if (nRotateType == (int)enumRotateType.RotateType_complex)
                        {
                            button_rotate_type_Click(this, null);
                        }

                        SocketSendDebugCmd(g_szSelectedIp, nDebugMode, (int)'7', 0);  //机器K//+1
                        g_bMergeChangeFlag = true;
                    }
                    break;
                case "130":     //层+10
                case "160":
                    if (nDebugMode == (int)enumDebugMode.DebugMode_chromatic || nDebugMode == (int)enumDebugMode.DebugMode_area
                        || nDebugMode == (int)enumDebugMode.DebugMode_width || nDebugMode == (int)enumDebugMode.DebugMode_aberration
                        || nDebugMode == (int)enumDebugMode.DebugMode_shade)
                    {
                        if (nRotateType == (int)enumRotateType.RotateType_complex)
                        {
                            button_rotate_type_Click(this, null);
                        }

                        SocketSendDebugCmd(g_szSelectedIp, nDebugMode, (int)'8', 0);  //机器K//+10
                        g_bMergeChangeFlag = true;
                    }
                    break;
                case "161":
                    // The same four steps as ids 127–130, sent as '%', '^', '&' and '*'. They are
                    // not accepted in chromatic mode and do not force the rotate type first. Each
                    // of these actions answers to a single id, not to a pair.
                    if (nDebugMode == (int)enumDebugMode.DebugMode_area || nDebugMode == (int)enumDebugMode.DebugMode_width
                        || nDebugMode == (int)enumDebugMode.DebugMode_aberration || nDebugMode == (int)enumDebugMode.DebugMode_shade)
                    {
                        SocketSendDebugCmd(g_szSelectedIp, nDebugMode, (int)'%', 0);  //机器K//-1
                        g_bMergeChangeFlag = true;
                    }
                    break;
                case "162":
                    if (nDebugMode == (int)enumDebugMode.DebugMode_area || nDebugMode == (int)enumDebugMode.DebugMode_width
                        || nDebugMode == (int)enumDebugMode.DebugMode_aberration || nDebugMode == (int)enumDebugMode.DebugMode_shade)
                    {
                        SocketSendDebugCmd(g_szSelectedIp, nDebugMode, (int)'^', 0);  //机器K//-10
                        g_bMergeChangeFlag = true;
                    }
                    break;
                case "163":
                    if (nDebugMode == (int)enumDebugMode.DebugMode_area || nDebugMode == (int)enumDebugMode.DebugMode_width
                        || nDebugMode == (int)enumDebugMode.DebugMode_aberration || nDebugMode == (int)enumDebugMode.DebugMode_shade)
                    {
                        SocketSendDebugCmd(g_szSelectedIp, nDebugMode, (int)'&', 0);  //机器K//+1
                        g_bMergeChangeFlag = true;
                    }
                    break;
                case "164":
                    if (nDebugMode == (int)enumDebugMode.DebugMode_area || nDebugMode == (int)enumDebugMode.DebugMode_width
                        || nDebugMode == (int)enumDebugMode.DebugMode_aberration || nDebugMode == (int)enumDebugMode.DebugMode_shade)
                    {
                        SocketSendDebugCmd(g_szSelectedIp, nDebugMode, (int)'*', 0);  //机器K//+10
                        g_bMergeChangeFlag = true;
                    }
                    break;

                // The rotation and sign keys send in every mode and leave g_bMergeChangeFlag
                // alone.
                case "165":     //顺时针
                    SocketSendDebugCmd(g_szSelectedIp, nDebugMode, (int)'[', 0);  //机器K/
                    break;
                case "166":     //逆时针
                    SocketSendDebugCmd(g_szSelectedIp, nDebugMode, (int)']', 0);  //机器K/
                    break;
                case "167":
                    SocketSendDebugCmd(g_szSelectedIp, nDebugMode, (int)'-', 0);  //机器K
                    break;
                case "168":     //+
                    SocketSendDebugCmd(g_szSelectedIp, nDebugMode, (int)'+', 0);  //机器K
                    break;
                case "169":     //.
                    SocketSendDebugCmd(g_szSelectedIp, nDebugMode, (int)'.', 0);  //机器K
                    break;

                // Id 170 is accepted and does nothing here; the message still reaches
                // base.WndProc.
                case "170":
                    break;
                case "171":
                    // Like id 121, this sends a plain number (102) rather than a character code,
                    // in any mode.
                    SocketSendDebugCmd(g_szSelectedIp, nDebugMode, 102, 0);  //机器K/
                    break;

                case "172":
                    // Steps g_nShowInfoFlag forward. Each step sets the flag before checking the
                    // matching radio button, so any handler on that button already sees the new
                    // value. The stop after Data depends on the room state. In the two plain read
                    // states the cycle is Clear, Version, Data, Clear. In the interface or ronghe
                    // states it is Clear, Version, Data, Channel, Clear. In any other state, Data
                    // and Channel stay where they are.
                    if (g_nShowInfoFlag == (int)enumShowInfoFlag.ShowInfo_Clear)
                    {
                        g_nShowInfoFlag = (int)enumShowInfoFlag.ShowInfo_Version;
                        radioButton_setupversion.Checked = true;
                    }
                    else if (g_nShowInfoFlag == (int)enumShowInfoFlag.ShowInfo_Version)
                    {
                        g_nShowInfoFlag = (int)enumShowInfoFlag.ShowInfo_Data;
                        radioButton_setupdata.Checked = true;
                    }
                    else if (g_nShowInfoFlag == (int)enumShowInfoFlag.ShowInfo_Data)
                    {
                        if (g_nRoomMachineState == (int)enumRoomMachineState.machinestate_read_but_notsetupfile
                            || g_nRoomMachineState == (int)enumRoomMachineState.machinestate_master_light_shade_read_but_notsetupfile)//主控
                        {
                            g_nShowInfoFlag = (int)enumShowInfoFlag.ShowInfo_Clear;
                            radioButton_setupclear.Checked = true;
                        }
                        else if (g_nRoomMachineState == (int)enumRoomMachineState.machinestate_master_interface_read_but_notsetupfile
                            || g_nRoomMachineState == (int)enumRoomMachineState.machinestate_master_ronghe)//主控
                        {
                            g_nShowInfoFlag = (int)enumShowInfoFlag.ShowInfo_Channel;
                            radioButton_setupchannel.Checked = true;
                        }
                    }
                    else if (g_nShowInfoFlag == (int)enumShowInfoFlag.ShowInfo_Channel)
                    {
                        if ((int)enumRoomMachineState.machinestate_master_interface_read_but_notsetupfile == g_nRoomMachineState
                            || (int)enumRoomMachineState.machinestate_master_ronghe == g_nRoomMachineState)
                        {
                            g_nShowInfoFlag = (int)enumShowInfoFlag.ShowInfo_Clear;
                            radioButton_setupclear.Checked = true;
                        }
                    }
                    break;
                case "173":
                    // Walks the same cycle backwards. In the interface state: Clear, Channel,
                    // Data, Version, Clear. In a plain read state: Clear, Data, Version, Clear.
                    // Version and Data always step back; stepping back from Clear needs one of the
                    // four listed states.
                    if (g_nShowInfoFlag == (int)enumShowInfoFlag.ShowInfo_Data)
                    {
                        g_nShowInfoFlag = (int)enumShowInfoFlag.ShowInfo_Version;
                        radioButton_setupversion.Checked = true;
                    }
                    else if (g_nShowInfoFlag == (int)enumShowInfoFlag.ShowInfo_Channel)
                    {
                        g_nShowInfoFlag = (int)enumShowInfoFlag.ShowInfo_Data;
                        radioButton_setupdata.Checked = true;
                    }
                    else if (g_nShowInfoFlag == (int)enumShowInfoFlag.ShowInfo_Clear)
                    {
                        if (g_nRoomMachineState == (int)enumRoomMachineState.machinestate_read_but_notsetupfile
                            || g_nRoomMachineState == (int)enumRoomMachineState.machinestate_master_light_shade_read_but_notsetupfile)//主控
                        {
                            g_nShowInfoFlag = (int)enumShowInfoFlag.ShowInfo_Data;
                            radioButton_setupdata.Checked = true;
                        }
                        else if (g_nRoomMachineState == (int)enumRoomMachineState.machinestate_master_interface_read_but_notsetupfile
                            || g_nRoomMachineState == (int)enumRoomMachineState.machinestate_master_ronghe)//主控
                        {
                            g_nShowInfoFlag = (int)enumShowInfoFlag.ShowInfo_Channel;
                            radioButton_setupchannel.Checked = true;
                        }
                    }
                    else if (g_nShowInfoFlag == (int)enumShowInfoFlag.ShowInfo_Version)
                    {
                        g_nShowInfoFlag = (int)enumShowInfoFlag.ShowInfo_Clear;
                        radioButton_setupclear.Checked = true;
                    }
                    break;
                // Ids pair up by action here, not by number: 174 goes with 181, 175 with 185, 176
                // with 186 and 177 with 187. Ids 180 and 182 are shift moves. All four commands
                // send in every mode.
                case "174":
                case "181":
                    SocketSendDebugCmd(g_szSelectedIp, nDebugMode, (int)'p', 0);  //机器K/
                    break;
                case "175":
                case "185":
                    SocketSendDebugCmd(g_szSelectedIp, nDebugMode, (int)'9', 0);  //机器K/
                    break;
                case "176":
                case "186":
                    SocketSendDebugCmd(g_szSelectedIp, nDebugMode, (int)'0', 0);  //机器K/
                    break;
                case "177":
                case "187":
                    SocketSendDebugCmd(g_szSelectedIp, nDebugMode, (int)'_', 0);  //机器K/
                    break;

                case "178":     //Shift ↑
                    // The shift moves send the same letters as one-cell moves 106–109 but with 5
                    // as the fourth argument. The mode gate and the big-move tick work the same
                    // way.
                    if (nDebugMode == (int)enumDebugMode.DebugMode_full || nDebugMode == (int)enumDebugMode.DebugMode_line
                        || nDebugMode == (int)enumDebugMode.DebugMode_point)
                    {
                        if ((int)enumBigMoveType.bigmove_nobigmove == g_nBigMoveType)
                        {
                            checkBox_bigmove.Checked = true;
                        }
                        SocketSendDebugCmd(g_szSelectedIp, nDebugMode, (int)'A', 5);  //向上移动一格
                    }
                    break;
                case "179":     //Shift ↓
                    if (nDebugMode == (int)enumDebugMode.DebugMode_full || nDebugMode == (int)enumDebugMode.DebugMode_line
                       || nDebugMode == (int)enumDebugMode.DebugMode_point)
                    {
                        if ((int)enumBigMoveType.bigmove_nobigmove == g_nBigMoveType)
                        {
                            checkBox_bigmove.Checked = true;
                        }
                        SocketSendDebugCmd(g_szSelectedIp, nDebugMode, (int)'D', 5);  //向下移动一格
                    }
                    break;
                case "180":     //Shift ←
                    if (nDebugMode == (int)enumDebugMode.DebugMode_full || nDebugMode == (int)enumDebugMode.DebugMode_line
                       || nDebugMode == (int)enumDebugMode.DebugMode_point)
                    {
                        if ((int)enumBigMoveType.bigmove_nobigmove == g_nBigMoveType)
                        {
                            checkBox_bigmove.Checked = true;
                        }
                        SocketSendDebugCmd(g_szSelectedIp, nDebugMode, (int)'W', 5);  //向左移动一格
                    }
                    break;
                case "182":     //Shift →
                    if (nDebugMode == (int)enumDebugMode.DebugMode_full || nDebugMode == (int)enumDebugMode.DebugMode_line
                       || nDebugMode == (int)enumDebugMode.DebugMode_point)
                    {
                        if ((int)enumBigMoveType.bigmove_nobigmove == g_nBigMoveType)
                        {
                            checkBox_bigmove.Checked = true;
                        }
                        SocketSendDebugCmd(g_szSelectedIp, nDebugMode, (int)'S', 5);  //向右移动一格
                    }
                    break;
                case "183":     //Shift =
                    // Shift = and Shift + send 'j' and 'k' with 5. These are letters used by the
                    // fixed-distance moves, but here they follow the one-cell rules: full, line or
                    // point mode only, the big-move box ticked when off, and no change to
                    // g_bMergeChangeFlag.
                    if (nDebugMode == (int)enumDebugMode.DebugMode_full || nDebugMode == (int)enumDebugMode.DebugMode_line
                       || nDebugMode == (int)enumDebugMode.DebugMode_point)
                    {
                        if ((int)enumBigMoveType.bigmove_nobigmove == g_nBigMoveType)
                        {
                            checkBox_bigmove.Checked = true;
                        }
                        SocketSendDebugCmd(g_szSelectedIp, nDebugMode, (int)'j', 5);  //向上移动 --> 机器j
                    }
                    break;
                case "184":     //Shift +
                    if (nDebugMode == (int)enumDebugMode.DebugMode_full || nDebugMode == (int)enumDebugMode.DebugMode_line
                       || nDebugMode == (int)enumDebugMode.DebugMode_point)
                    {
                        if ((int)enumBigMoveType.bigmove_nobigmove == g_nBigMoveType)
                        {
                            checkBox_bigmove.Checked = true;
                        }
                        SocketSendDebugCmd(g_szSelectedIp, nDebugMode, (int)'k', 5);  //向右移动 --> 机器 k
                    }
                    break;
                case "188":     //Ctrl ↑
                    // The Ctrl arrows send j, l, i and k with 6, only in full, line or point mode.
                    // They touch neither checkBox_bigmove nor g_bMergeChangeFlag.
                    if (nDebugMode == (int)enumDebugMode.DebugMode_full || nDebugMode == (int)enumDebugMode.DebugMode_line
                         || nDebugMode == (int)enumDebugMode.DebugMode_point)
                    {
                        SocketSendDebugCmd(g_szSelectedIp, nDebugMode, (int)'j', 6);  //向上移动 --> 机器j
                    }
                    break;
                case "189":     //Ctrl ↓
                    if (nDebugMode == (int)enumDebugMode.DebugMode_full || nDebugMode == (int)enumDebugMode.DebugMode_line
                         || nDebugMode == (int)enumDebugMode.DebugMode_point)
                    {
                        SocketSendDebugCmd(g_szSelectedIp, nDebugMode, (int)'l', 6);  //向下移动 --> 机器l
                    }
                    break;
                case "190":     //Ctrl ←
                    if (nDebugMode == (int)enumDebugMode.DebugMode_full || nDebugMode == (int)enumDebugMode.DebugMode_line
                      || nDebugMode == (int)enumDebugMode.DebugMode_point)
                    {
                        SocketSendDebugCmd(g_szSelectedIp, nDebugMode, (int)'i', 6);  //向左移动 --> 机器i 
                    }
                    break;
                case "191":     //Ctrl →
                    if (nDebugMode == (int)enumDebugMode.DebugMode_full || nDebugMode == (int)enumDebugMode.DebugMode_line
                     || nDebugMode == (int)enumDebugMode.DebugMode_point)
                    {
                        SocketSendDebugCmd(g_szSelectedIp, nDebugMode, (int)'k', 6);  //向 右移动 --> 机器k
                    }
                    break;
                case "192":     //Ctrl+S
                    // The Ctrl+S save sends 'c' with 3 in any room state. g_bMergeChangeFlag is
                    // cleared only when button_Save's text equals the ctrl+shift+c label.
                    SocketSendDebugCmd(g_szSelectedIp, nDebugMode, (int)'c', 3);  //机器K/保存所有机器所有实验参数
                    if (button_Save.Text.Equals("保存所有参数(ctrl+shift+c)") == true)
                    {
                        g_bMergeChangeFlag = false;
                    }
                    break;
                case "193":     //Ctrl+z
                    // Unlike ids 119/120, which send with 1 only in read states and set the merge
                    // flag, 'b' and 'z' go out here with 3 in any state and leave
                    // g_bMergeChangeFlag unchanged.
                    SocketSendDebugCmd(g_szSelectedIp, nDebugMode, (int)'b', 3);
                    break;
                case "194":     //Ctrl+y
                    SocketSendDebugCmd(g_szSelectedIp, nDebugMode, (int)'z', 3);
                    break;
                case "195":     //Esc
                    // Esc sends the space character code in any mode and touches no form state.
                    SocketSendDebugCmd(g_szSelectedIp, nDebugMode, (int)' ', 0);  
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Intercepts WM_HOTKEY (0x0312), the message Windows posts for a key combination
        /// registered with RegisterHotKey; its WParam is the registered id. base.WndProc still runs
        /// afterwards for every message, hotkeys included.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case 0x0312:
                    {
                        // A press while unlinked first tries to fetch room-machine info. The state
                        // is read again on the next line, so a fetch that moves the state forward
                        // lets this same press through.
                        if (g_nRoomMachineState == (int)enumRoomMachineState.machinestate_unlink_noinfo) //未链接
                        {
                            GetRoomMachineInfo();
                        }

                        // Compares the enum values numerically: only states whose value is greater
                        // than machinestate_link_noinfo reach ProcessHotkey. Presses in
                        // unlink_noinfo or link_noinfo are dropped.
                        if ((int)enumRoomMachineState.machinestate_link_noinfo < g_nRoomMachineState)
                        {
                            ProcessHotkey(m);
                        }
                    }
                    break;
            }
            base.WndProc(ref m);
        }
        #endregion

        /// <summary>
        /// CheckedChanged fires both when a radio button loses its check and when it gains one. The
        /// first line returns on the uncheck, so only the newly selected button does the work. The
        /// rest follows a pattern that the other handlers repeat: refresh info if unlinked, leave
        /// silently if the state is still not past link_noinfo, and warn when g_szSelectedIp is
        /// null or empty. Otherwise it sets nDebugMode, sends 'm' and resets g_nShowInfoFlag to
        /// Clear.
        /// </summary>
        private void radioButton_None_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButton_None.Checked == false) { return; }

            if (g_nRoomMachineState == (int)enumRoomMachineState.machinestate_unlink_noinfo) //未链接
            {
                GetRoomMachineInfo();
            }

            if (g_nRoomMachineState <= (int)enumRoomMachineState.machinestate_link_noinfo) { return; }

            //如果 主控不在线
            if (String.IsNullOrEmpty(g_szSelectedIp))
            {
                MessageBox.Show("主控不在线！", "提示！");
                return;
            }

            // nDebugMode is assigned before sending so the 'm' command carries the new mode. Each
            // early return above leaves nDebugMode at its previous value.
            nDebugMode = (int)enumDebugMode.DebugMode_None;

            SocketSendDebugCmd(g_szSelectedIp, nDebugMode, (int)'m', 0);

            // The test only skips a redundant write. Every mode change that gets this far ends
            // with g_nShowInfoFlag at Clear.
            if (g_nShowInfoFlag != (int)enumShowInfoFlag.ShowInfo_Clear) 
            {
                g_nShowInfoFlag = (int)enumShowInfoFlag.ShowInfo_Clear;            
            }

            // None mode hides the point-move, full, point and rotate panels and turns the four
            // density buttons into left/right Alpha controls. checkBox_bigmove, the move buttons
            // and button_sel_up/down stay as the previous mode left them.
            panel_point_move_qu.Visible = false;
            panel_full.Visible = false;
            panel_point.Visible = false;
            button_density_hor_add.Text = "增加左边Alpha";
            button_density_hor_add.Visible = true;
            button_density_hor_dec.Text = "减少左边Alpha";
            button_density_hor_dec.Visible = true;
            button_density_ver_add.Text = "增加右边Alpha";
            button_density_ver_add.Visible = true;
            button_density_ver_dec.Text = "减少右边Alpha";
            button_density_ver_dec.Visible = true;
            panel_rotate.Visible = false;
        }

        private void radioButton_Full_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButton_Full.Checked == false) { return; }

            if (g_nRoomMachineState == (int)enumRoomMachineState.machinestate_unlink_noinfo)
            {
                GetRoomMachineInfo();
            }

            if (g_nRoomMachineState <= (int)enumRoomMachineState.machinestate_link_noinfo) { return; }

            //如果 主控不在线
            if (String.IsNullOrEmpty(g_szSelectedIp))
            {
                MessageBox.Show("主控不在线！", "提示！");
                return;
            }

            nDebugMode = (int)enumDebugMode.DebugMode_full;

            SocketSendDebugCmd(g_szSelectedIp, nDebugMode, (int)'m', 0);  

            if (g_nShowInfoFlag != (int)enumShowInfoFlag.ShowInfo_Clear)
            {
                g_nShowInfoFlag = (int)enumShowInfoFlag.ShowInfo_Clear;
            }

            panel_point_move_zhi.Visible = true;
            panel_point_move_qu.Visible = false;
            panel_full.Visible = false;
            panel_point.Visible = true;
            button_sel_up.Visible = true;
            button_sel_down.Visible = true;
            // The move-button captions show the shift+arrow shortcuts while big-move is on and the
            // plain arrows while it is off. They are set only when this mode is entered, so a
            // later big-move change does not relabel them here.
            if ((int)enumBigMoveType.bigmove_nobigmove != g_nBigMoveType)
            {
                button_move_up.Text = "上(shift+↑)";
                button_move_down.Text = "下(shift+↓)";
                button_move_left.Text = "左(shift+←)";
                button_move_right.Text = "右(shift+→)";
            }
            else
            {
                button_move_up.Text = "上(↑)";
                button_move_down.Text = "下(↓)";
                button_move_left.Text = "左(←)";
                button_move_right.Text = "右(→)";
            }
            button_move_up.Visible = true;
            button_move_down.Visible = true;
            button_move_left.Visible = true;
            button_move_right.Visible = true;
            // In full mode the horizontal density pair becomes the synchronised zoom-in/zoom-out
            // buttons and the vertical pair is hidden. Among the handlers shown, only this one
            // makes panel_rotate visible.
            button_density_hor_add.Text = "同步放大";
            button_density_hor_add.Visible = true;
            button_density_hor_dec.Text = "同步缩小";
            button_density_hor_dec.Visible = true;
            button_density_ver_add.Visible = false;
            button_density_ver_dec.Visible = false;
            panel_rotate.Visible = true;
            checkBox_bigmove.Visible = true;
        }

        private void radioButton_Line_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButton_Line.Checked == false) { return; }

            if (g_nRoomMachineState == (int)enumRoomMachineState.machinestate_unlink_noinfo)
            {
                GetRoomMachineInfo();
            }

            if (g_nRoomMachineState <= (int)enumRoomMachineState.machinestate_link_noinfo) { return; }

            //如果 主控不在线
            if (String.IsNullOrEmpty(g_szSelectedIp))
            {
                MessageBox.Show("主控不在线！", "提示！");
                return;
            }

            nDebugMode = (int)enumDebugMode.DebugMode_line;
            SocketSendDebugCmd(g_szSelectedIp, nDebugMode, (int)'m', 0);

            if (g_nShowInfoFlag != (int)enumShowInfoFlag.ShowInfo_Clear)
            {
                g_nShowInfoFlag = (int)enumShowInfoFlag.ShowInfo_Clear;
            }

            panel_point_move_zhi.Visible = true;
            panel_point_move_qu.Visible = false;
            panel_full.Visible = false;
            panel_point.Visible = true;
            button_sel_up.Visible = true;
            button_sel_down.Visible = true;
            if ((int)enumBigMoveType.bigmove_nobigmove != g_nBigMoveType)
            {
                button_move_up.Text = "上(shift+↑)";
                button_move_down.Text = "下(shift+↓)";
                button_move_left.Text = "左(shift+←)";
                button_move_right.Text = "右(shift+→)";
            }
            else
            {
                button_move_up.Text = "上(↑)";
                button_move_down.Text = "下(↓)";
                button_move_left.Text = "左(←)";
                button_move_right.Text = "右(→)";
            }
            button_move_up.Visible = true;
            button_move_down.Visible = true;
            button_move_left.Visible = true;
            button_move_right.Visible = true;
            // Line mode shows all four density buttons, with captions naming the j, i, k and o
            // keys. The Point handler below sets the same captions.
            button_density_hor_add.Text = "增加横向密度(j)";
            button_density_hor_add.Visible = true;
            button_density_hor_dec.Text = "减少横向密度(i)";
            button_density_hor_dec.Visible = true;
            button_density_ver_add.Text = "增加纵向密度(k)";
            button_density_ver_add.Visible = true;
            button_density_ver_dec.Text = "减少纵向密度(o)";
            button_density_ver_dec.Visible = true;
            panel_rotate.Visible = false;
            checkBox_bigmove.Visible = true;
        }

        private void radioButton_Point_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButton_Point.Checked == false) { return; }

            if (g_nRoomMachineState == (int)enumRoomMachineState.machinestate_unlink_noinfo)
            {
                GetRoomMachineInfo();
            }

            if (g_nRoomMachineState <= (int)enumRoomMachineState.machinestate_link_noinfo) { return; }

            //如果 主控不在线
            if (String.IsNullOrEmpty(g_szSelectedIp))
            {
                MessageBox.Show("主控不在线！", "提示！");
                return;
            }

            nDebugMode = (int)enumDebugMode.DebugMode_point;
            SocketSendDebugCmd(g_szSelectedIp, nDebugMode, (int)'m', 0);

            if (g_nShowInfoFlag != (int)enumShowInfoFlag.ShowInfo_Clear)
            {
                g_nShowInfoFlag = (int)enumShowInfoFlag.ShowInfo_Clear;
            }

            panel_point_move_zhi.Visible = true;
            // Point sets the same controls as Line, except for panel_point_move_qu, which only
            // Point makes visible.
            panel_point_move_qu.Visible = true;
            panel_full.Visible = false;
            panel_point.Visible = true;
            button_sel_up.Visible = true;
            button_sel_down.Visible = true;
            if ((int)enumBigMoveType.bigmove_nobigmove != g_nBigMoveType)
            {
                button_move_up.Text = "上(shift+↑)";
                button_move_down.Text = "下(shift+↓)";
                button_move_left.Text = "左(shift+←)";
                button_move_right.Text = "右(shift+→)";
            }
            else
            {
                button_move_up.Text = "上(↑)";
                button_move_down.Text = "下(↓)";
                button_move_left.Text = "左(←)";
                button_move_right.Text = "右(→)";
            }
            button_move_up.Visible = true;
            button_move_down.Visible = true;
            button_move_left.Visible = true;
            button_move_right.Visible = true;
            button_density_hor_add.Text = "增加横向密度(j)";
            button_density_hor_add.Visible = true;
            button_density_hor_dec.Text = "减少横向密度(i)";
            button_density_hor_dec.Visible = true;
            button_density_ver_add.Text = "增加纵向密度(k)";
            button_density_ver_add.Visible = true;
            button_density_ver_dec.Text = "减少纵向密度(o)";
            button_density_ver_dec.Visible = true;
            panel_rotate.Visible = false;
            checkBox_bigmove.Visible = true;
        }

        private void radioButton_area_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButton_area.Checked == false) { return; }

            if (g_nRoomMachineState == (int)enumRoomMachineState.machinestate_unlink_noinfo)
            {
                GetRoomMachineInfo();
            }

            if (g_nRoomMachineState <= (int)enumRoomMachineState.machinestate_link_noinfo) { return; }

            //如果 主控不在线
            if (String.IsNullOrEmpty(g_szSelectedIp))
            {
                MessageBox.Show("主控不在线！", "提示！");
                return;
            }

            nDebugMode = (int)enumDebugMode.DebugMode_area;
            SocketSendDebugCmd(g_szSelectedIp, nDebugMode, (int)'m', 0);

            if (g_nShowInfoFlag != (int)enumShowInfoFlag.ShowInfo_Clear)
            {
                g_nShowInfoFlag = (int)enumShowInfoFlag.ShowInfo_Clear;
            }

            panel_point_move_zhi.Visible = true;
            panel_point_move_qu.Visible = false;
            panel_full.Visible = false;
            panel_point.Visible = true;
            button_sel_up.Visible = true;
            button_sel_down.Visible = true;
            // Area mode unchecks and hides big-move, then sets the plain arrow captions no matter
            // what g_nBigMoveType held. The density buttons and panel_rotate are hidden as well.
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
        }

        private void radioButton_aberration_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButton_aberration.Checked == false) { return; }

            // Unlike the earlier handlers, aberration and width reset g_nShowInfoFlag before the
            // link checks, so the flag is cleared even when the handler returns early without
            // changing nDebugMode.
            if (g_nShowInfoFlag != (int)enumShowInfoFlag.ShowInfo_Clear)
            {
                g_nShowInfoFlag = (int)enumShowInfoFlag.ShowInfo_Clear;
            }

            if (g_nRoomMachineState == (int)enumRoomMachineState.machinestate_unlink_noinfo)
            {
                GetRoomMachineInfo();
            }

            if (g_nRoomMachineState <= (int)enumRoomMachineState.machinestate_link_noinfo) { return; }

            //如果 主控不在线
            if (String.IsNullOrEmpty(g_szSelectedIp))
            {
                MessageBox.Show("主控不在线！", "提示！");
                return;
            }

            nDebugMode = (int)enumDebugMode.DebugMode_aberration;
            SocketSendDebugCmd(g_szSelectedIp, nDebugMode, (int)'m', 0);

            panel_point_move_zhi.Visible = true;
            panel_point_move_qu.Visible = false;
            panel_full.Visible = false;
            panel_point.Visible = true;
            // Aberration mode offers left/right movement only. The up/down and selection buttons
            // are hidden, and captions are set only for the two buttons left visible.
            button_sel_up.Visible = false;
            button_sel_down.Visible = false;
            checkBox_bigmove.Checked = false;
            checkBox_bigmove.Visible = false;
            button_move_left.Text = "左(←)";
            button_move_right.Text = "右(→)";
            button_move_up.Visible = false;
            button_move_down.Visible = false;
            button_move_left.Visible = true;
            button_move_right.Visible = true;
            button_density_hor_add.Visible = false;
            button_density_hor_dec.Visible = false;
            button_density_ver_add.Visible = false;
            button_density_ver_dec.Visible = false;
            panel_rotate.Visible = false;
        }

        private void radioButton_width_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButton_width.Checked == false) { return; }

            if (g_nShowInfoFlag != (int)enumShowInfoFlag.ShowInfo_Clear)
            {
                g_nShowInfoFlag = (int)enumShowInfoFlag.ShowInfo_Clear;
            }

            if (g_nRoomMachineState == (int)enumRoomMachineState.machinestate_unlink_noinfo)
            {
                GetRoomMachineInfo();
            }

            if (g_nRoomMachineState <= (int)enumRoomMachineState.machinestate_link_noinfo) { return; }

            //如果 主控不在线
            if (String.IsNullOrEmpty(g_szSelectedIp))
            {
                MessageBox.Show("主控不在线！", "提示！");
                return;
            }

            nDebugMode = (int)enumDebugMode.DebugMode_width;
            SocketSendDebugCmd(g_szSelectedIp, nDebugMode, (int)'m', 0);

            panel_point_move_zhi.Visible = true;
            panel_point_move_qu.Visible = false;
            panel_full.Visible = false;
            // Width mode hides panel_point and keeps only up/down movement. button_sel_up and
            // button_sel_down are not touched, so they keep whatever the previous mode set.
            panel_point.Visible = false;
            checkBox_bigmove.Checked = false;
            checkBox_bigmove.Visible = false;
            button_move_up.Text = "上(↑)";
            button_move_down.Text = "下(↓)";
            button_move_up.Visible = true;
            button_move_down.Visible = true;
            button_move_left.Visible = false;
            button_move_right.Visible = false;
            button_density_hor_add.Visible = false;
            button_density_hor_dec.Visible = false;
            button_density_ver_add.Visible = false;
            button_density_ver_dec.Visible = false;
            panel_rotate.Visible = false;
        }
    }
}
