namespace DBUpdater
{
    partial class FormMain
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            this.buttonStartDatafeed = new System.Windows.Forms.Button();
            this.imageListStatus = new System.Windows.Forms.ImageList(this.components);
            this.pictureBoxDBStatus = new System.Windows.Forms.PictureBox();
            this.label10 = new System.Windows.Forms.Label();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabPageFeeds = new System.Windows.Forms.TabPage();
            this.textBoxStatus = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tabPageDatabase = new System.Windows.Forms.TabPage();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.numericUpDownMySQLPort = new System.Windows.Forms.NumericUpDown();
            this.label13 = new System.Windows.Forms.Label();
            this.textBoxFlowURL = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.buttonURL = new System.Windows.Forms.Button();
            this.buttonTestDBConnect = new System.Windows.Forms.Button();
            this.textBoxMysqlDatabase = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.textBoxMysqlPassword = new System.Windows.Forms.TextBox();
            this.textBoxMysqlUserid = new System.Windows.Forms.TextBox();
            this.textBoxMysqlServer = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.tabPageStats = new System.Windows.Forms.TabPage();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.buttonTestStatsConnect = new System.Windows.Forms.Button();
            this.textBoxPort = new System.Windows.Forms.TextBox();
            this.textBoxPassword = new System.Windows.Forms.TextBox();
            this.textBoxUserid = new System.Windows.Forms.TextBox();
            this.textBoxDataFeedServer = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.LABEL_PORT = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.checkBoxStartOnLaunch = new System.Windows.Forms.CheckBox();
            this.tabPageSetup = new System.Windows.Forms.TabPage();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label15 = new System.Windows.Forms.Label();
            this.dateTimeOnairSpecial = new System.Windows.Forms.DateTimePicker();
            this.comboBoxContentGroup = new System.Windows.Forms.ComboBox();
            this.label14 = new System.Windows.Forms.Label();
            this.checkBoxOnairTimeEnabled = new System.Windows.Forms.CheckBox();
            this.dateTimeOnair = new System.Windows.Forms.DateTimePicker();
            this.dateTimeExpiry = new System.Windows.Forms.DateTimePicker();
            this.label2 = new System.Windows.Forms.Label();
            this.panelLoading = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.bgWorkerLoading = new System.ComponentModel.BackgroundWorker();
            this.pictureBoxStatsStatus = new System.Windows.Forms.PictureBox();
            this.label12 = new System.Windows.Forms.Label();
            this.bgWorkerReadFeed = new System.ComponentModel.BackgroundWorker();
            this.timerHeartbeat = new System.Windows.Forms.Timer(this.components);
            this.timerStartDatafeed = new System.Windows.Forms.Timer(this.components);
            this.timerDaily = new System.Windows.Forms.Timer(this.components);
            this.timerRestartDatafeed = new System.Windows.Forms.Timer(this.components);
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.readTodaysLogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearTodaysLogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openLogsDirectoryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemVerboseLogging = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.reportABugToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewReleaseNotesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.checkForUpdatesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contactElrofenLakeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.aboutStatsScoresReaderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.checkBoxReadOdds = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxDBStatus)).BeginInit();
            this.tabControl.SuspendLayout();
            this.tabPageFeeds.SuspendLayout();
            this.tabPageDatabase.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMySQLPort)).BeginInit();
            this.tabPageStats.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.tabPageSetup.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panelLoading.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxStatsStatus)).BeginInit();
            this.menuStrip1.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonStartDatafeed
            // 
            this.buttonStartDatafeed.BackColor = System.Drawing.Color.Lime;
            this.buttonStartDatafeed.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonStartDatafeed.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonStartDatafeed.Enabled = false;
            this.buttonStartDatafeed.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonStartDatafeed.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonStartDatafeed.Location = new System.Drawing.Point(116, 25);
            this.buttonStartDatafeed.Name = "buttonStartDatafeed";
            this.buttonStartDatafeed.Size = new System.Drawing.Size(216, 56);
            this.buttonStartDatafeed.TabIndex = 7;
            this.buttonStartDatafeed.TabStop = false;
            this.buttonStartDatafeed.Text = "Start Datafeed";
            this.buttonStartDatafeed.UseVisualStyleBackColor = false;
            this.buttonStartDatafeed.Click += new System.EventHandler(this.btnStartAutofeed_Click);
            // 
            // imageListStatus
            // 
            this.imageListStatus.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListStatus.ImageStream")));
            this.imageListStatus.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListStatus.Images.SetKeyName(0, "green_light.png");
            this.imageListStatus.Images.SetKeyName(1, "red_light.png");
            // 
            // pictureBoxDBStatus
            // 
            this.pictureBoxDBStatus.ErrorImage = null;
            this.pictureBoxDBStatus.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxDBStatus.Image")));
            this.pictureBoxDBStatus.Location = new System.Drawing.Point(14, 398);
            this.pictureBoxDBStatus.Name = "pictureBoxDBStatus";
            this.pictureBoxDBStatus.Size = new System.Drawing.Size(32, 32);
            this.pictureBoxDBStatus.TabIndex = 10;
            this.pictureBoxDBStatus.TabStop = false;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.Location = new System.Drawing.Point(52, 402);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(190, 24);
            this.label10.TabIndex = 9;
            this.label10.Text = "Database Connection";
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabPageFeeds);
            this.tabControl.Controls.Add(this.tabPageDatabase);
            this.tabControl.Controls.Add(this.tabPageStats);
            this.tabControl.Controls.Add(this.tabPageSetup);
            this.tabControl.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabControl.Location = new System.Drawing.Point(0, 27);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(466, 355);
            this.tabControl.TabIndex = 12;
            // 
            // tabPageFeeds
            // 
            this.tabPageFeeds.Controls.Add(this.textBoxStatus);
            this.tabPageFeeds.Controls.Add(this.label1);
            this.tabPageFeeds.Controls.Add(this.buttonStartDatafeed);
            this.tabPageFeeds.Location = new System.Drawing.Point(4, 33);
            this.tabPageFeeds.Name = "tabPageFeeds";
            this.tabPageFeeds.Size = new System.Drawing.Size(458, 318);
            this.tabPageFeeds.TabIndex = 4;
            this.tabPageFeeds.Text = "Main";
            this.tabPageFeeds.UseVisualStyleBackColor = true;
            // 
            // textBoxStatus
            // 
            this.textBoxStatus.BackColor = System.Drawing.Color.LemonChiffon;
            this.textBoxStatus.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxStatus.Location = new System.Drawing.Point(13, 106);
            this.textBoxStatus.Multiline = true;
            this.textBoxStatus.Name = "textBoxStatus";
            this.textBoxStatus.ReadOnly = true;
            this.textBoxStatus.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxStatus.Size = new System.Drawing.Size(430, 192);
            this.textBoxStatus.TabIndex = 8;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(9, 85);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(52, 18);
            this.label1.TabIndex = 9;
            this.label1.Text = "Status";
            // 
            // tabPageDatabase
            // 
            this.tabPageDatabase.BackColor = System.Drawing.Color.White;
            this.tabPageDatabase.Controls.Add(this.groupBox3);
            this.tabPageDatabase.Location = new System.Drawing.Point(4, 33);
            this.tabPageDatabase.Name = "tabPageDatabase";
            this.tabPageDatabase.Size = new System.Drawing.Size(458, 318);
            this.tabPageDatabase.TabIndex = 2;
            this.tabPageDatabase.Text = "Database";
            this.tabPageDatabase.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.numericUpDownMySQLPort);
            this.groupBox3.Controls.Add(this.label13);
            this.groupBox3.Controls.Add(this.textBoxFlowURL);
            this.groupBox3.Controls.Add(this.label5);
            this.groupBox3.Controls.Add(this.buttonURL);
            this.groupBox3.Controls.Add(this.buttonTestDBConnect);
            this.groupBox3.Controls.Add(this.textBoxMysqlDatabase);
            this.groupBox3.Controls.Add(this.label8);
            this.groupBox3.Controls.Add(this.textBoxMysqlPassword);
            this.groupBox3.Controls.Add(this.textBoxMysqlUserid);
            this.groupBox3.Controls.Add(this.textBoxMysqlServer);
            this.groupBox3.Controls.Add(this.label4);
            this.groupBox3.Controls.Add(this.label6);
            this.groupBox3.Controls.Add(this.label7);
            this.groupBox3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox3.Location = new System.Drawing.Point(16, 16);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(423, 281);
            this.groupBox3.TabIndex = 0;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "MySQL Credentials";
            // 
            // numericUpDownMySQLPort
            // 
            this.numericUpDownMySQLPort.Location = new System.Drawing.Point(87, 83);
            this.numericUpDownMySQLPort.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.numericUpDownMySQLPort.Name = "numericUpDownMySQLPort";
            this.numericUpDownMySQLPort.Size = new System.Drawing.Size(73, 22);
            this.numericUpDownMySQLPort.TabIndex = 2;
            this.numericUpDownMySQLPort.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.numericUpDownMySQLPort.Value = new decimal(new int[] { 3306, 0, 0, 0 });
            this.numericUpDownMySQLPort.ValueChanged += new System.EventHandler(this.numericUpDownMySQLPort_ValueChanged);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.BackColor = System.Drawing.Color.Transparent;
            this.label13.Location = new System.Drawing.Point(18, 85);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(32, 16);
            this.label13.TabIndex = 53;
            this.label13.Text = "Port";
            // 
            // textBoxFlowURL
            // 
            this.textBoxFlowURL.BackColor = System.Drawing.Color.White;
            this.textBoxFlowURL.Location = new System.Drawing.Point(87, 27);
            this.textBoxFlowURL.Name = "textBoxFlowURL";
            this.textBoxFlowURL.Size = new System.Drawing.Size(316, 22);
            this.textBoxFlowURL.TabIndex = 0;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Location = new System.Drawing.Point(18, 30);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(66, 16);
            this.label5.TabIndex = 51;
            this.label5.Text = "Flow URL";
            // 
            // buttonURL
            // 
            this.buttonURL.BackColor = System.Drawing.Color.White;
            this.buttonURL.Location = new System.Drawing.Point(21, 218);
            this.buttonURL.Name = "buttonURL";
            this.buttonURL.Size = new System.Drawing.Size(165, 39);
            this.buttonURL.TabIndex = 30;
            this.buttonURL.Text = "Get DB Info from URL";
            this.buttonURL.UseVisualStyleBackColor = true;
            this.buttonURL.Click += new System.EventHandler(this.buttonURL_Click);
            // 
            // buttonTestDBConnect
            // 
            this.buttonTestDBConnect.BackColor = System.Drawing.Color.White;
            this.buttonTestDBConnect.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonTestDBConnect.Location = new System.Drawing.Point(235, 218);
            this.buttonTestDBConnect.Name = "buttonTestDBConnect";
            this.buttonTestDBConnect.Size = new System.Drawing.Size(168, 39);
            this.buttonTestDBConnect.TabIndex = 36;
            this.buttonTestDBConnect.Text = "Test Connection";
            this.buttonTestDBConnect.UseCompatibleTextRendering = true;
            this.buttonTestDBConnect.UseVisualStyleBackColor = true;
            this.buttonTestDBConnect.Click += new System.EventHandler(this.buttonTestDBConnect_Click);
            // 
            // textBoxMysqlDatabase
            // 
            this.textBoxMysqlDatabase.BackColor = System.Drawing.Color.White;
            this.textBoxMysqlDatabase.Location = new System.Drawing.Point(87, 112);
            this.textBoxMysqlDatabase.Name = "textBoxMysqlDatabase";
            this.textBoxMysqlDatabase.Size = new System.Drawing.Size(316, 22);
            this.textBoxMysqlDatabase.TabIndex = 3;
            this.textBoxMysqlDatabase.TextChanged += new System.EventHandler(this.textBoxMysqlDatabase_TextChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.BackColor = System.Drawing.Color.Transparent;
            this.label8.Location = new System.Drawing.Point(18, 115);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(68, 16);
            this.label8.TabIndex = 35;
            this.label8.Text = "Database";
            // 
            // textBoxMysqlPassword
            // 
            this.textBoxMysqlPassword.BackColor = System.Drawing.Color.White;
            this.textBoxMysqlPassword.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.textBoxMysqlPassword.Location = new System.Drawing.Point(87, 169);
            this.textBoxMysqlPassword.Name = "textBoxMysqlPassword";
            this.textBoxMysqlPassword.PasswordChar = '*';
            this.textBoxMysqlPassword.Size = new System.Drawing.Size(220, 22);
            this.textBoxMysqlPassword.TabIndex = 5;
            this.textBoxMysqlPassword.Text = "PASSWORD_PLACEHOLDER";
            this.textBoxMysqlPassword.TextChanged += new System.EventHandler(this.textBoxMysqlPassword_TextChanged);
            // 
            // textBoxMysqlUserid
            // 
            this.textBoxMysqlUserid.BackColor = System.Drawing.Color.White;
            this.textBoxMysqlUserid.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.textBoxMysqlUserid.Location = new System.Drawing.Point(87, 140);
            this.textBoxMysqlUserid.Name = "textBoxMysqlUserid";
            this.textBoxMysqlUserid.Size = new System.Drawing.Size(220, 22);
            this.textBoxMysqlUserid.TabIndex = 4;
            this.textBoxMysqlUserid.TextChanged += new System.EventHandler(this.textBoxMysqlUserid_TextChanged);
            // 
            // textBoxMysqlServer
            // 
            this.textBoxMysqlServer.BackColor = System.Drawing.Color.White;
            this.textBoxMysqlServer.Location = new System.Drawing.Point(87, 55);
            this.textBoxMysqlServer.Name = "textBoxMysqlServer";
            this.textBoxMysqlServer.Size = new System.Drawing.Size(316, 22);
            this.textBoxMysqlServer.TabIndex = 1;
            this.textBoxMysqlServer.TextChanged += new System.EventHandler(this.textBoxMysqlServer_TextChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Location = new System.Drawing.Point(18, 143);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(48, 16);
            this.label4.TabIndex = 32;
            this.label4.Text = "Userid";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.BackColor = System.Drawing.Color.Transparent;
            this.label6.Location = new System.Drawing.Point(18, 172);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(68, 16);
            this.label6.TabIndex = 33;
            this.label6.Text = "Password";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.BackColor = System.Drawing.Color.Transparent;
            this.label7.Location = new System.Drawing.Point(18, 58);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(48, 16);
            this.label7.TabIndex = 31;
            this.label7.Text = "Server";
            // 
            // tabPageStats
            // 
            this.tabPageStats.Controls.Add(this.checkBoxReadOdds);
            this.tabPageStats.Controls.Add(this.groupBox2);
            this.tabPageStats.Controls.Add(this.checkBoxStartOnLaunch);
            this.tabPageStats.Location = new System.Drawing.Point(4, 33);
            this.tabPageStats.Name = "tabPageStats";
            this.tabPageStats.Size = new System.Drawing.Size(458, 318);
            this.tabPageStats.TabIndex = 6;
            this.tabPageStats.Text = "Stats";
            this.tabPageStats.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.BackColor = System.Drawing.Color.White;
            this.groupBox2.Controls.Add(this.buttonTestStatsConnect);
            this.groupBox2.Controls.Add(this.textBoxPort);
            this.groupBox2.Controls.Add(this.textBoxPassword);
            this.groupBox2.Controls.Add(this.textBoxUserid);
            this.groupBox2.Controls.Add(this.textBoxDataFeedServer);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.LABEL_PORT);
            this.groupBox2.Controls.Add(this.label9);
            this.groupBox2.Controls.Add(this.label11);
            this.groupBox2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox2.Location = new System.Drawing.Point(16, 16);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(423, 185);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Stats Inc. Credentials";
            // 
            // buttonTestStatsConnect
            // 
            this.buttonTestStatsConnect.BackColor = System.Drawing.Color.White;
            this.buttonTestStatsConnect.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonTestStatsConnect.Location = new System.Drawing.Point(14, 124);
            this.buttonTestStatsConnect.Name = "buttonTestStatsConnect";
            this.buttonTestStatsConnect.Size = new System.Drawing.Size(220, 46);
            this.buttonTestStatsConnect.TabIndex = 37;
            this.buttonTestStatsConnect.Text = "Test Connection";
            this.buttonTestStatsConnect.UseCompatibleTextRendering = true;
            this.buttonTestStatsConnect.UseVisualStyleBackColor = true;
            this.buttonTestStatsConnect.Click += new System.EventHandler(this.buttonTestStatsConnection_Click);
            // 
            // textBoxPort
            // 
            this.textBoxPort.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.textBoxPort.Location = new System.Drawing.Point(14, 83);
            this.textBoxPort.Name = "textBoxPort";
            this.textBoxPort.Size = new System.Drawing.Size(48, 22);
            this.textBoxPort.TabIndex = 4;
            // 
            // textBoxPassword
            // 
            this.textBoxPassword.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.textBoxPassword.Location = new System.Drawing.Point(218, 83);
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.PasswordChar = '*';
            this.textBoxPassword.Size = new System.Drawing.Size(146, 22);
            this.textBoxPassword.TabIndex = 6;
            this.textBoxPassword.Text = "PASSWORD_PLACEHOLDER";
            // 
            // textBoxUserid
            // 
            this.textBoxUserid.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.textBoxUserid.Location = new System.Drawing.Point(86, 83);
            this.textBoxUserid.Name = "textBoxUserid";
            this.textBoxUserid.Size = new System.Drawing.Size(108, 22);
            this.textBoxUserid.TabIndex = 5;
            // 
            // textBoxDataFeedServer
            // 
            this.textBoxDataFeedServer.Location = new System.Drawing.Point(14, 38);
            this.textBoxDataFeedServer.Name = "textBoxDataFeedServer";
            this.textBoxDataFeedServer.Size = new System.Drawing.Size(350, 22);
            this.textBoxDataFeedServer.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.White;
            this.label3.Location = new System.Drawing.Point(86, 67);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(48, 16);
            this.label3.TabIndex = 24;
            this.label3.Text = "Userid";
            // 
            // LABEL_PORT
            // 
            this.LABEL_PORT.AutoSize = true;
            this.LABEL_PORT.BackColor = System.Drawing.Color.White;
            this.LABEL_PORT.Location = new System.Drawing.Point(14, 67);
            this.LABEL_PORT.Name = "LABEL_PORT";
            this.LABEL_PORT.Size = new System.Drawing.Size(32, 16);
            this.LABEL_PORT.TabIndex = 19;
            this.LABEL_PORT.Text = "Port";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.BackColor = System.Drawing.Color.White;
            this.label9.Location = new System.Drawing.Point(218, 67);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(68, 16);
            this.label9.TabIndex = 25;
            this.label9.Text = "Password";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.BackColor = System.Drawing.Color.White;
            this.label11.Location = new System.Drawing.Point(11, 20);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(38, 16);
            this.label11.TabIndex = 23;
            this.label11.Text = " URL";
            // 
            // checkBoxStartOnLaunch
            // 
            this.checkBoxStartOnLaunch.AutoSize = true;
            this.checkBoxStartOnLaunch.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBoxStartOnLaunch.Location = new System.Drawing.Point(33, 219);
            this.checkBoxStartOnLaunch.Name = "checkBoxStartOnLaunch";
            this.checkBoxStartOnLaunch.Size = new System.Drawing.Size(179, 20);
            this.checkBoxStartOnLaunch.TabIndex = 12;
            this.checkBoxStartOnLaunch.Text = "Start Datafeed On Launch";
            this.checkBoxStartOnLaunch.UseVisualStyleBackColor = true;
            this.checkBoxStartOnLaunch.CheckedChanged += new System.EventHandler(this.checkBoxStartOnLaunch_CheckedChanged);
            // 
            // tabPageSetup
            // 
            this.tabPageSetup.Controls.Add(this.panel1);
            this.tabPageSetup.Location = new System.Drawing.Point(4, 33);
            this.tabPageSetup.Name = "tabPageSetup";
            this.tabPageSetup.Size = new System.Drawing.Size(458, 318);
            this.tabPageSetup.TabIndex = 5;
            this.tabPageSetup.Text = "Setup";
            this.tabPageSetup.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label15);
            this.panel1.Controls.Add(this.dateTimeOnairSpecial);
            this.panel1.Controls.Add(this.comboBoxContentGroup);
            this.panel1.Controls.Add(this.label14);
            this.panel1.Controls.Add(this.checkBoxOnairTimeEnabled);
            this.panel1.Controls.Add(this.dateTimeOnair);
            this.panel1.Controls.Add(this.dateTimeExpiry);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(455, 315);
            this.panel1.TabIndex = 1;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(30, 106);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(312, 16);
            this.label15.TabIndex = 19;
            this.label15.Text = "for euro soccer leagues except Champions League";
            // 
            // dateTimeOnairSpecial
            // 
            this.dateTimeOnairSpecial.Enabled = false;
            this.dateTimeOnairSpecial.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dateTimeOnairSpecial.Location = new System.Drawing.Point(32, 81);
            this.dateTimeOnairSpecial.Name = "dateTimeOnairSpecial";
            this.dateTimeOnairSpecial.ShowUpDown = true;
            this.dateTimeOnairSpecial.Size = new System.Drawing.Size(112, 22);
            this.dateTimeOnairSpecial.TabIndex = 5;
            this.dateTimeOnairSpecial.ValueChanged += new System.EventHandler(this.dateTimeOnairSpecial_ValueChanged);
            // 
            // comboBoxContentGroup
            // 
            this.comboBoxContentGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxContentGroup.Enabled = false;
            this.comboBoxContentGroup.FormattingEnabled = true;
            this.comboBoxContentGroup.Location = new System.Drawing.Point(32, 167);
            this.comboBoxContentGroup.Name = "comboBoxContentGroup";
            this.comboBoxContentGroup.Size = new System.Drawing.Size(397, 24);
            this.comboBoxContentGroup.Sorted = true;
            this.comboBoxContentGroup.TabIndex = 6;
            this.comboBoxContentGroup.SelectedIndexChanged += new System.EventHandler(this.comboBoxContentGroup_SelectedIndexChanged);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.BackColor = System.Drawing.Color.Transparent;
            this.label14.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label14.Location = new System.Drawing.Point(28, 148);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(93, 16);
            this.label14.TabIndex = 15;
            this.label14.Text = "Content Group";
            // 
            // checkBoxOnairTimeEnabled
            // 
            this.checkBoxOnairTimeEnabled.AutoSize = true;
            this.checkBoxOnairTimeEnabled.Location = new System.Drawing.Point(32, 19);
            this.checkBoxOnairTimeEnabled.Name = "checkBoxOnairTimeEnabled";
            this.checkBoxOnairTimeEnabled.Size = new System.Drawing.Size(97, 20);
            this.checkBoxOnairTimeEnabled.TabIndex = 1;
            this.checkBoxOnairTimeEnabled.Text = "On-air Time";
            this.checkBoxOnairTimeEnabled.UseVisualStyleBackColor = true;
            this.checkBoxOnairTimeEnabled.CheckedChanged += new System.EventHandler(this.checkBoxOnairTimeEnabled_CheckedChanged);
            // 
            // dateTimeOnair
            // 
            this.dateTimeOnair.Enabled = false;
            this.dateTimeOnair.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dateTimeOnair.Location = new System.Drawing.Point(31, 40);
            this.dateTimeOnair.Name = "dateTimeOnair";
            this.dateTimeOnair.ShowUpDown = true;
            this.dateTimeOnair.Size = new System.Drawing.Size(112, 22);
            this.dateTimeOnair.TabIndex = 2;
            this.dateTimeOnair.ValueChanged += new System.EventHandler(this.dateTimeOnair_ValueChanged);
            // 
            // dateTimeExpiry
            // 
            this.dateTimeExpiry.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dateTimeExpiry.Location = new System.Drawing.Point(278, 38);
            this.dateTimeExpiry.Name = "dateTimeExpiry";
            this.dateTimeExpiry.ShowUpDown = true;
            this.dateTimeExpiry.Size = new System.Drawing.Size(112, 22);
            this.dateTimeExpiry.TabIndex = 3;
            this.dateTimeExpiry.ValueChanged += new System.EventHandler(this.dateTimePickerExpiry_ValueChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(276, 19);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(79, 16);
            this.label2.TabIndex = 4;
            this.label2.Text = "Expiry Time";
            // 
            // panelLoading
            // 
            this.panelLoading.BackColor = System.Drawing.Color.SkyBlue;
            this.panelLoading.Controls.Add(this.pictureBox1);
            this.panelLoading.Location = new System.Drawing.Point(0, 0);
            this.panelLoading.Name = "panelLoading";
            this.panelLoading.Size = new System.Drawing.Size(0, 0);
            this.panelLoading.TabIndex = 5;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(104, 101);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(255, 257);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // bgWorkerLoading
            // 
            this.bgWorkerLoading.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgWorkerLoading_DoWork);
            this.bgWorkerLoading.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgWorkerLoading_RunWorkerCompleted);
            // 
            // pictureBoxStatsStatus
            // 
            this.pictureBoxStatsStatus.ErrorImage = null;
            this.pictureBoxStatsStatus.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxStatsStatus.Image")));
            this.pictureBoxStatsStatus.Location = new System.Drawing.Point(264, 398);
            this.pictureBoxStatsStatus.Name = "pictureBoxStatsStatus";
            this.pictureBoxStatsStatus.Size = new System.Drawing.Size(32, 32);
            this.pictureBoxStatsStatus.TabIndex = 14;
            this.pictureBoxStatsStatus.TabStop = false;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label12.Location = new System.Drawing.Point(302, 402);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(151, 24);
            this.label12.TabIndex = 13;
            this.label12.Text = "Stats Connection";
            // 
            // bgWorkerReadFeed
            // 
            this.bgWorkerReadFeed.WorkerSupportsCancellation = true;
            this.bgWorkerReadFeed.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgWorkerReadFeed_DoWork);
            this.bgWorkerReadFeed.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgWorkerReadFeed_RunWorkerCompleted);
            // 
            // timerHeartbeat
            // 
            this.timerHeartbeat.Interval = 600000;
            this.timerHeartbeat.Tick += new System.EventHandler(this.timerHeartbeat_Tick);
            // 
            // timerStartDatafeed
            // 
            this.timerStartDatafeed.Interval = 1000;
            this.timerStartDatafeed.Tick += new System.EventHandler(this.timerStartDatafeed_Tick);
            // 
            // timerDaily
            // 
            this.timerDaily.Enabled = true;
            this.timerDaily.Interval = 86400000;
            this.timerDaily.Tick += new System.EventHandler(this.timerDaily_Tick);
            // 
            // timerRestartDatafeed
            // 
            this.timerRestartDatafeed.Interval = 30000;
            this.timerRestartDatafeed.Tick += new System.EventHandler(this.timerRestartDatafeed_Tick);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(464, 24);
            this.menuStrip1.TabIndex = 15;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(93, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.readTodaysLogToolStripMenuItem,
            this.clearTodaysLogToolStripMenuItem,
            this.openLogsDirectoryToolStripMenuItem,
            this.toolStripMenuItemVerboseLogging,
            this.toolStripSeparator1,
            this.reportABugToolStripMenuItem,
            this.viewReleaseNotesToolStripMenuItem,
            this.checkForUpdatesToolStripMenuItem,
            this.contactElrofenLakeToolStripMenuItem,
            this.toolStripSeparator2,
            this.aboutStatsScoresReaderToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.helpToolStripMenuItem.Text = "Help";
            // 
            // readTodaysLogToolStripMenuItem
            // 
            this.readTodaysLogToolStripMenuItem.Name = "readTodaysLogToolStripMenuItem";
            this.readTodaysLogToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
            this.readTodaysLogToolStripMenuItem.Text = "Read Today's Log...";
            this.readTodaysLogToolStripMenuItem.Click += new System.EventHandler(this.readTodaysLogToolStripMenuItem_Click);
            // 
            // clearTodaysLogToolStripMenuItem
            // 
            this.clearTodaysLogToolStripMenuItem.Name = "clearTodaysLogToolStripMenuItem";
            this.clearTodaysLogToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
            this.clearTodaysLogToolStripMenuItem.Text = "Clear Today's Log";
            this.clearTodaysLogToolStripMenuItem.Click += new System.EventHandler(this.clearTodaysLogToolStripMenuItem_Click);
            // 
            // openLogsDirectoryToolStripMenuItem
            // 
            this.openLogsDirectoryToolStripMenuItem.Name = "openLogsDirectoryToolStripMenuItem";
            this.openLogsDirectoryToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
            this.openLogsDirectoryToolStripMenuItem.Text = "Open Logs Directory...";
            this.openLogsDirectoryToolStripMenuItem.Click += new System.EventHandler(this.openLogsDirectoryToolStripMenuItem_Click);
            // 
            // toolStripMenuItemVerboseLogging
            // 
            this.toolStripMenuItemVerboseLogging.CheckOnClick = true;
            this.toolStripMenuItemVerboseLogging.Name = "toolStripMenuItemVerboseLogging";
            this.toolStripMenuItemVerboseLogging.Size = new System.Drawing.Size(220, 22);
            this.toolStripMenuItemVerboseLogging.Text = "Verbose Logging";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(217, 6);
            // 
            // reportABugToolStripMenuItem
            // 
            this.reportABugToolStripMenuItem.Name = "reportABugToolStripMenuItem";
            this.reportABugToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
            this.reportABugToolStripMenuItem.Text = "Report a Bug...";
            this.reportABugToolStripMenuItem.Click += new System.EventHandler(this.reportABugToolStripMenuItem_Click);
            // 
            // viewReleaseNotesToolStripMenuItem
            // 
            this.viewReleaseNotesToolStripMenuItem.Name = "viewReleaseNotesToolStripMenuItem";
            this.viewReleaseNotesToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
            this.viewReleaseNotesToolStripMenuItem.Text = "Open Release Notes...";
            this.viewReleaseNotesToolStripMenuItem.Click += new System.EventHandler(this.viewReleaseNotesToolStripMenuItem_Click);
            // 
            // checkForUpdatesToolStripMenuItem
            // 
            this.checkForUpdatesToolStripMenuItem.Name = "checkForUpdatesToolStripMenuItem";
            this.checkForUpdatesToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
            this.checkForUpdatesToolStripMenuItem.Text = "Check for Updates...";
            this.checkForUpdatesToolStripMenuItem.Click += new System.EventHandler(this.checkForUpdatesToolStripMenuItem_Click);
            // 
            // contactElrofenLakeToolStripMenuItem
            // 
            this.contactElrofenLakeToolStripMenuItem.Name = "contactElrofenLakeToolStripMenuItem";
            this.contactElrofenLakeToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
            this.contactElrofenLakeToolStripMenuItem.Text = "Contact Elrofen Lake...";
            this.contactElrofenLakeToolStripMenuItem.Click += new System.EventHandler(this.contactElrofenLakeToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(217, 6);
            // 
            // aboutStatsScoresReaderToolStripMenuItem
            // 
            this.aboutStatsScoresReaderToolStripMenuItem.Name = "aboutStatsScoresReaderToolStripMenuItem";
            this.aboutStatsScoresReaderToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
            this.aboutStatsScoresReaderToolStripMenuItem.Text = "About Stats Scores Reader...";
            this.aboutStatsScoresReaderToolStripMenuItem.Click += new System.EventHandler(this.aboutStatsScoresReaderToolStripMenuItem_Click);
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1});
            this.statusStrip.Location = new System.Drawing.Point(0, 446);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(464, 22);
            this.statusStrip.SizingGrip = false;
            this.statusStrip.TabIndex = 16;
            this.statusStrip.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.ForeColor = System.Drawing.Color.MediumBlue;
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(0, 17);
            this.toolStripStatusLabel1.Click += new System.EventHandler(this.toolStripStatusLabel1_Click);
            // 
            // checkBoxReadOdds
            // 
            this.checkBoxReadOdds.AutoSize = true;
            this.checkBoxReadOdds.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBoxReadOdds.Location = new System.Drawing.Point(33, 245);
            this.checkBoxReadOdds.Name = "checkBoxReadOdds";
            this.checkBoxReadOdds.Size = new System.Drawing.Size(97, 20);
            this.checkBoxReadOdds.TabIndex = 13;
            this.checkBoxReadOdds.Text = "Read Odds";
            this.checkBoxReadOdds.UseVisualStyleBackColor = true;
            this.checkBoxReadOdds.CheckedChanged += new System.EventHandler(this.checkBoxReadOdds_CheckedChanged);
            // 
            // FormMain
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(464, 468);
            this.Controls.Add(this.panelLoading);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.pictureBoxStatsStatus);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.pictureBoxDBStatus);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.menuStrip1);
            this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.MaximizeBox = false;
            this.Name = "FormMain";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Stats Scores Reader";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormMain_FormClosed);
            this.Load += new System.EventHandler(this.FormMain_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxDBStatus)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.tabPageFeeds.ResumeLayout(false);
            this.tabPageFeeds.PerformLayout();
            this.tabPageDatabase.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMySQLPort)).EndInit();
            this.tabPageStats.ResumeLayout(false);
            this.tabPageStats.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.tabPageSetup.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panelLoading.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxStatsStatus)).EndInit();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button buttonStartDatafeed;
        private System.Windows.Forms.ImageList imageListStatus;
        private System.Windows.Forms.PictureBox pictureBoxDBStatus;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tabPageFeeds;
        private System.Windows.Forms.Panel panelLoading;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.TabPage tabPageDatabase;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Button buttonTestDBConnect;
        private System.Windows.Forms.TextBox textBoxMysqlDatabase;
        private System.Windows.Forms.Label label8;
        public System.Windows.Forms.TextBox textBoxMysqlPassword;
        public System.Windows.Forms.TextBox textBoxMysqlUserid;
        private System.Windows.Forms.TextBox textBoxMysqlServer;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TabPage tabPageSetup;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.DateTimePicker dateTimeExpiry;
        private System.Windows.Forms.TabPage tabPageStats;
        private System.Windows.Forms.GroupBox groupBox2;
        public System.Windows.Forms.TextBox textBoxPort;
        public System.Windows.Forms.TextBox textBoxPassword;
        public System.Windows.Forms.TextBox textBoxUserid;
        private System.Windows.Forms.TextBox textBoxDataFeedServer;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label LABEL_PORT;
        private System.Windows.Forms.Label label9;
        private System.ComponentModel.BackgroundWorker bgWorkerLoading;
        private System.Windows.Forms.Button buttonTestStatsConnect;
        private System.Windows.Forms.PictureBox pictureBoxStatsStatus;
        private System.Windows.Forms.Label label12;
        private System.ComponentModel.BackgroundWorker bgWorkerReadFeed;
        private System.Windows.Forms.TextBox textBoxStatus;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Timer timerHeartbeat;
        private System.Windows.Forms.Timer timerStartDatafeed;
        private System.Windows.Forms.DateTimePicker dateTimeOnair;
        private System.Windows.Forms.Timer timerDaily;
        private System.Windows.Forms.Timer timerRestartDatafeed;
        private System.Windows.Forms.CheckBox checkBoxStartOnLaunch;
        private System.Windows.Forms.CheckBox checkBoxOnairTimeEnabled;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem readTodaysLogToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clearTodaysLogToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem contactElrofenLakeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem reportABugToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewReleaseNotesToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem aboutStatsScoresReaderToolStripMenuItem;
        private System.Windows.Forms.Button buttonURL;
        private System.Windows.Forms.NumericUpDown numericUpDownMySQLPort;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TextBox textBoxFlowURL;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.ComboBox comboBoxContentGroup;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.ToolStripMenuItem checkForUpdatesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openLogsDirectoryToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemVerboseLogging;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.DateTimePicker dateTimeOnairSpecial;
        private System.Windows.Forms.CheckBox checkBoxReadOdds;
        private System.Windows.Forms.Label label11;
    }
}
