/*
 * Holds the shared state, fixed settings and a few helpers for the main WinForms window of the
 * merge control program. The constructor first tries to take a named system mutex so a second
 * running copy can be detected, and only then builds the controls. ClientConnectInfoInit allocates
 * a fixed table of client slots, and GetNotUseClientConnectInfo scans that table for the first
 * free slot, so the init method has to run before any lookup. WriteFile saves text as UTF-8,
 * either replacing a file or appending to it. The many fields are the state that the other parts
 * of this partial class share through the form instance.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;		//添加线程需要的
using System.Net.Sockets;
using System.Net;			//IP地址需要的
using System.IO;			//字符处理流需要的
using System.Windows.Forms;
using System.Drawing;

namespace server
{
    public partial class Server : Form
    {
        private const int c_nModeUpAndDownBackTime = 160;
        /// <summary>
        /// Set in the constructor: it stays non-null only when this instance got the mutex at
        /// startup, and it is null when another holder already had it, so code can test it for null
        /// to detect a second running copy.
        /// </summary>
        public System.Threading.Mutex mymutex;

        int g_nModeUpAndDownFlag;

        /// <summary>
        /// The four strings give the roles a machine can have (not yet assigned, master, channel,
        /// screen capture) and are held as Chinese text, apparently for display.
        /// </summary>
        private const string c_szNotAssignedMachineStr = "待分配";
        private const string c_szMasterMachineStr = "主控";
        private const string c_szScreenMachineStr = "通道";
        private const string c_szCaptureMachineStr = "抓取屏幕";
        /// <summary>
        /// The value 5 sets the length of lviControlSelected, nControlTextBoxFocusFlag, lvControl
        /// and tbControl further down, so changing it resizes all four arrays together.
        /// </summary>
        private const int c_nTotalGroupNum = 5;
        //发送接收的变量
        private const int nUdpSendPort = 22591;
        private const int nUdpRecvPort = 22691;
        private const int nTcpSendPort = 22791;
        private const int nTcpMergeappPort = 22891;  //mergeapp(0xEC)端口

        //发送标记
        private const string c_szKeywordReceviceStart = "mergeiamexist;";
        private const string c_szKeywordSendRequest = "mergeareuexist\0";
        /// <summary>
        /// This fixes the size of ClientInfos. It is also the sentinel that
        /// GetNotUseClientConnectInfo returns when every slot is taken.
        /// </summary>
        private const int c_nMaxClientConnectNum = 100;
        /// <summary>
        /// The three paths use forward slashes and end in an embedded "\0" character. Any byte
        /// encoding of them therefore includes a terminating zero byte, and the string Length
        /// counts that character.
        /// </summary>
        private const string c_szMergeSetupFileName = "/data/merge/merge_setup.txt\0";
        private const string c_szMergeSceneFileName = "/data/merge/merge_scene.txt\0";
        private const string c_szMergeCmdFileName = "/data/merge/merge_cmd.txt\0";

        private RecvFileArray rfnFile;

        /***********************界面*****************************///
        private GroupBox[] pGbArray;
        //分为左右分两组机器组
        private const int c_nRecvNoneFlag = 0;
        /// <summary>
        /// Flag values 1 to 9 continue the numbering that starts at c_nRecvNoneFlag = 0, giving one
        /// sequence: scene results are 1 to 3, setup results 4 to 6 and send requests 7 to 9. New
        /// flags need unused numbers so they never collide with these.
        /// </summary>
        private const int c_nRecvSameSceneFlag = 1;
        private const int c_nRecvDiffSceneFlag = 2;
        private const int c_nRecvNoneSceneFlag = 3;
        
        private const int c_nRecvSameSetupFlag = 4;
        private const int c_nRecvDiffSetupFlag = 5;
        private const int c_nRecvNoneSetupFlag = 6;

        private const int c_nSendSameSetupFlag = 7;
        private const int c_nSendSameSceneFlag = 8;
        private const int c_nSendPermitFlag = 9;
        int g_nSendMergeSceneFlag = 0;

        int g_nGetSetupFileFileNum = 0;
        int g_nGetSetupFileMachineNum = 0;
        int g_nNotSearchMachineFlag = 0;
        int g_nReceviceCheckOkFlag = 0;

        /// <summary>
        /// The comment marks this as the index of the current group, starting at 0.
        /// </summary>
        int g_nNowGroupNum = 0;//第几个group
        ClientConnectInfo[] ClientInfos;
        Thread g_tSearchNetMachineThread;	//搜索接收可以在线程里边(好像搜索和接收前假设这个没用)
        int nListViewContextFlag;
        /// <summary>
        /// The comment lists codes 0 to 5 (error, no position, has position, room without setup,
        /// room with setup, syncing). The c_nRoomState constants below are a separate numbering
        /// that runs from 0 to 7.
        /// </summary>
        int g_nRoomMachineState= 0;         //0--error 1--无机位 2--有机位 3--有房间 无设置 4--有房间 有设置 5--同步中
        int g_nTotalMasterNum = 0;          //main画面中机器数量
        int g_nTotalDualChannelNum = 0;
        int g_nTotal4KChannelNum = 0;
        int g_nTotal1tuo4ChannelNum = 0;
        int nIpRecentLoc = 0;
        int nIpTotalCount = 0;              //IP满了后，最新集合和总数，其中总数怕变化
        bool bShouldChangeIpFlag = false;   //需要切换
        bool bReceviceOkFlag = false;       //接收下和信息到位
        ListViewItem lviLastTopItem;
        UdpService udp;
        int nOwnRecvFlag = 0;   //自发数据包

        /// <summary>
        /// Starts at g_nDebugMode_None (0). The debug mode codes 0 to 9 are contiguous, and the
        /// three Spec modes start at 100 so they stay clear of that range.
        /// </summary>
        int nDebugMode = 0;
        const int g_nDebugMode_None = 0;
        const int g_nDebugMode_Full = 1;
        const int g_nDebugMode_Line = 2;
        const int g_nDebugMode_Point = 3;
        const int g_nDebugMode_Area = 4;
        const int g_nDebugMode_Aberration = 5;
        const int g_nDebugMode_Width = 6;
        const int g_nDebugMode_Light = 7;
        const int g_nDebugMode_Chromatic=8;
        const int g_nDebugMode_Shade = 9;
        const int g_nDebugMode_SpecInfo = 100;
        const int g_nDebugMode_SpecData = 101;
        const int g_nDebugMode_SpecCapture = 102;
        /// <summary>
        /// The comment gives the large-step move sizes as 8, 16 or 32. enumBigMoveType below names
        /// only the values 0 and 1.
        /// </summary>
        int g_nBigMoveType = 0;//大步长的调节8-16-32
        int g_nShowInfoFlag = 0;

        const int c_nPathTypeError = 0;
        const int c_nPathTypeStorage = 1;
        const int c_nPathTypeMerge = 2;
        const int c_nPathTypeVideo = 3;
        const int c_nPathTypePic = 4;
        const int c_nPathTypeUpgrade = 5;
        const int c_nPathTypeCustomerFile = 6;
        const int c_nMaxSceneNum = 300;
        const int c_nLoopArrayNum = 2;
        const int c_nListArrayNum = 4;

        //room状态依次为毛坯 机位 设备1 存储体 设备2 存储体 存储体 还没时间进行具体研究 同步中 同步中
        const int c_nRoomStateError = 0;
        const int c_nRoomStateNoRoom = 1;
        const int c_nRoomStateNoMachine = 2;
        const int c_nRoomStateOneMasterNotAssign = 3;
        const int c_nRoomStateOneMasterAssigned = 4;
        const int c_nRoomStateMasterSonNotAssign = 5;
        const int c_nRoomStateMasterSonAssigned = 6;
        const int c_nRoomStateSync = 7;
        /// <summary>
        /// Each member maps onto one of the c_nRoomState constants.
        /// machinestate_read_but_notsetupfile and machinestate_master_ronghe both equal
        /// c_nRoomStateOneMasterAssigned (4), so converting the number 4 back to a name cannot tell
        /// those two apart.
        /// </summary>
        enum enumRoomMachineState { machinestate_unlink_noinfo = c_nRoomStateError, machinestate_link_noinfo = c_nRoomStateNoMachine, machinestate_read_but_notsetupfile = c_nRoomStateOneMasterAssigned, machinestate_master_ronghe = c_nRoomStateOneMasterAssigned, machinestate_master_interface_read_but_notsetupfile = c_nRoomStateMasterSonAssigned, machinestate_master_light_shade_read_but_notsetupfile = c_nRoomStateSync }
        /// <summary>
        /// This mirrors the g_nDebugMode constants by value. No member equals g_nDebugMode_Light
        /// (7) or the Spec codes 100 to 102, so casting those numbers gives an enum value that has
        /// no name.
        /// </summary>
        enum enumDebugMode { DebugMode_None = g_nDebugMode_None, DebugMode_full = g_nDebugMode_Full, DebugMode_line = g_nDebugMode_Line, DebugMode_point = g_nDebugMode_Point, DebugMode_area = g_nDebugMode_Area, DebugMode_aberration = g_nDebugMode_Aberration, DebugMode_width = g_nDebugMode_Width, DebugMode_chromatic = g_nDebugMode_Chromatic, DebugMode_shade = g_nDebugMode_Shade }
        enum enumShowInfoFlag { ShowInfo_Clear = 0, ShowInfo_Version = 1, ShowInfo_Data = 2, ShowInfo_Channel = 3 }
        enum enumBigMoveType { bigmove_nobigmove = 0, bigmove_01 = 1 }
        /// <summary>
        /// minus is 0 and plus is 4. The gap means the two values can serve as an offset, for
        /// example a base code + 4 picks the plus variant.
        /// </summary>
        enum enumplus_minus { minus = 0, plus = 4 }
        enum enumRotateType { RotateType_complex = 0 }
        /// <summary>
        /// These are fixed sub-item column positions, numbered from 1, for the capture, MAC, state,
        /// IP and version columns of a list row. Reordering the ListView columns without changing
        /// these values would read the wrong cells.
        /// </summary>
        const int c_nlistView_group_capture_loc = 1;
        const int c_nlistView_group_mac_loc = 2;
        const int c_nlistView_group_state_loc = 3;
        const int c_nlistView_group_ip_loc = 4;
        const int c_nlistView_group_ver_loc = 5;
        const int c_nShowColumnsLoc = 2;
        int g_nOperateFlag = 0;

        int nSyncPlayerFlag = 2;
        int g_nReadFromDataFlag = 1;
        string g_szProjectStr = "融合上位机";
        string g_szLastTreeViewMachineGroupSelectStr = "";
        /// <summary>
        /// A field initializer runs before the constructor body, so this captures the working
        /// directory at startup. A later change of directory does not update it. The trailing
        /// backslash lets a file name be joined with plain concatenation.
        /// </summary>
        string szDirectory = Environment.CurrentDirectory + "\\";		//读文件文件夹
        string g_szPcControlVersion = "-220114";
        int g_nTotalUserGroupDirectoryFlag = 1;
        /// <summary>
        /// This is a relative folder name that ends in a backslash, so a file name can be appended
        /// directly after it.
        /// </summary>
        string g_szMergeUserDirectoryName = "mergegroup\\";
        int g_nOneMachineWithOneMacFlag = 1;
        bool g_bComboBoxBuju01ChangeFlag = true;
        bool g_bComboBoxBuju02ChangeFlag = true;
        bool g_bComboBoxSortChangeFlag = true;

        string g_szTrueMasterMacStr = "";
        /// <summary>
        /// The selection indexes and master counts start at -1, which stands for nothing selected
        /// or not yet known. Zero cannot be used for that because it is a valid index.
        /// </summary>
        int g_nListviewGroupSelectIndex = -1;
        int g_nListviewGroupMacSelectIndex = -1;
        int g_nSetupMasterNum = -1;
        int g_nTrueMasterNum = -1;
        string g_szSelectedIp = "";
        string g_szMasterIp = "";
        string g_szStorageName = "";
        bool bModeShupingFlag = false;
        int nRotateType = 1;
        /// <summary>
        /// The width and height scale factors start at 1, so applying them before any real scale is
        /// computed leaves sizes unchanged.
        /// </summary>
        double fwEditBoxScale = 1;
        double fhEditBoxScale = 1;

        Bitmap[] BitmapArrays;
        //图片为源文件中的图片
        Bitmap[] BitmapArraysc = { Properties.Resources.video1s, Properties.Resources.video1n,
        Properties.Resources.video2s,Properties.Resources.video2n,
        Properties.Resources.float1s,Properties.Resources.float1n,
        Properties.Resources.float2s,Properties.Resources.float2n,
        Properties.Resources.float3s,Properties.Resources.float3n,
        Properties.Resources.float4s,Properties.Resources.float4n,
        Properties.Resources.pic1s,Properties.Resources.pic1n,
        Properties.Resources.pic2s,Properties.Resources.pic2n,
        Properties.Resources.pic3s,Properties.Resources.pic3n,
        Properties.Resources.pic4s,Properties.Resources.pic4n,
        Properties.Resources.times,Properties.Resources.timen,
        Properties.Resources.hdmiins,Properties.Resources.hdmiinn};
        /// <summary>
        /// The array has 15 labels in this order: two videos, four captions, four pictures,
        /// time/date, three identical HDMI input labels, and a QR code. Because the three HDMI
        /// labels are the same text, a reverse lookup by string returns only the first of them.
        /// </summary>
        string[] typearrayc = {"视频1", "视频2", "字幕1", "字幕2" ,"字幕3","字幕4","图片1","图片2","图片3","图片4"
                    , "时间日期","HDMI输入","HDMI输入","HDMI输入","二维码"};
        /// <summary>
        /// These are the first ten labels of typearrayc (videos, captions and pictures) in the same
        /// order, so a shared index gives the same label in both arrays.
        /// </summary>
        string[] typearrayc_content = { "视频1", "视频2", "字幕1", "字幕2", "字幕3", "字幕4", "图片1", "图片2", "图片3", "图片4"}; 

        PictureBox[] PictureBoxHdmiInArrays;
        PictureBox[] PictureBoxArrays;
        bool bHdmi1Flag = false;
        bool bHdmi2Flag = false;
        bool bHdmi3Flag = false;

        LinkedList<string> PictureBoxQueneList = new LinkedList<string>();

        /// <summary>
        /// The comment gives this as the number of caption groups that can play. The value 4
        /// matches the four caption labels in typearrayc.
        /// </summary>
        int nWordMaxNum = 4;	//支持字幕播放组数
        /// <summary>
        /// Each of the three per-scene tables has one row per scene, up to c_nMaxSceneNum (300).
        /// The pointer table has 56 columns, twice the 28 state columns of the loop table. The
        /// play-path table stores 10 strings per scene.
        /// </summary>
        int[,] PictureBoxQueneLoopArray = new int[c_nMaxSceneNum, 28];//保存状态
        int[,] PictureBoxQueneListArray = new int[c_nMaxSceneNum, 56];//保存指针
        string[,] PictureBoxPlayPathArray = new string[c_nMaxSceneNum, 10];	//保存PCXXXX
        int nSpriteLeft;
        int nSpriteTop;
        int nSpriteWidth;
        int nSpriteHeight;
        int nSpriteAreaEndLoc;
        int nSpriteType;
        int nSpriteIntervalTime;
        int nSpriteSpeed;
        int nSpriteStayTime;
        int nSpriteColor;
        int nSpriteBackColor;
        /// <summary>
        /// The array has 16 integer entries, and the values are taken as given.
        /// </summary>
        int[] c_nFloatColor = {65535,0,255,16711935,8421504,32768,65280,8388608
                              ,128,8421376,8388736,16711680,12632256,32896,16777215,16776960}; 
        //映像区左上，宽高，精灵字幕
        int g_nComboBoxPlaylistSelectedIndex = -1;
        /// <summary>
        /// Along with the other flags here, this one starts true, so the matching behaviour is on
        /// until something clears it.
        /// </summary>
        bool g_bZeroIsFullScreenFlag = true;
        bool g_bReadFromSetupTxtFlag = true;
        double fwScale = 1;
        double fhScale = 1;
        string g_szNowSceneTxt = "";
        /// <summary>
        /// There is one slot per group (five entries), and each starts at -1, meaning no top item
        /// has been remembered yet.
        /// </summary>
        int[] nLastTopItemIndex = { -1, -1, -1, -1, -1 };

        //图片
        int nImageX;						//区域图片的X
        int nImageY;					//区域图片的Y
        int nImageW;						//区域图片的W
        int nImageH;						//区域图片的H
        bool bImageMouseDownFlag = false;	//图片鼠标左键按下标记
        bool bImageMouseStrenchFlag = false;	//图片拉伸标记
        bool g_bSceneChangeFlag = false;
        bool g_bMergeChangeFlag = false;
        int g_nMergeMachineItemIndex;

        /// <summary>
        /// formMove and formPoint are window-drag state: the flag records that a move is in
        /// progress, and the point records the mouse position captured for that move.
        /// </summary>
        private bool formMove;//表示窗体移动
        private Point formPoint;//记录移动时鼠标位置
        bool g_bAddFloatBackColor = false;

        // 添加文件相关的
        ListViewItem g_lviSelected;
        int nComboBoxContentFocusFlag;

        /// <summary>
        /// This socket and the receive thread below start as null and stay that way until a
        /// connection is made elsewhere, so code using them needs a null check.
        /// </summary>
        private Socket g_skOwnMyclientSocket = null;		//effect the Communication
        private Thread g_threadReceive = null;				//receive the string
        int g_nChangeTextBoxBoardFile = 0;	//修改文件名

        /// <summary>
        /// The comment describes this as a flag held for the whole rename operation.
        /// </summary>
        bool g_bOperateFlag = false;	//修改文件名全程信号量
        int g_nBoardFilePathType = 0;
        bool bDifferentiateSceneFlag = false;
        /// <summary>
        /// The comment describes this as switching to the small-coordinate slice.
        /// </summary>
        bool bChangeShapePathFlag = false;		//切换小坐标切片
        /// <summary>
        /// The comment describes this as choosing the merge command action, save or send.
        /// </summary>
        int nSaveMergeCmdFlag = 0;				//切换融合命令（保存，发送）

        /// <summary>
        /// There is one row per scene (300), with three path strings per scene.
        /// </summary>
        string[,] VideoShapePathArray = new string[c_nMaxSceneNum, 3];
        int g_nRadioButtonSelectIndex = -1;
        /// <summary>
        /// These four arrays hold per-group control state, indexed by group number from 0 to
        /// c_nTotalGroupNum - 1. The ListView and TextBox slots start as null until they are
        /// filled.
        /// </summary>
        ListViewItem[] lviControlSelected = new ListViewItem[c_nTotalGroupNum];
        int[] nControlTextBoxFocusFlag = new int[c_nTotalGroupNum];
        ListView[] lvControl = new ListView[c_nTotalGroupNum];
        TextBox[] tbControl = new TextBox[c_nTotalGroupNum];

        private System.ComponentModel.IContainer components;
        private Panel panel_topright_icon_group;
        private PictureBox pictureBox_topright_icon_setup;
        private PictureBox pictureBox_topright_icon_min;
        private PictureBox pictureBox_topright_icon_close;
        private PictureBox pictureBox_extendcontrol;
        private PictureBox pictureBox_file;
        private PictureBox pictureBox_mode;
        private PictureBox pictureBox_adjust;
        private PictureBox pictureBox_machine;
        private GroupBox groupBox_machinelist_group;
        private GroupBox GroupBox_machinegroup;
        private Button button_machinelist_newgroup;
        private TreeView TreeView_machinegroup;
        private Button button_unfolding;
        private GroupBox groupBox_group;
        private Panel panel_buju;
        private ComboBox comboBox_buju02;
        private Label label_buju_mutiply;
        private ComboBox comboBox_buju01;
        private Label label_buju;
        private ListView listView_group;
        private ColumnHeader columnHeader_screen_channel;
        private ColumnHeader columnHeader_screen_screen;
        private GroupBox groupBox_machinelist_single_machine;
        private ComboBox comboBox_channel;
        private Label label_machinelist_change;
        private Button button_machinelist_enter;
        private ComboBox comboBox_capture;
        private Label label_ProjectName;
        private GroupBox groupBox_AddGroup;
        private Button button_AddGroupEnter;
        private TextBox textBox_AddGroup;
        private Label label1;
        private Button button_machinelist_clear;
        private Button button_AddGroupCancel;
        private ListBox listBox_machinelistgroup;
        private ColumnHeader columnHeader_screen_mac;
        private ColumnHeader columnHeader_screen_ip;
        private GroupBox groupBox_Adjust;
        private GroupBox groupBox_debug;
        private Panel panel_rotate;
        private Button button_rotate_4;
        private Button button_rotate_2;
        private Button button_rotate_3;
        private Button button_rotate_0;
        private Button button_rotate_1;
        private Button button_rotate_type;
        private Button button_density_ver_dec;
        private Button button_density_ver_add;
        private Button button_density_hor_dec;
        private Button button_density_hor_add;
        private Button button_Reload;
        private Button button_Reset;
        private Button button_Save;
        private Button button_Screen_next;
        private Button button_Screen_prev;
        private Panel panel3;
        private RadioButton radioButton_Point;
        private RadioButton radioButton_Line;
        private RadioButton radioButton_Full;
        private RadioButton radioButton_None;
        private Panel panel_full;
        private Button button_dech;
        private Button button_addh;
        private Button button_decw;
        private Button button_addw;
        private Panel panel_point;
        private Button button_sel_right;
        private Button button_sel_left;
        private Button button_sel_down;
        private Button button_sel_up;
        private GroupBox groupBox_file;
        private GroupBox groupBox_computerfile;
        private Button button_computerfile_up;
        private Button button_computerfile_open;
        private ListView listView_computerfile;
        private ColumnHeader columnHeader_computerpath_filename;
        private GroupBox groupBox_boardfile;
        private TextBox textBox_boardfile_path;
        private Button button_boardfile_up;
        private Label label_boardpath;
        private ListView listView_boardfile;
        private ColumnHeader columnHeader_boardpath_type;
        private ColumnHeader columnHeader_boardpath_filename;
        private ColumnHeader columnHeader_boardpath_state;
        private GroupBox groupBox_scene;
        private GroupBox groupBox_extracontrol;
        private ListView listView_machinelist_back;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private Label label2;
        private RadioButton radioButton_width;
        private RadioButton radioButton_aberration;
        private RadioButton radioButton_area;
        private Label label_info;
        private Label label_master_info;
        private Button button_selectfile;
        private OpenFileDialog ofd;
        private Button button_upload;
        private GroupBox groupBox_upload;
        private ListView listView_uploadfile;
        private ColumnHeader columnHeader4;
        private ColumnHeader columnHeader5;
        private Button Button_uploaddel;
        private Button Button_uploadselectoppo;
        private Button Button_uploadselectall;
        private Button Button_openfolder;
        private FolderBrowserDialog fbd;
        private PictureBox pictureBox_upload;
        private ToolTip toolTip_manager;
        private CheckBox checkBox_createfolder;
        private ColumnHeader columnHeader3;
        private GroupBox GroupBox_editmodelistofmode;
        private Panel panel_loop;
        private Label label_loop;
        private TextBox textBox_loop;
        private ComboBox comboBox_loop;
        private Panel panel_loc;
        private Button Button_enterloc;
        private TextBox textBox_h;
        private Label Label_height;
        private TextBox textBox_w;
        private Label Label_width;
        private TextBox textBox_y;
        private Label Label_top;
        private TextBox textBox_x;
        private Label Label_left;
        private ComboBox comboBox_mode;
        private Button button_up_down;
        private Button button_delp;
        private Button button_newp;
        private ComboBox comboBox_playlist;
        private Button Button_delwindow;
        private Button Button_newwindow;
        private RadioButton RadioButton_hdmiofmode;
        private RadioButton RadioButton_timeofmode;
        private RadioButton RadioButton_floatofmode;
        private RadioButton RadioButton_imageofmode;
        private RadioButton RadioButton_videoofmode;
        private Panel Panel_designmode;
        private PictureBox pictureBox_float3;
        private PictureBox pictureBox_float2;
        private PictureBox pictureBox_float1;
        private PictureBox pictureBox_float0;
        private PictureBox pictureBox_hdmi3;
        private PictureBox pictureBox_hdmi2;
        private PictureBox pictureBox_hdmi4;
        private PictureBox pictureBox_hdmi1;
        private PictureBox pictureBox_erweima;
        private PictureBox pictureBox_pic3;
        private PictureBox pictureBox_pic2;
        private PictureBox pictureBox_pic1;
        private PictureBox pictureBox_pic4;
        private PictureBox pictureBox_video4;
        private PictureBox pictureBox_video3;
        private PictureBox pictureBox_video2;
        private PictureBox pictureBox_video1;
        private PictureBox pictureBox_video0;
        private GroupBox GroupBox_editplaylistofmode;
        private Panel panel_path;
        private TextBox textBox_playlist_path;
        private Button button_path;
        private Label label_path;
        private Panel panel_content;
        private Button button_path_save;
        private Button button_pathdel;
        private Button button_pathadd;
        private ListView listView_content;
        private ColumnHeader columnHeader_playtype;
        private ColumnHeader columnHeader_content;
        private ColumnHeader columnHeader_loop;
        private ListView listView_playlist;
        private ColumnHeader columnHeader_type;
        private ColumnHeader columnHeader_path;
        private PictureBox pictureBox_txttobmp;
        private ColumnHeader columnHeader_screen_state;
        private ColumnHeader columnHeader_size;
        private Button button_refresh;
        private ComboBox comboBox_content;
        private System.Windows.Forms.Timer timer_loop;
        private ContextMenuStrip contextMenuStrip_forlistview_boardfile;
        private ToolStripMenuItem toolStripMenuItem_del;
        private ToolStripMenuItem toolStripMenuItem_newfolder;
        private ToolStripMenuItem toolStripMenuItem_rename;
        private GroupBox groupBox_folderrename;
        private Button button_folderrenamecancel;
        private Button button_folderrename;
        private TextBox textBox_folderrename;
        private Label label3;
        private GroupBox groupBox_foldernew;
        private Button button_foldernewcansel;
        private Button button_foldernew;
        private TextBox textBox_foldernew;
        private Label label_new;
        private Button button_scenefromboard;
        private Panel panel_point_move_qu;
        private Button button_ctrl_right;
        private Button button_ctrl_left;
        private Button button_ctrl_down;
        private Button button_ctrl_up;
        private Label label4;
        private Panel panel_point_move_zhi;
        private CheckBox checkBox_bigmove;
        private Button button_move_right;
        private Button button_move_left;
        private Button button_move_down;
        private Button button_move_up;
        private Label label_move;
        private PictureBox pictureBox_boardfile;
        private ComboBox comboBox_sorttype;
        private PictureBox pictureBox_scene;
        private ComboBox comboBox_screensize;
        private Label label_screensize;
        private Button button_erweima;
        private PictureBox pictureBox_erweima_info;
        private Button button_getsetup;
        private ListView listView_setupfile;
        private ColumnHeader columnHeader6;
        private ColumnHeader columnHeader7;
        private ColumnHeader columnHeader8;
        private Button button_restart;
        private Button button_clearerweima;
        private PictureBox pictureBox_path_save;
        private Button button_machinelist_delgroup;
        private Button button_machinelist_renamegroup;
        private TextBox textBox_screennum;
        private Label label5;
        private Panel panel_pictureloopinfo;
        private PictureBox pictureBox_loopintervaltime;
        private PictureBox pictureBox_loopstaytime;
        private PictureBox pictureBox_loopspeed;
        private TextBox textBox_loopspeed;
        private Label label9;
        private TextBox textBox_loopstaytime;
        private Label label8;
        private TextBox textBox_loopintervaltime;
        private Label label7;
        private Label label6;
        private ComboBox comboBox_looptype;
        private Button button_enterloop;
        private Button button_clearloop;
        private Panel panel_floatcolor;
        private ComboBox comboBox_floatbackcolor;
        private Label label76;
        private ComboBox comboBox_floatcolor;
        private Label label10;
        private ComboBox comboBox_boardfile_path;
        private Label label_4channel;
        private ComboBox comboBox_playlist_path;
        private Panel panel_hideronghe;
        private Label label13;
        private ListView listView_hideronghe;
        private ColumnHeader columnHeader9;
        private Panel panel_setup;
        private PictureBox pictureBox_setup_over;
        private Button button_setup_over;
        private ColumnHeader columnHeader14;
        private Button button_setupfromboard;
        private PictureBox pictureBox_time;
        private ListView listView_machine_size;
        private ColumnHeader columnHeader15;
        private ColumnHeader columnHeader16;
        private ColumnHeader columnHeader18;
        private ColumnHeader columnHeader19;
        private GroupBox groupBox_editmodeofmode;
        private Panel panel_upanddown;
        private Label label_video_info;
        private PictureBox pictureBox_upanddown;
        private Button button_upanddown;
        private TextBox textBox_upanddown;
        private Label label_upanddown;
        private Panel panel_mode;
        private Label label_info1;
        private Label label_infobottom;
        private Label label_infotop;
        private Button button_modedown;
        private Button button_modeup;
        private ListBox listBox_mode;
        private Panel panel_fenrito_loop;
        private PictureBox pictureBox_fenrito_loop;
        private TextBox textBox_fenrito_loop_scene;
        private TextBox textBox_fenrito_loop_time;
        private Label label12;
        private Label label11;
        private RadioButton radioButton_shade;
        private RadioButton radioButton_chromatic;
        private RadioButton radioButton_light;
        private PictureBox pictureBox_channel_screen_info;
        private ColumnHeader columnHeader_screen_softversion;
        private Panel panel2;
        private RadioButton radioButton_setupchannel;
        private RadioButton radioButton_setupdata;
        private RadioButton radioButton_setupversion;
        private RadioButton radioButton_setupclear;
        private GroupBox groupBox_Udp;
        private ListView listView_Udp;
        private ColumnHeader columnHeader10;
        private ColumnHeader columnHeader11;
        private ColumnHeader columnHeader12;
        private TextBox textBox_edit;
        private GroupBox groupBox_lamp;
        private ListView listView_lamp;
        private ColumnHeader columnHeader27;
        private ColumnHeader columnHeader28;
        private ColumnHeader columnHeader29;
        private GroupBox groupBox_com3;
        private ListView listView_com3;
        private ColumnHeader columnHeader24;
        private ColumnHeader columnHeader25;
        private ColumnHeader columnHeader26;
        private GroupBox groupBox_com2;
        private ListView listView_com2;
        private ColumnHeader columnHeader21;
        private ColumnHeader columnHeader22;
        private ColumnHeader columnHeader23;
        private GroupBox groupBox_com1;
        private ListView listView_com1;
        private ColumnHeader columnHeader13;
        private ColumnHeader columnHeader17;
        private ColumnHeader columnHeader20;
        private TextBox textBox_edit3;
        private TextBox textBox_edit2;
        private TextBox textBox_edit1;
        private TextBox textBox_edit4;
        private Button button_controlsave;
        private Label label_control;
        private CheckBox checkBox_sync;
        private ComboBox comboBox_sync;
        private ListBox listBox_ip;

        public Server()
        {
            // initiallyOwned is false, so creating or opening the named mutex does not take
            // ownership. The WaitOne call that follows does that instead.
            mymutex = new System.Threading.Mutex(false, "SINGLE_INSTANCE_MUTEX");
            // A zero timeout makes this a non-blocking attempt. If it succeeds, this thread owns
            // the mutex for as long as the field holds it. If the wait reports an abandoned mutex,
            // the .NET Mutex throws AbandonedMutexException here instead of returning.
            if (!mymutex.WaitOne(0, false))
            {
                // The mutex is held elsewhere, so the handle is released and the field is nulled.
                // That null value is the signal that another instance is running. Construction
                // still carries on and builds the form.
                mymutex.Close();
                mymutex = null;
            }
            // The controls are built only after the mutex check, so the instance test does not
            // depend on the UI.
            InitializeComponent();
        }

        /// <summary>
        /// The method fills every one of the 100 slots with a new, free entry whose nOwnId is its
        /// index plus one, so the ids run from 1 to 100. Calling it again replaces the whole array
        /// and drops any slot state that was already recorded.
        /// </summary>
        private void ClientConnectInfoInit() {
            ClientInfos = new ClientConnectInfo[c_nMaxClientConnectNum];
            for (int j = 0; j < c_nMaxClientConnectNum; j++)
            {
                ClientInfos[j] = new ClientConnectInfo();
                ClientInfos[j].nOwnId = j + 1;
                ClientInfos[j].bOwnState = false;
            }
        }
        /// <summary>
        /// The method scans from slot 0 and returns the index of the first slot whose bOwnState is
        /// false. It returns an array index, not nOwnId, which is one higher. For example, if slots
        /// 0 and 1 are in use and slot 2 is free, it returns 2. If all 100 are in use, the loop
        /// finishes and it returns 100, which is past the end of ClientInfos. It depends on
        /// ClientConnectInfoInit having run first, because ClientInfos is null until then.
        /// </summary>
        private int GetNotUseClientConnectInfo() {
            int i = 0;
            for (i = 0; i < c_nMaxClientConnectNum; i++)
            {
                if (ClientInfos[i].bOwnState == false)
                {
                    break;
                }
            }
            return i;
        }
        /// <summary>
        /// When bNewFileFlag is true, FileMode.Create makes the file or truncates an existing one.
        /// When it is false, FileMode.Append makes the file if it is missing and writes after the
        /// existing content. Encoding.UTF8.GetBytes produces no byte-order mark, so appended chunks
        /// join without stray marker bytes in between.
        /// </summary>
        public void WriteFile(String path, String context,bool bNewFileFlag=true)
        {
            FileStream fs;
            if (bNewFileFlag)
            {
                fs = new FileStream(path, FileMode.Create);
            }
            else {
                fs = new FileStream(path, FileMode.Append);
            }
            byte[] buf = Encoding.UTF8.GetBytes(context);
            fs.Write(buf, 0, buf.Length);	//接收的字符就一行所以写整行就行了
            fs.Flush();
            fs.Close();
        }

        /// <summary>
        /// These four fields are state for a background file upload and a web download: two thread
        /// handles, the download size and the download address, which starts as an empty string.
        /// </summary>
        Thread tUploadFileThread;
        Thread tVisitWebThread;
        int g_nDownloadFileSize;
        string g_szDownloadFileUrl = "";
    }
}
