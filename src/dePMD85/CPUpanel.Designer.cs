namespace dePMD85 {
    partial class CPUpanel {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.hexBoxBC = new System.Windows.Forms.TextBox();
            this.hexBoxDE = new System.Windows.Forms.TextBox();
            this.hexBoxHL = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.hexBoxSP = new System.Windows.Forms.TextBox();
            this.hexBoxPC = new System.Windows.Forms.TextBox();
            this.buttonBC = new System.Windows.Forms.Button();
            this.buttonDE = new System.Windows.Forms.Button();
            this.buttonHL = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.hexBoxA = new System.Windows.Forms.TextBox();
            this.labelBC = new System.Windows.Forms.Label();
            this.labelA = new System.Windows.Forms.Label();
            this.labelPSW = new System.Windows.Forms.Label();
            this.labelDE = new System.Windows.Forms.Label();
            this.labelHL = new System.Windows.Forms.Label();
            this.labelElapsed = new System.Windows.Forms.Label();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.label7 = new System.Windows.Forms.Label();
            this.heAddressBox = new System.Windows.Forms.TextBox();
            this.buttonJump = new System.Windows.Forms.Button();
            this.labelIF = new System.Windows.Forms.Label();
            this.heWriteBP = new System.Windows.Forms.TextBox();
            this.lbAsm = new LabelNoFlick();
            this.lbStack = new LabelNoFlick();
            this.hexEditor = new HexEditor();
            this.coloredScrollBar = new DevX85.ColoredScrollbar.ColoredScrollBar();
            this.SuspendLayout();
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Consolas", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label2.ForeColor = System.Drawing.Color.Silver;
            this.label2.Location = new System.Drawing.Point(10, 314);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(24, 18);
            this.label2.TabIndex = 0;
            this.label2.Text = "DE";
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Consolas", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label1.ForeColor = System.Drawing.Color.Silver;
            this.label1.Location = new System.Drawing.Point(10, 296);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(24, 18);
            this.label1.TabIndex = 0;
            this.label1.Text = "BC";
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Consolas", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label4.ForeColor = System.Drawing.Color.Silver;
            this.label4.Location = new System.Drawing.Point(10, 332);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(24, 18);
            this.label4.TabIndex = 0;
            this.label4.Text = "HL";
            // 
            // hexBoxBC
            // 
            this.hexBoxBC.AcceptsReturn = true;
            this.hexBoxBC.BackColor = System.Drawing.Color.FromArgb(30, 30, 30);
            this.hexBoxBC.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.hexBoxBC.CausesValidation = false;
            this.hexBoxBC.Font = new System.Drawing.Font("Consolas", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.hexBoxBC.ForeColor = System.Drawing.Color.LightSalmon;
            this.hexBoxBC.Location = new System.Drawing.Point(37, 296);
            this.hexBoxBC.Margin = new System.Windows.Forms.Padding(0);
            this.hexBoxBC.MaxLength = 5;
            this.hexBoxBC.Name = "hexBoxBC";
            this.hexBoxBC.Size = new System.Drawing.Size(49, 18);
            this.hexBoxBC.TabIndex = 2;
            this.hexBoxBC.TabStop = false;
            this.hexBoxBC.Text = "#1234";
            this.hexBoxBC.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.hexBox_KeyPress);
            this.hexBoxBC.Leave += new System.EventHandler(this.hexBox_Leave);
            // 
            // hexBoxDE
            // 
            this.hexBoxDE.BackColor = System.Drawing.Color.FromArgb(30, 30, 30);
            this.hexBoxDE.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.hexBoxDE.CausesValidation = false;
            this.hexBoxDE.Font = new System.Drawing.Font("Consolas", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.hexBoxDE.ForeColor = System.Drawing.Color.LightSalmon;
            this.hexBoxDE.Location = new System.Drawing.Point(37, 314);
            this.hexBoxDE.Margin = new System.Windows.Forms.Padding(0);
            this.hexBoxDE.MaxLength = 5;
            this.hexBoxDE.Name = "hexBoxDE";
            this.hexBoxDE.Size = new System.Drawing.Size(49, 18);
            this.hexBoxDE.TabIndex = 2;
            this.hexBoxDE.TabStop = false;
            this.hexBoxDE.Text = "#1234";
            this.hexBoxDE.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.hexBox_KeyPress);
            this.hexBoxDE.Leave += new System.EventHandler(this.hexBox_Leave);
            // 
            // hexBoxHL
            // 
            this.hexBoxHL.BackColor = System.Drawing.Color.FromArgb(30, 30, 30);
            this.hexBoxHL.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.hexBoxHL.CausesValidation = false;
            this.hexBoxHL.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.hexBoxHL.Font = new System.Drawing.Font("Consolas", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.hexBoxHL.ForeColor = System.Drawing.Color.LightSalmon;
            this.hexBoxHL.Location = new System.Drawing.Point(37, 332);
            this.hexBoxHL.Margin = new System.Windows.Forms.Padding(0);
            this.hexBoxHL.MaxLength = 5;
            this.hexBoxHL.Name = "hexBoxHL";
            this.hexBoxHL.Size = new System.Drawing.Size(49, 18);
            this.hexBoxHL.TabIndex = 2;
            this.hexBoxHL.TabStop = false;
            this.hexBoxHL.Text = "#1234";
            this.hexBoxHL.WordWrap = false;
            this.hexBoxHL.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.hexBox_KeyPress);
            this.hexBoxHL.Leave += new System.EventHandler(this.hexBox_Leave);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Consolas", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label5.ForeColor = System.Drawing.Color.Silver;
            this.label5.Location = new System.Drawing.Point(10, 6);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(24, 17);
            this.label5.TabIndex = 0;
            this.label5.Text = "PC";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Consolas", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label6.ForeColor = System.Drawing.Color.Silver;
            this.label6.Location = new System.Drawing.Point(287, 6);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(48, 17);
            this.label6.TabIndex = 0;
            this.label6.Text = "Stack";
            // 
            // hexBoxSP
            // 
            this.hexBoxSP.BackColor = System.Drawing.Color.FromArgb(30, 30, 30);
            this.hexBoxSP.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.hexBoxSP.CausesValidation = false;
            this.hexBoxSP.Font = new System.Drawing.Font("Consolas", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.hexBoxSP.ForeColor = System.Drawing.Color.LightSalmon;
            this.hexBoxSP.Location = new System.Drawing.Point(354, 5);
            this.hexBoxSP.Margin = new System.Windows.Forms.Padding(0);
            this.hexBoxSP.MaxLength = 5;
            this.hexBoxSP.Name = "hexBoxSP";
            this.hexBoxSP.Size = new System.Drawing.Size(53, 18);
            this.hexBoxSP.TabIndex = 2;
            this.hexBoxSP.TabStop = false;
            this.hexBoxSP.Text = "#1234";
            this.hexBoxSP.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.hexBox_KeyPress);
            this.hexBoxSP.Leave += new System.EventHandler(this.hexBox_Leave);
            // 
            // hexBoxPC
            // 
            this.hexBoxPC.BackColor = System.Drawing.Color.FromArgb(30, 30, 30);
            this.hexBoxPC.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.hexBoxPC.CausesValidation = false;
            this.hexBoxPC.Font = new System.Drawing.Font("Consolas", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.hexBoxPC.ForeColor = System.Drawing.Color.LightSalmon;
            this.hexBoxPC.Location = new System.Drawing.Point(33, 6);
            this.hexBoxPC.Margin = new System.Windows.Forms.Padding(0);
            this.hexBoxPC.MaxLength = 5;
            this.hexBoxPC.Name = "hexBoxPC";
            this.hexBoxPC.Size = new System.Drawing.Size(48, 18);
            this.hexBoxPC.TabIndex = 2;
            this.hexBoxPC.TabStop = false;
            this.hexBoxPC.Text = "#1234";
            this.hexBoxPC.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.hexBox_KeyPress);
            this.hexBoxPC.Leave += new System.EventHandler(this.hexBox_Leave);
            // 
            // buttonBC
            // 
            this.buttonBC.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonBC.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.buttonBC.ForeColor = System.Drawing.Color.LightSalmon;
            this.buttonBC.Location = new System.Drawing.Point(190, 359);
            this.buttonBC.Margin = new System.Windows.Forms.Padding(0);
            this.buttonBC.Name = "buttonBC";
            this.buttonBC.Size = new System.Drawing.Size(38, 22);
            this.buttonBC.TabIndex = 6;
            this.buttonBC.TabStop = false;
            this.buttonBC.Text = "BC";
            this.buttonBC.UseVisualStyleBackColor = true;
            this.buttonBC.Click += new System.EventHandler(this.buttonBC_Click);
            // 
            // buttonDE
            // 
            this.buttonDE.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonDE.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.buttonDE.ForeColor = System.Drawing.Color.LightSalmon;
            this.buttonDE.Location = new System.Drawing.Point(228, 359);
            this.buttonDE.Margin = new System.Windows.Forms.Padding(0);
            this.buttonDE.Name = "buttonDE";
            this.buttonDE.Size = new System.Drawing.Size(38, 22);
            this.buttonDE.TabIndex = 6;
            this.buttonDE.TabStop = false;
            this.buttonDE.Text = "DE";
            this.buttonDE.UseVisualStyleBackColor = true;
            this.buttonDE.Click += new System.EventHandler(this.buttonDE_Click);
            // 
            // buttonHL
            // 
            this.buttonHL.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonHL.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.buttonHL.ForeColor = System.Drawing.Color.LightSalmon;
            this.buttonHL.Location = new System.Drawing.Point(266, 359);
            this.buttonHL.Margin = new System.Windows.Forms.Padding(0);
            this.buttonHL.Name = "buttonHL";
            this.buttonHL.Size = new System.Drawing.Size(38, 22);
            this.buttonHL.TabIndex = 6;
            this.buttonHL.TabStop = false;
            this.buttonHL.Text = "HL";
            this.buttonHL.UseVisualStyleBackColor = true;
            this.buttonHL.Click += new System.EventHandler(this.buttonHL_Click);
            // 
            // button4
            // 
            this.button4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button4.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.button4.ForeColor = System.Drawing.Color.LightSalmon;
            this.button4.Location = new System.Drawing.Point(304, 359);
            this.button4.Margin = new System.Windows.Forms.Padding(0);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(38, 22);
            this.button4.TabIndex = 6;
            this.button4.TabStop = false;
            this.button4.Text = "SP";
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new System.EventHandler(this.buttonSP_Click);
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Consolas", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label3.ForeColor = System.Drawing.Color.Silver;
            this.label3.Location = new System.Drawing.Point(10, 278);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(24, 18);
            this.label3.TabIndex = 0;
            this.label3.Text = " A";
            // 
            // hexBoxA
            // 
            this.hexBoxA.BackColor = System.Drawing.Color.FromArgb(30, 30, 30);
            this.hexBoxA.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.hexBoxA.CausesValidation = false;
            this.hexBoxA.Font = new System.Drawing.Font("Consolas", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.hexBoxA.ForeColor = System.Drawing.Color.LightSalmon;
            this.hexBoxA.Location = new System.Drawing.Point(37, 278);
            this.hexBoxA.Margin = new System.Windows.Forms.Padding(0);
            this.hexBoxA.MaxLength = 3;
            this.hexBoxA.Name = "hexBoxA";
            this.hexBoxA.Size = new System.Drawing.Size(50, 18);
            this.hexBoxA.TabIndex = 2;
            this.hexBoxA.TabStop = false;
            this.hexBoxA.Text = "#12";
            this.hexBoxA.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.hexBox_KeyPress);
            this.hexBoxA.Leave += new System.EventHandler(this.hexBox_Leave);
            // 
            // labelBC
            // 
            this.labelBC.BackColor = System.Drawing.Color.FromArgb(30, 30, 30);
            this.labelBC.Font = new System.Drawing.Font("Consolas", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.labelBC.Location = new System.Drawing.Point(86, 296);
            this.labelBC.Name = "labelBC";
            this.labelBC.Size = new System.Drawing.Size(272, 18);
            this.labelBC.TabIndex = 7;
            this.labelBC.Text = "'.A'→ 00 12 34 56 78 90 AA .ACeFx";
            this.labelBC.MouseDown += new System.Windows.Forms.MouseEventHandler(this.label_MouseDown);
            // 
            // labelA
            // 
            this.labelA.BackColor = System.Drawing.Color.FromArgb(30, 30, 30);
            this.labelA.Font = new System.Drawing.Font("Consolas", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.labelA.Location = new System.Drawing.Point(86, 278);
            this.labelA.Name = "labelA";
            this.labelA.Size = new System.Drawing.Size(44, 18);
            this.labelA.TabIndex = 7;
            this.labelA.Text = "'A'";
            // 
            // labelPSW
            // 
            this.labelPSW.BackColor = System.Drawing.Color.FromArgb(30, 30, 30);
            this.labelPSW.Font = new System.Drawing.Font("Consolas", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.labelPSW.Location = new System.Drawing.Point(129, 278);
            this.labelPSW.Name = "labelPSW";
            this.labelPSW.Size = new System.Drawing.Size(206, 18);
            this.labelPSW.TabIndex = 7;
            this.labelPSW.Text = "S  Z  0  A  0  P  1  C";
            this.labelPSW.Paint += new System.Windows.Forms.PaintEventHandler(this.labelPSW_Paint);
            this.labelPSW.MouseDown += new System.Windows.Forms.MouseEventHandler(this.labelPSW_MouseDown);
            // 
            // labelDE
            // 
            this.labelDE.BackColor = System.Drawing.Color.FromArgb(30, 30, 30);
            this.labelDE.Font = new System.Drawing.Font("Consolas", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.labelDE.Location = new System.Drawing.Point(86, 314);
            this.labelDE.Name = "labelDE";
            this.labelDE.Size = new System.Drawing.Size(272, 18);
            this.labelDE.TabIndex = 7;
            this.labelDE.Text = "'.A'→ 00 12 34 56 78 90 AA .ACeFx";
            this.labelDE.MouseDown += new System.Windows.Forms.MouseEventHandler(this.label_MouseDown);
            // 
            // labelHL
            // 
            this.labelHL.BackColor = System.Drawing.Color.FromArgb(30, 30, 30);
            this.labelHL.Font = new System.Drawing.Font("Consolas", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.labelHL.Location = new System.Drawing.Point(86, 332);
            this.labelHL.Name = "labelHL";
            this.labelHL.Size = new System.Drawing.Size(272, 18);
            this.labelHL.TabIndex = 7;
            this.labelHL.Text = "'.A'→ 00 12 34 56 78 90 AA .ACeFx";
            this.labelHL.MouseDown += new System.Windows.Forms.MouseEventHandler(this.label_MouseDown);
            // 
            // labelElapsed
            // 
            this.labelElapsed.AutoSize = true;
            this.labelElapsed.BackColor = System.Drawing.Color.FromArgb(30, 30, 30);
            this.labelElapsed.Font = new System.Drawing.Font("Consolas", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.labelElapsed.ForeColor = System.Drawing.Color.White;
            this.labelElapsed.Location = new System.Drawing.Point(10, 675);
            this.labelElapsed.Name = "labelElapsed";
            this.labelElapsed.Size = new System.Drawing.Size(144, 17);
            this.labelElapsed.TabIndex = 7;
            this.labelElapsed.Text = "ΔT: 1234 (14,3us)";
            this.labelElapsed.Click += new System.EventHandler(this.labelTotalT_Click);
            // 
            // label7
            // 
            this.label7.Font = new System.Drawing.Font("Consolas", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label7.ForeColor = System.Drawing.Color.Silver;
            this.label7.Location = new System.Drawing.Point(79, 362);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(40, 18);
            this.label7.TabIndex = 0;
            this.label7.Text = "WBP:";
            this.toolTip.SetToolTip(this.label7, "Klinutím se aktivuje zápisový breakpoint na zvolené adrese");
            this.label7.MouseDown += new System.Windows.Forms.MouseEventHandler(this.label7_MouseDown);
            // 
            // heAddressBox
            // 
            this.heAddressBox.BackColor = System.Drawing.Color.FromArgb(30, 30, 30);
            this.heAddressBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.heAddressBox.CausesValidation = false;
            this.heAddressBox.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.heAddressBox.Font = new System.Drawing.Font("Consolas", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.heAddressBox.ForeColor = System.Drawing.Color.LightSalmon;
            this.heAddressBox.Location = new System.Drawing.Point(9, 362);
            this.heAddressBox.Margin = new System.Windows.Forms.Padding(0);
            this.heAddressBox.MaxLength = 5;
            this.heAddressBox.Name = "heAddressBox";
            this.heAddressBox.Size = new System.Drawing.Size(48, 18);
            this.heAddressBox.TabIndex = 2;
            this.heAddressBox.TabStop = false;
            this.heAddressBox.Text = "#0000";
            this.heAddressBox.WordWrap = false;
            this.heAddressBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.hexBox_KeyPress);
            this.heAddressBox.Leave += new System.EventHandler(this.hexBox_Leave);
            // 
            // buttonJump
            // 
            this.buttonJump.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonJump.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.buttonJump.ForeColor = System.Drawing.Color.LightSalmon;
            this.buttonJump.Location = new System.Drawing.Point(342, 359);
            this.buttonJump.Margin = new System.Windows.Forms.Padding(0);
            this.buttonJump.Name = "buttonJump";
            this.buttonJump.Size = new System.Drawing.Size(67, 22);
            this.buttonJump.TabIndex = 6;
            this.buttonJump.TabStop = false;
            this.buttonJump.Text = "#0000";
            this.buttonJump.UseVisualStyleBackColor = true;
            this.buttonJump.Click += new System.EventHandler(this.buttonJump_Click);
            // 
            // labelIF
            // 
            this.labelIF.BackColor = System.Drawing.Color.FromArgb(30, 30, 30);
            this.labelIF.Font = new System.Drawing.Font("Consolas", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.labelIF.Location = new System.Drawing.Point(334, 278);
            this.labelIF.Name = "labelIF";
            this.labelIF.Size = new System.Drawing.Size(24, 18);
            this.labelIF.TabIndex = 7;
            this.labelIF.Text = "DI";
            this.labelIF.Click += new System.EventHandler(this.labelIF_Click);
            // 
            // heWriteBP
            // 
            this.heWriteBP.BackColor = System.Drawing.Color.FromArgb(30, 30, 30);
            this.heWriteBP.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.heWriteBP.CausesValidation = false;
            this.heWriteBP.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.heWriteBP.Enabled = false;
            this.heWriteBP.Font = new System.Drawing.Font("Consolas", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.heWriteBP.ForeColor = System.Drawing.Color.LightSalmon;
            this.heWriteBP.Location = new System.Drawing.Point(122, 362);
            this.heWriteBP.Margin = new System.Windows.Forms.Padding(0);
            this.heWriteBP.MaxLength = 5;
            this.heWriteBP.Name = "heWriteBP";
            this.heWriteBP.Size = new System.Drawing.Size(48, 18);
            this.heWriteBP.TabIndex = 2;
            this.heWriteBP.TabStop = false;
            this.heWriteBP.Text = "#0000";
            this.heWriteBP.WordWrap = false;
            this.heWriteBP.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.hexBox_KeyPress);
            this.heWriteBP.Leave += new System.EventHandler(this.hexBox_Leave);
            // 
            // lbAsm
            // 
            this.lbAsm.BackColor = System.Drawing.Color.FromArgb(30, 30, 30);
            this.lbAsm.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lbAsm.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.lbAsm.Font = new System.Drawing.Font("Consolas", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lbAsm.ForeColor = System.Drawing.Color.LightSalmon;
            this.lbAsm.FormattingEnabled = true;
            this.lbAsm.ItemHeight = 19;
            this.lbAsm.Location = new System.Drawing.Point(9, 24);
            this.lbAsm.Name = "lbAsm";
            this.lbAsm.Size = new System.Drawing.Size(275, 247);
            this.lbAsm.TabIndex = 11;
            this.lbAsm.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.lbAsm_DrawItem);
            this.lbAsm.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lbAsm_MouseDoubleClick);
            // 
            // lbStack
            // 
            this.lbStack.BackColor = System.Drawing.Color.FromArgb(30, 30, 30);
            this.lbStack.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lbStack.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.lbStack.Font = new System.Drawing.Font("Consolas", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lbStack.ForeColor = System.Drawing.Color.LightSalmon;
            this.lbStack.FormattingEnabled = true;
            this.lbStack.ItemHeight = 19;
            this.lbStack.Location = new System.Drawing.Point(290, 24);
            this.lbStack.Name = "lbStack";
            this.lbStack.Size = new System.Drawing.Size(117, 247);
            this.lbStack.TabIndex = 10;
            this.lbStack.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.lbStack_DrawItem);
            this.lbStack.MouseLeave += new System.EventHandler(this.lbStack_MouseLeave);
            this.lbStack.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lbStack_MouseMove);
            // 
            // hexEditor
            // 
            this.hexEditor.BackColor = System.Drawing.Color.FromArgb(30, 30, 30);
            this.hexEditor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.hexEditor.CursorColor = System.Drawing.Color.MediumBlue;
            this.hexEditor.debugger = null;
            this.hexEditor.Font = new System.Drawing.Font("Consolas", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.hexEditor.ForeColor = System.Drawing.Color.DarkSalmon;
            this.hexEditor.Location = new System.Drawing.Point(9, 380);
            this.hexEditor.Margin = new System.Windows.Forms.Padding(4);
            this.hexEditor.Name = "hexEditor";
            this.hexEditor.Ram = null;
            this.hexEditor.RomColor = System.Drawing.Color.DarkGray;
            this.hexEditor.RowColor = System.Drawing.Color.DarkRed;
            this.hexEditor.Size = new System.Drawing.Size(401, 291);
            this.hexEditor.TabIndex = 0;
            this.hexEditor.AddressChanged += new HexEditor.AddressChangedHandler(this.hexEditor_AddressChanged);
            this.hexEditor.MemoryChanged += new HexEditor.MemoryChangedHandler(this.hexEditor_MemoryChanged);
            // 
            // coloredScrollBar
            // 
            this.coloredScrollBar.ActiveColor = System.Drawing.Color.FromArgb(176, 203, 241);
            this.coloredScrollBar.Location = new System.Drawing.Point(391, 382);
            this.coloredScrollBar.Maximum = 512;
            this.coloredScrollBar.Name = "coloredScrollBar";
            this.coloredScrollBar.PageSize = 16;
            this.coloredScrollBar.Size = new System.Drawing.Size(17, 287);
            this.coloredScrollBar.SmallChanges = 1;
            this.coloredScrollBar.TabIndex = 12;
            this.coloredScrollBar.Value = 0;
            this.coloredScrollBar.Vertical = true;
            this.coloredScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.coloredScrollBar_Scroll);
            // 
            // CPUpanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(49, 49, 49);
            this.Controls.Add(this.coloredScrollBar);
            this.Controls.Add(this.lbAsm);
            this.Controls.Add(this.lbStack);
            this.Controls.Add(this.labelA);
            this.Controls.Add(this.labelIF);
            this.Controls.Add(this.labelPSW);
            this.Controls.Add(this.labelElapsed);
            this.Controls.Add(this.labelHL);
            this.Controls.Add(this.labelDE);
            this.Controls.Add(this.labelBC);
            this.Controls.Add(this.buttonJump);
            this.Controls.Add(this.button4);
            this.Controls.Add(this.buttonHL);
            this.Controls.Add(this.buttonDE);
            this.Controls.Add(this.buttonBC);
            this.Controls.Add(this.hexEditor);
            this.Controls.Add(this.hexBoxPC);
            this.Controls.Add(this.hexBoxSP);
            this.Controls.Add(this.heWriteBP);
            this.Controls.Add(this.heAddressBox);
            this.Controls.Add(this.hexBoxHL);
            this.Controls.Add(this.hexBoxDE);
            this.Controls.Add(this.hexBoxA);
            this.Controls.Add(this.hexBoxBC);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label2);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.ForeColor = System.Drawing.Color.DarkGray;
            this.Name = "CPUpanel";
            this.Size = new System.Drawing.Size(419, 716);
            this.Load += new System.EventHandler(this.CPUpanel_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox hexBoxBC;
        private System.Windows.Forms.TextBox hexBoxDE;
        private System.Windows.Forms.TextBox hexBoxHL;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox hexBoxSP;
        private System.Windows.Forms.TextBox hexBoxPC;
        private HexEditor hexEditor;
        private System.Windows.Forms.Button buttonBC;
        private System.Windows.Forms.Button buttonDE;
        private System.Windows.Forms.Button buttonHL;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox hexBoxA;
        private System.Windows.Forms.Label labelBC;
        private System.Windows.Forms.Label labelA;
        private System.Windows.Forms.Label labelPSW;
        private System.Windows.Forms.Label labelDE;
        private System.Windows.Forms.Label labelHL;
        private System.Windows.Forms.Label labelElapsed;
        private LabelNoFlick lbStack;
        private LabelNoFlick lbAsm;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.TextBox heAddressBox;
        private System.Windows.Forms.Button buttonJump;
        private System.Windows.Forms.Label labelIF;
        private System.Windows.Forms.Label label7;
        public System.Windows.Forms.TextBox heWriteBP;
        private DevX85.ColoredScrollbar.ColoredScrollBar coloredScrollBar;
    }
}
