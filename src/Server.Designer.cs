namespace server
{
    partial class Server
    {
        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel_topright_icon_group = new System.Windows.Forms.Panel();
            this.pictureBox_topright_icon_setup = new System.Windows.Forms.PictureBox();
            this.pictureBox_topright_icon_min = new System.Windows.Forms.PictureBox();
            this.pictureBox_topright_icon_close = new System.Windows.Forms.PictureBox();
            this.pictureBox_extendcontrol = new System.Windows.Forms.PictureBox();
            this.pictureBox_file = new System.Windows.Forms.PictureBox();
            this.pictureBox_mode = new System.Windows.Forms.PictureBox();
            this.pictureBox_adjust = new System.Windows.Forms.PictureBox();
            this.pictureBox_machine = new System.Windows.Forms.PictureBox();
            this.groupBox_machinelist_group = new System.Windows.Forms.GroupBox();
            this.GroupBox_machinegroup = new System.Windows.Forms.GroupBox();
            this.button_machinelist_newgroup = new System.Windows.Forms.Button();
            this.TreeView_machinegroup = new System.Windows.Forms.TreeView();
            this.button_unfolding = new System.Windows.Forms.Button();
            this.groupBox_group = new System.Windows.Forms.GroupBox();
            this.panel_buju = new System.Windows.Forms.Panel();
            this.comboBox_buju02 = new System.Windows.Forms.ComboBox();
            this.label_buju_mutiply = new System.Windows.Forms.Label();
            this.comboBox_buju01 = new System.Windows.Forms.ComboBox();
            this.label_buju = new System.Windows.Forms.Label();
            this.listView_group = new System.Windows.Forms.ListView();
            this.columnHeader_screen_channel = new System.Windows.Forms.ColumnHeader();
            this.columnHeader_screen_screen = new System.Windows.Forms.ColumnHeader();
            this.groupBox_machinelist_single_machine = new System.Windows.Forms.GroupBox();
            this.comboBox_channel = new System.Windows.Forms.ComboBox();
            this.label_machinelist_change = new System.Windows.Forms.Label();
            this.button_machinelist_enter = new System.Windows.Forms.Button();
            this.comboBox_capture = new System.Windows.Forms.ComboBox();
            this.label_ProjectName = new System.Windows.Forms.Label();
            this.groupBox_AddGroup = new System.Windows.Forms.GroupBox();
            this.button_AddGroupEnter = new System.Windows.Forms.Button();
            this.textBox_AddGroup = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.button_machinelist_clear = new System.Windows.Forms.Button();
            this.button_AddGroupCancel = new System.Windows.Forms.Button();
            this.listBox_machinelistgroup = new System.Windows.Forms.ListBox();
            this.columnHeader_screen_mac = new System.Windows.Forms.ColumnHeader();
            this.columnHeader_screen_ip = new System.Windows.Forms.ColumnHeader();
            this.groupBox_Adjust = new System.Windows.Forms.GroupBox();
            this.groupBox_debug = new System.Windows.Forms.GroupBox();
            this.panel_rotate = new System.Windows.Forms.Panel();
            this.button_rotate_4 = new System.Windows.Forms.Button();
            this.button_rotate_2 = new System.Windows.Forms.Button();
            this.button_rotate_3 = new System.Windows.Forms.Button();
            this.button_rotate_0 = new System.Windows.Forms.Button();
            this.button_rotate_1 = new System.Windows.Forms.Button();
            this.button_rotate_type = new System.Windows.Forms.Button();
            this.button_density_ver_dec = new System.Windows.Forms.Button();
            this.button_density_ver_add = new System.Windows.Forms.Button();
            this.button_density_hor_dec = new System.Windows.Forms.Button();
            this.button_density_hor_add = new System.Windows.Forms.Button();
            this.button_Reload = new System.Windows.Forms.Button();
            this.button_Reset = new System.Windows.Forms.Button();
            this.button_Save = new System.Windows.Forms.Button();
            this.button_Screen_next = new System.Windows.Forms.Button();
            this.button_Screen_prev = new System.Windows.Forms.Button();
            this.panel3 = new System.Windows.Forms.Panel();
            this.radioButton_Point = new System.Windows.Forms.RadioButton();
            this.radioButton_Line = new System.Windows.Forms.RadioButton();
            this.radioButton_Full = new System.Windows.Forms.RadioButton();
            this.radioButton_None = new System.Windows.Forms.RadioButton();
            this.panel_full = new System.Windows.Forms.Panel();
            this.button_dech = new System.Windows.Forms.Button();
            this.button_addh = new System.Windows.Forms.Button();
            this.button_decw = new System.Windows.Forms.Button();
            this.button_addw = new System.Windows.Forms.Button();
            this.panel_point = new System.Windows.Forms.Panel();
            this.button_sel_right = new System.Windows.Forms.Button();
            this.button_sel_left = new System.Windows.Forms.Button();
            this.button_sel_down = new System.Windows.Forms.Button();
            this.button_sel_up = new System.Windows.Forms.Button();
            this.groupBox_file = new System.Windows.Forms.GroupBox();
            this.groupBox_computerfile = new System.Windows.Forms.GroupBox();
            this.button_computerfile_up = new System.Windows.Forms.Button();
            this.button_computerfile_open = new System.Windows.Forms.Button();
            this.listView_computerfile = new System.Windows.Forms.ListView();
            this.columnHeader_computerpath_filename = new System.Windows.Forms.ColumnHeader();
            this.groupBox_boardfile = new System.Windows.Forms.GroupBox();
            this.textBox_boardfile_path = new System.Windows.Forms.TextBox();
            this.button_boardfile_up = new System.Windows.Forms.Button();
            this.label_boardpath = new System.Windows.Forms.Label();
            this.listView_boardfile = new System.Windows.Forms.ListView();
            this.columnHeader_boardpath_type = new System.Windows.Forms.ColumnHeader();
            this.columnHeader_boardpath_filename = new System.Windows.Forms.ColumnHeader();
            this.columnHeader_boardpath_state = new System.Windows.Forms.ColumnHeader();
            this.groupBox_scene = new System.Windows.Forms.GroupBox();
            this.groupBox_extracontrol = new System.Windows.Forms.GroupBox();
            this.listView_machinelist_back = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.label2 = new System.Windows.Forms.Label();
            this.radioButton_width = new System.Windows.Forms.RadioButton();
            this.radioButton_aberration = new System.Windows.Forms.RadioButton();
            this.radioButton_area = new System.Windows.Forms.RadioButton();
            this.label_info = new System.Windows.Forms.Label();
            this.label_master_info = new System.Windows.Forms.Label();
            this.button_selectfile = new System.Windows.Forms.Button();
            this.ofd = new System.Windows.Forms.OpenFileDialog();
            this.button_upload = new System.Windows.Forms.Button();
            this.groupBox_upload = new System.Windows.Forms.GroupBox();
            this.listView_uploadfile = new System.Windows.Forms.ListView();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.Button_uploaddel = new System.Windows.Forms.Button();
            this.Button_uploadselectoppo = new System.Windows.Forms.Button();
            this.Button_uploadselectall = new System.Windows.Forms.Button();
            this.Button_openfolder = new System.Windows.Forms.Button();
            this.fbd = new System.Windows.Forms.FolderBrowserDialog();
            this.pictureBox_upload = new System.Windows.Forms.PictureBox();
            this.toolTip_manager = new System.Windows.Forms.ToolTip(this.components);
            this.checkBox_createfolder = new System.Windows.Forms.CheckBox();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.GroupBox_editmodelistofmode = new System.Windows.Forms.GroupBox();
            this.panel_loop = new System.Windows.Forms.Panel();
            this.label_loop = new System.Windows.Forms.Label();
            this.textBox_loop = new System.Windows.Forms.TextBox();
            this.comboBox_loop = new System.Windows.Forms.ComboBox();
            this.panel_loc = new System.Windows.Forms.Panel();
            this.Button_enterloc = new System.Windows.Forms.Button();
            this.textBox_h = new System.Windows.Forms.TextBox();
            this.Label_height = new System.Windows.Forms.Label();
            this.textBox_w = new System.Windows.Forms.TextBox();
            this.Label_width = new System.Windows.Forms.Label();
            this.textBox_y = new System.Windows.Forms.TextBox();
            this.Label_top = new System.Windows.Forms.Label();
            this.textBox_x = new System.Windows.Forms.TextBox();
            this.Label_left = new System.Windows.Forms.Label();
            this.comboBox_mode = new System.Windows.Forms.ComboBox();
            this.button_up_down = new System.Windows.Forms.Button();
            this.button_delp = new System.Windows.Forms.Button();
            this.button_newp = new System.Windows.Forms.Button();
            this.comboBox_playlist = new System.Windows.Forms.ComboBox();
            this.Button_delwindow = new System.Windows.Forms.Button();
            this.Button_newwindow = new System.Windows.Forms.Button();
            this.RadioButton_hdmiofmode = new System.Windows.Forms.RadioButton();
            this.RadioButton_timeofmode = new System.Windows.Forms.RadioButton();
            this.RadioButton_floatofmode = new System.Windows.Forms.RadioButton();
            this.RadioButton_imageofmode = new System.Windows.Forms.RadioButton();
            this.RadioButton_videoofmode = new System.Windows.Forms.RadioButton();
            this.Panel_designmode = new System.Windows.Forms.Panel();
            this.pictureBox_float3 = new System.Windows.Forms.PictureBox();
            this.pictureBox_float2 = new System.Windows.Forms.PictureBox();
            this.pictureBox_float1 = new System.Windows.Forms.PictureBox();
            this.pictureBox_float0 = new System.Windows.Forms.PictureBox();
            this.pictureBox_hdmi3 = new System.Windows.Forms.PictureBox();
            this.pictureBox_hdmi2 = new System.Windows.Forms.PictureBox();
            this.pictureBox_hdmi4 = new System.Windows.Forms.PictureBox();
            this.pictureBox_hdmi1 = new System.Windows.Forms.PictureBox();
            this.pictureBox_erweima = new System.Windows.Forms.PictureBox();
            this.pictureBox_pic3 = new System.Windows.Forms.PictureBox();
            this.pictureBox_pic2 = new System.Windows.Forms.PictureBox();
            this.pictureBox_pic1 = new System.Windows.Forms.PictureBox();
            this.pictureBox_pic4 = new System.Windows.Forms.PictureBox();
            this.pictureBox_video4 = new System.Windows.Forms.PictureBox();
            this.pictureBox_video3 = new System.Windows.Forms.PictureBox();
            this.pictureBox_video2 = new System.Windows.Forms.PictureBox();
            this.pictureBox_video1 = new System.Windows.Forms.PictureBox();
            this.pictureBox_video0 = new System.Windows.Forms.PictureBox();
            this.GroupBox_editplaylistofmode = new System.Windows.Forms.GroupBox();
            this.panel_path = new System.Windows.Forms.Panel();
            this.textBox_playlist_path = new System.Windows.Forms.TextBox();
            this.button_path = new System.Windows.Forms.Button();
            this.label_path = new System.Windows.Forms.Label();
            this.panel_content = new System.Windows.Forms.Panel();
            this.button_path_save = new System.Windows.Forms.Button();
            this.button_pathdel = new System.Windows.Forms.Button();
            this.button_pathadd = new System.Windows.Forms.Button();
            this.listView_content = new System.Windows.Forms.ListView();
            this.columnHeader_playtype = new System.Windows.Forms.ColumnHeader();
            this.columnHeader_content = new System.Windows.Forms.ColumnHeader();
            this.columnHeader_loop = new System.Windows.Forms.ColumnHeader();
            this.listView_playlist = new System.Windows.Forms.ListView();
            this.columnHeader_type = new System.Windows.Forms.ColumnHeader();
            this.columnHeader_path = new System.Windows.Forms.ColumnHeader();
            this.pictureBox_txttobmp = new System.Windows.Forms.PictureBox();
            this.columnHeader_screen_state = new System.Windows.Forms.ColumnHeader();
            this.columnHeader_size = new System.Windows.Forms.ColumnHeader();
            this.button_refresh = new System.Windows.Forms.Button();
            this.comboBox_content = new System.Windows.Forms.ComboBox();
            this.timer_loop = new System.Windows.Forms.Timer(this.components);
            this.contextMenuStrip_forlistview_boardfile = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem_del = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_newfolder = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_rename = new System.Windows.Forms.ToolStripMenuItem();
            this.groupBox_folderrename = new System.Windows.Forms.GroupBox();
            this.button_folderrenamecancel = new System.Windows.Forms.Button();
            this.button_folderrename = new System.Windows.Forms.Button();
            this.textBox_folderrename = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.groupBox_foldernew = new System.Windows.Forms.GroupBox();
            this.button_foldernewcansel = new System.Windows.Forms.Button();
            this.button_foldernew = new System.Windows.Forms.Button();
            this.textBox_foldernew = new System.Windows.Forms.TextBox();
            this.label_new = new System.Windows.Forms.Label();
            this.button_scenefromboard = new System.Windows.Forms.Button();
            this.panel_point_move_qu = new System.Windows.Forms.Panel();
            this.button_ctrl_right = new System.Windows.Forms.Button();
            this.button_ctrl_left = new System.Windows.Forms.Button();
            this.button_ctrl_down = new System.Windows.Forms.Button();
            this.button_ctrl_up = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.panel_point_move_zhi = new System.Windows.Forms.Panel();
            this.checkBox_bigmove = new System.Windows.Forms.CheckBox();
            this.button_move_right = new System.Windows.Forms.Button();
            this.button_move_left = new System.Windows.Forms.Button();
            this.button_move_down = new System.Windows.Forms.Button();
            this.button_move_up = new System.Windows.Forms.Button();
            this.label_move = new System.Windows.Forms.Label();
            this.pictureBox_boardfile = new System.Windows.Forms.PictureBox();
            this.comboBox_sorttype = new System.Windows.Forms.ComboBox();
            this.pictureBox_scene = new System.Windows.Forms.PictureBox();
            this.comboBox_screensize = new System.Windows.Forms.ComboBox();
            this.label_screensize = new System.Windows.Forms.Label();
            this.button_erweima = new System.Windows.Forms.Button();
            this.pictureBox_erweima_info = new System.Windows.Forms.PictureBox();
            this.button_getsetup = new System.Windows.Forms.Button();
            this.listView_setupfile = new System.Windows.Forms.ListView();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
            this.button_restart = new System.Windows.Forms.Button();
            this.button_clearerweima = new System.Windows.Forms.Button();
            this.pictureBox_path_save = new System.Windows.Forms.PictureBox();
            this.button_machinelist_delgroup = new System.Windows.Forms.Button();
            this.button_machinelist_renamegroup = new System.Windows.Forms.Button();
            this.textBox_screennum = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.panel_pictureloopinfo = new System.Windows.Forms.Panel();
            this.pictureBox_loopintervaltime = new System.Windows.Forms.PictureBox();
            this.pictureBox_loopstaytime = new System.Windows.Forms.PictureBox();
            this.pictureBox_loopspeed = new System.Windows.Forms.PictureBox();
            this.textBox_loopspeed = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.textBox_loopstaytime = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.textBox_loopintervaltime = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.comboBox_looptype = new System.Windows.Forms.ComboBox();
            this.button_enterloop = new System.Windows.Forms.Button();
            this.button_clearloop = new System.Windows.Forms.Button();
            this.panel_floatcolor = new System.Windows.Forms.Panel();
            this.comboBox_floatbackcolor = new System.Windows.Forms.ComboBox();
            this.label76 = new System.Windows.Forms.Label();
            this.comboBox_floatcolor = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.comboBox_boardfile_path = new System.Windows.Forms.ComboBox();
            this.label_4channel = new System.Windows.Forms.Label();
            this.comboBox_playlist_path = new System.Windows.Forms.ComboBox();
            this.panel_hideronghe = new System.Windows.Forms.Panel();
            this.label13 = new System.Windows.Forms.Label();
            this.listView_hideronghe = new System.Windows.Forms.ListView();
            this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
            this.panel_setup = new System.Windows.Forms.Panel();
            this.pictureBox_setup_over = new System.Windows.Forms.PictureBox();
            this.button_setup_over = new System.Windows.Forms.Button();
            this.columnHeader14 = new System.Windows.Forms.ColumnHeader();
            this.button_setupfromboard = new System.Windows.Forms.Button();
            this.pictureBox_time = new System.Windows.Forms.PictureBox();
            this.listView_machine_size = new System.Windows.Forms.ListView();
            this.columnHeader15 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader16 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader18 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader19 = new System.Windows.Forms.ColumnHeader();
            this.groupBox_editmodeofmode = new System.Windows.Forms.GroupBox();
            this.panel_upanddown = new System.Windows.Forms.Panel();
            this.label_video_info = new System.Windows.Forms.Label();
            this.pictureBox_upanddown = new System.Windows.Forms.PictureBox();
            this.button_upanddown = new System.Windows.Forms.Button();
            this.textBox_upanddown = new System.Windows.Forms.TextBox();
            this.label_upanddown = new System.Windows.Forms.Label();
            this.panel_mode = new System.Windows.Forms.Panel();
            this.label_info1 = new System.Windows.Forms.Label();
            this.label_infobottom = new System.Windows.Forms.Label();
            this.label_infotop = new System.Windows.Forms.Label();
            this.button_modedown = new System.Windows.Forms.Button();
            this.button_modeup = new System.Windows.Forms.Button();
            this.listBox_mode = new System.Windows.Forms.ListBox();
            this.panel_fenrito_loop = new System.Windows.Forms.Panel();
            this.pictureBox_fenrito_loop = new System.Windows.Forms.PictureBox();
            this.textBox_fenrito_loop_scene = new System.Windows.Forms.TextBox();
            this.textBox_fenrito_loop_time = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.radioButton_shade = new System.Windows.Forms.RadioButton();
            this.radioButton_chromatic = new System.Windows.Forms.RadioButton();
            this.radioButton_light = new System.Windows.Forms.RadioButton();
            this.pictureBox_channel_screen_info = new System.Windows.Forms.PictureBox();
            this.columnHeader_screen_softversion = new System.Windows.Forms.ColumnHeader();
            this.panel2 = new System.Windows.Forms.Panel();
            this.radioButton_setupchannel = new System.Windows.Forms.RadioButton();
            this.radioButton_setupdata = new System.Windows.Forms.RadioButton();
            this.radioButton_setupversion = new System.Windows.Forms.RadioButton();
            this.radioButton_setupclear = new System.Windows.Forms.RadioButton();
            this.groupBox_Udp = new System.Windows.Forms.GroupBox();
            this.listView_Udp = new System.Windows.Forms.ListView();
            this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader12 = new System.Windows.Forms.ColumnHeader();
            this.textBox_edit = new System.Windows.Forms.TextBox();
            this.groupBox_lamp = new System.Windows.Forms.GroupBox();
            this.listView_lamp = new System.Windows.Forms.ListView();
            this.columnHeader27 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader28 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader29 = new System.Windows.Forms.ColumnHeader();
            this.groupBox_com3 = new System.Windows.Forms.GroupBox();
            this.listView_com3 = new System.Windows.Forms.ListView();
            this.columnHeader24 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader25 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader26 = new System.Windows.Forms.ColumnHeader();
            this.groupBox_com2 = new System.Windows.Forms.GroupBox();
            this.listView_com2 = new System.Windows.Forms.ListView();
            this.columnHeader21 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader22 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader23 = new System.Windows.Forms.ColumnHeader();
            this.groupBox_com1 = new System.Windows.Forms.GroupBox();
            this.listView_com1 = new System.Windows.Forms.ListView();
            this.columnHeader13 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader17 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader20 = new System.Windows.Forms.ColumnHeader();
            this.textBox_edit3 = new System.Windows.Forms.TextBox();
            this.textBox_edit2 = new System.Windows.Forms.TextBox();
            this.textBox_edit1 = new System.Windows.Forms.TextBox();
            this.textBox_edit4 = new System.Windows.Forms.TextBox();
            this.button_controlsave = new System.Windows.Forms.Button();
            this.label_control = new System.Windows.Forms.Label();
            this.checkBox_sync = new System.Windows.Forms.CheckBox();
            this.comboBox_sync = new System.Windows.Forms.ComboBox();
            this.listBox_ip = new System.Windows.Forms.ListBox();
            this.panel_topright_icon_group.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_topright_icon_setup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_topright_icon_min)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_topright_icon_close)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_extendcontrol)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_file)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_mode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_adjust)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_machine)).BeginInit();
            this.groupBox_machinelist_group.SuspendLayout();
            this.GroupBox_machinegroup.SuspendLayout();
            this.groupBox_group.SuspendLayout();
            this.panel_buju.SuspendLayout();
            this.groupBox_machinelist_single_machine.SuspendLayout();
            this.groupBox_AddGroup.SuspendLayout();
            this.groupBox_Adjust.SuspendLayout();
            this.groupBox_debug.SuspendLayout();
            this.panel_rotate.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel_full.SuspendLayout();
            this.panel_point.SuspendLayout();
            this.groupBox_file.SuspendLayout();
            this.groupBox_computerfile.SuspendLayout();
            this.groupBox_boardfile.SuspendLayout();
            this.groupBox_scene.SuspendLayout();
            this.groupBox_extracontrol.SuspendLayout();
            this.groupBox_upload.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_upload)).BeginInit();
            this.GroupBox_editmodelistofmode.SuspendLayout();
            this.panel_loop.SuspendLayout();
            this.panel_loc.SuspendLayout();
            this.Panel_designmode.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_float3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_float2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_float1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_float0)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_hdmi3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_hdmi2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_hdmi4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_hdmi1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_erweima)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_pic3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_pic2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_pic1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_pic4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_video4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_video3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_video2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_video1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_video0)).BeginInit();
            this.GroupBox_editplaylistofmode.SuspendLayout();
            this.panel_path.SuspendLayout();
            this.panel_content.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_txttobmp)).BeginInit();
            this.contextMenuStrip_forlistview_boardfile.SuspendLayout();
            this.groupBox_folderrename.SuspendLayout();
            this.groupBox_foldernew.SuspendLayout();
            this.panel_point_move_qu.SuspendLayout();
            this.panel_point_move_zhi.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_boardfile)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_scene)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_erweima_info)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_path_save)).BeginInit();
            this.panel_pictureloopinfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_loopintervaltime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_loopstaytime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_loopspeed)).BeginInit();
            this.panel_floatcolor.SuspendLayout();
            this.panel_hideronghe.SuspendLayout();
            this.panel_setup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_setup_over)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_time)).BeginInit();
            this.groupBox_editmodeofmode.SuspendLayout();
            this.panel_upanddown.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_upanddown)).BeginInit();
            this.panel_mode.SuspendLayout();
            this.panel_fenrito_loop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_fenrito_loop)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_channel_screen_info)).BeginInit();
            this.panel2.SuspendLayout();
            this.groupBox_Udp.SuspendLayout();
            this.groupBox_lamp.SuspendLayout();
            this.groupBox_com3.SuspendLayout();
            this.groupBox_com2.SuspendLayout();
            this.groupBox_com1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label_ProjectName
            // 
            this.label_ProjectName.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold);
            this.label_ProjectName.Location = new System.Drawing.Point(12, 14);
            this.label_ProjectName.Name = "label_ProjectName";
            this.label_ProjectName.Size = new System.Drawing.Size(290, 36);
            this.label_ProjectName.Text = "融合上位机";
            this.label_ProjectName.DoubleClick += new System.EventHandler(this.label_ProjectName_DoubleClick);
            // 
            // pictureBox_machine
            // 
            this.pictureBox_machine.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBox_machine.Image = global::server.Properties.Resources.button_zhongduanguanli;
            this.pictureBox_machine.Location = new System.Drawing.Point(330, 6);
            this.pictureBox_machine.Name = "pictureBox_machine";
            this.pictureBox_machine.Size = new System.Drawing.Size(56, 56);
            this.pictureBox_machine.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox_machine.Tag = "0";
            this.toolTip_manager.SetToolTip(this.pictureBox_machine, "终端管理");
            this.pictureBox_machine.Click += new System.EventHandler(this.pictureBox_group_Click);
            // 
            // pictureBox_adjust
            // 
            this.pictureBox_adjust.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBox_adjust.Image = global::server.Properties.Resources.button_ronghetiaojie;
            this.pictureBox_adjust.Location = new System.Drawing.Point(430, 6);
            this.pictureBox_adjust.Name = "pictureBox_adjust";
            this.pictureBox_adjust.Size = new System.Drawing.Size(56, 56);
            this.pictureBox_adjust.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox_adjust.Tag = "1";
            this.toolTip_manager.SetToolTip(this.pictureBox_adjust, "融合调节");
            this.pictureBox_adjust.Click += new System.EventHandler(this.pictureBox_group_Click);
            // 
            // pictureBox_mode
            // 
            this.pictureBox_mode.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBox_mode.Image = global::server.Properties.Resources.button_changjingshezhi;
            this.pictureBox_mode.Location = new System.Drawing.Point(530, 6);
            this.pictureBox_mode.Name = "pictureBox_mode";
            this.pictureBox_mode.Size = new System.Drawing.Size(56, 56);
            this.pictureBox_mode.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox_mode.Tag = "2";
            this.toolTip_manager.SetToolTip(this.pictureBox_mode, "场景设置");
            this.pictureBox_mode.Click += new System.EventHandler(this.pictureBox_group_Click);
            // 
            // pictureBox_file
            // 
            this.pictureBox_file.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBox_file.Image = global::server.Properties.Resources.button_sucaiguanli;
            this.pictureBox_file.Location = new System.Drawing.Point(630, 6);
            this.pictureBox_file.Name = "pictureBox_file";
            this.pictureBox_file.Size = new System.Drawing.Size(56, 56);
            this.pictureBox_file.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox_file.Tag = "3";
            this.toolTip_manager.SetToolTip(this.pictureBox_file, "素材管理");
            this.pictureBox_file.Click += new System.EventHandler(this.pictureBox_group_Click);
            // 
            // pictureBox_extendcontrol
            // 
            this.pictureBox_extendcontrol.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBox_extendcontrol.Image = global::server.Properties.Resources.button_waishekongzhi;
            this.pictureBox_extendcontrol.Location = new System.Drawing.Point(730, 6);
            this.pictureBox_extendcontrol.Name = "pictureBox_extendcontrol";
            this.pictureBox_extendcontrol.Size = new System.Drawing.Size(56, 56);
            this.pictureBox_extendcontrol.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox_extendcontrol.Tag = "4";
            this.toolTip_manager.SetToolTip(this.pictureBox_extendcontrol, "外设控制");
            this.pictureBox_extendcontrol.Click += new System.EventHandler(this.pictureBox_group_Click);
            // 
            // panel_topright_icon_group
            // 
            this.panel_topright_icon_group.Controls.Add(this.pictureBox_topright_icon_setup);
            this.panel_topright_icon_group.Controls.Add(this.pictureBox_topright_icon_min);
            this.panel_topright_icon_group.Controls.Add(this.pictureBox_topright_icon_close);
            this.panel_topright_icon_group.Location = new System.Drawing.Point(1170, 6);
            this.panel_topright_icon_group.Name = "panel_topright_icon_group";
            this.panel_topright_icon_group.Size = new System.Drawing.Size(102, 30);
            // 
            // pictureBox_topright_icon_setup
            // 
            this.pictureBox_topright_icon_setup.Image = global::server.Properties.Resources.topright_setup;
            this.pictureBox_topright_icon_setup.Location = new System.Drawing.Point(0, 0);
            this.pictureBox_topright_icon_setup.Name = "pictureBox_topright_icon_setup";
            this.pictureBox_topright_icon_setup.Size = new System.Drawing.Size(30, 30);
            this.pictureBox_topright_icon_setup.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // pictureBox_topright_icon_min
            // 
            this.pictureBox_topright_icon_min.Image = global::server.Properties.Resources.topright_min;
            this.pictureBox_topright_icon_min.Location = new System.Drawing.Point(36, 0);
            this.pictureBox_topright_icon_min.Name = "pictureBox_topright_icon_min";
            this.pictureBox_topright_icon_min.Size = new System.Drawing.Size(30, 30);
            this.pictureBox_topright_icon_min.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.toolTip_manager.SetToolTip(this.pictureBox_topright_icon_min, "最小化");
            this.pictureBox_topright_icon_min.Click += new System.EventHandler(this.pictureBox_topright_icon_min_Click);
            // 
            // pictureBox_topright_icon_close
            // 
            this.pictureBox_topright_icon_close.Image = global::server.Properties.Resources.topright_close;
            this.pictureBox_topright_icon_close.Location = new System.Drawing.Point(72, 0);
            this.pictureBox_topright_icon_close.Name = "pictureBox_topright_icon_close";
            this.pictureBox_topright_icon_close.Size = new System.Drawing.Size(30, 30);
            this.pictureBox_topright_icon_close.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.toolTip_manager.SetToolTip(this.pictureBox_topright_icon_close, "关闭");
            this.pictureBox_topright_icon_close.Click += new System.EventHandler(this.pictureBox_topright_icon_close_Click);
            // 
            // groupBox_machinelist_group
            // 
            this.groupBox_machinelist_group.Controls.Add(this.groupBox_AddGroup);
            this.groupBox_machinelist_group.Controls.Add(this.GroupBox_machinegroup);
            this.groupBox_machinelist_group.Controls.Add(this.groupBox_group);
            this.groupBox_machinelist_group.Location = new System.Drawing.Point(6, 70);
            this.groupBox_machinelist_group.Name = "groupBox_machinelist_group";
            this.groupBox_machinelist_group.Size = new System.Drawing.Size(1268, 724);
            this.groupBox_machinelist_group.Text = "终端管理";
            // 
            // groupBox_AddGroup
            // 
            this.groupBox_AddGroup.Controls.Add(this.label1);
            this.groupBox_AddGroup.Controls.Add(this.textBox_AddGroup);
            this.groupBox_AddGroup.Controls.Add(this.button_AddGroupEnter);
            this.groupBox_AddGroup.Controls.Add(this.button_AddGroupCancel);
            this.groupBox_AddGroup.Location = new System.Drawing.Point(40, 280);
            this.groupBox_AddGroup.Name = "groupBox_AddGroup";
            this.groupBox_AddGroup.Size = new System.Drawing.Size(250, 110);
            this.groupBox_AddGroup.Text = "新建组：";
            this.groupBox_AddGroup.Visible = false;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(10, 32);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(50, 20);
            this.label1.Text = "名称：";
            // 
            // textBox_AddGroup
            // 
            this.textBox_AddGroup.Location = new System.Drawing.Point(62, 29);
            this.textBox_AddGroup.Name = "textBox_AddGroup";
            this.textBox_AddGroup.Size = new System.Drawing.Size(176, 21);
            // 
            // button_AddGroupEnter
            // 
            this.button_AddGroupEnter.Location = new System.Drawing.Point(40, 68);
            this.button_AddGroupEnter.Name = "button_AddGroupEnter";
            this.button_AddGroupEnter.Size = new System.Drawing.Size(80, 28);
            this.button_AddGroupEnter.Text = "确定";
            this.button_AddGroupEnter.Click += new System.EventHandler(this.button_AddGroupEnter_Click);
            // 
            // button_AddGroupCancel
            // 
            this.button_AddGroupCancel.Location = new System.Drawing.Point(130, 68);
            this.button_AddGroupCancel.Name = "button_AddGroupCancel";
            this.button_AddGroupCancel.Size = new System.Drawing.Size(80, 28);
            this.button_AddGroupCancel.Text = "取消";
            this.button_AddGroupCancel.Click += new System.EventHandler(this.button_AddGroupCancel_Click);
            // 
            // GroupBox_machinegroup
            // 
            this.GroupBox_machinegroup.Controls.Add(this.TreeView_machinegroup);
            this.GroupBox_machinegroup.Controls.Add(this.button_machinelist_newgroup);
            this.GroupBox_machinegroup.Controls.Add(this.button_unfolding);
            this.GroupBox_machinegroup.Controls.Add(this.button_machinelist_renamegroup);
            this.GroupBox_machinegroup.Controls.Add(this.button_machinelist_delgroup);
            this.GroupBox_machinegroup.Location = new System.Drawing.Point(8, 20);
            this.GroupBox_machinegroup.Name = "GroupBox_machinegroup";
            this.GroupBox_machinegroup.Size = new System.Drawing.Size(300, 696);
            this.GroupBox_machinegroup.Text = "分组：";
            // 
            // TreeView_machinegroup
            // 
            this.TreeView_machinegroup.HideSelection = false;
            this.TreeView_machinegroup.Location = new System.Drawing.Point(8, 20);
            this.TreeView_machinegroup.Name = "TreeView_machinegroup";
            this.TreeView_machinegroup.Size = new System.Drawing.Size(284, 594);
            this.TreeView_machinegroup.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.TreeView_machinegroup_AfterSelect);
            this.TreeView_machinegroup.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.TreeView_machinegroup_NodeMouseDoubleClick);
            // 
            // button_machinelist_newgroup
            // 
            this.button_machinelist_newgroup.Location = new System.Drawing.Point(8, 622);
            this.button_machinelist_newgroup.Name = "button_machinelist_newgroup";
            this.button_machinelist_newgroup.Size = new System.Drawing.Size(138, 30);
            this.button_machinelist_newgroup.Text = "新建组";
            this.button_machinelist_newgroup.Click += new System.EventHandler(this.button_machinelist_newgroup_Click);
            // 
            // button_unfolding
            // 
            this.button_unfolding.Location = new System.Drawing.Point(154, 622);
            this.button_unfolding.Name = "button_unfolding";
            this.button_unfolding.Size = new System.Drawing.Size(138, 30);
            this.button_unfolding.Text = "展开";
            this.button_unfolding.Click += new System.EventHandler(this.button_unfolding_Click);
            // 
            // button_machinelist_renamegroup
            // 
            this.button_machinelist_renamegroup.Enabled = false;
            this.button_machinelist_renamegroup.Location = new System.Drawing.Point(8, 658);
            this.button_machinelist_renamegroup.Name = "button_machinelist_renamegroup";
            this.button_machinelist_renamegroup.Size = new System.Drawing.Size(138, 30);
            this.button_machinelist_renamegroup.Text = "重命名";
            this.button_machinelist_renamegroup.Click += new System.EventHandler(this.button_machinelist_renamegroup_Click);
            // 
            // button_machinelist_delgroup
            // 
            this.button_machinelist_delgroup.Enabled = false;
            this.button_machinelist_delgroup.Location = new System.Drawing.Point(154, 658);
            this.button_machinelist_delgroup.Name = "button_machinelist_delgroup";
            this.button_machinelist_delgroup.Size = new System.Drawing.Size(138, 30);
            this.button_machinelist_delgroup.Text = "删除组";
            this.button_machinelist_delgroup.Click += new System.EventHandler(this.button_machinelist_delgroup_Click);
            // 
            // groupBox_group
            // 
            this.groupBox_group.Controls.Add(this.panel_buju);
            this.groupBox_group.Controls.Add(this.label5);
            this.groupBox_group.Controls.Add(this.textBox_screennum);
            this.groupBox_group.Controls.Add(this.comboBox_sorttype);
            this.groupBox_group.Controls.Add(this.comboBox_screensize);
            this.groupBox_group.Controls.Add(this.label_screensize);
            this.groupBox_group.Controls.Add(this.checkBox_sync);
            this.groupBox_group.Controls.Add(this.comboBox_sync);
            this.groupBox_group.Controls.Add(this.listView_group);
            this.groupBox_group.Controls.Add(this.panel_hideronghe);
            this.groupBox_group.Controls.Add(this.listView_machine_size);
            this.groupBox_group.Controls.Add(this.groupBox_machinelist_single_machine);
            this.groupBox_group.Controls.Add(this.panel_setup);
            this.groupBox_group.Controls.Add(this.button_getsetup);
            this.groupBox_group.Controls.Add(this.button_restart);
            this.groupBox_group.Controls.Add(this.button_machinelist_clear);
            this.groupBox_group.Controls.Add(this.listView_setupfile);
            this.groupBox_group.Controls.Add(this.label_info);
            this.groupBox_group.Location = new System.Drawing.Point(316, 20);
            this.groupBox_group.Name = "groupBox_group";
            this.groupBox_group.Size = new System.Drawing.Size(944, 696);
            this.groupBox_group.Text = "待分配：";
            // 
            // panel_buju
            // 
            this.panel_buju.Controls.Add(this.label_buju);
            this.panel_buju.Controls.Add(this.comboBox_buju02);
            this.panel_buju.Controls.Add(this.label_buju_mutiply);
            this.panel_buju.Controls.Add(this.comboBox_buju01);
            this.panel_buju.Location = new System.Drawing.Point(10, 20);
            this.panel_buju.Name = "panel_buju";
            this.panel_buju.Size = new System.Drawing.Size(250, 30);
            // 
            // label_buju
            // 
            this.label_buju.Location = new System.Drawing.Point(0, 7);
            this.label_buju.Name = "label_buju";
            this.label_buju.Size = new System.Drawing.Size(100, 20);
            this.label_buju.Text = "布局(宽×高)：";
            // 
            // comboBox_buju02
            // 
            this.comboBox_buju02.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_buju02.Items.AddRange(new object[] {
                        "1",
                        "2",
                        "3",
                        "4",
                        "5",
                        "6",
                        "7",
                        "8",
                        "9",
                        "10"});
            this.comboBox_buju02.Location = new System.Drawing.Point(100, 4);
            this.comboBox_buju02.Name = "comboBox_buju02";
            this.comboBox_buju02.Size = new System.Drawing.Size(60, 20);
            this.comboBox_buju02.SelectedIndexChanged += new System.EventHandler(this.comboBox_buju02_SelectedIndexChanged);
            // 
            // label_buju_mutiply
            // 
            this.label_buju_mutiply.Location = new System.Drawing.Point(164, 7);
            this.label_buju_mutiply.Name = "label_buju_mutiply";
            this.label_buju_mutiply.Size = new System.Drawing.Size(16, 20);
            this.label_buju_mutiply.Text = "×";
            // 
            // comboBox_buju01
            // 
            this.comboBox_buju01.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_buju01.Items.AddRange(new object[] {
                        "1",
                        "2",
                        "3",
                        "4",
                        "5",
                        "6",
                        "7",
                        "8",
                        "9",
                        "10"});
            this.comboBox_buju01.Location = new System.Drawing.Point(182, 4);
            this.comboBox_buju01.Name = "comboBox_buju01";
            this.comboBox_buju01.Size = new System.Drawing.Size(60, 20);
            this.comboBox_buju01.SelectedIndexChanged += new System.EventHandler(this.comboBox_buju01_SelectedIndexChanged);
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(270, 27);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(60, 20);
            this.label5.Text = "屏幕数：";
            // 
            // textBox_screennum
            // 
            this.textBox_screennum.Location = new System.Drawing.Point(330, 24);
            this.textBox_screennum.Name = "textBox_screennum";
            this.textBox_screennum.Size = new System.Drawing.Size(50, 21);
            this.textBox_screennum.TextChanged += new System.EventHandler(this.textBox_screennum_TextChanged);
            // 
            // comboBox_sorttype
            // 
            this.comboBox_sorttype.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_sorttype.Items.AddRange(new object[] {
                        "矩阵排列",
                        "一字排列"});
            this.comboBox_sorttype.Location = new System.Drawing.Point(392, 24);
            this.comboBox_sorttype.Name = "comboBox_sorttype";
            this.comboBox_sorttype.Size = new System.Drawing.Size(100, 20);
            this.comboBox_sorttype.SelectedIndexChanged += new System.EventHandler(this.comboBox_sorttype_SelectedIndexChanged);
            // 
            // comboBox_screensize
            // 
            this.comboBox_screensize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_screensize.Items.AddRange(new object[] {
                        "1080P",
                        "720P"});
            this.comboBox_screensize.Location = new System.Drawing.Point(504, 24);
            this.comboBox_screensize.Name = "comboBox_screensize";
            this.comboBox_screensize.Size = new System.Drawing.Size(80, 20);
            // 
            // label_screensize
            // 
            this.label_screensize.Location = new System.Drawing.Point(596, 27);
            this.label_screensize.Name = "label_screensize";
            this.label_screensize.Size = new System.Drawing.Size(250, 20);
            // 
            // checkBox_sync
            // 
            this.checkBox_sync.Location = new System.Drawing.Point(10, 56);
            this.checkBox_sync.Name = "checkBox_sync";
            this.checkBox_sync.Size = new System.Drawing.Size(90, 24);
            this.checkBox_sync.Text = "同步播放";
            this.checkBox_sync.Visible = false;
            this.checkBox_sync.CheckedChanged += new System.EventHandler(this.checkBox_sync_CheckedChanged);
            // 
            // comboBox_sync
            // 
            this.comboBox_sync.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_sync.Location = new System.Drawing.Point(104, 57);
            this.comboBox_sync.Name = "comboBox_sync";
            this.comboBox_sync.Size = new System.Drawing.Size(150, 20);
            this.comboBox_sync.Visible = false;
            // 
            // listView_group
            // 
            this.listView_group.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                        this.columnHeader_screen_channel,
                        this.columnHeader_screen_screen,
                        this.columnHeader_screen_mac,
                        this.columnHeader_screen_state,
                        this.columnHeader_screen_ip,
                        this.columnHeader_screen_softversion});
            this.listView_group.FullRowSelect = true;
            this.listView_group.HideSelection = false;
            this.listView_group.Location = new System.Drawing.Point(10, 88);
            this.listView_group.MultiSelect = false;
            this.listView_group.Name = "listView_group";
            this.listView_group.Size = new System.Drawing.Size(600, 330);
            this.listView_group.View = System.Windows.Forms.View.Details;
            this.listView_group.SelectedIndexChanged += new System.EventHandler(this.listView_group_SelectedIndexChanged);
            // 
            // columnHeader_screen_channel
            // 
            this.columnHeader_screen_channel.Name = "columnHeader_screen_channel";
            this.columnHeader_screen_channel.Text = "通道";
            this.columnHeader_screen_channel.Width = 80;
            // 
            // columnHeader_screen_screen
            // 
            this.columnHeader_screen_screen.Name = "columnHeader_screen_screen";
            this.columnHeader_screen_screen.Text = "抓取屏幕";
            this.columnHeader_screen_screen.Width = 90;
            // 
            // columnHeader_screen_mac
            // 
            this.columnHeader_screen_mac.Name = "columnHeader_screen_mac";
            this.columnHeader_screen_mac.Text = "MAC";
            this.columnHeader_screen_mac.Width = 140;
            // 
            // columnHeader_screen_state
            // 
            this.columnHeader_screen_state.Name = "columnHeader_screen_state";
            this.columnHeader_screen_state.Text = "状态";
            this.columnHeader_screen_state.Width = 70;
            // 
            // columnHeader_screen_ip
            // 
            this.columnHeader_screen_ip.Name = "columnHeader_screen_ip";
            this.columnHeader_screen_ip.Text = "IP";
            this.columnHeader_screen_ip.Width = 110;
            // 
            // columnHeader_screen_softversion
            // 
            this.columnHeader_screen_softversion.Name = "columnHeader_screen_softversion";
            this.columnHeader_screen_softversion.Text = "版本";
            this.columnHeader_screen_softversion.Width = 100;
            // 
            // panel_hideronghe
            // 
            this.panel_hideronghe.Controls.Add(this.label13);
            this.panel_hideronghe.Controls.Add(this.listView_hideronghe);
            this.panel_hideronghe.Location = new System.Drawing.Point(620, 88);
            this.panel_hideronghe.Name = "panel_hideronghe";
            this.panel_hideronghe.Size = new System.Drawing.Size(314, 200);
            this.panel_hideronghe.Visible = false;
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(0, 0);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(300, 20);
            this.label13.Text = "勾选不融合的拼接缝：";
            // 
            // listView_hideronghe
            // 
            this.listView_hideronghe.CheckBoxes = true;
            this.listView_hideronghe.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                        this.columnHeader9});
            this.listView_hideronghe.Location = new System.Drawing.Point(0, 22);
            this.listView_hideronghe.Name = "listView_hideronghe";
            this.listView_hideronghe.Size = new System.Drawing.Size(314, 178);
            this.listView_hideronghe.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader9
            // 
            this.columnHeader9.Name = "columnHeader9";
            this.columnHeader9.Text = "拼接缝";
            this.columnHeader9.Width = 280;
            // 
            // listView_machine_size
            // 
            this.listView_machine_size.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                        this.columnHeader15,
                        this.columnHeader16,
                        this.columnHeader18,
                        this.columnHeader19});
            this.listView_machine_size.Location = new System.Drawing.Point(620, 296);
            this.listView_machine_size.Name = "listView_machine_size";
            this.listView_machine_size.Size = new System.Drawing.Size(314, 122);
            this.listView_machine_size.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader15
            // 
            this.columnHeader15.Name = "columnHeader15";
            this.columnHeader15.Text = "类型";
            this.columnHeader15.Width = 80;
            // 
            // columnHeader16
            // 
            this.columnHeader16.Name = "columnHeader16";
            this.columnHeader16.Text = "大小";
            this.columnHeader16.Width = 75;
            // 
            // columnHeader18
            // 
            this.columnHeader18.Name = "columnHeader18";
            this.columnHeader18.Text = "已用";
            this.columnHeader18.Width = 75;
            // 
            // columnHeader19
            // 
            this.columnHeader19.Name = "columnHeader19";
            this.columnHeader19.Text = "可用";
            this.columnHeader19.Width = 75;
            // 
            // groupBox_machinelist_single_machine
            // 
            this.groupBox_machinelist_single_machine.Controls.Add(this.label_machinelist_change);
            this.groupBox_machinelist_single_machine.Controls.Add(this.comboBox_channel);
            this.groupBox_machinelist_single_machine.Controls.Add(this.comboBox_capture);
            this.groupBox_machinelist_single_machine.Controls.Add(this.button_machinelist_enter);
            this.groupBox_machinelist_single_machine.Controls.Add(this.pictureBox_channel_screen_info);
            this.groupBox_machinelist_single_machine.Controls.Add(this.label_master_info);
            this.groupBox_machinelist_single_machine.Enabled = false;
            this.groupBox_machinelist_single_machine.Location = new System.Drawing.Point(10, 426);
            this.groupBox_machinelist_single_machine.Name = "groupBox_machinelist_single_machine";
            this.groupBox_machinelist_single_machine.Size = new System.Drawing.Size(600, 110);
            this.groupBox_machinelist_single_machine.Text = "单通道操作：";
            // 
            // label_machinelist_change
            // 
            this.label_machinelist_change.Location = new System.Drawing.Point(10, 30);
            this.label_machinelist_change.Name = "label_machinelist_change";
            this.label_machinelist_change.Size = new System.Drawing.Size(64, 20);
            this.label_machinelist_change.Text = "设置为：";
            // 
            // comboBox_channel
            // 
            this.comboBox_channel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_channel.Location = new System.Drawing.Point(76, 27);
            this.comboBox_channel.Name = "comboBox_channel";
            this.comboBox_channel.Size = new System.Drawing.Size(110, 20);
            this.comboBox_channel.SelectedIndexChanged += new System.EventHandler(this.comboBox_channel_SelectedIndexChanged);
            // 
            // comboBox_capture
            // 
            this.comboBox_capture.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_capture.Location = new System.Drawing.Point(194, 27);
            this.comboBox_capture.Name = "comboBox_capture";
            this.comboBox_capture.Size = new System.Drawing.Size(110, 20);
            this.comboBox_capture.Visible = false;
            // 
            // button_machinelist_enter
            // 
            this.button_machinelist_enter.Location = new System.Drawing.Point(314, 24);
            this.button_machinelist_enter.Name = "button_machinelist_enter";
            this.button_machinelist_enter.Size = new System.Drawing.Size(80, 28);
            this.button_machinelist_enter.Text = "确定";
            this.button_machinelist_enter.Click += new System.EventHandler(this.button_machinelist_enter_Click);
            // 
            // pictureBox_channel_screen_info
            // 
            this.pictureBox_channel_screen_info.Image = global::server.Properties.Resources.tips;
            this.pictureBox_channel_screen_info.Location = new System.Drawing.Point(402, 28);
            this.pictureBox_channel_screen_info.Name = "pictureBox_channel_screen_info";
            this.pictureBox_channel_screen_info.Size = new System.Drawing.Size(20, 20);
            this.pictureBox_channel_screen_info.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // label_master_info
            // 
            this.label_master_info.ForeColor = System.Drawing.Color.Red;
            this.label_master_info.Location = new System.Drawing.Point(10, 64);
            this.label_master_info.Name = "label_master_info";
            this.label_master_info.Size = new System.Drawing.Size(580, 36);
            this.label_master_info.Visible = false;
            // 
            // panel_setup
            // 
            this.panel_setup.Controls.Add(this.button_setup_over);
            this.panel_setup.Controls.Add(this.pictureBox_setup_over);
            this.panel_setup.Controls.Add(this.button_setupfromboard);
            this.panel_setup.Location = new System.Drawing.Point(620, 426);
            this.panel_setup.Name = "panel_setup";
            this.panel_setup.Size = new System.Drawing.Size(314, 34);
            // 
            // button_setup_over
            // 
            this.button_setup_over.Location = new System.Drawing.Point(0, 0);
            this.button_setup_over.Name = "button_setup_over";
            this.button_setup_over.Size = new System.Drawing.Size(120, 30);
            this.button_setup_over.Text = "发送配置";
            this.button_setup_over.Click += new System.EventHandler(this.button_setup_over_Click);
            // 
            // pictureBox_setup_over
            // 
            this.pictureBox_setup_over.Image = global::server.Properties.Resources.tips;
            this.pictureBox_setup_over.Location = new System.Drawing.Point(126, 5);
            this.pictureBox_setup_over.Name = "pictureBox_setup_over";
            this.pictureBox_setup_over.Size = new System.Drawing.Size(20, 20);
            this.pictureBox_setup_over.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // button_setupfromboard
            // 
            this.button_setupfromboard.Location = new System.Drawing.Point(160, 0);
            this.button_setupfromboard.Name = "button_setupfromboard";
            this.button_setupfromboard.Size = new System.Drawing.Size(120, 30);
            this.button_setupfromboard.Text = "从板卡获取";
            this.button_setupfromboard.Click += new System.EventHandler(this.button_setupfromboard_Click);
            // 
            // button_getsetup
            // 
            this.button_getsetup.Location = new System.Drawing.Point(620, 466);
            this.button_getsetup.Name = "button_getsetup";
            this.button_getsetup.Size = new System.Drawing.Size(120, 30);
            this.button_getsetup.Text = "获取配置";
            this.button_getsetup.Click += new System.EventHandler(this.button_getsetup_Click);
            // 
            // button_restart
            // 
            this.button_restart.Location = new System.Drawing.Point(780, 466);
            this.button_restart.Name = "button_restart";
            this.button_restart.Size = new System.Drawing.Size(120, 30);
            this.button_restart.Text = "重启板卡";
            this.button_restart.Click += new System.EventHandler(this.button_restart_Click);
            // 
            // button_machinelist_clear
            // 
            this.button_machinelist_clear.Location = new System.Drawing.Point(620, 506);
            this.button_machinelist_clear.Name = "button_machinelist_clear";
            this.button_machinelist_clear.Size = new System.Drawing.Size(120, 30);
            this.button_machinelist_clear.Text = "清空所有通道";
            this.button_machinelist_clear.Click += new System.EventHandler(this.button_machinelist_clear_Click);
            // 
            // listView_setupfile
            // 
            this.listView_setupfile.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                        this.columnHeader6,
                        this.columnHeader7,
                        this.columnHeader8,
                        this.columnHeader14});
            this.listView_setupfile.Location = new System.Drawing.Point(10, 546);
            this.listView_setupfile.Name = "listView_setupfile";
            this.listView_setupfile.Size = new System.Drawing.Size(924, 110);
            this.listView_setupfile.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Name = "columnHeader6";
            this.columnHeader6.Text = "类型";
            this.columnHeader6.Width = 70;
            // 
            // columnHeader7
            // 
            this.columnHeader7.Name = "columnHeader7";
            this.columnHeader7.Text = "文件";
            this.columnHeader7.Width = 380;
            // 
            // columnHeader8
            // 
            this.columnHeader8.Name = "columnHeader8";
            this.columnHeader8.Text = "IP";
            this.columnHeader8.Width = 150;
            // 
            // columnHeader14
            // 
            this.columnHeader14.Name = "columnHeader14";
            this.columnHeader14.Text = "目录";
            this.columnHeader14.Width = 200;
            // 
            // label_info
            // 
            this.label_info.ForeColor = System.Drawing.Color.Red;
            this.label_info.Location = new System.Drawing.Point(10, 662);
            this.label_info.Name = "label_info";
            this.label_info.Size = new System.Drawing.Size(924, 26);
            // 
            // groupBox_Adjust
            // 
            this.groupBox_Adjust.Controls.Add(this.groupBox_debug);
            this.groupBox_Adjust.Location = new System.Drawing.Point(6, 70);
            this.groupBox_Adjust.Name = "groupBox_Adjust";
            this.groupBox_Adjust.Size = new System.Drawing.Size(1268, 724);
            this.groupBox_Adjust.Text = "融合调节";
            this.groupBox_Adjust.Visible = false;
            // 
            // groupBox_debug
            // 
            this.groupBox_debug.Controls.Add(this.panel3);
            this.groupBox_debug.Controls.Add(this.panel2);
            this.groupBox_debug.Controls.Add(this.label_4channel);
            this.groupBox_debug.Controls.Add(this.button_Save);
            this.groupBox_debug.Controls.Add(this.button_Reset);
            this.groupBox_debug.Controls.Add(this.button_Reload);
            this.groupBox_debug.Controls.Add(this.button_Screen_prev);
            this.groupBox_debug.Controls.Add(this.button_Screen_next);
            this.groupBox_debug.Controls.Add(this.button_density_hor_add);
            this.groupBox_debug.Controls.Add(this.button_density_hor_dec);
            this.groupBox_debug.Controls.Add(this.button_density_ver_add);
            this.groupBox_debug.Controls.Add(this.button_density_ver_dec);
            this.groupBox_debug.Controls.Add(this.panel_rotate);
            this.groupBox_debug.Controls.Add(this.panel_full);
            this.groupBox_debug.Controls.Add(this.panel_point);
            this.groupBox_debug.Controls.Add(this.panel_point_move_zhi);
            this.groupBox_debug.Controls.Add(this.panel_point_move_qu);
            this.groupBox_debug.Location = new System.Drawing.Point(8, 20);
            this.groupBox_debug.Name = "groupBox_debug";
            this.groupBox_debug.Size = new System.Drawing.Size(1252, 696);
            this.groupBox_debug.Text = "屏幕调试：";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.radioButton_None);
            this.panel3.Controls.Add(this.radioButton_Full);
            this.panel3.Controls.Add(this.radioButton_Line);
            this.panel3.Controls.Add(this.radioButton_Point);
            this.panel3.Controls.Add(this.radioButton_area);
            this.panel3.Controls.Add(this.radioButton_aberration);
            this.panel3.Controls.Add(this.radioButton_width);
            this.panel3.Controls.Add(this.radioButton_light);
            this.panel3.Controls.Add(this.radioButton_chromatic);
            this.panel3.Controls.Add(this.radioButton_shade);
            this.panel3.Location = new System.Drawing.Point(10, 24);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(150, 280);
            // 
            // radioButton_None
            // 
            this.radioButton_None.Location = new System.Drawing.Point(4, 4);
            this.radioButton_None.Name = "radioButton_None";
            this.radioButton_None.Size = new System.Drawing.Size(140, 24);
            this.radioButton_None.Text = "无";
            this.radioButton_None.CheckedChanged += new System.EventHandler(this.radioButton_None_CheckedChanged);
            // 
            // radioButton_Full
            // 
            this.radioButton_Full.Location = new System.Drawing.Point(4, 31);
            this.radioButton_Full.Name = "radioButton_Full";
            this.radioButton_Full.Size = new System.Drawing.Size(140, 24);
            this.radioButton_Full.Text = "整体";
            this.radioButton_Full.CheckedChanged += new System.EventHandler(this.radioButton_Full_CheckedChanged);
            // 
            // radioButton_Line
            // 
            this.radioButton_Line.Location = new System.Drawing.Point(4, 58);
            this.radioButton_Line.Name = "radioButton_Line";
            this.radioButton_Line.Size = new System.Drawing.Size(140, 24);
            this.radioButton_Line.Text = "线";
            this.radioButton_Line.CheckedChanged += new System.EventHandler(this.radioButton_Line_CheckedChanged);
            // 
            // radioButton_Point
            // 
            this.radioButton_Point.Location = new System.Drawing.Point(4, 85);
            this.radioButton_Point.Name = "radioButton_Point";
            this.radioButton_Point.Size = new System.Drawing.Size(140, 24);
            this.radioButton_Point.Text = "点";
            this.radioButton_Point.CheckedChanged += new System.EventHandler(this.radioButton_Point_CheckedChanged);
            // 
            // radioButton_area
            // 
            this.radioButton_area.Location = new System.Drawing.Point(4, 112);
            this.radioButton_area.Name = "radioButton_area";
            this.radioButton_area.Size = new System.Drawing.Size(140, 24);
            this.radioButton_area.Text = "区域";
            this.radioButton_area.CheckedChanged += new System.EventHandler(this.radioButton_area_CheckedChanged);
            // 
            // radioButton_aberration
            // 
            this.radioButton_aberration.Location = new System.Drawing.Point(4, 139);
            this.radioButton_aberration.Name = "radioButton_aberration";
            this.radioButton_aberration.Size = new System.Drawing.Size(140, 24);
            this.radioButton_aberration.Text = "像差";
            this.radioButton_aberration.CheckedChanged += new System.EventHandler(this.radioButton_aberration_CheckedChanged);
            // 
            // radioButton_width
            // 
            this.radioButton_width.Location = new System.Drawing.Point(4, 166);
            this.radioButton_width.Name = "radioButton_width";
            this.radioButton_width.Size = new System.Drawing.Size(140, 24);
            this.radioButton_width.Text = "融合宽度";
            this.radioButton_width.CheckedChanged += new System.EventHandler(this.radioButton_width_CheckedChanged);
            // 
            // radioButton_light
            // 
            this.radioButton_light.Location = new System.Drawing.Point(4, 193);
            this.radioButton_light.Name = "radioButton_light";
            this.radioButton_light.Size = new System.Drawing.Size(140, 24);
            this.radioButton_light.Text = "亮度";
            this.radioButton_light.CheckedChanged += new System.EventHandler(this.radioButton_light_CheckedChanged);
            // 
            // radioButton_chromatic
            // 
            this.radioButton_chromatic.Location = new System.Drawing.Point(4, 220);
            this.radioButton_chromatic.Name = "radioButton_chromatic";
            this.radioButton_chromatic.Size = new System.Drawing.Size(140, 24);
            this.radioButton_chromatic.Text = "色度";
            this.radioButton_chromatic.CheckedChanged += new System.EventHandler(this.radioButton_chromatic_CheckedChanged);
            // 
            // radioButton_shade
            // 
            this.radioButton_shade.Location = new System.Drawing.Point(4, 247);
            this.radioButton_shade.Name = "radioButton_shade";
            this.radioButton_shade.Size = new System.Drawing.Size(140, 24);
            this.radioButton_shade.Text = "遮罩";
            this.radioButton_shade.CheckedChanged += new System.EventHandler(this.radioButton_shade_CheckedChanged);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.radioButton_setupclear);
            this.panel2.Controls.Add(this.radioButton_setupversion);
            this.panel2.Controls.Add(this.radioButton_setupdata);
            this.panel2.Controls.Add(this.radioButton_setupchannel);
            this.panel2.Location = new System.Drawing.Point(10, 312);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(150, 116);
            // 
            // radioButton_setupclear
            // 
            this.radioButton_setupclear.Location = new System.Drawing.Point(4, 4);
            this.radioButton_setupclear.Name = "radioButton_setupclear";
            this.radioButton_setupclear.Size = new System.Drawing.Size(140, 24);
            this.radioButton_setupclear.Text = "清除信息";
            this.radioButton_setupclear.CheckedChanged += new System.EventHandler(this.radioButton_setupclear_CheckedChanged);
            // 
            // radioButton_setupversion
            // 
            this.radioButton_setupversion.Location = new System.Drawing.Point(4, 31);
            this.radioButton_setupversion.Name = "radioButton_setupversion";
            this.radioButton_setupversion.Size = new System.Drawing.Size(140, 24);
            this.radioButton_setupversion.Text = "版本信息";
            this.radioButton_setupversion.CheckedChanged += new System.EventHandler(this.radioButton_setupversion_CheckedChanged);
            // 
            // radioButton_setupdata
            // 
            this.radioButton_setupdata.Location = new System.Drawing.Point(4, 58);
            this.radioButton_setupdata.Name = "radioButton_setupdata";
            this.radioButton_setupdata.Size = new System.Drawing.Size(140, 24);
            this.radioButton_setupdata.Text = "数据信息";
            this.radioButton_setupdata.CheckedChanged += new System.EventHandler(this.radioButton_setupdata_CheckedChanged);
            // 
            // radioButton_setupchannel
            // 
            this.radioButton_setupchannel.Location = new System.Drawing.Point(4, 85);
            this.radioButton_setupchannel.Name = "radioButton_setupchannel";
            this.radioButton_setupchannel.Size = new System.Drawing.Size(140, 24);
            this.radioButton_setupchannel.Text = "通道信息";
            this.radioButton_setupchannel.Visible = false;
            this.radioButton_setupchannel.CheckedChanged += new System.EventHandler(this.radioButton_setupchannel_CheckedChanged);
            // 
            // label_4channel
            // 
            this.label_4channel.Location = new System.Drawing.Point(10, 434);
            this.label_4channel.Name = "label_4channel";
            this.label_4channel.Size = new System.Drawing.Size(150, 20);
            this.label_4channel.Text = "四通道设置";
            this.label_4channel.Visible = false;
            // 
            // button_Save
            // 
            this.button_Save.Location = new System.Drawing.Point(180, 24);
            this.button_Save.Name = "button_Save";
            this.button_Save.Size = new System.Drawing.Size(180, 30);
            this.button_Save.Text = "保存参数(c)";
            this.button_Save.Click += new System.EventHandler(this.button_Save_Click);
            // 
            // button_Reset
            // 
            this.button_Reset.Location = new System.Drawing.Point(380, 24);
            this.button_Reset.Name = "button_Reset";
            this.button_Reset.Size = new System.Drawing.Size(180, 30);
            this.button_Reset.Text = "重置参数(shift+z)";
            this.button_Reset.Click += new System.EventHandler(this.button_Reset_Click);
            // 
            // button_Reload
            // 
            this.button_Reload.Location = new System.Drawing.Point(580, 24);
            this.button_Reload.Name = "button_Reload";
            this.button_Reload.Size = new System.Drawing.Size(180, 30);
            this.button_Reload.Text = "还原参数(shift+b)";
            this.button_Reload.Click += new System.EventHandler(this.button_Reload_Click);
            // 
            // button_Screen_prev
            // 
            this.button_Screen_prev.Location = new System.Drawing.Point(180, 64);
            this.button_Screen_prev.Name = "button_Screen_prev";
            this.button_Screen_prev.Size = new System.Drawing.Size(180, 30);
            this.button_Screen_prev.Text = "上一屏";
            this.button_Screen_prev.Click += new System.EventHandler(this.button_Screen_prev_Click);
            // 
            // button_Screen_next
            // 
            this.button_Screen_next.Location = new System.Drawing.Point(380, 64);
            this.button_Screen_next.Name = "button_Screen_next";
            this.button_Screen_next.Size = new System.Drawing.Size(180, 30);
            this.button_Screen_next.Text = "下一屏";
            this.button_Screen_next.Click += new System.EventHandler(this.button_Screen_next_Click);
            // 
            // button_density_hor_add
            // 
            this.button_density_hor_add.Location = new System.Drawing.Point(180, 110);
            this.button_density_hor_add.Name = "button_density_hor_add";
            this.button_density_hor_add.Size = new System.Drawing.Size(180, 30);
            this.button_density_hor_add.Text = "增加横向密度(j)";
            this.button_density_hor_add.Visible = false;
            this.button_density_hor_add.Click += new System.EventHandler(this.button_density_hor_add_Click);
            // 
            // button_density_hor_dec
            // 
            this.button_density_hor_dec.Location = new System.Drawing.Point(380, 110);
            this.button_density_hor_dec.Name = "button_density_hor_dec";
            this.button_density_hor_dec.Size = new System.Drawing.Size(180, 30);
            this.button_density_hor_dec.Text = "减少横向密度(i)";
            this.button_density_hor_dec.Visible = false;
            this.button_density_hor_dec.Click += new System.EventHandler(this.button_density_hor_dec_Click);
            // 
            // button_density_ver_add
            // 
            this.button_density_ver_add.Location = new System.Drawing.Point(180, 146);
            this.button_density_ver_add.Name = "button_density_ver_add";
            this.button_density_ver_add.Size = new System.Drawing.Size(180, 30);
            this.button_density_ver_add.Text = "增加纵向密度(k)";
            this.button_density_ver_add.Visible = false;
            this.button_density_ver_add.Click += new System.EventHandler(this.button_density_ver_add_Click);
            // 
            // button_density_ver_dec
            // 
            this.button_density_ver_dec.Location = new System.Drawing.Point(380, 146);
            this.button_density_ver_dec.Name = "button_density_ver_dec";
            this.button_density_ver_dec.Size = new System.Drawing.Size(180, 30);
            this.button_density_ver_dec.Text = "减少纵向密度(o)";
            this.button_density_ver_dec.Visible = false;
            this.button_density_ver_dec.Click += new System.EventHandler(this.button_density_ver_dec_Click);
            // 
            // panel_rotate
            // 
            this.panel_rotate.Controls.Add(this.button_rotate_type);
            this.panel_rotate.Controls.Add(this.button_rotate_4);
            this.panel_rotate.Controls.Add(this.button_rotate_0);
            this.panel_rotate.Controls.Add(this.button_rotate_1);
            this.panel_rotate.Controls.Add(this.button_rotate_2);
            this.panel_rotate.Controls.Add(this.button_rotate_3);
            this.panel_rotate.Location = new System.Drawing.Point(180, 192);
            this.panel_rotate.Name = "panel_rotate";
            this.panel_rotate.Size = new System.Drawing.Size(580, 72);
            this.panel_rotate.Visible = false;
            // 
            // button_rotate_type
            // 
            this.button_rotate_type.Location = new System.Drawing.Point(0, 0);
            this.button_rotate_type.Name = "button_rotate_type";
            this.button_rotate_type.Size = new System.Drawing.Size(180, 30);
            this.button_rotate_type.Text = "逆时针旋转";
            this.button_rotate_type.Click += new System.EventHandler(this.button_rotate_type_Click);
            // 
            // button_rotate_4
            // 
            this.button_rotate_4.Location = new System.Drawing.Point(200, 0);
            this.button_rotate_4.Name = "button_rotate_4";
            this.button_rotate_4.Size = new System.Drawing.Size(180, 30);
            this.button_rotate_4.Text = "旋转";
            this.button_rotate_4.Click += new System.EventHandler(this.button_rotate_4_Click);
            // 
            // button_rotate_0
            // 
            this.button_rotate_0.Location = new System.Drawing.Point(0, 38);
            this.button_rotate_0.Name = "button_rotate_0";
            this.button_rotate_0.Size = new System.Drawing.Size(136, 30);
            this.button_rotate_0.Text = "绕左上角旋转(5)";
            this.button_rotate_0.Click += new System.EventHandler(this.button_rotate_0_Click);
            // 
            // button_rotate_1
            // 
            this.button_rotate_1.Location = new System.Drawing.Point(144, 38);
            this.button_rotate_1.Name = "button_rotate_1";
            this.button_rotate_1.Size = new System.Drawing.Size(136, 30);
            this.button_rotate_1.Text = "绕右上角旋转(6)";
            this.button_rotate_1.Click += new System.EventHandler(this.button_rotate_1_Click);
            // 
            // button_rotate_2
            // 
            this.button_rotate_2.Location = new System.Drawing.Point(288, 38);
            this.button_rotate_2.Name = "button_rotate_2";
            this.button_rotate_2.Size = new System.Drawing.Size(136, 30);
            this.button_rotate_2.Text = "绕左下角旋转(7)";
            this.button_rotate_2.Click += new System.EventHandler(this.button_rotate_2_Click);
            // 
            // button_rotate_3
            // 
            this.button_rotate_3.Location = new System.Drawing.Point(432, 38);
            this.button_rotate_3.Name = "button_rotate_3";
            this.button_rotate_3.Size = new System.Drawing.Size(136, 30);
            this.button_rotate_3.Text = "绕右下角旋转(8)";
            this.button_rotate_3.Click += new System.EventHandler(this.button_rotate_3_Click);
            // 
            // panel_full
            // 
            this.panel_full.Controls.Add(this.button_addw);
            this.panel_full.Controls.Add(this.button_decw);
            this.panel_full.Controls.Add(this.button_addh);
            this.panel_full.Controls.Add(this.button_dech);
            this.panel_full.Location = new System.Drawing.Point(180, 276);
            this.panel_full.Name = "panel_full";
            this.panel_full.Size = new System.Drawing.Size(380, 72);
            this.panel_full.Visible = false;
            // 
            // button_addw
            // 
            this.button_addw.Location = new System.Drawing.Point(0, 0);
            this.button_addw.Name = "button_addw";
            this.button_addw.Size = new System.Drawing.Size(180, 30);
            this.button_addw.Text = "增加宽度";
            this.button_addw.Click += new System.EventHandler(this.button_addw_Click);
            // 
            // button_decw
            // 
            this.button_decw.Location = new System.Drawing.Point(200, 0);
            this.button_decw.Name = "button_decw";
            this.button_decw.Size = new System.Drawing.Size(180, 30);
            this.button_decw.Text = "减少宽度";
            this.button_decw.Click += new System.EventHandler(this.button_decw_Click);
            // 
            // button_addh
            // 
            this.button_addh.Location = new System.Drawing.Point(0, 38);
            this.button_addh.Name = "button_addh";
            this.button_addh.Size = new System.Drawing.Size(180, 30);
            this.button_addh.Text = "增加高度";
            this.button_addh.Click += new System.EventHandler(this.button_addh_Click);
            // 
            // button_dech
            // 
            this.button_dech.Location = new System.Drawing.Point(200, 38);
            this.button_dech.Name = "button_dech";
            this.button_dech.Size = new System.Drawing.Size(180, 30);
            this.button_dech.Text = "减少高度";
            this.button_dech.Click += new System.EventHandler(this.button_dech_Click);
            // 
            // panel_point
            // 
            this.panel_point.Controls.Add(this.button_sel_up);
            this.panel_point.Controls.Add(this.button_sel_down);
            this.panel_point.Controls.Add(this.button_sel_left);
            this.panel_point.Controls.Add(this.button_sel_right);
            this.panel_point.Location = new System.Drawing.Point(180, 360);
            this.panel_point.Name = "panel_point";
            this.panel_point.Size = new System.Drawing.Size(380, 72);
            this.panel_point.Visible = false;
            // 
            // button_sel_up
            // 
            this.button_sel_up.Location = new System.Drawing.Point(0, 0);
            this.button_sel_up.Name = "button_sel_up";
            this.button_sel_up.Size = new System.Drawing.Size(180, 30);
            this.button_sel_up.Text = "选择上一点";
            this.button_sel_up.Click += new System.EventHandler(this.button_sel_up_Click);
            // 
            // button_sel_down
            // 
            this.button_sel_down.Location = new System.Drawing.Point(200, 0);
            this.button_sel_down.Name = "button_sel_down";
            this.button_sel_down.Size = new System.Drawing.Size(180, 30);
            this.button_sel_down.Text = "选择下一点";
            this.button_sel_down.Click += new System.EventHandler(this.button_sel_down_Click);
            // 
            // button_sel_left
            // 
            this.button_sel_left.Location = new System.Drawing.Point(0, 38);
            this.button_sel_left.Name = "button_sel_left";
            this.button_sel_left.Size = new System.Drawing.Size(180, 30);
            this.button_sel_left.Text = "选择左一点";
            this.button_sel_left.Click += new System.EventHandler(this.button_sel_left_Click);
            // 
            // button_sel_right
            // 
            this.button_sel_right.Location = new System.Drawing.Point(200, 38);
            this.button_sel_right.Name = "button_sel_right";
            this.button_sel_right.Size = new System.Drawing.Size(180, 30);
            this.button_sel_right.Text = "选择右一点";
            this.button_sel_right.Click += new System.EventHandler(this.button_sel_right_Click);
            // 
            // panel_point_move_zhi
            // 
            this.panel_point_move_zhi.Controls.Add(this.label_move);
            this.panel_point_move_zhi.Controls.Add(this.checkBox_bigmove);
            this.panel_point_move_zhi.Controls.Add(this.button_move_up);
            this.panel_point_move_zhi.Controls.Add(this.button_move_left);
            this.panel_point_move_zhi.Controls.Add(this.button_move_right);
            this.panel_point_move_zhi.Controls.Add(this.button_move_down);
            this.panel_point_move_zhi.Location = new System.Drawing.Point(180, 444);
            this.panel_point_move_zhi.Name = "panel_point_move_zhi";
            this.panel_point_move_zhi.Size = new System.Drawing.Size(380, 136);
            this.panel_point_move_zhi.Visible = false;
            // 
            // label_move
            // 
            this.label_move.Location = new System.Drawing.Point(0, 6);
            this.label_move.Name = "label_move";
            this.label_move.Size = new System.Drawing.Size(60, 20);
            this.label_move.Text = "移动：";
            // 
            // checkBox_bigmove
            // 
            this.checkBox_bigmove.Location = new System.Drawing.Point(200, 2);
            this.checkBox_bigmove.Name = "checkBox_bigmove";
            this.checkBox_bigmove.Size = new System.Drawing.Size(120, 24);
            this.checkBox_bigmove.Text = "大步移动";
            this.checkBox_bigmove.Visible = false;
            this.checkBox_bigmove.CheckedChanged += new System.EventHandler(this.checkBox_bigmove_CheckedChanged);
            // 
            // button_move_up
            // 
            this.button_move_up.Location = new System.Drawing.Point(100, 30);
            this.button_move_up.Name = "button_move_up";
            this.button_move_up.Size = new System.Drawing.Size(180, 30);
            this.button_move_up.Text = "上(↑)";
            this.button_move_up.Click += new System.EventHandler(this.button_move_up_Click);
            // 
            // button_move_left
            // 
            this.button_move_left.Location = new System.Drawing.Point(0, 66);
            this.button_move_left.Name = "button_move_left";
            this.button_move_left.Size = new System.Drawing.Size(180, 30);
            this.button_move_left.Text = "左(←)";
            this.button_move_left.Click += new System.EventHandler(this.button_move_left_Click);
            // 
            // button_move_right
            // 
            this.button_move_right.Location = new System.Drawing.Point(200, 66);
            this.button_move_right.Name = "button_move_right";
            this.button_move_right.Size = new System.Drawing.Size(180, 30);
            this.button_move_right.Text = "右(→)";
            this.button_move_right.Click += new System.EventHandler(this.button_move_right_Click);
            // 
            // button_move_down
            // 
            this.button_move_down.Location = new System.Drawing.Point(100, 102);
            this.button_move_down.Name = "button_move_down";
            this.button_move_down.Size = new System.Drawing.Size(180, 30);
            this.button_move_down.Text = "下(↓)";
            this.button_move_down.Click += new System.EventHandler(this.button_move_down_Click);
            // 
            // panel_point_move_qu
            // 
            this.panel_point_move_qu.Controls.Add(this.label4);
            this.panel_point_move_qu.Controls.Add(this.button_ctrl_up);
            this.panel_point_move_qu.Controls.Add(this.button_ctrl_left);
            this.panel_point_move_qu.Controls.Add(this.button_ctrl_right);
            this.panel_point_move_qu.Controls.Add(this.button_ctrl_down);
            this.panel_point_move_qu.Location = new System.Drawing.Point(580, 444);
            this.panel_point_move_qu.Name = "panel_point_move_qu";
            this.panel_point_move_qu.Size = new System.Drawing.Size(380, 136);
            this.panel_point_move_qu.Visible = false;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(0, 6);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(60, 20);
            this.label4.Text = "微调：";
            // 
            // button_ctrl_up
            // 
            this.button_ctrl_up.Location = new System.Drawing.Point(100, 30);
            this.button_ctrl_up.Name = "button_ctrl_up";
            this.button_ctrl_up.Size = new System.Drawing.Size(180, 30);
            this.button_ctrl_up.Text = "上";
            this.button_ctrl_up.Click += new System.EventHandler(this.button_ctrl_up_Click);
            // 
            // button_ctrl_left
            // 
            this.button_ctrl_left.Location = new System.Drawing.Point(0, 66);
            this.button_ctrl_left.Name = "button_ctrl_left";
            this.button_ctrl_left.Size = new System.Drawing.Size(180, 30);
            this.button_ctrl_left.Text = "左";
            this.button_ctrl_left.Click += new System.EventHandler(this.button_ctrl_left_Click);
            // 
            // button_ctrl_right
            // 
            this.button_ctrl_right.Location = new System.Drawing.Point(200, 66);
            this.button_ctrl_right.Name = "button_ctrl_right";
            this.button_ctrl_right.Size = new System.Drawing.Size(180, 30);
            this.button_ctrl_right.Text = "右";
            this.button_ctrl_right.Click += new System.EventHandler(this.button_ctrl_right_Click);
            // 
            // button_ctrl_down
            // 
            this.button_ctrl_down.Location = new System.Drawing.Point(100, 102);
            this.button_ctrl_down.Name = "button_ctrl_down";
            this.button_ctrl_down.Size = new System.Drawing.Size(180, 30);
            this.button_ctrl_down.Text = "下";
            this.button_ctrl_down.Click += new System.EventHandler(this.button_ctrl_down_Click);
            // 
            // groupBox_scene
            // 
            this.groupBox_scene.Controls.Add(this.Panel_designmode);
            this.groupBox_scene.Controls.Add(this.pictureBox_scene);
            this.groupBox_scene.Controls.Add(this.GroupBox_editmodelistofmode);
            this.groupBox_scene.Controls.Add(this.GroupBox_editplaylistofmode);
            this.groupBox_scene.Controls.Add(this.groupBox_editmodeofmode);
            this.groupBox_scene.Location = new System.Drawing.Point(6, 70);
            this.groupBox_scene.Name = "groupBox_scene";
            this.groupBox_scene.Size = new System.Drawing.Size(1268, 724);
            this.groupBox_scene.Text = "场景设置";
            this.groupBox_scene.Visible = false;
            // 
            // Panel_designmode
            // 
            this.Panel_designmode.Controls.Add(this.pictureBox_video0);
            this.Panel_designmode.Controls.Add(this.pictureBox_video1);
            this.Panel_designmode.Controls.Add(this.pictureBox_float0);
            this.Panel_designmode.Controls.Add(this.pictureBox_float1);
            this.Panel_designmode.Controls.Add(this.pictureBox_float2);
            this.Panel_designmode.Controls.Add(this.pictureBox_float3);
            this.Panel_designmode.Controls.Add(this.pictureBox_pic1);
            this.Panel_designmode.Controls.Add(this.pictureBox_pic2);
            this.Panel_designmode.Controls.Add(this.pictureBox_pic3);
            this.Panel_designmode.Controls.Add(this.pictureBox_pic4);
            this.Panel_designmode.Controls.Add(this.pictureBox_time);
            this.Panel_designmode.Controls.Add(this.pictureBox_hdmi1);
            this.Panel_designmode.Controls.Add(this.pictureBox_hdmi2);
            this.Panel_designmode.Controls.Add(this.pictureBox_hdmi3);
            this.Panel_designmode.Controls.Add(this.pictureBox_erweima);
            this.Panel_designmode.Controls.Add(this.pictureBox_video2);
            this.Panel_designmode.Controls.Add(this.pictureBox_video3);
            this.Panel_designmode.Controls.Add(this.pictureBox_video4);
            this.Panel_designmode.Controls.Add(this.pictureBox_hdmi4);
            this.Panel_designmode.BackColor = System.Drawing.Color.Black;
            this.Panel_designmode.Location = new System.Drawing.Point(10, 24);
            this.Panel_designmode.Name = "Panel_designmode";
            this.Panel_designmode.Size = new System.Drawing.Size(768, 432);
            // 
            // pictureBox_video0
            // 
            this.pictureBox_video0.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pictureBox_video0.Location = new System.Drawing.Point(0, 0);
            this.pictureBox_video0.Name = "pictureBox_video0";
            this.pictureBox_video0.Size = new System.Drawing.Size(100, 50);
            this.pictureBox_video0.Visible = false;
            this.pictureBox_video0.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox_video_MouseDown);
            this.pictureBox_video0.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox_video_MouseMove);
            this.pictureBox_video0.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox_video_MouseUp);
            // 
            // pictureBox_video1
            // 
            this.pictureBox_video1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pictureBox_video1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox_video1.Name = "pictureBox_video1";
            this.pictureBox_video1.Size = new System.Drawing.Size(100, 50);
            this.pictureBox_video1.Visible = false;
            this.pictureBox_video1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox_video_MouseDown);
            this.pictureBox_video1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox_video_MouseMove);
            this.pictureBox_video1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox_video_MouseUp);
            // 
            // pictureBox_float0
            // 
            this.pictureBox_float0.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pictureBox_float0.Location = new System.Drawing.Point(0, 0);
            this.pictureBox_float0.Name = "pictureBox_float0";
            this.pictureBox_float0.Size = new System.Drawing.Size(100, 50);
            this.pictureBox_float0.Visible = false;
            this.pictureBox_float0.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox_video_MouseDown);
            this.pictureBox_float0.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox_video_MouseMove);
            this.pictureBox_float0.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox_video_MouseUp);
            // 
            // pictureBox_float1
            // 
            this.pictureBox_float1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pictureBox_float1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox_float1.Name = "pictureBox_float1";
            this.pictureBox_float1.Size = new System.Drawing.Size(100, 50);
            this.pictureBox_float1.Visible = false;
            this.pictureBox_float1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox_video_MouseDown);
            this.pictureBox_float1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox_video_MouseMove);
            this.pictureBox_float1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox_video_MouseUp);
            // 
            // pictureBox_float2
            // 
            this.pictureBox_float2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pictureBox_float2.Location = new System.Drawing.Point(0, 0);
            this.pictureBox_float2.Name = "pictureBox_float2";
            this.pictureBox_float2.Size = new System.Drawing.Size(100, 50);
            this.pictureBox_float2.Visible = false;
            this.pictureBox_float2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox_video_MouseDown);
            this.pictureBox_float2.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox_video_MouseMove);
            this.pictureBox_float2.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox_video_MouseUp);
            // 
            // pictureBox_float3
            // 
            this.pictureBox_float3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pictureBox_float3.Location = new System.Drawing.Point(0, 0);
            this.pictureBox_float3.Name = "pictureBox_float3";
            this.pictureBox_float3.Size = new System.Drawing.Size(100, 50);
            this.pictureBox_float3.Visible = false;
            this.pictureBox_float3.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox_video_MouseDown);
            this.pictureBox_float3.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox_video_MouseMove);
            this.pictureBox_float3.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox_video_MouseUp);
            // 
            // pictureBox_pic1
            // 
            this.pictureBox_pic1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pictureBox_pic1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox_pic1.Name = "pictureBox_pic1";
            this.pictureBox_pic1.Size = new System.Drawing.Size(100, 50);
            this.pictureBox_pic1.Visible = false;
            this.pictureBox_pic1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox_video_MouseDown);
            this.pictureBox_pic1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox_video_MouseMove);
            this.pictureBox_pic1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox_video_MouseUp);
            // 
            // pictureBox_pic2
            // 
            this.pictureBox_pic2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pictureBox_pic2.Location = new System.Drawing.Point(0, 0);
            this.pictureBox_pic2.Name = "pictureBox_pic2";
            this.pictureBox_pic2.Size = new System.Drawing.Size(100, 50);
            this.pictureBox_pic2.Visible = false;
            this.pictureBox_pic2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox_video_MouseDown);
            this.pictureBox_pic2.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox_video_MouseMove);
            this.pictureBox_pic2.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox_video_MouseUp);
            // 
            // pictureBox_pic3
            // 
            this.pictureBox_pic3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pictureBox_pic3.Location = new System.Drawing.Point(0, 0);
            this.pictureBox_pic3.Name = "pictureBox_pic3";
            this.pictureBox_pic3.Size = new System.Drawing.Size(100, 50);
            this.pictureBox_pic3.Visible = false;
            this.pictureBox_pic3.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox_video_MouseDown);
            this.pictureBox_pic3.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox_video_MouseMove);
            this.pictureBox_pic3.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox_video_MouseUp);
            // 
            // pictureBox_pic4
            // 
            this.pictureBox_pic4.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pictureBox_pic4.Location = new System.Drawing.Point(0, 0);
            this.pictureBox_pic4.Name = "pictureBox_pic4";
            this.pictureBox_pic4.Size = new System.Drawing.Size(100, 50);
            this.pictureBox_pic4.Visible = false;
            this.pictureBox_pic4.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox_video_MouseDown);
            this.pictureBox_pic4.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox_video_MouseMove);
            this.pictureBox_pic4.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox_video_MouseUp);
            // 
            // pictureBox_time
            // 
            this.pictureBox_time.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pictureBox_time.Location = new System.Drawing.Point(0, 0);
            this.pictureBox_time.Name = "pictureBox_time";
            this.pictureBox_time.Size = new System.Drawing.Size(100, 50);
            this.pictureBox_time.Visible = false;
            this.pictureBox_time.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox_video_MouseDown);
            this.pictureBox_time.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox_video_MouseMove);
            this.pictureBox_time.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox_video_MouseUp);
            // 
            // pictureBox_hdmi1
            // 
            this.pictureBox_hdmi1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pictureBox_hdmi1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox_hdmi1.Name = "pictureBox_hdmi1";
            this.pictureBox_hdmi1.Size = new System.Drawing.Size(100, 50);
            this.pictureBox_hdmi1.Visible = false;
            this.pictureBox_hdmi1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox_video_MouseDown);
            this.pictureBox_hdmi1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox_video_MouseMove);
            this.pictureBox_hdmi1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox_video_MouseUp);
            // 
            // pictureBox_hdmi2
            // 
            this.pictureBox_hdmi2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pictureBox_hdmi2.Location = new System.Drawing.Point(0, 0);
            this.pictureBox_hdmi2.Name = "pictureBox_hdmi2";
            this.pictureBox_hdmi2.Size = new System.Drawing.Size(100, 50);
            this.pictureBox_hdmi2.Visible = false;
            this.pictureBox_hdmi2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox_video_MouseDown);
            this.pictureBox_hdmi2.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox_video_MouseMove);
            this.pictureBox_hdmi2.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox_video_MouseUp);
            // 
            // pictureBox_hdmi3
            // 
            this.pictureBox_hdmi3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pictureBox_hdmi3.Location = new System.Drawing.Point(0, 0);
            this.pictureBox_hdmi3.Name = "pictureBox_hdmi3";
            this.pictureBox_hdmi3.Size = new System.Drawing.Size(100, 50);
            this.pictureBox_hdmi3.Visible = false;
            this.pictureBox_hdmi3.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox_video_MouseDown);
            this.pictureBox_hdmi3.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox_video_MouseMove);
            this.pictureBox_hdmi3.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox_video_MouseUp);
            // 
            // pictureBox_erweima
            // 
            this.pictureBox_erweima.Image = global::server.Properties.Resources.erweima;
            this.pictureBox_erweima.Location = new System.Drawing.Point(10, 30);
            this.pictureBox_erweima.Name = "pictureBox_erweima";
            this.pictureBox_erweima.Size = new System.Drawing.Size(79, 79);
            this.pictureBox_erweima.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox_erweima.Visible = false;
            this.pictureBox_erweima.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox_video_MouseDown);
            this.pictureBox_erweima.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox_video_MouseMove);
            this.pictureBox_erweima.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox_video_MouseUp);
            // 
            // pictureBox_video2
            // 
            this.pictureBox_video2.Location = new System.Drawing.Point(0, 0);
            this.pictureBox_video2.Name = "pictureBox_video2";
            this.pictureBox_video2.Size = new System.Drawing.Size(100, 50);
            this.pictureBox_video2.Visible = false;
            // 
            // pictureBox_video3
            // 
            this.pictureBox_video3.Location = new System.Drawing.Point(0, 0);
            this.pictureBox_video3.Name = "pictureBox_video3";
            this.pictureBox_video3.Size = new System.Drawing.Size(100, 50);
            this.pictureBox_video3.Visible = false;
            // 
            // pictureBox_video4
            // 
            this.pictureBox_video4.Location = new System.Drawing.Point(0, 0);
            this.pictureBox_video4.Name = "pictureBox_video4";
            this.pictureBox_video4.Size = new System.Drawing.Size(100, 50);
            this.pictureBox_video4.Visible = false;
            // 
            // pictureBox_hdmi4
            // 
            this.pictureBox_hdmi4.Location = new System.Drawing.Point(0, 0);
            this.pictureBox_hdmi4.Name = "pictureBox_hdmi4";
            this.pictureBox_hdmi4.Size = new System.Drawing.Size(100, 50);
            this.pictureBox_hdmi4.Visible = false;
            // 
            // pictureBox_scene
            // 
            this.pictureBox_scene.Image = global::server.Properties.Resources.tips;
            this.pictureBox_scene.Location = new System.Drawing.Point(782, 24);
            this.pictureBox_scene.Name = "pictureBox_scene";
            this.pictureBox_scene.Size = new System.Drawing.Size(20, 20);
            this.pictureBox_scene.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // GroupBox_editmodelistofmode
            // 
            this.GroupBox_editmodelistofmode.Controls.Add(this.comboBox_playlist);
            this.GroupBox_editmodelistofmode.Controls.Add(this.button_newp);
            this.GroupBox_editmodelistofmode.Controls.Add(this.button_delp);
            this.GroupBox_editmodelistofmode.Controls.Add(this.button_up_down);
            this.GroupBox_editmodelistofmode.Controls.Add(this.RadioButton_videoofmode);
            this.GroupBox_editmodelistofmode.Controls.Add(this.RadioButton_imageofmode);
            this.GroupBox_editmodelistofmode.Controls.Add(this.RadioButton_floatofmode);
            this.GroupBox_editmodelistofmode.Controls.Add(this.RadioButton_timeofmode);
            this.GroupBox_editmodelistofmode.Controls.Add(this.RadioButton_hdmiofmode);
            this.GroupBox_editmodelistofmode.Controls.Add(this.Button_newwindow);
            this.GroupBox_editmodelistofmode.Controls.Add(this.Button_delwindow);
            this.GroupBox_editmodelistofmode.Controls.Add(this.comboBox_mode);
            this.GroupBox_editmodelistofmode.Controls.Add(this.panel_loc);
            this.GroupBox_editmodelistofmode.Controls.Add(this.panel_loop);
            this.GroupBox_editmodelistofmode.Controls.Add(this.button_erweima);
            this.GroupBox_editmodelistofmode.Controls.Add(this.button_clearerweima);
            this.GroupBox_editmodelistofmode.Controls.Add(this.pictureBox_erweima_info);
            this.GroupBox_editmodelistofmode.Controls.Add(this.panel_pictureloopinfo);
            this.GroupBox_editmodelistofmode.Controls.Add(this.panel_fenrito_loop);
            this.GroupBox_editmodelistofmode.Location = new System.Drawing.Point(808, 16);
            this.GroupBox_editmodelistofmode.Name = "GroupBox_editmodelistofmode";
            this.GroupBox_editmodelistofmode.Size = new System.Drawing.Size(452, 700);
            this.GroupBox_editmodelistofmode.Text = "场景编辑：";
            // 
            // comboBox_playlist
            // 
            this.comboBox_playlist.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_playlist.Location = new System.Drawing.Point(10, 24);
            this.comboBox_playlist.Name = "comboBox_playlist";
            this.comboBox_playlist.Size = new System.Drawing.Size(110, 20);
            this.comboBox_playlist.SelectedIndexChanged += new System.EventHandler(this.comboBox_playlist_SelectedIndexChanged);
            // 
            // button_newp
            // 
            this.button_newp.Location = new System.Drawing.Point(128, 21);
            this.button_newp.Name = "button_newp";
            this.button_newp.Size = new System.Drawing.Size(70, 28);
            this.button_newp.Text = "新建";
            this.button_newp.Click += new System.EventHandler(this.button_newp_Click);
            // 
            // button_delp
            // 
            this.button_delp.Location = new System.Drawing.Point(204, 21);
            this.button_delp.Name = "button_delp";
            this.button_delp.Size = new System.Drawing.Size(70, 28);
            this.button_delp.Text = "删除";
            this.button_delp.Click += new System.EventHandler(this.button_delp_Click);
            // 
            // button_up_down
            // 
            this.button_up_down.Location = new System.Drawing.Point(280, 21);
            this.button_up_down.Name = "button_up_down";
            this.button_up_down.Size = new System.Drawing.Size(70, 28);
            this.button_up_down.Text = "调整";
            this.button_up_down.Click += new System.EventHandler(this.button_up_down_Click);
            // 
            // RadioButton_videoofmode
            // 
            this.RadioButton_videoofmode.Checked = true;
            this.RadioButton_videoofmode.Location = new System.Drawing.Point(10, 58);
            this.RadioButton_videoofmode.Name = "RadioButton_videoofmode";
            this.RadioButton_videoofmode.Size = new System.Drawing.Size(76, 24);
            this.RadioButton_videoofmode.Text = "视频";
            // 
            // RadioButton_imageofmode
            // 
            this.RadioButton_imageofmode.Location = new System.Drawing.Point(90, 58);
            this.RadioButton_imageofmode.Name = "RadioButton_imageofmode";
            this.RadioButton_imageofmode.Size = new System.Drawing.Size(76, 24);
            this.RadioButton_imageofmode.Text = "图片";
            // 
            // RadioButton_floatofmode
            // 
            this.RadioButton_floatofmode.Location = new System.Drawing.Point(170, 58);
            this.RadioButton_floatofmode.Name = "RadioButton_floatofmode";
            this.RadioButton_floatofmode.Size = new System.Drawing.Size(76, 24);
            this.RadioButton_floatofmode.Text = "流水字";
            // 
            // RadioButton_timeofmode
            // 
            this.RadioButton_timeofmode.Location = new System.Drawing.Point(250, 58);
            this.RadioButton_timeofmode.Name = "RadioButton_timeofmode";
            this.RadioButton_timeofmode.Size = new System.Drawing.Size(76, 24);
            this.RadioButton_timeofmode.Text = "时间";
            // 
            // RadioButton_hdmiofmode
            // 
            this.RadioButton_hdmiofmode.Location = new System.Drawing.Point(330, 58);
            this.RadioButton_hdmiofmode.Name = "RadioButton_hdmiofmode";
            this.RadioButton_hdmiofmode.Size = new System.Drawing.Size(76, 24);
            this.RadioButton_hdmiofmode.Text = "HDMI";
            // 
            // Button_newwindow
            // 
            this.Button_newwindow.Location = new System.Drawing.Point(10, 88);
            this.Button_newwindow.Name = "Button_newwindow";
            this.Button_newwindow.Size = new System.Drawing.Size(100, 28);
            this.Button_newwindow.Text = "新建窗口";
            this.Button_newwindow.Click += new System.EventHandler(this.Button_newwindow_Click);
            // 
            // Button_delwindow
            // 
            this.Button_delwindow.Location = new System.Drawing.Point(116, 88);
            this.Button_delwindow.Name = "Button_delwindow";
            this.Button_delwindow.Size = new System.Drawing.Size(100, 28);
            this.Button_delwindow.Text = "删除窗口";
            this.Button_delwindow.Click += new System.EventHandler(this.Button_delwindow_Click);
            // 
            // comboBox_mode
            // 
            this.comboBox_mode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_mode.Location = new System.Drawing.Point(224, 92);
            this.comboBox_mode.Name = "comboBox_mode";
            this.comboBox_mode.Size = new System.Drawing.Size(120, 20);
            // 
            // panel_loc
            // 
            this.panel_loc.Controls.Add(this.Label_left);
            this.panel_loc.Controls.Add(this.textBox_x);
            this.panel_loc.Controls.Add(this.Label_top);
            this.panel_loc.Controls.Add(this.textBox_y);
            this.panel_loc.Controls.Add(this.Label_width);
            this.panel_loc.Controls.Add(this.textBox_w);
            this.panel_loc.Controls.Add(this.Label_height);
            this.panel_loc.Controls.Add(this.textBox_h);
            this.panel_loc.Controls.Add(this.Button_enterloc);
            this.panel_loc.Location = new System.Drawing.Point(10, 124);
            this.panel_loc.Name = "panel_loc";
            this.panel_loc.Size = new System.Drawing.Size(432, 32);
            // 
            // Label_left
            // 
            this.Label_left.Location = new System.Drawing.Point(0, 7);
            this.Label_left.Name = "Label_left";
            this.Label_left.Size = new System.Drawing.Size(30, 20);
            this.Label_left.Text = "X：";
            // 
            // textBox_x
            // 
            this.textBox_x.Location = new System.Drawing.Point(30, 4);
            this.textBox_x.Name = "textBox_x";
            this.textBox_x.Size = new System.Drawing.Size(56, 21);
            // 
            // Label_top
            // 
            this.Label_top.Location = new System.Drawing.Point(90, 7);
            this.Label_top.Name = "Label_top";
            this.Label_top.Size = new System.Drawing.Size(30, 20);
            this.Label_top.Text = "Y：";
            // 
            // textBox_y
            // 
            this.textBox_y.Location = new System.Drawing.Point(120, 4);
            this.textBox_y.Name = "textBox_y";
            this.textBox_y.Size = new System.Drawing.Size(56, 21);
            // 
            // Label_width
            // 
            this.Label_width.Location = new System.Drawing.Point(180, 7);
            this.Label_width.Name = "Label_width";
            this.Label_width.Size = new System.Drawing.Size(30, 20);
            this.Label_width.Text = "宽：";
            // 
            // textBox_w
            // 
            this.textBox_w.Location = new System.Drawing.Point(210, 4);
            this.textBox_w.Name = "textBox_w";
            this.textBox_w.Size = new System.Drawing.Size(56, 21);
            // 
            // Label_height
            // 
            this.Label_height.Location = new System.Drawing.Point(270, 7);
            this.Label_height.Name = "Label_height";
            this.Label_height.Size = new System.Drawing.Size(30, 20);
            this.Label_height.Text = "高：";
            // 
            // textBox_h
            // 
            this.textBox_h.Location = new System.Drawing.Point(300, 4);
            this.textBox_h.Name = "textBox_h";
            this.textBox_h.Size = new System.Drawing.Size(56, 21);
            // 
            // Button_enterloc
            // 
            this.Button_enterloc.Location = new System.Drawing.Point(362, 2);
            this.Button_enterloc.Name = "Button_enterloc";
            this.Button_enterloc.Size = new System.Drawing.Size(66, 28);
            this.Button_enterloc.Text = "确定";
            this.Button_enterloc.Click += new System.EventHandler(this.Button_enterloc_Click);
            // 
            // panel_loop
            // 
            this.panel_loop.Controls.Add(this.label_loop);
            this.panel_loop.Controls.Add(this.textBox_loop);
            this.panel_loop.Controls.Add(this.comboBox_loop);
            this.panel_loop.Location = new System.Drawing.Point(10, 660);
            this.panel_loop.Name = "panel_loop";
            this.panel_loop.Size = new System.Drawing.Size(432, 30);
            this.panel_loop.Visible = false;
            // 
            // label_loop
            // 
            this.label_loop.Location = new System.Drawing.Point(0, 7);
            this.label_loop.Name = "label_loop";
            this.label_loop.Size = new System.Drawing.Size(50, 20);
            this.label_loop.Text = "循环：";
            // 
            // textBox_loop
            // 
            this.textBox_loop.Location = new System.Drawing.Point(52, 4);
            this.textBox_loop.Name = "textBox_loop";
            this.textBox_loop.Size = new System.Drawing.Size(80, 21);
            // 
            // comboBox_loop
            // 
            this.comboBox_loop.Location = new System.Drawing.Point(140, 4);
            this.comboBox_loop.Name = "comboBox_loop";
            this.comboBox_loop.Size = new System.Drawing.Size(100, 20);
            // 
            // button_erweima
            // 
            this.button_erweima.Location = new System.Drawing.Point(10, 164);
            this.button_erweima.Name = "button_erweima";
            this.button_erweima.Size = new System.Drawing.Size(110, 28);
            this.button_erweima.Text = "设置二维码";
            this.button_erweima.Click += new System.EventHandler(this.button_erweima_Click);
            // 
            // button_clearerweima
            // 
            this.button_clearerweima.Location = new System.Drawing.Point(126, 164);
            this.button_clearerweima.Name = "button_clearerweima";
            this.button_clearerweima.Size = new System.Drawing.Size(110, 28);
            this.button_clearerweima.Text = "清除二维码";
            this.button_clearerweima.Visible = false;
            this.button_clearerweima.Click += new System.EventHandler(this.button_clearerweima_Click);
            // 
            // pictureBox_erweima_info
            // 
            this.pictureBox_erweima_info.Image = global::server.Properties.Resources.tips;
            this.pictureBox_erweima_info.Location = new System.Drawing.Point(242, 168);
            this.pictureBox_erweima_info.Name = "pictureBox_erweima_info";
            this.pictureBox_erweima_info.Size = new System.Drawing.Size(20, 20);
            this.pictureBox_erweima_info.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // panel_pictureloopinfo
            // 
            this.panel_pictureloopinfo.Controls.Add(this.label6);
            this.panel_pictureloopinfo.Controls.Add(this.comboBox_looptype);
            this.panel_pictureloopinfo.Controls.Add(this.label7);
            this.panel_pictureloopinfo.Controls.Add(this.textBox_loopintervaltime);
            this.panel_pictureloopinfo.Controls.Add(this.pictureBox_loopintervaltime);
            this.panel_pictureloopinfo.Controls.Add(this.label8);
            this.panel_pictureloopinfo.Controls.Add(this.textBox_loopstaytime);
            this.panel_pictureloopinfo.Controls.Add(this.pictureBox_loopstaytime);
            this.panel_pictureloopinfo.Controls.Add(this.label9);
            this.panel_pictureloopinfo.Controls.Add(this.textBox_loopspeed);
            this.panel_pictureloopinfo.Controls.Add(this.pictureBox_loopspeed);
            this.panel_pictureloopinfo.Controls.Add(this.button_enterloop);
            this.panel_pictureloopinfo.Controls.Add(this.button_clearloop);
            this.panel_pictureloopinfo.Controls.Add(this.panel_floatcolor);
            this.panel_pictureloopinfo.Location = new System.Drawing.Point(10, 200);
            this.panel_pictureloopinfo.Name = "panel_pictureloopinfo";
            this.panel_pictureloopinfo.Size = new System.Drawing.Size(432, 128);
            this.panel_pictureloopinfo.Visible = false;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(0, 7);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(80, 20);
            this.label6.Text = "滚动方式：";
            // 
            // comboBox_looptype
            // 
            this.comboBox_looptype.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_looptype.Items.AddRange(new object[] {
                        "从右向左",
                        "从左向右",
                        "从下向上",
                        "从上向下"});
            this.comboBox_looptype.Location = new System.Drawing.Point(80, 4);
            this.comboBox_looptype.Name = "comboBox_looptype";
            this.comboBox_looptype.Size = new System.Drawing.Size(100, 20);
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(0, 35);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(80, 20);
            this.label7.Text = "间隔(秒)：";
            // 
            // textBox_loopintervaltime
            // 
            this.textBox_loopintervaltime.Location = new System.Drawing.Point(80, 32);
            this.textBox_loopintervaltime.Name = "textBox_loopintervaltime";
            this.textBox_loopintervaltime.Size = new System.Drawing.Size(60, 21);
            // 
            // pictureBox_loopintervaltime
            // 
            this.pictureBox_loopintervaltime.Image = global::server.Properties.Resources.tips;
            this.pictureBox_loopintervaltime.Location = new System.Drawing.Point(144, 33);
            this.pictureBox_loopintervaltime.Name = "pictureBox_loopintervaltime";
            this.pictureBox_loopintervaltime.Size = new System.Drawing.Size(20, 20);
            this.pictureBox_loopintervaltime.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(200, 35);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(80, 20);
            this.label8.Text = "停留(秒)：";
            // 
            // textBox_loopstaytime
            // 
            this.textBox_loopstaytime.Location = new System.Drawing.Point(280, 32);
            this.textBox_loopstaytime.Name = "textBox_loopstaytime";
            this.textBox_loopstaytime.Size = new System.Drawing.Size(60, 21);
            // 
            // pictureBox_loopstaytime
            // 
            this.pictureBox_loopstaytime.Image = global::server.Properties.Resources.tips;
            this.pictureBox_loopstaytime.Location = new System.Drawing.Point(344, 33);
            this.pictureBox_loopstaytime.Name = "pictureBox_loopstaytime";
            this.pictureBox_loopstaytime.Size = new System.Drawing.Size(20, 20);
            this.pictureBox_loopstaytime.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(0, 63);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(80, 20);
            this.label9.Text = "速度：";
            // 
            // textBox_loopspeed
            // 
            this.textBox_loopspeed.Location = new System.Drawing.Point(80, 60);
            this.textBox_loopspeed.Name = "textBox_loopspeed";
            this.textBox_loopspeed.Size = new System.Drawing.Size(60, 21);
            // 
            // pictureBox_loopspeed
            // 
            this.pictureBox_loopspeed.Image = global::server.Properties.Resources.tips;
            this.pictureBox_loopspeed.Location = new System.Drawing.Point(144, 61);
            this.pictureBox_loopspeed.Name = "pictureBox_loopspeed";
            this.pictureBox_loopspeed.Size = new System.Drawing.Size(20, 20);
            this.pictureBox_loopspeed.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // button_enterloop
            // 
            this.button_enterloop.Location = new System.Drawing.Point(200, 58);
            this.button_enterloop.Name = "button_enterloop";
            this.button_enterloop.Size = new System.Drawing.Size(70, 28);
            this.button_enterloop.Text = "确定";
            this.button_enterloop.Click += new System.EventHandler(this.button_enterloop_Click);
            // 
            // button_clearloop
            // 
            this.button_clearloop.Location = new System.Drawing.Point(276, 58);
            this.button_clearloop.Name = "button_clearloop";
            this.button_clearloop.Size = new System.Drawing.Size(70, 28);
            this.button_clearloop.Text = "清除";
            this.button_clearloop.Click += new System.EventHandler(this.button_clearloop_Click);
            // 
            // panel_floatcolor
            // 
            this.panel_floatcolor.Controls.Add(this.label10);
            this.panel_floatcolor.Controls.Add(this.comboBox_floatcolor);
            this.panel_floatcolor.Controls.Add(this.label76);
            this.panel_floatcolor.Controls.Add(this.comboBox_floatbackcolor);
            this.panel_floatcolor.Location = new System.Drawing.Point(0, 94);
            this.panel_floatcolor.Name = "panel_floatcolor";
            this.panel_floatcolor.Size = new System.Drawing.Size(432, 30);
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(0, 7);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(80, 20);
            this.label10.Text = "文字颜色：";
            // 
            // comboBox_floatcolor
            // 
            this.comboBox_floatcolor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_floatcolor.Items.AddRange(new object[] {
                        "青色",
                        "黑色",
                        "蓝色",
                        "紫红",
                        "灰色",
                        "绿色",
                        "亮绿",
                        "栗色",
                        "藏青",
                        "橄榄",
                        "紫色",
                        "红色",
                        "银色",
                        "蓝绿",
                        "白色",
                        "黄色"});
            this.comboBox_floatcolor.Location = new System.Drawing.Point(80, 4);
            this.comboBox_floatcolor.Name = "comboBox_floatcolor";
            this.comboBox_floatcolor.Size = new System.Drawing.Size(100, 20);
            // 
            // label76
            // 
            this.label76.Location = new System.Drawing.Point(200, 7);
            this.label76.Name = "label76";
            this.label76.Size = new System.Drawing.Size(80, 20);
            this.label76.Text = "背景颜色：";
            // 
            // comboBox_floatbackcolor
            // 
            this.comboBox_floatbackcolor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_floatbackcolor.Items.AddRange(new object[] {
                        "青色",
                        "黑色",
                        "蓝色",
                        "紫红",
                        "灰色",
                        "绿色",
                        "亮绿",
                        "栗色",
                        "藏青",
                        "橄榄",
                        "紫色",
                        "红色",
                        "银色",
                        "蓝绿",
                        "白色",
                        "黄色"});
            this.comboBox_floatbackcolor.Location = new System.Drawing.Point(280, 4);
            this.comboBox_floatbackcolor.Name = "comboBox_floatbackcolor";
            this.comboBox_floatbackcolor.Size = new System.Drawing.Size(100, 20);
            // 
            // panel_fenrito_loop
            // 
            this.panel_fenrito_loop.Controls.Add(this.label11);
            this.panel_fenrito_loop.Controls.Add(this.textBox_fenrito_loop_scene);
            this.panel_fenrito_loop.Controls.Add(this.pictureBox_fenrito_loop);
            this.panel_fenrito_loop.Controls.Add(this.label12);
            this.panel_fenrito_loop.Controls.Add(this.textBox_fenrito_loop_time);
            this.panel_fenrito_loop.Location = new System.Drawing.Point(10, 338);
            this.panel_fenrito_loop.Name = "panel_fenrito_loop";
            this.panel_fenrito_loop.Size = new System.Drawing.Size(432, 64);
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(0, 7);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(80, 20);
            this.label11.Text = "场景：";
            // 
            // textBox_fenrito_loop_scene
            // 
            this.textBox_fenrito_loop_scene.Location = new System.Drawing.Point(80, 4);
            this.textBox_fenrito_loop_scene.Name = "textBox_fenrito_loop_scene";
            this.textBox_fenrito_loop_scene.Size = new System.Drawing.Size(200, 21);
            // 
            // pictureBox_fenrito_loop
            // 
            this.pictureBox_fenrito_loop.Image = global::server.Properties.Resources.tips;
            this.pictureBox_fenrito_loop.Location = new System.Drawing.Point(288, 5);
            this.pictureBox_fenrito_loop.Name = "pictureBox_fenrito_loop";
            this.pictureBox_fenrito_loop.Size = new System.Drawing.Size(20, 20);
            this.pictureBox_fenrito_loop.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(0, 37);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(80, 20);
            this.label12.Text = "循环：";
            // 
            // textBox_fenrito_loop_time
            // 
            this.textBox_fenrito_loop_time.Location = new System.Drawing.Point(80, 34);
            this.textBox_fenrito_loop_time.Name = "textBox_fenrito_loop_time";
            this.textBox_fenrito_loop_time.Size = new System.Drawing.Size(80, 21);
            // 
            // GroupBox_editplaylistofmode
            // 
            this.GroupBox_editplaylistofmode.Controls.Add(this.panel_path);
            this.GroupBox_editplaylistofmode.Controls.Add(this.listView_playlist);
            this.GroupBox_editplaylistofmode.Controls.Add(this.button_scenefromboard);
            this.GroupBox_editplaylistofmode.Controls.Add(this.panel_content);
            this.GroupBox_editplaylistofmode.Location = new System.Drawing.Point(10, 462);
            this.GroupBox_editplaylistofmode.Name = "GroupBox_editplaylistofmode";
            this.GroupBox_editplaylistofmode.Size = new System.Drawing.Size(790, 254);
            this.GroupBox_editplaylistofmode.Text = "播放内容：";
            // 
            // panel_path
            // 
            this.panel_path.Controls.Add(this.label_path);
            this.panel_path.Controls.Add(this.textBox_playlist_path);
            this.panel_path.Controls.Add(this.button_path);
            this.panel_path.Controls.Add(this.comboBox_playlist_path);
            this.panel_path.Location = new System.Drawing.Point(8, 18);
            this.panel_path.Name = "panel_path";
            this.panel_path.Size = new System.Drawing.Size(380, 30);
            // 
            // label_path
            // 
            this.label_path.Location = new System.Drawing.Point(0, 7);
            this.label_path.Name = "label_path";
            this.label_path.Size = new System.Drawing.Size(40, 20);
            this.label_path.Text = "路径：";
            // 
            // textBox_playlist_path
            // 
            this.textBox_playlist_path.Location = new System.Drawing.Point(40, 4);
            this.textBox_playlist_path.Name = "textBox_playlist_path";
            this.textBox_playlist_path.Size = new System.Drawing.Size(150, 21);
            this.textBox_playlist_path.TextChanged += new System.EventHandler(this.textBox_playlist_path_TextChanged);
            // 
            // button_path
            // 
            this.button_path.Location = new System.Drawing.Point(194, 2);
            this.button_path.Name = "button_path";
            this.button_path.Size = new System.Drawing.Size(56, 26);
            this.button_path.Text = "打开";
            this.button_path.Click += new System.EventHandler(this.button_path_Click);
            // 
            // comboBox_playlist_path
            // 
            this.comboBox_playlist_path.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_playlist_path.Items.AddRange(new object[] {
                        "终端视频",
                        "终端图片",
                        "终端流水字",
                        "硬盘视频",
                        "硬盘图片",
                        "硬盘流水字"});
            this.comboBox_playlist_path.Location = new System.Drawing.Point(254, 4);
            this.comboBox_playlist_path.Name = "comboBox_playlist_path";
            this.comboBox_playlist_path.Size = new System.Drawing.Size(124, 20);
            this.comboBox_playlist_path.SelectedIndexChanged += new System.EventHandler(this.comboBox_playlist_path_SelectedIndexChanged);
            // 
            // listView_playlist
            // 
            this.listView_playlist.CheckBoxes = true;
            this.listView_playlist.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                        this.columnHeader_type,
                        this.columnHeader_path,
                        this.columnHeader_size});
            this.listView_playlist.FullRowSelect = true;
            this.listView_playlist.Location = new System.Drawing.Point(8, 52);
            this.listView_playlist.MultiSelect = false;
            this.listView_playlist.Name = "listView_playlist";
            this.listView_playlist.Size = new System.Drawing.Size(380, 160);
            this.listView_playlist.View = System.Windows.Forms.View.Details;
            this.listView_playlist.DoubleClick += new System.EventHandler(this.listView_path_DoubleClick);
            this.listView_playlist.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.listView_path_ItemChecked);
            // 
            // columnHeader_type
            // 
            this.columnHeader_type.Name = "columnHeader_type";
            this.columnHeader_type.Text = "类型";
            this.columnHeader_type.Width = 60;
            // 
            // columnHeader_path
            // 
            this.columnHeader_path.Name = "columnHeader_path";
            this.columnHeader_path.Text = "名称";
            this.columnHeader_path.Width = 200;
            // 
            // columnHeader_size
            // 
            this.columnHeader_size.Name = "columnHeader_size";
            this.columnHeader_size.Text = "大小";
            this.columnHeader_size.Width = 90;
            // 
            // button_scenefromboard
            // 
            this.button_scenefromboard.Location = new System.Drawing.Point(8, 218);
            this.button_scenefromboard.Name = "button_scenefromboard";
            this.button_scenefromboard.Size = new System.Drawing.Size(120, 28);
            this.button_scenefromboard.Text = "从板卡获取";
            this.button_scenefromboard.Click += new System.EventHandler(this.button_scenefromboard_Click);
            // 
            // panel_content
            // 
            this.panel_content.Controls.Add(this.comboBox_content);
            this.panel_content.Controls.Add(this.listView_content);
            this.panel_content.Controls.Add(this.button_pathadd);
            this.panel_content.Controls.Add(this.button_pathdel);
            this.panel_content.Controls.Add(this.button_path_save);
            this.panel_content.Controls.Add(this.pictureBox_path_save);
            this.panel_content.Location = new System.Drawing.Point(396, 18);
            this.panel_content.Name = "panel_content";
            this.panel_content.Size = new System.Drawing.Size(386, 230);
            // 
            // comboBox_content
            // 
            this.comboBox_content.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_content.Items.AddRange(new object[] {
                        "目录循环",
                        "单曲循环",
                        "随机播放"});
            this.comboBox_content.Location = new System.Drawing.Point(290, 0);
            this.comboBox_content.Name = "comboBox_content";
            this.comboBox_content.Size = new System.Drawing.Size(90, 20);
            this.comboBox_content.Visible = false;
            this.comboBox_content.SelectedIndexChanged += new System.EventHandler(this.comboBox_content_SelectedIndexChanged);
            // 
            // listView_content
            // 
            this.listView_content.CheckBoxes = true;
            this.listView_content.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                        this.columnHeader_playtype,
                        this.columnHeader_content,
                        this.columnHeader_loop});
            this.listView_content.FullRowSelect = true;
            this.listView_content.Location = new System.Drawing.Point(0, 0);
            this.listView_content.Name = "listView_content";
            this.listView_content.ShowItemToolTips = true;
            this.listView_content.Size = new System.Drawing.Size(386, 194);
            this.listView_content.View = System.Windows.Forms.View.Details;
            this.listView_content.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.listView_content_ItemChecked);
            this.listView_content.MouseUp += new System.Windows.Forms.MouseEventHandler(this.listView_content_MouseUp);
            // 
            // columnHeader_playtype
            // 
            this.columnHeader_playtype.Name = "columnHeader_playtype";
            this.columnHeader_playtype.Text = "区域";
            this.columnHeader_playtype.Width = 80;
            // 
            // columnHeader_content
            // 
            this.columnHeader_content.Name = "columnHeader_content";
            this.columnHeader_content.Text = "内容";
            this.columnHeader_content.Width = 200;
            // 
            // columnHeader_loop
            // 
            this.columnHeader_loop.Name = "columnHeader_loop";
            this.columnHeader_loop.Text = "播放方式";
            this.columnHeader_loop.Width = 90;
            // 
            // button_pathadd
            // 
            this.button_pathadd.Location = new System.Drawing.Point(0, 200);
            this.button_pathadd.Name = "button_pathadd";
            this.button_pathadd.Size = new System.Drawing.Size(70, 28);
            this.button_pathadd.Text = "添加";
            this.button_pathadd.Click += new System.EventHandler(this.button_pathadd_Click);
            // 
            // button_pathdel
            // 
            this.button_pathdel.Location = new System.Drawing.Point(76, 200);
            this.button_pathdel.Name = "button_pathdel";
            this.button_pathdel.Size = new System.Drawing.Size(70, 28);
            this.button_pathdel.Text = "删除";
            this.button_pathdel.Click += new System.EventHandler(this.button_pathdel_Click);
            // 
            // button_path_save
            // 
            this.button_path_save.Location = new System.Drawing.Point(152, 200);
            this.button_path_save.Name = "button_path_save";
            this.button_path_save.Size = new System.Drawing.Size(200, 28);
            this.button_path_save.Text = "保存并发送至下位机";
            this.button_path_save.Click += new System.EventHandler(this.button_path_save_Click);
            // 
            // pictureBox_path_save
            // 
            this.pictureBox_path_save.Image = global::server.Properties.Resources.tips;
            this.pictureBox_path_save.Location = new System.Drawing.Point(358, 204);
            this.pictureBox_path_save.Name = "pictureBox_path_save";
            this.pictureBox_path_save.Size = new System.Drawing.Size(20, 20);
            this.pictureBox_path_save.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // groupBox_editmodeofmode
            // 
            this.groupBox_editmodeofmode.Controls.Add(this.panel_mode);
            this.groupBox_editmodeofmode.Controls.Add(this.panel_upanddown);
            this.groupBox_editmodeofmode.Location = new System.Drawing.Point(10, 462);
            this.groupBox_editmodeofmode.Name = "groupBox_editmodeofmode";
            this.groupBox_editmodeofmode.Size = new System.Drawing.Size(790, 254);
            this.groupBox_editmodeofmode.Text = "窗口层次：";
            this.groupBox_editmodeofmode.Visible = false;
            // 
            // panel_mode
            // 
            this.panel_mode.Controls.Add(this.label_infotop);
            this.panel_mode.Controls.Add(this.listBox_mode);
            this.panel_mode.Controls.Add(this.label_infobottom);
            this.panel_mode.Controls.Add(this.button_modeup);
            this.panel_mode.Controls.Add(this.button_modedown);
            this.panel_mode.Controls.Add(this.label_info1);
            this.panel_mode.Location = new System.Drawing.Point(8, 18);
            this.panel_mode.Name = "panel_mode";
            this.panel_mode.Size = new System.Drawing.Size(380, 230);
            // 
            // label_infotop
            // 
            this.label_infotop.Location = new System.Drawing.Point(0, 0);
            this.label_infotop.Name = "label_infotop";
            this.label_infotop.Size = new System.Drawing.Size(260, 20);
            this.label_infotop.Text = "顶层";
            // 
            // listBox_mode
            // 
            this.listBox_mode.Location = new System.Drawing.Point(0, 22);
            this.listBox_mode.Name = "listBox_mode";
            this.listBox_mode.Size = new System.Drawing.Size(260, 180);
            this.listBox_mode.SelectedIndexChanged += new System.EventHandler(this.listBox_mode_SelectedIndexChanged);
            // 
            // label_infobottom
            // 
            this.label_infobottom.Location = new System.Drawing.Point(0, 208);
            this.label_infobottom.Name = "label_infobottom";
            this.label_infobottom.Size = new System.Drawing.Size(260, 20);
            this.label_infobottom.Text = "底层";
            // 
            // button_modeup
            // 
            this.button_modeup.Location = new System.Drawing.Point(270, 40);
            this.button_modeup.Name = "button_modeup";
            this.button_modeup.Size = new System.Drawing.Size(104, 28);
            this.button_modeup.Text = "上移";
            this.button_modeup.Click += new System.EventHandler(this.button_modeup_Click);
            // 
            // button_modedown
            // 
            this.button_modedown.Location = new System.Drawing.Point(270, 80);
            this.button_modedown.Name = "button_modedown";
            this.button_modedown.Size = new System.Drawing.Size(104, 28);
            this.button_modedown.Text = "下移";
            this.button_modedown.Click += new System.EventHandler(this.button_modedown_Click);
            // 
            // label_info1
            // 
            this.label_info1.Location = new System.Drawing.Point(270, 120);
            this.label_info1.Name = "label_info1";
            this.label_info1.Size = new System.Drawing.Size(108, 60);
            this.label_info1.Text = "选中窗口后上移或下移";
            // 
            // panel_upanddown
            // 
            this.panel_upanddown.Controls.Add(this.label_upanddown);
            this.panel_upanddown.Controls.Add(this.label_video_info);
            this.panel_upanddown.Controls.Add(this.textBox_upanddown);
            this.panel_upanddown.Controls.Add(this.button_upanddown);
            this.panel_upanddown.Controls.Add(this.pictureBox_upanddown);
            this.panel_upanddown.Location = new System.Drawing.Point(396, 18);
            this.panel_upanddown.Name = "panel_upanddown";
            this.panel_upanddown.Size = new System.Drawing.Size(386, 230);
            this.panel_upanddown.Visible = false;
            // 
            // label_upanddown
            // 
            this.label_upanddown.Location = new System.Drawing.Point(0, 0);
            this.label_upanddown.Name = "label_upanddown";
            this.label_upanddown.Size = new System.Drawing.Size(200, 20);
            // 
            // label_video_info
            // 
            this.label_video_info.Location = new System.Drawing.Point(0, 24);
            this.label_video_info.Name = "label_video_info";
            this.label_video_info.Size = new System.Drawing.Size(380, 20);
            this.label_video_info.Text = "异形遮罩图片(png，双击图片清除)：";
            // 
            // textBox_upanddown
            // 
            this.textBox_upanddown.Location = new System.Drawing.Point(0, 48);
            this.textBox_upanddown.Name = "textBox_upanddown";
            this.textBox_upanddown.ReadOnly = true;
            this.textBox_upanddown.Size = new System.Drawing.Size(290, 21);
            // 
            // button_upanddown
            // 
            this.button_upanddown.Location = new System.Drawing.Point(296, 46);
            this.button_upanddown.Name = "button_upanddown";
            this.button_upanddown.Size = new System.Drawing.Size(86, 26);
            this.button_upanddown.Text = "选择图片";
            this.button_upanddown.Click += new System.EventHandler(this.button_upanddown_Click);
            // 
            // pictureBox_upanddown
            // 
            this.pictureBox_upanddown.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox_upanddown.Location = new System.Drawing.Point(0, 76);
            this.pictureBox_upanddown.Name = "pictureBox_upanddown";
            this.pictureBox_upanddown.Size = new System.Drawing.Size(256, 144);
            this.pictureBox_upanddown.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox_upanddown.DoubleClick += new System.EventHandler(this.pictureBox_upanddown_DoubleClick);
            // 
            // groupBox_file
            // 
            this.groupBox_file.Controls.Add(this.groupBox_computerfile);
            this.groupBox_file.Controls.Add(this.groupBox_upload);
            this.groupBox_file.Controls.Add(this.groupBox_boardfile);
            this.groupBox_file.Location = new System.Drawing.Point(6, 70);
            this.groupBox_file.Name = "groupBox_file";
            this.groupBox_file.Size = new System.Drawing.Size(1268, 724);
            this.groupBox_file.Text = "素材管理";
            this.groupBox_file.Visible = false;
            // 
            // groupBox_computerfile
            // 
            this.groupBox_computerfile.Controls.Add(this.listView_computerfile);
            this.groupBox_computerfile.Controls.Add(this.button_selectfile);
            this.groupBox_computerfile.Controls.Add(this.Button_openfolder);
            this.groupBox_computerfile.Controls.Add(this.Button_uploadselectall);
            this.groupBox_computerfile.Controls.Add(this.Button_uploadselectoppo);
            this.groupBox_computerfile.Controls.Add(this.Button_uploaddel);
            this.groupBox_computerfile.Controls.Add(this.button_computerfile_up);
            this.groupBox_computerfile.Controls.Add(this.button_computerfile_open);
            this.groupBox_computerfile.Controls.Add(this.checkBox_createfolder);
            this.groupBox_computerfile.Controls.Add(this.pictureBox_upload);
            this.groupBox_computerfile.Controls.Add(this.button_upload);
            this.groupBox_computerfile.Location = new System.Drawing.Point(8, 20);
            this.groupBox_computerfile.Name = "groupBox_computerfile";
            this.groupBox_computerfile.Size = new System.Drawing.Size(620, 420);
            this.groupBox_computerfile.Text = "本地文件：";
            // 
            // listView_computerfile
            // 
            this.listView_computerfile.CheckBoxes = true;
            this.listView_computerfile.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                        this.columnHeader_computerpath_filename,
                        this.columnHeader3});
            this.listView_computerfile.Location = new System.Drawing.Point(8, 20);
            this.listView_computerfile.Name = "listView_computerfile";
            this.listView_computerfile.Size = new System.Drawing.Size(604, 320);
            this.listView_computerfile.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader_computerpath_filename
            // 
            this.columnHeader_computerpath_filename.Name = "columnHeader_computerpath_filename";
            this.columnHeader_computerpath_filename.Text = "本地文件";
            this.columnHeader_computerpath_filename.Width = 420;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Name = "columnHeader3";
            this.columnHeader3.Text = "目录";
            this.columnHeader3.Width = 160;
            // 
            // button_selectfile
            // 
            this.button_selectfile.Location = new System.Drawing.Point(8, 348);
            this.button_selectfile.Name = "button_selectfile";
            this.button_selectfile.Size = new System.Drawing.Size(90, 28);
            this.button_selectfile.Text = "选择文件";
            this.button_selectfile.Click += new System.EventHandler(this.button_selectfile_Click);
            // 
            // Button_openfolder
            // 
            this.Button_openfolder.Location = new System.Drawing.Point(104, 348);
            this.Button_openfolder.Name = "Button_openfolder";
            this.Button_openfolder.Size = new System.Drawing.Size(90, 28);
            this.Button_openfolder.Text = "选择目录";
            this.Button_openfolder.Click += new System.EventHandler(this.Button_openfolder_Click);
            // 
            // Button_uploadselectall
            // 
            this.Button_uploadselectall.Location = new System.Drawing.Point(200, 348);
            this.Button_uploadselectall.Name = "Button_uploadselectall";
            this.Button_uploadselectall.Size = new System.Drawing.Size(70, 28);
            this.Button_uploadselectall.Text = "全选";
            this.Button_uploadselectall.Click += new System.EventHandler(this.Button_uploadselectall_Click);
            // 
            // Button_uploadselectoppo
            // 
            this.Button_uploadselectoppo.Location = new System.Drawing.Point(276, 348);
            this.Button_uploadselectoppo.Name = "Button_uploadselectoppo";
            this.Button_uploadselectoppo.Size = new System.Drawing.Size(70, 28);
            this.Button_uploadselectoppo.Text = "反选";
            this.Button_uploadselectoppo.Click += new System.EventHandler(this.Button_uploadselectoppo_Click);
            // 
            // Button_uploaddel
            // 
            this.Button_uploaddel.Location = new System.Drawing.Point(352, 348);
            this.Button_uploaddel.Name = "Button_uploaddel";
            this.Button_uploaddel.Size = new System.Drawing.Size(70, 28);
            this.Button_uploaddel.Text = "删除";
            this.Button_uploaddel.Click += new System.EventHandler(this.Button_uploaddel_Click);
            // 
            // button_computerfile_up
            // 
            this.button_computerfile_up.Location = new System.Drawing.Point(428, 348);
            this.button_computerfile_up.Name = "button_computerfile_up";
            this.button_computerfile_up.Size = new System.Drawing.Size(70, 28);
            this.button_computerfile_up.Text = "向上";
            this.button_computerfile_up.Visible = false;
            // 
            // button_computerfile_open
            // 
            this.button_computerfile_open.Location = new System.Drawing.Point(504, 348);
            this.button_computerfile_open.Name = "button_computerfile_open";
            this.button_computerfile_open.Size = new System.Drawing.Size(70, 28);
            this.button_computerfile_open.Text = "打开";
            this.button_computerfile_open.Visible = false;
            // 
            // checkBox_createfolder
            // 
            this.checkBox_createfolder.Location = new System.Drawing.Point(8, 386);
            this.checkBox_createfolder.Name = "checkBox_createfolder";
            this.checkBox_createfolder.Size = new System.Drawing.Size(90, 24);
            this.checkBox_createfolder.Text = "创建目录";
            // 
            // pictureBox_upload
            // 
            this.pictureBox_upload.Image = global::server.Properties.Resources.tips;
            this.pictureBox_upload.Location = new System.Drawing.Point(104, 388);
            this.pictureBox_upload.Name = "pictureBox_upload";
            this.pictureBox_upload.Size = new System.Drawing.Size(20, 20);
            this.pictureBox_upload.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // button_upload
            // 
            this.button_upload.Location = new System.Drawing.Point(130, 384);
            this.button_upload.Name = "button_upload";
            this.button_upload.Size = new System.Drawing.Size(100, 28);
            this.button_upload.Text = "上传";
            this.button_upload.Click += new System.EventHandler(this.button_upload_Click);
            // 
            // groupBox_upload
            // 
            this.groupBox_upload.Controls.Add(this.listView_uploadfile);
            this.groupBox_upload.Location = new System.Drawing.Point(8, 446);
            this.groupBox_upload.Name = "groupBox_upload";
            this.groupBox_upload.Size = new System.Drawing.Size(620, 270);
            this.groupBox_upload.Text = "上传列表：";
            // 
            // listView_uploadfile
            // 
            this.listView_uploadfile.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                        this.columnHeader4,
                        this.columnHeader5});
            this.listView_uploadfile.Location = new System.Drawing.Point(8, 20);
            this.listView_uploadfile.Name = "listView_uploadfile";
            this.listView_uploadfile.Size = new System.Drawing.Size(604, 242);
            this.listView_uploadfile.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Name = "columnHeader4";
            this.columnHeader4.Text = "文件";
            this.columnHeader4.Width = 460;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Name = "columnHeader5";
            this.columnHeader5.Text = "状态";
            this.columnHeader5.Width = 120;
            // 
            // groupBox_boardfile
            // 
            this.groupBox_boardfile.Controls.Add(this.groupBox_foldernew);
            this.groupBox_boardfile.Controls.Add(this.groupBox_folderrename);
            this.groupBox_boardfile.Controls.Add(this.label_boardpath);
            this.groupBox_boardfile.Controls.Add(this.textBox_boardfile_path);
            this.groupBox_boardfile.Controls.Add(this.button_boardfile_up);
            this.groupBox_boardfile.Controls.Add(this.comboBox_boardfile_path);
            this.groupBox_boardfile.Controls.Add(this.button_refresh);
            this.groupBox_boardfile.Controls.Add(this.pictureBox_boardfile);
            this.groupBox_boardfile.Controls.Add(this.listView_boardfile);
            this.groupBox_boardfile.Location = new System.Drawing.Point(636, 20);
            this.groupBox_boardfile.Name = "groupBox_boardfile";
            this.groupBox_boardfile.Size = new System.Drawing.Size(624, 696);
            this.groupBox_boardfile.Text = "板卡文件：";
            // 
            // groupBox_foldernew
            // 
            this.groupBox_foldernew.Controls.Add(this.label_new);
            this.groupBox_foldernew.Controls.Add(this.textBox_foldernew);
            this.groupBox_foldernew.Controls.Add(this.button_foldernew);
            this.groupBox_foldernew.Controls.Add(this.button_foldernewcansel);
            this.groupBox_foldernew.Location = new System.Drawing.Point(180, 200);
            this.groupBox_foldernew.Name = "groupBox_foldernew";
            this.groupBox_foldernew.Size = new System.Drawing.Size(260, 110);
            this.groupBox_foldernew.Text = "新建文件夹：";
            this.groupBox_foldernew.Visible = false;
            // 
            // label_new
            // 
            this.label_new.Location = new System.Drawing.Point(10, 32);
            this.label_new.Name = "label_new";
            this.label_new.Size = new System.Drawing.Size(50, 20);
            this.label_new.Text = "名称：";
            // 
            // textBox_foldernew
            // 
            this.textBox_foldernew.Location = new System.Drawing.Point(62, 29);
            this.textBox_foldernew.Name = "textBox_foldernew";
            this.textBox_foldernew.Size = new System.Drawing.Size(186, 21);
            // 
            // button_foldernew
            // 
            this.button_foldernew.Location = new System.Drawing.Point(40, 68);
            this.button_foldernew.Name = "button_foldernew";
            this.button_foldernew.Size = new System.Drawing.Size(80, 28);
            this.button_foldernew.Text = "确定";
            this.button_foldernew.Click += new System.EventHandler(this.button_foldernew_Click);
            // 
            // button_foldernewcansel
            // 
            this.button_foldernewcansel.Location = new System.Drawing.Point(140, 68);
            this.button_foldernewcansel.Name = "button_foldernewcansel";
            this.button_foldernewcansel.Size = new System.Drawing.Size(80, 28);
            this.button_foldernewcansel.Text = "取消";
            this.button_foldernewcansel.Click += new System.EventHandler(this.button_foldernewcansel_Click);
            // 
            // groupBox_folderrename
            // 
            this.groupBox_folderrename.Controls.Add(this.label3);
            this.groupBox_folderrename.Controls.Add(this.textBox_folderrename);
            this.groupBox_folderrename.Controls.Add(this.button_folderrename);
            this.groupBox_folderrename.Controls.Add(this.button_folderrenamecancel);
            this.groupBox_folderrename.Location = new System.Drawing.Point(180, 320);
            this.groupBox_folderrename.Name = "groupBox_folderrename";
            this.groupBox_folderrename.Size = new System.Drawing.Size(260, 110);
            this.groupBox_folderrename.Text = "重命名：";
            this.groupBox_folderrename.Visible = false;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(10, 32);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(50, 20);
            this.label3.Text = "名称：";
            // 
            // textBox_folderrename
            // 
            this.textBox_folderrename.Location = new System.Drawing.Point(62, 29);
            this.textBox_folderrename.Name = "textBox_folderrename";
            this.textBox_folderrename.Size = new System.Drawing.Size(186, 21);
            // 
            // button_folderrename
            // 
            this.button_folderrename.Location = new System.Drawing.Point(40, 68);
            this.button_folderrename.Name = "button_folderrename";
            this.button_folderrename.Size = new System.Drawing.Size(80, 28);
            this.button_folderrename.Text = "确定";
            this.button_folderrename.Click += new System.EventHandler(this.button_folderrename_Click);
            // 
            // button_folderrenamecancel
            // 
            this.button_folderrenamecancel.Location = new System.Drawing.Point(140, 68);
            this.button_folderrenamecancel.Name = "button_folderrenamecancel";
            this.button_folderrenamecancel.Size = new System.Drawing.Size(80, 28);
            this.button_folderrenamecancel.Text = "取消";
            this.button_folderrenamecancel.Click += new System.EventHandler(this.button_folderrenamecancel_Click);
            // 
            // label_boardpath
            // 
            this.label_boardpath.Location = new System.Drawing.Point(8, 27);
            this.label_boardpath.Name = "label_boardpath";
            this.label_boardpath.Size = new System.Drawing.Size(44, 20);
            this.label_boardpath.Text = "路径：";
            // 
            // textBox_boardfile_path
            // 
            this.textBox_boardfile_path.Location = new System.Drawing.Point(52, 24);
            this.textBox_boardfile_path.Name = "textBox_boardfile_path";
            this.textBox_boardfile_path.Size = new System.Drawing.Size(250, 21);
            this.textBox_boardfile_path.DoubleClick += new System.EventHandler(this.textBox_boardfile_DoubleClick);
            this.textBox_boardfile_path.TextChanged += new System.EventHandler(this.textBox_boardfile_path_TextChanged);
            // 
            // button_boardfile_up
            // 
            this.button_boardfile_up.Location = new System.Drawing.Point(308, 21);
            this.button_boardfile_up.Name = "button_boardfile_up";
            this.button_boardfile_up.Size = new System.Drawing.Size(60, 28);
            this.button_boardfile_up.Text = "向上";
            this.button_boardfile_up.Click += new System.EventHandler(this.button_boardfile_up_Click);
            // 
            // comboBox_boardfile_path
            // 
            this.comboBox_boardfile_path.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_boardfile_path.Items.AddRange(new object[] {
                        "终端升级文件",
                        "终端视频",
                        "终端图片",
                        "终端流水字",
                        "硬盘视频",
                        "硬盘图片",
                        "硬盘流水字"});
            this.comboBox_boardfile_path.Location = new System.Drawing.Point(374, 24);
            this.comboBox_boardfile_path.Name = "comboBox_boardfile_path";
            this.comboBox_boardfile_path.Size = new System.Drawing.Size(130, 20);
            this.comboBox_boardfile_path.SelectedIndexChanged += new System.EventHandler(this.comboBox_path_SelectedIndexChanged);
            // 
            // button_refresh
            // 
            this.button_refresh.Location = new System.Drawing.Point(510, 21);
            this.button_refresh.Name = "button_refresh";
            this.button_refresh.Size = new System.Drawing.Size(70, 28);
            this.button_refresh.Text = "刷新";
            this.button_refresh.Click += new System.EventHandler(this.button_refresh_Click);
            // 
            // pictureBox_boardfile
            // 
            this.pictureBox_boardfile.Image = global::server.Properties.Resources.tips;
            this.pictureBox_boardfile.Location = new System.Drawing.Point(588, 25);
            this.pictureBox_boardfile.Name = "pictureBox_boardfile";
            this.pictureBox_boardfile.Size = new System.Drawing.Size(20, 20);
            this.pictureBox_boardfile.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // listView_boardfile
            // 
            this.listView_boardfile.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                        this.columnHeader_boardpath_type,
                        this.columnHeader_boardpath_filename,
                        this.columnHeader_boardpath_state});
            this.listView_boardfile.FullRowSelect = true;
            this.listView_boardfile.Location = new System.Drawing.Point(8, 56);
            this.listView_boardfile.MultiSelect = false;
            this.listView_boardfile.Name = "listView_boardfile";
            this.listView_boardfile.Size = new System.Drawing.Size(608, 632);
            this.listView_boardfile.View = System.Windows.Forms.View.Details;
            this.listView_boardfile.MouseUp += new System.Windows.Forms.MouseEventHandler(this.listView_boardfile_MouseUp);
            // 
            // columnHeader_boardpath_type
            // 
            this.columnHeader_boardpath_type.Name = "columnHeader_boardpath_type";
            this.columnHeader_boardpath_type.Text = "类型";
            this.columnHeader_boardpath_type.Width = 60;
            // 
            // columnHeader_boardpath_filename
            // 
            this.columnHeader_boardpath_filename.Name = "columnHeader_boardpath_filename";
            this.columnHeader_boardpath_filename.Text = "名称";
            this.columnHeader_boardpath_filename.Width = 400;
            // 
            // columnHeader_boardpath_state
            // 
            this.columnHeader_boardpath_state.Name = "columnHeader_boardpath_state";
            this.columnHeader_boardpath_state.Text = "大小";
            this.columnHeader_boardpath_state.Width = 120;
            // 
            // groupBox_extracontrol
            // 
            this.groupBox_extracontrol.Controls.Add(this.groupBox_Udp);
            this.groupBox_extracontrol.Controls.Add(this.groupBox_com1);
            this.groupBox_extracontrol.Controls.Add(this.groupBox_com2);
            this.groupBox_extracontrol.Controls.Add(this.groupBox_com3);
            this.groupBox_extracontrol.Controls.Add(this.groupBox_lamp);
            this.groupBox_extracontrol.Controls.Add(this.button_controlsave);
            this.groupBox_extracontrol.Controls.Add(this.label_control);
            this.groupBox_extracontrol.Location = new System.Drawing.Point(6, 70);
            this.groupBox_extracontrol.Name = "groupBox_extracontrol";
            this.groupBox_extracontrol.Size = new System.Drawing.Size(1268, 724);
            this.groupBox_extracontrol.Text = "外设控制";
            this.groupBox_extracontrol.Visible = false;
            // 
            // groupBox_Udp
            // 
            this.groupBox_Udp.Controls.Add(this.textBox_edit);
            this.groupBox_Udp.Controls.Add(this.listView_Udp);
            this.groupBox_Udp.Location = new System.Drawing.Point(8, 20);
            this.groupBox_Udp.Name = "groupBox_Udp";
            this.groupBox_Udp.Size = new System.Drawing.Size(412, 344);
            this.groupBox_Udp.Text = "网络(UDP)：";
            // 
            // textBox_edit
            // 
            this.textBox_edit.Location = new System.Drawing.Point(8, 20);
            this.textBox_edit.Name = "textBox_edit";
            this.textBox_edit.Size = new System.Drawing.Size(100, 21);
            this.textBox_edit.Tag = "0";
            this.textBox_edit.Visible = false;
            this.textBox_edit.TextChanged += new System.EventHandler(this.textBox_edit_TextChanged);
            // 
            // listView_Udp
            // 
            this.listView_Udp.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                        this.columnHeader10,
                        this.columnHeader11,
                        this.columnHeader12});
            this.listView_Udp.FullRowSelect = true;
            this.listView_Udp.HideSelection = false;
            this.listView_Udp.Location = new System.Drawing.Point(8, 20);
            this.listView_Udp.MultiSelect = false;
            this.listView_Udp.Name = "listView_Udp";
            this.listView_Udp.Size = new System.Drawing.Size(396, 316);
            this.listView_Udp.Tag = "0";
            this.listView_Udp.View = System.Windows.Forms.View.Details;
            this.listView_Udp.MouseUp += new System.Windows.Forms.MouseEventHandler(this.listView_Udp_MouseUp);
            // 
            // columnHeader10
            // 
            this.columnHeader10.Name = "columnHeader10";
            this.columnHeader10.Text = "序号";
            this.columnHeader10.Width = 60;
            // 
            // columnHeader11
            // 
            this.columnHeader11.Name = "columnHeader11";
            this.columnHeader11.Text = "功能";
            this.columnHeader11.Width = 140;
            // 
            // columnHeader12
            // 
            this.columnHeader12.Name = "columnHeader12";
            this.columnHeader12.Text = "指令";
            this.columnHeader12.Width = 170;
            // 
            // groupBox_com1
            // 
            this.groupBox_com1.Controls.Add(this.textBox_edit1);
            this.groupBox_com1.Controls.Add(this.listView_com1);
            this.groupBox_com1.Location = new System.Drawing.Point(428, 20);
            this.groupBox_com1.Name = "groupBox_com1";
            this.groupBox_com1.Size = new System.Drawing.Size(412, 344);
            this.groupBox_com1.Text = "串口1：";
            // 
            // textBox_edit1
            // 
            this.textBox_edit1.Location = new System.Drawing.Point(8, 20);
            this.textBox_edit1.Name = "textBox_edit1";
            this.textBox_edit1.Size = new System.Drawing.Size(100, 21);
            this.textBox_edit1.Tag = "1";
            this.textBox_edit1.Visible = false;
            this.textBox_edit1.TextChanged += new System.EventHandler(this.textBox_edit_TextChanged);
            // 
            // listView_com1
            // 
            this.listView_com1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                        this.columnHeader13,
                        this.columnHeader17,
                        this.columnHeader20});
            this.listView_com1.FullRowSelect = true;
            this.listView_com1.HideSelection = false;
            this.listView_com1.Location = new System.Drawing.Point(8, 20);
            this.listView_com1.MultiSelect = false;
            this.listView_com1.Name = "listView_com1";
            this.listView_com1.Size = new System.Drawing.Size(396, 316);
            this.listView_com1.Tag = "1";
            this.listView_com1.View = System.Windows.Forms.View.Details;
            this.listView_com1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.listView_Udp_MouseUp);
            // 
            // columnHeader13
            // 
            this.columnHeader13.Name = "columnHeader13";
            this.columnHeader13.Text = "序号";
            this.columnHeader13.Width = 60;
            // 
            // columnHeader17
            // 
            this.columnHeader17.Name = "columnHeader17";
            this.columnHeader17.Text = "功能";
            this.columnHeader17.Width = 140;
            // 
            // columnHeader20
            // 
            this.columnHeader20.Name = "columnHeader20";
            this.columnHeader20.Text = "指令";
            this.columnHeader20.Width = 170;
            // 
            // groupBox_com2
            // 
            this.groupBox_com2.Controls.Add(this.textBox_edit2);
            this.groupBox_com2.Controls.Add(this.listView_com2);
            this.groupBox_com2.Location = new System.Drawing.Point(848, 20);
            this.groupBox_com2.Name = "groupBox_com2";
            this.groupBox_com2.Size = new System.Drawing.Size(412, 344);
            this.groupBox_com2.Text = "串口2：";
            // 
            // textBox_edit2
            // 
            this.textBox_edit2.Location = new System.Drawing.Point(8, 20);
            this.textBox_edit2.Name = "textBox_edit2";
            this.textBox_edit2.Size = new System.Drawing.Size(100, 21);
            this.textBox_edit2.Tag = "2";
            this.textBox_edit2.Visible = false;
            this.textBox_edit2.TextChanged += new System.EventHandler(this.textBox_edit_TextChanged);
            // 
            // listView_com2
            // 
            this.listView_com2.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                        this.columnHeader21,
                        this.columnHeader22,
                        this.columnHeader23});
            this.listView_com2.FullRowSelect = true;
            this.listView_com2.HideSelection = false;
            this.listView_com2.Location = new System.Drawing.Point(8, 20);
            this.listView_com2.MultiSelect = false;
            this.listView_com2.Name = "listView_com2";
            this.listView_com2.Size = new System.Drawing.Size(396, 316);
            this.listView_com2.Tag = "2";
            this.listView_com2.View = System.Windows.Forms.View.Details;
            this.listView_com2.MouseUp += new System.Windows.Forms.MouseEventHandler(this.listView_Udp_MouseUp);
            // 
            // columnHeader21
            // 
            this.columnHeader21.Name = "columnHeader21";
            this.columnHeader21.Text = "序号";
            this.columnHeader21.Width = 60;
            // 
            // columnHeader22
            // 
            this.columnHeader22.Name = "columnHeader22";
            this.columnHeader22.Text = "功能";
            this.columnHeader22.Width = 140;
            // 
            // columnHeader23
            // 
            this.columnHeader23.Name = "columnHeader23";
            this.columnHeader23.Text = "指令";
            this.columnHeader23.Width = 170;
            // 
            // groupBox_com3
            // 
            this.groupBox_com3.Controls.Add(this.textBox_edit3);
            this.groupBox_com3.Controls.Add(this.listView_com3);
            this.groupBox_com3.Location = new System.Drawing.Point(8, 372);
            this.groupBox_com3.Name = "groupBox_com3";
            this.groupBox_com3.Size = new System.Drawing.Size(412, 344);
            this.groupBox_com3.Text = "串口3：";
            // 
            // textBox_edit3
            // 
            this.textBox_edit3.Location = new System.Drawing.Point(8, 20);
            this.textBox_edit3.Name = "textBox_edit3";
            this.textBox_edit3.Size = new System.Drawing.Size(100, 21);
            this.textBox_edit3.Tag = "3";
            this.textBox_edit3.Visible = false;
            this.textBox_edit3.TextChanged += new System.EventHandler(this.textBox_edit_TextChanged);
            // 
            // listView_com3
            // 
            this.listView_com3.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                        this.columnHeader24,
                        this.columnHeader25,
                        this.columnHeader26});
            this.listView_com3.FullRowSelect = true;
            this.listView_com3.HideSelection = false;
            this.listView_com3.Location = new System.Drawing.Point(8, 20);
            this.listView_com3.MultiSelect = false;
            this.listView_com3.Name = "listView_com3";
            this.listView_com3.Size = new System.Drawing.Size(396, 316);
            this.listView_com3.Tag = "3";
            this.listView_com3.View = System.Windows.Forms.View.Details;
            this.listView_com3.MouseUp += new System.Windows.Forms.MouseEventHandler(this.listView_Udp_MouseUp);
            // 
            // columnHeader24
            // 
            this.columnHeader24.Name = "columnHeader24";
            this.columnHeader24.Text = "序号";
            this.columnHeader24.Width = 60;
            // 
            // columnHeader25
            // 
            this.columnHeader25.Name = "columnHeader25";
            this.columnHeader25.Text = "功能";
            this.columnHeader25.Width = 140;
            // 
            // columnHeader26
            // 
            this.columnHeader26.Name = "columnHeader26";
            this.columnHeader26.Text = "指令";
            this.columnHeader26.Width = 170;
            // 
            // groupBox_lamp
            // 
            this.groupBox_lamp.Controls.Add(this.textBox_edit4);
            this.groupBox_lamp.Controls.Add(this.listView_lamp);
            this.groupBox_lamp.Location = new System.Drawing.Point(428, 372);
            this.groupBox_lamp.Name = "groupBox_lamp";
            this.groupBox_lamp.Size = new System.Drawing.Size(412, 344);
            this.groupBox_lamp.Text = "灯光：";
            // 
            // textBox_edit4
            // 
            this.textBox_edit4.Location = new System.Drawing.Point(8, 20);
            this.textBox_edit4.Name = "textBox_edit4";
            this.textBox_edit4.Size = new System.Drawing.Size(100, 21);
            this.textBox_edit4.Tag = "4";
            this.textBox_edit4.Visible = false;
            this.textBox_edit4.TextChanged += new System.EventHandler(this.textBox_edit_TextChanged);
            // 
            // listView_lamp
            // 
            this.listView_lamp.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                        this.columnHeader27,
                        this.columnHeader28,
                        this.columnHeader29});
            this.listView_lamp.FullRowSelect = true;
            this.listView_lamp.HideSelection = false;
            this.listView_lamp.Location = new System.Drawing.Point(8, 20);
            this.listView_lamp.MultiSelect = false;
            this.listView_lamp.Name = "listView_lamp";
            this.listView_lamp.Size = new System.Drawing.Size(396, 316);
            this.listView_lamp.Tag = "4";
            this.listView_lamp.View = System.Windows.Forms.View.Details;
            this.listView_lamp.MouseUp += new System.Windows.Forms.MouseEventHandler(this.listView_Udp_MouseUp);
            // 
            // columnHeader27
            // 
            this.columnHeader27.Name = "columnHeader27";
            this.columnHeader27.Text = "灯";
            this.columnHeader27.Width = 60;
            // 
            // columnHeader28
            // 
            this.columnHeader28.Name = "columnHeader28";
            this.columnHeader28.Text = "指令";
            this.columnHeader28.Width = 140;
            // 
            // columnHeader29
            // 
            this.columnHeader29.Name = "columnHeader29";
            this.columnHeader29.Text = "场景";
            this.columnHeader29.Width = 170;
            // 
            // button_controlsave
            // 
            this.button_controlsave.Location = new System.Drawing.Point(848, 380);
            this.button_controlsave.Name = "button_controlsave";
            this.button_controlsave.Size = new System.Drawing.Size(140, 32);
            this.button_controlsave.Text = "保存";
            this.button_controlsave.Click += new System.EventHandler(this.button_controlsave_Click);
            // 
            // label_control
            // 
            this.label_control.Location = new System.Drawing.Point(848, 420);
            this.label_control.Name = "label_control";
            this.label_control.Size = new System.Drawing.Size(412, 40);
            // 
            // listView_machinelist_back
            // 
            this.listView_machinelist_back.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                        this.columnHeader1,
                        this.columnHeader2});
            this.listView_machinelist_back.Location = new System.Drawing.Point(0, 0);
            this.listView_machinelist_back.Name = "listView_machinelist_back";
            this.listView_machinelist_back.Size = new System.Drawing.Size(200, 100);
            this.listView_machinelist_back.View = System.Windows.Forms.View.Details;
            this.listView_machinelist_back.Visible = false;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Name = "columnHeader1";
            this.columnHeader1.Text = "IP";
            this.columnHeader1.Width = 100;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Name = "columnHeader2";
            this.columnHeader2.Text = "MAC";
            this.columnHeader2.Width = 100;
            // 
            // listBox_ip
            // 
            this.listBox_ip.Location = new System.Drawing.Point(0, 0);
            this.listBox_ip.Name = "listBox_ip";
            this.listBox_ip.Size = new System.Drawing.Size(120, 40);
            this.listBox_ip.Visible = false;
            // 
            // listBox_machinelistgroup
            // 
            this.listBox_machinelistgroup.Location = new System.Drawing.Point(0, 0);
            this.listBox_machinelistgroup.Name = "listBox_machinelistgroup";
            this.listBox_machinelistgroup.Size = new System.Drawing.Size(120, 40);
            this.listBox_machinelistgroup.Visible = false;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(0, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(40, 20);
            this.label2.Visible = false;
            // 
            // pictureBox_txttobmp
            // 
            this.pictureBox_txttobmp.Location = new System.Drawing.Point(0, 0);
            this.pictureBox_txttobmp.Name = "pictureBox_txttobmp";
            this.pictureBox_txttobmp.Size = new System.Drawing.Size(40, 20);
            this.pictureBox_txttobmp.Visible = false;
            // 
            // timer_loop
            // 
            this.timer_loop.Enabled = true;
            this.timer_loop.Interval = 100;
            this.timer_loop.Tick += new System.EventHandler(this.timer_loop_Tick);
            // 
            // contextMenuStrip_forlistview_boardfile
            // 
            this.contextMenuStrip_forlistview_boardfile.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                        this.toolStripMenuItem_del,
                        this.toolStripMenuItem_newfolder,
                        this.toolStripMenuItem_rename});
            this.contextMenuStrip_forlistview_boardfile.Name = "contextMenuStrip_forlistview_boardfile";
            this.contextMenuStrip_forlistview_boardfile.Size = new System.Drawing.Size(137, 70);
            // 
            // toolStripMenuItem_del
            // 
            this.toolStripMenuItem_del.Enabled = false;
            this.toolStripMenuItem_del.Name = "toolStripMenuItem_del";
            this.toolStripMenuItem_del.Size = new System.Drawing.Size(136, 22);
            this.toolStripMenuItem_del.Text = "删除(禁止)";
            this.toolStripMenuItem_del.Click += new System.EventHandler(this.toolStripMenuItem_del_Click);
            // 
            // toolStripMenuItem_newfolder
            // 
            this.toolStripMenuItem_newfolder.Name = "toolStripMenuItem_newfolder";
            this.toolStripMenuItem_newfolder.Size = new System.Drawing.Size(136, 22);
            this.toolStripMenuItem_newfolder.Text = "新建文件夹";
            this.toolStripMenuItem_newfolder.Click += new System.EventHandler(this.toolStripMenuItem_newfolder_Click);
            // 
            // toolStripMenuItem_rename
            // 
            this.toolStripMenuItem_rename.Name = "toolStripMenuItem_rename";
            this.toolStripMenuItem_rename.Size = new System.Drawing.Size(136, 22);
            this.toolStripMenuItem_rename.Text = "重命名";
            this.toolStripMenuItem_rename.Click += new System.EventHandler(this.toolStripMenuItem_rename_Click);
            // 
            // Server
            // 
            this.ClientSize = new System.Drawing.Size(1280, 800);
            this.Controls.Add(this.label_ProjectName);
            this.Controls.Add(this.pictureBox_machine);
            this.Controls.Add(this.pictureBox_adjust);
            this.Controls.Add(this.pictureBox_mode);
            this.Controls.Add(this.pictureBox_file);
            this.Controls.Add(this.pictureBox_extendcontrol);
            this.Controls.Add(this.panel_topright_icon_group);
            this.Controls.Add(this.groupBox_machinelist_group);
            this.Controls.Add(this.groupBox_Adjust);
            this.Controls.Add(this.groupBox_scene);
            this.Controls.Add(this.groupBox_file);
            this.Controls.Add(this.groupBox_extracontrol);
            this.Controls.Add(this.listView_machinelist_back);
            this.Controls.Add(this.listBox_ip);
            this.Controls.Add(this.listBox_machinelistgroup);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.pictureBox_txttobmp);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.Name = "Server";
            this.Text = "融合上位机";
            this.Load += new System.EventHandler(this.Server_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Server_FormClosed);
            this.Activated += new System.EventHandler(this.Server_Activated);
            this.Deactivate += new System.EventHandler(this.Server_Deactivate);
            this.Leave += new System.EventHandler(this.Server_Leave);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Server_KeyUp);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Server_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Server_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Server_MouseUp);
            this.panel_topright_icon_group.ResumeLayout(false);
            this.panel_topright_icon_group.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_topright_icon_setup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_topright_icon_min)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_topright_icon_close)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_extendcontrol)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_file)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_mode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_adjust)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_machine)).EndInit();
            this.groupBox_machinelist_group.ResumeLayout(false);
            this.groupBox_machinelist_group.PerformLayout();
            this.GroupBox_machinegroup.ResumeLayout(false);
            this.GroupBox_machinegroup.PerformLayout();
            this.groupBox_group.ResumeLayout(false);
            this.groupBox_group.PerformLayout();
            this.panel_buju.ResumeLayout(false);
            this.panel_buju.PerformLayout();
            this.groupBox_machinelist_single_machine.ResumeLayout(false);
            this.groupBox_machinelist_single_machine.PerformLayout();
            this.groupBox_AddGroup.ResumeLayout(false);
            this.groupBox_AddGroup.PerformLayout();
            this.groupBox_Adjust.ResumeLayout(false);
            this.groupBox_Adjust.PerformLayout();
            this.groupBox_debug.ResumeLayout(false);
            this.groupBox_debug.PerformLayout();
            this.panel_rotate.ResumeLayout(false);
            this.panel_rotate.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel_full.ResumeLayout(false);
            this.panel_full.PerformLayout();
            this.panel_point.ResumeLayout(false);
            this.panel_point.PerformLayout();
            this.groupBox_file.ResumeLayout(false);
            this.groupBox_file.PerformLayout();
            this.groupBox_computerfile.ResumeLayout(false);
            this.groupBox_computerfile.PerformLayout();
            this.groupBox_boardfile.ResumeLayout(false);
            this.groupBox_boardfile.PerformLayout();
            this.groupBox_scene.ResumeLayout(false);
            this.groupBox_scene.PerformLayout();
            this.groupBox_extracontrol.ResumeLayout(false);
            this.groupBox_extracontrol.PerformLayout();
            this.groupBox_upload.ResumeLayout(false);
            this.groupBox_upload.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_upload)).EndInit();
            this.GroupBox_editmodelistofmode.ResumeLayout(false);
            this.GroupBox_editmodelistofmode.PerformLayout();
            this.panel_loop.ResumeLayout(false);
            this.panel_loop.PerformLayout();
            this.panel_loc.ResumeLayout(false);
            this.panel_loc.PerformLayout();
            this.Panel_designmode.ResumeLayout(false);
            this.Panel_designmode.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_float3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_float2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_float1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_float0)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_hdmi3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_hdmi2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_hdmi4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_hdmi1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_erweima)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_pic3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_pic2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_pic1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_pic4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_video4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_video3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_video2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_video1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_video0)).EndInit();
            this.GroupBox_editplaylistofmode.ResumeLayout(false);
            this.GroupBox_editplaylistofmode.PerformLayout();
            this.panel_path.ResumeLayout(false);
            this.panel_path.PerformLayout();
            this.panel_content.ResumeLayout(false);
            this.panel_content.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_txttobmp)).EndInit();
            this.contextMenuStrip_forlistview_boardfile.ResumeLayout(false);
            this.groupBox_folderrename.ResumeLayout(false);
            this.groupBox_folderrename.PerformLayout();
            this.groupBox_foldernew.ResumeLayout(false);
            this.groupBox_foldernew.PerformLayout();
            this.panel_point_move_qu.ResumeLayout(false);
            this.panel_point_move_qu.PerformLayout();
            this.panel_point_move_zhi.ResumeLayout(false);
            this.panel_point_move_zhi.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_boardfile)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_scene)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_erweima_info)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_path_save)).EndInit();
            this.panel_pictureloopinfo.ResumeLayout(false);
            this.panel_pictureloopinfo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_loopintervaltime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_loopstaytime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_loopspeed)).EndInit();
            this.panel_floatcolor.ResumeLayout(false);
            this.panel_floatcolor.PerformLayout();
            this.panel_hideronghe.ResumeLayout(false);
            this.panel_hideronghe.PerformLayout();
            this.panel_setup.ResumeLayout(false);
            this.panel_setup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_setup_over)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_time)).EndInit();
            this.groupBox_editmodeofmode.ResumeLayout(false);
            this.groupBox_editmodeofmode.PerformLayout();
            this.panel_upanddown.ResumeLayout(false);
            this.panel_upanddown.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_upanddown)).EndInit();
            this.panel_mode.ResumeLayout(false);
            this.panel_mode.PerformLayout();
            this.panel_fenrito_loop.ResumeLayout(false);
            this.panel_fenrito_loop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_fenrito_loop)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_channel_screen_info)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.groupBox_Udp.ResumeLayout(false);
            this.groupBox_Udp.PerformLayout();
            this.groupBox_lamp.ResumeLayout(false);
            this.groupBox_lamp.PerformLayout();
            this.groupBox_com3.ResumeLayout(false);
            this.groupBox_com3.PerformLayout();
            this.groupBox_com2.ResumeLayout(false);
            this.groupBox_com2.PerformLayout();
            this.groupBox_com1.ResumeLayout(false);
            this.groupBox_com1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
