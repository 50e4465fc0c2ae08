namespace SelloutBits
{
    partial class FrmSettings : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components != null)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmSettings));
            this.Panel1 = new System.Windows.Forms.Panel();
            this.DeleteBtn = new System.Windows.Forms.Button();
            this.AddBtn = new System.Windows.Forms.Button();
            this.ExcludedLB = new System.Windows.Forms.ListBox();
            this.EmoteOnlyMinimumBitsNUD = new System.Windows.Forms.NumericUpDown();
            this.Label5 = new System.Windows.Forms.Label();
            this.EmoteOnlyLengthNUD = new System.Windows.Forms.NumericUpDown();
            this.Label4 = new System.Windows.Forms.Label();
            this.EmoteOnlyChatMessageTxt = new System.Windows.Forms.TextBox();
            this.Label3 = new System.Windows.Forms.Label();
            this.EmoteChanceSubsCB = new System.Windows.Forms.CheckBox();
            this.EmoteChanceYNUD = new System.Windows.Forms.NumericUpDown();
            this.Label2 = new System.Windows.Forms.Label();
            this.EmoteChanceXNUD = new System.Windows.Forms.NumericUpDown();
            this.Label1 = new System.Windows.Forms.Label();
            this.EmoteOnlyCB = new System.Windows.Forms.CheckBox();
            this.Label15 = new System.Windows.Forms.Label();
            this.Panel3 = new System.Windows.Forms.Panel();
            this.SubRewardGiftedRecipientRB = new System.Windows.Forms.RadioButton();
            this.SubRewardGiftedGifterRB = new System.Windows.Forms.RadioButton();
            this.Label14 = new System.Windows.Forms.Label();
            this.T3GiftSubNUD = new System.Windows.Forms.NumericUpDown();
            this.Label10 = new System.Windows.Forms.Label();
            this.T2GiftSubNUD = new System.Windows.Forms.NumericUpDown();
            this.Label11 = new System.Windows.Forms.Label();
            this.T1GiftSubNUD = new System.Windows.Forms.NumericUpDown();
            this.Label8 = new System.Windows.Forms.Label();
            this.T3SubNUD = new System.Windows.Forms.NumericUpDown();
            this.Label9 = new System.Windows.Forms.Label();
            this.T2SubNUD = new System.Windows.Forms.NumericUpDown();
            this.Label7 = new System.Windows.Forms.Label();
            this.T1SubNUD = new System.Windows.Forms.NumericUpDown();
            this.Label6 = new System.Windows.Forms.Label();
            this.VIPForSubCB = new System.Windows.Forms.CheckBox();
            this.Panel2 = new System.Windows.Forms.Panel();
            this.SubRewardTimeoutRB = new System.Windows.Forms.RadioButton();
            this.SubRewardVIPRB = new System.Windows.Forms.RadioButton();
            this.InfoTT = new System.Windows.Forms.ToolTip(this.components);
            this.CommunityVIPCB = new System.Windows.Forms.CheckBox();
            this.CommunityVIPMaxNUD = new System.Windows.Forms.NumericUpDown();
            this.CommunityVIPSendMessageCB = new System.Windows.Forms.CheckBox();
            this.TimeoutImmunityCB = new System.Windows.Forms.CheckBox();
            this.TimeoutImmunityCommandTxt = new System.Windows.Forms.TextBox();
            this.TimeoutImmunityGiftingCB = new System.Windows.Forms.CheckBox();
            this.TimeoutImmunitySendPurchaseMessageCB = new System.Windows.Forms.CheckBox();
            this.TimeoutImmunitySendUpdateMessageCB = new System.Windows.Forms.CheckBox();
            this.TimeoutUsernameTxt = new System.Windows.Forms.TextBox();
            this.TimeoutBtn = new System.Windows.Forms.Button();
            this.TimeoutLengthNUD = new System.Windows.Forms.NumericUpDown();
            this.VIPLengthNUD = new System.Windows.Forms.NumericUpDown();
            this.VIPBtn = new System.Windows.Forms.Button();
            this.VIPUsernameTxt = new System.Windows.Forms.TextBox();
            this.Label12 = new System.Windows.Forms.Label();
            this.Label13 = new System.Windows.Forms.Label();
            this.TabControl1 = new System.Windows.Forms.TabControl();
            this.TabPage1 = new System.Windows.Forms.TabPage();
            this.Label18 = new System.Windows.Forms.Label();
            this.Label17 = new System.Windows.Forms.Label();
            this.Label16 = new System.Windows.Forms.Label();
            this.TabPage2 = new System.Windows.Forms.TabPage();
            this.Label21 = new System.Windows.Forms.Label();
            this.Label19 = new System.Windows.Forms.Label();
            this.Label20 = new System.Windows.Forms.Label();
            this.TabControl2 = new System.Windows.Forms.TabControl();
            this.ExcludedUsersTP = new System.Windows.Forms.TabPage();
            this.EmoteOnlyTP = new System.Windows.Forms.TabPage();
            this.SubRewardsTP = new System.Windows.Forms.TabPage();
            this.CommunityVIPTP = new System.Windows.Forms.TabPage();
            this.TimeoutImmunityTP = new System.Windows.Forms.TabPage();
            this.ManualActionsTP = new System.Windows.Forms.TabPage();
            this.StreamStatsTP = new System.Windows.Forms.TabPage();
            this.StatsPB = new System.Windows.Forms.ProgressBar();
            this.GatherStatsBtn = new System.Windows.Forms.Button();
            this.StatsDGV = new System.Windows.Forms.DataGridView();
            this.StatColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CountColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PercentageColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.StatsCMS = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.CopyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.EmoteOnlyMinimumBitsNUD).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.EmoteOnlyLengthNUD).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.EmoteChanceYNUD).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.EmoteChanceXNUD).BeginInit();
            this.Panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.T3GiftSubNUD).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.T2GiftSubNUD).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.T1GiftSubNUD).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.T3SubNUD).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.T2SubNUD).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.T1SubNUD).BeginInit();
            this.Panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.CommunityVIPMaxNUD).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.TimeoutLengthNUD).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.VIPLengthNUD).BeginInit();
            this.TabControl1.SuspendLayout();
            this.TabPage1.SuspendLayout();
            this.TabPage2.SuspendLayout();
            this.TabControl2.SuspendLayout();
            this.ExcludedUsersTP.SuspendLayout();
            this.EmoteOnlyTP.SuspendLayout();
            this.SubRewardsTP.SuspendLayout();
            this.CommunityVIPTP.SuspendLayout();
            this.TimeoutImmunityTP.SuspendLayout();
            this.ManualActionsTP.SuspendLayout();
            this.StreamStatsTP.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.StatsDGV).BeginInit();
            this.StatsCMS.SuspendLayout();
            this.SuspendLayout();
            // 
            // Panel1
            // 
            this.Panel1.Controls.Add(this.DeleteBtn);
            this.Panel1.Controls.Add(this.AddBtn);
            this.Panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.Panel1.Location = new System.Drawing.Point(3, 334);
            this.Panel1.Name = "Panel1";
            this.Panel1.Size = new System.Drawing.Size(339, 39);
            this.Panel1.TabIndex = 0;
            // 
            // DeleteBtn
            // 
            this.DeleteBtn.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.DeleteBtn.Location = new System.Drawing.Point(252, 6);
            this.DeleteBtn.Name = "DeleteBtn";
            this.DeleteBtn.Size = new System.Drawing.Size(75, 23);
            this.DeleteBtn.TabIndex = 1;
            this.DeleteBtn.Text = "Delete";
            this.InfoTT.SetToolTip(this.DeleteBtn, "Deletes the selected excluded user");
            this.DeleteBtn.UseVisualStyleBackColor = true;
            this.DeleteBtn.Click += new System.EventHandler(this.DeleteBtn_Click);
            // 
            // AddBtn
            // 
            this.AddBtn.Location = new System.Drawing.Point(12, 6);
            this.AddBtn.Name = "AddBtn";
            this.AddBtn.Size = new System.Drawing.Size(75, 23);
            this.AddBtn.TabIndex = 0;
            this.AddBtn.Text = "Add";
            this.InfoTT.SetToolTip(this.AddBtn, "Add a user who is excluded from both timeouts and VIP");
            this.AddBtn.UseVisualStyleBackColor = true;
            this.AddBtn.Click += new System.EventHandler(this.AddBtn_Click);
            // 
            // ExcludedLB
            // 
            this.ExcludedLB.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ExcludedLB.FormattingEnabled = true;
            this.ExcludedLB.Location = new System.Drawing.Point(3, 3);
            this.ExcludedLB.Name = "ExcludedLB";
            this.ExcludedLB.Size = new System.Drawing.Size(339, 331);
            this.ExcludedLB.TabIndex = 1;
            // 
            // EmoteOnlyMinimumBitsNUD
            // 
            this.EmoteOnlyMinimumBitsNUD.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.EmoteOnlyMinimumBitsNUD.Location = new System.Drawing.Point(6, 186);
            this.EmoteOnlyMinimumBitsNUD.Maximum = new decimal(new int[] { 1000000, 0, 0, 0 });
            this.EmoteOnlyMinimumBitsNUD.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.EmoteOnlyMinimumBitsNUD.Name = "EmoteOnlyMinimumBitsNUD";
            this.EmoteOnlyMinimumBitsNUD.Size = new System.Drawing.Size(320, 20);
            this.EmoteOnlyMinimumBitsNUD.TabIndex = 11;
            this.InfoTT.SetToolTip(this.EmoteOnlyMinimumBitsNUD, "The minimum number of bits in a single message to have a chance at emote only");
            this.EmoteOnlyMinimumBitsNUD.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.EmoteOnlyMinimumBitsNUD.ValueChanged += new System.EventHandler(this.EmoteOnlyMinimumBitsNUD_ValueChanged);
            // 
            // Label5
            // 
            this.Label5.AutoSize = true;
            this.Label5.Location = new System.Drawing.Point(6, 169);
            this.Label5.Name = "Label5";
            this.Label5.Size = new System.Drawing.Size(128, 13);
            this.Label5.TabIndex = 10;
            this.Label5.Text = "Emote Only Minimum Bits:";
            // 
            // EmoteOnlyLengthNUD
            // 
            this.EmoteOnlyLengthNUD.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.EmoteOnlyLengthNUD.Location = new System.Drawing.Point(6, 146);
            this.EmoteOnlyLengthNUD.Maximum = new decimal(new int[] { 1000000, 0, 0, 0 });
            this.EmoteOnlyLengthNUD.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.EmoteOnlyLengthNUD.Name = "EmoteOnlyLengthNUD";
            this.EmoteOnlyLengthNUD.Size = new System.Drawing.Size(320, 20);
            this.EmoteOnlyLengthNUD.TabIndex = 9;
            this.InfoTT.SetToolTip(this.EmoteOnlyLengthNUD, "The length of time to keep emote only active if triggered");
            this.EmoteOnlyLengthNUD.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.EmoteOnlyLengthNUD.ValueChanged += new System.EventHandler(this.EmoteOnlyLengthNUD_ValueChanged);
            // 
            // Label4
            // 
            this.Label4.AutoSize = true;
            this.Label4.Location = new System.Drawing.Point(6, 129);
            this.Label4.Name = "Label4";
            this.Label4.Size = new System.Drawing.Size(149, 13);
            this.Label4.TabIndex = 8;
            this.Label4.Text = "Emote Only Length (seconds):";
            // 
            // EmoteOnlyChatMessageTxt
            // 
            this.EmoteOnlyChatMessageTxt.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.EmoteOnlyChatMessageTxt.Location = new System.Drawing.Point(6, 106);
            this.EmoteOnlyChatMessageTxt.Name = "EmoteOnlyChatMessageTxt";
            this.EmoteOnlyChatMessageTxt.Size = new System.Drawing.Size(320, 20);
            this.EmoteOnlyChatMessageTxt.TabIndex = 7;
            this.InfoTT.SetToolTip(this.EmoteOnlyChatMessageTxt, "This message will be sent as your use in chat if emote only is triggered");
            this.EmoteOnlyChatMessageTxt.TextChanged += new System.EventHandler(this.EmoteOnlyChatMessageTxt_TextChanged);
            // 
            // Label3
            // 
            this.Label3.AutoSize = true;
            this.Label3.Location = new System.Drawing.Point(6, 89);
            this.Label3.Name = "Label3";
            this.Label3.Size = new System.Drawing.Size(135, 13);
            this.Label3.TabIndex = 6;
            this.Label3.Text = "Emote Only Chat Message:";
            // 
            // EmoteChanceSubsCB
            // 
            this.EmoteChanceSubsCB.AutoSize = true;
            this.EmoteChanceSubsCB.Location = new System.Drawing.Point(6, 69);
            this.EmoteChanceSubsCB.Name = "EmoteChanceSubsCB";
            this.EmoteChanceSubsCB.Size = new System.Drawing.Size(202, 17);
            this.EmoteChanceSubsCB.TabIndex = 5;
            this.EmoteChanceSubsCB.Text = "Emote Only Chance Halved For Subs";
            this.InfoTT.SetToolTip(this.EmoteChanceSubsCB, "If checked, subs have half the rarity of emote only mode");
            this.EmoteChanceSubsCB.UseVisualStyleBackColor = true;
            this.EmoteChanceSubsCB.CheckedChanged += new System.EventHandler(this.EmoteChanceSubsCB_CheckedChanged);
            // 
            // EmoteChanceYNUD
            // 
            this.EmoteChanceYNUD.Location = new System.Drawing.Point(89, 43);
            this.EmoteChanceYNUD.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            this.EmoteChanceYNUD.Minimum = new decimal(new int[] { 2, 0, 0, 0 });
            this.EmoteChanceYNUD.Name = "EmoteChanceYNUD";
            this.EmoteChanceYNUD.Size = new System.Drawing.Size(66, 20);
            this.EmoteChanceYNUD.TabIndex = 4;
            this.InfoTT.SetToolTip(this.EmoteChanceYNUD, "Chance per valid cheer message to trigger emote only mode");
            this.EmoteChanceYNUD.Value = new decimal(new int[] { 2, 0, 0, 0 });
            this.EmoteChanceYNUD.ValueChanged += new System.EventHandler(this.EmoteChanceYNUD_ValueChanged);
            // 
            // Label2
            // 
            this.Label2.AutoSize = true;
            this.Label2.Location = new System.Drawing.Point(73, 45);
            this.Label2.Name = "Label2";
            this.Label2.Size = new System.Drawing.Size(15, 13);
            this.Label2.TabIndex = 3;
            this.Label2.Text = "in";
            // 
            // EmoteChanceXNUD
            // 
            this.EmoteChanceXNUD.Location = new System.Drawing.Point(6, 43);
            this.EmoteChanceXNUD.Maximum = new decimal(new int[] { 99999, 0, 0, 0 });
            this.EmoteChanceXNUD.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.EmoteChanceXNUD.Name = "EmoteChanceXNUD";
            this.EmoteChanceXNUD.Size = new System.Drawing.Size(66, 20);
            this.EmoteChanceXNUD.TabIndex = 2;
            this.InfoTT.SetToolTip(this.EmoteChanceXNUD, "Chance per valid cheer message to trigger emote only mode");
            this.EmoteChanceXNUD.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.EmoteChanceXNUD.ValueChanged += new System.EventHandler(this.EmoteChanceXNUD_ValueChanged);
            // 
            // Label1
            // 
            this.Label1.AutoSize = true;
            this.Label1.Location = new System.Drawing.Point(6, 26);
            this.Label1.Name = "Label1";
            this.Label1.Size = new System.Drawing.Size(47, 13);
            this.Label1.TabIndex = 1;
            this.Label1.Text = "Chance:";
            // 
            // EmoteOnlyCB
            // 
            this.EmoteOnlyCB.AutoSize = true;
            this.EmoteOnlyCB.Location = new System.Drawing.Point(6, 6);
            this.EmoteOnlyCB.Name = "EmoteOnlyCB";
            this.EmoteOnlyCB.Size = new System.Drawing.Size(122, 17);
            this.EmoteOnlyCB.TabIndex = 0;
            this.EmoteOnlyCB.Text = "Emote Only Enabled";
            this.InfoTT.SetToolTip(this.EmoteOnlyCB, "If checked, every cheer above the set minimum bits has a chance to trigger emote only mdoe");
            this.EmoteOnlyCB.UseVisualStyleBackColor = true;
            this.EmoteOnlyCB.CheckedChanged += new System.EventHandler(this.EmoteOnlyCB_CheckedChanged);
            // 
            // Label15
            // 
            this.Label15.AutoSize = true;
            this.Label15.Location = new System.Drawing.Point(6, 309);
            this.Label15.Name = "Label15";
            this.Label15.Size = new System.Drawing.Size(86, 13);
            this.Label15.TabIndex = 26;
            this.Label15.Text = "Gifted Recipient:";
            // 
            // Panel3
            // 
            this.Panel3.Controls.Add(this.SubRewardGiftedRecipientRB);
            this.Panel3.Controls.Add(this.SubRewardGiftedGifterRB);
            this.Panel3.Location = new System.Drawing.Point(9, 326);
            this.Panel3.Name = "Panel3";
            this.Panel3.Size = new System.Drawing.Size(132, 23);
            this.Panel3.TabIndex = 27;
            // 
            // SubRewardGiftedRecipientRB
            // 
            this.SubRewardGiftedRecipientRB.AutoSize = true;
            this.SubRewardGiftedRecipientRB.Location = new System.Drawing.Point(59, 3);
            this.SubRewardGiftedRecipientRB.Name = "SubRewardGiftedRecipientRB";
            this.SubRewardGiftedRecipientRB.Size = new System.Drawing.Size(70, 17);
            this.SubRewardGiftedRecipientRB.TabIndex = 24;
            this.SubRewardGiftedRecipientRB.Text = "Recipient";
            this.InfoTT.SetToolTip(this.SubRewardGiftedRecipientRB, "If checked, the recipient will receive the reward for gifted subs");
            this.SubRewardGiftedRecipientRB.UseVisualStyleBackColor = true;
            this.SubRewardGiftedRecipientRB.CheckedChanged += new System.EventHandler(this.SubRewardGiftedRecipientRB_CheckedChanged);
            // 
            // SubRewardGiftedGifterRB
            // 
            this.SubRewardGiftedGifterRB.AutoSize = true;
            this.SubRewardGiftedGifterRB.Checked = true;
            this.SubRewardGiftedGifterRB.Location = new System.Drawing.Point(3, 3);
            this.SubRewardGiftedGifterRB.Name = "SubRewardGiftedGifterRB";
            this.SubRewardGiftedGifterRB.Size = new System.Drawing.Size(50, 17);
            this.SubRewardGiftedGifterRB.TabIndex = 23;
            this.SubRewardGiftedGifterRB.TabStop = true;
            this.SubRewardGiftedGifterRB.Text = "Gifter";
            this.InfoTT.SetToolTip(this.SubRewardGiftedGifterRB, "If checked, the gifter will receive the reward for gifted subs");
            this.SubRewardGiftedGifterRB.UseVisualStyleBackColor = true;
            this.SubRewardGiftedGifterRB.CheckedChanged += new System.EventHandler(this.SubRewardGiftedGifterRB_CheckedChanged);
            // 
            // Label14
            // 
            this.Label14.AutoSize = true;
            this.Label14.Location = new System.Drawing.Point(6, 266);
            this.Label14.Name = "Label14";
            this.Label14.Size = new System.Drawing.Size(74, 13);
            this.Label14.TabIndex = 22;
            this.Label14.Text = "Reward Type:";
            // 
            // T3GiftSubNUD
            // 
            this.T3GiftSubNUD.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.T3GiftSubNUD.Location = new System.Drawing.Point(6, 243);
            this.T3GiftSubNUD.Maximum = new decimal(new int[] { 1000000, 0, 0, 0 });
            this.T3GiftSubNUD.Name = "T3GiftSubNUD";
            this.T3GiftSubNUD.Size = new System.Drawing.Size(327, 20);
            this.T3GiftSubNUD.TabIndex = 21;
            this.InfoTT.SetToolTip(this.T3GiftSubNUD, "Length of time user gains VIP for gifting a T3 sub. 0 to not grant VIP");
            this.T3GiftSubNUD.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.T3GiftSubNUD.ValueChanged += new System.EventHandler(this.T3GiftSubNUD_ValueChanged);
            // 
            // Label10
            // 
            this.Label10.AutoSize = true;
            this.Label10.Location = new System.Drawing.Point(6, 226);
            this.Label10.Name = "Label10";
            this.Label10.Size = new System.Drawing.Size(162, 13);
            this.Label10.TabIndex = 20;
            this.Label10.Text = "VIP Length for T3 Gift (seconds):";
            // 
            // T2GiftSubNUD
            // 
            this.T2GiftSubNUD.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.T2GiftSubNUD.Location = new System.Drawing.Point(6, 203);
            this.T2GiftSubNUD.Maximum = new decimal(new int[] { 1000000, 0, 0, 0 });
            this.T2GiftSubNUD.Name = "T2GiftSubNUD";
            this.T2GiftSubNUD.Size = new System.Drawing.Size(327, 20);
            this.T2GiftSubNUD.TabIndex = 19;
            this.InfoTT.SetToolTip(this.T2GiftSubNUD, "Length of time user gains VIP for gifting a T2 sub. 0 to not grant VIP");
            this.T2GiftSubNUD.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.T2GiftSubNUD.ValueChanged += new System.EventHandler(this.T2GiftSubNUD_ValueChanged);
            // 
            // Label11
            // 
            this.Label11.AutoSize = true;
            this.Label11.Location = new System.Drawing.Point(6, 186);
            this.Label11.Name = "Label11";
            this.Label11.Size = new System.Drawing.Size(162, 13);
            this.Label11.TabIndex = 18;
            this.Label11.Text = "VIP Length for T2 Gift (seconds):";
            // 
            // T1GiftSubNUD
            // 
            this.T1GiftSubNUD.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.T1GiftSubNUD.Location = new System.Drawing.Point(6, 163);
            this.T1GiftSubNUD.Maximum = new decimal(new int[] { 1000000, 0, 0, 0 });
            this.T1GiftSubNUD.Name = "T1GiftSubNUD";
            this.T1GiftSubNUD.Size = new System.Drawing.Size(327, 20);
            this.T1GiftSubNUD.TabIndex = 17;
            this.InfoTT.SetToolTip(this.T1GiftSubNUD, "Length of time user gains VIP for gifting a T1 sub. 0 to not grant VIP");
            this.T1GiftSubNUD.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.T1GiftSubNUD.ValueChanged += new System.EventHandler(this.T1GiftSubNUD_ValueChanged);
            // 
            // Label8
            // 
            this.Label8.AutoSize = true;
            this.Label8.Location = new System.Drawing.Point(6, 146);
            this.Label8.Name = "Label8";
            this.Label8.Size = new System.Drawing.Size(162, 13);
            this.Label8.TabIndex = 16;
            this.Label8.Text = "VIP Length for T1 Gift (seconds):";
            // 
            // T3SubNUD
            // 
            this.T3SubNUD.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.T3SubNUD.Location = new System.Drawing.Point(6, 123);
            this.T3SubNUD.Maximum = new decimal(new int[] { 1000000, 0, 0, 0 });
            this.T3SubNUD.Name = "T3SubNUD";
            this.T3SubNUD.Size = new System.Drawing.Size(327, 20);
            this.T3SubNUD.TabIndex = 15;
            this.InfoTT.SetToolTip(this.T3SubNUD, "Length of time user gains VIP for a T3 sub. 0 to not grant VIP");
            this.T3SubNUD.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.T3SubNUD.ValueChanged += new System.EventHandler(this.T3SubNUD_ValueChanged);
            // 
            // Label9
            // 
            this.Label9.AutoSize = true;
            this.Label9.Location = new System.Drawing.Point(6, 106);
            this.Label9.Name = "Label9";
            this.Label9.Size = new System.Drawing.Size(143, 13);
            this.Label9.TabIndex = 14;
            this.Label9.Text = "VIP Length for T3 (seconds):";
            // 
            // T2SubNUD
            // 
            this.T2SubNUD.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.T2SubNUD.Location = new System.Drawing.Point(6, 83);
            this.T2SubNUD.Maximum = new decimal(new int[] { 1000000, 0, 0, 0 });
            this.T2SubNUD.Name = "T2SubNUD";
            this.T2SubNUD.Size = new System.Drawing.Size(327, 20);
            this.T2SubNUD.TabIndex = 13;
            this.InfoTT.SetToolTip(this.T2SubNUD, "Length of time user gains VIP for a T2 sub. 0 to not grant VIP");
            this.T2SubNUD.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.T2SubNUD.ValueChanged += new System.EventHandler(this.T2SubNUD_ValueChanged);
            // 
            // Label7
            // 
            this.Label7.AutoSize = true;
            this.Label7.Location = new System.Drawing.Point(6, 66);
            this.Label7.Name = "Label7";
            this.Label7.Size = new System.Drawing.Size(143, 13);
            this.Label7.TabIndex = 12;
            this.Label7.Text = "VIP Length for T2 (seconds):";
            // 
            // T1SubNUD
            // 
            this.T1SubNUD.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.T1SubNUD.Location = new System.Drawing.Point(6, 43);
            this.T1SubNUD.Maximum = new decimal(new int[] { 1000000, 0, 0, 0 });
            this.T1SubNUD.Name = "T1SubNUD";
            this.T1SubNUD.Size = new System.Drawing.Size(327, 20);
            this.T1SubNUD.TabIndex = 11;
            this.InfoTT.SetToolTip(this.T1SubNUD, "Length of time user gains VIP for a T1 sub. 0 to not grant VIP");
            this.T1SubNUD.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.T1SubNUD.ValueChanged += new System.EventHandler(this.T1SubNUD_ValueChanged);
            // 
            // Label6
            // 
            this.Label6.AutoSize = true;
            this.Label6.Location = new System.Drawing.Point(6, 26);
            this.Label6.Name = "Label6";
            this.Label6.Size = new System.Drawing.Size(143, 13);
            this.Label6.TabIndex = 10;
            this.Label6.Text = "VIP Length for T1 (seconds):";
            // 
            // VIPForSubCB
            // 
            this.VIPForSubCB.AutoSize = true;
            this.VIPForSubCB.Location = new System.Drawing.Point(6, 6);
            this.VIPForSubCB.Name = "VIPForSubCB";
            this.VIPForSubCB.Size = new System.Drawing.Size(127, 17);
            this.VIPForSubCB.TabIndex = 1;
            this.VIPForSubCB.Text = "Sub Reward Enabled";
            this.InfoTT.SetToolTip(this.VIPForSubCB, "If checked, any sub or gift sub will grant VIP as set in the below options");
            this.VIPForSubCB.UseVisualStyleBackColor = true;
            this.VIPForSubCB.CheckedChanged += new System.EventHandler(this.VIPForSubCB_CheckedChanged);
            // 
            // Panel2
            // 
            this.Panel2.Controls.Add(this.SubRewardTimeoutRB);
            this.Panel2.Controls.Add(this.SubRewardVIPRB);
            this.Panel2.Location = new System.Drawing.Point(9, 283);
            this.Panel2.Name = "Panel2";
            this.Panel2.Size = new System.Drawing.Size(117, 23);
            this.Panel2.TabIndex = 25;
            // 
            // SubRewardTimeoutRB
            // 
            this.SubRewardTimeoutRB.AutoSize = true;
            this.SubRewardTimeoutRB.Location = new System.Drawing.Point(51, 3);
            this.SubRewardTimeoutRB.Name = "SubRewardTimeoutRB";
            this.SubRewardTimeoutRB.Size = new System.Drawing.Size(63, 17);
            this.SubRewardTimeoutRB.TabIndex = 24;
            this.SubRewardTimeoutRB.Text = "Timeout";
            this.InfoTT.SetToolTip(this.SubRewardTimeoutRB, "If checked, the subscriber reward will be a time out for the set seconds");
            this.SubRewardTimeoutRB.UseVisualStyleBackColor = true;
            this.SubRewardTimeoutRB.CheckedChanged += new System.EventHandler(this.SubRewardTimeoutRB_CheckedChanged);
            // 
            // SubRewardVIPRB
            // 
            this.SubRewardVIPRB.AutoSize = true;
            this.SubRewardVIPRB.Checked = true;
            this.SubRewardVIPRB.Location = new System.Drawing.Point(3, 3);
            this.SubRewardVIPRB.Name = "SubRewardVIPRB";
            this.SubRewardVIPRB.Size = new System.Drawing.Size(42, 17);
            this.SubRewardVIPRB.TabIndex = 23;
            this.SubRewardVIPRB.TabStop = true;
            this.SubRewardVIPRB.Text = "VIP";
            this.InfoTT.SetToolTip(this.SubRewardVIPRB, "If checked, the subscriber reward will be VIP for the set seconds");
            this.SubRewardVIPRB.UseVisualStyleBackColor = true;
            this.SubRewardVIPRB.CheckedChanged += new System.EventHandler(this.SubRewardVIPRB_CheckedChanged);
            // 
            // CommunityVIPCB
            // 
            this.CommunityVIPCB.AutoSize = true;
            this.CommunityVIPCB.Location = new System.Drawing.Point(6, 6);
            this.CommunityVIPCB.Name = "CommunityVIPCB";
            this.CommunityVIPCB.Size = new System.Drawing.Size(119, 17);
            this.CommunityVIPCB.TabIndex = 0;
            this.CommunityVIPCB.Text = "Community Enabled";
            this.InfoTT.SetToolTip(this.CommunityVIPCB, "If checked, VIP cheers with the target as \"?\" will gift to a random community member");
            this.CommunityVIPCB.UseVisualStyleBackColor = true;
            this.CommunityVIPCB.CheckedChanged += new System.EventHandler(this.CommunityVIPCB_CheckedChanged);
            // 
            // CommunityVIPMaxNUD
            // 
            this.CommunityVIPMaxNUD.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.CommunityVIPMaxNUD.Location = new System.Drawing.Point(6, 43);
            this.CommunityVIPMaxNUD.Maximum = new decimal(new int[] { 250, 0, 0, 0 });
            this.CommunityVIPMaxNUD.Name = "CommunityVIPMaxNUD";
            this.CommunityVIPMaxNUD.Size = new System.Drawing.Size(322, 20);
            this.CommunityVIPMaxNUD.TabIndex = 13;
            this.InfoTT.SetToolTip(this.CommunityVIPMaxNUD, "Max number of gifts that can be given in one cheer. Multiple gifts specified by putting the target as ?X, where X is an integer");
            this.CommunityVIPMaxNUD.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.CommunityVIPMaxNUD.ValueChanged += new System.EventHandler(this.CommunityVIPMaxNUD_ValueChanged);
            // 
            // CommunityVIPSendMessageCB
            // 
            this.CommunityVIPSendMessageCB.AutoSize = true;
            this.CommunityVIPSendMessageCB.Location = new System.Drawing.Point(7, 69);
            this.CommunityVIPSendMessageCB.Name = "CommunityVIPSendMessageCB";
            this.CommunityVIPSendMessageCB.Size = new System.Drawing.Size(151, 17);
            this.CommunityVIPSendMessageCB.TabIndex = 14;
            this.CommunityVIPSendMessageCB.Text = "Community Send Message";
            this.InfoTT.SetToolTip(this.CommunityVIPSendMessageCB, "If checked, a message will be sent in chat to say who received the community VIP");
            this.CommunityVIPSendMessageCB.UseVisualStyleBackColor = true;
            this.CommunityVIPSendMessageCB.CheckedChanged += new System.EventHandler(this.CommunityVIPSendMessageCB_CheckedChanged);
            // 
            // TimeoutImmunityCB
            // 
            this.TimeoutImmunityCB.AutoSize = true;
            this.TimeoutImmunityCB.Location = new System.Drawing.Point(6, 6);
            this.TimeoutImmunityCB.Name = "TimeoutImmunityCB";
            this.TimeoutImmunityCB.Size = new System.Drawing.Size(150, 17);
            this.TimeoutImmunityCB.TabIndex = 15;
            this.TimeoutImmunityCB.Text = "Timeout Immunity Enabled";
            this.InfoTT.SetToolTip(this.TimeoutImmunityCB, "If checked, viewers can purchase immunity from timeouts, prices equal to timeout levels");
            this.TimeoutImmunityCB.UseVisualStyleBackColor = true;
            this.TimeoutImmunityCB.CheckedChanged += new System.EventHandler(this.TimeoutImmunityCB_CheckedChanged);
            // 
            // TimeoutImmunityCommandTxt
            // 
            this.TimeoutImmunityCommandTxt.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.TimeoutImmunityCommandTxt.Location = new System.Drawing.Point(6, 43);
            this.TimeoutImmunityCommandTxt.Name = "TimeoutImmunityCommandTxt";
            this.TimeoutImmunityCommandTxt.Size = new System.Drawing.Size(331, 20);
            this.TimeoutImmunityCommandTxt.TabIndex = 16;
            this.TimeoutImmunityCommandTxt.Text = "!immunity";
            this.InfoTT.SetToolTip(this.TimeoutImmunityCommandTxt, "The command used in cheers to purchase immunity");
            this.TimeoutImmunityCommandTxt.TextChanged += new System.EventHandler(this.ImmunityCommandTxt_TextChanged);
            // 
            // TimeoutImmunityGiftingCB
            // 
            this.TimeoutImmunityGiftingCB.AutoSize = true;
            this.TimeoutImmunityGiftingCB.Location = new System.Drawing.Point(7, 69);
            this.TimeoutImmunityGiftingCB.Name = "TimeoutImmunityGiftingCB";
            this.TimeoutImmunityGiftingCB.Size = new System.Drawing.Size(141, 17);
            this.TimeoutImmunityGiftingCB.TabIndex = 17;
            this.TimeoutImmunityGiftingCB.Text = "Timeout Immunity Gifting";
            this.InfoTT.SetToolTip(this.TimeoutImmunityGiftingCB, "If checked, viewers can gift immunity to other viewers");
            this.TimeoutImmunityGiftingCB.UseVisualStyleBackColor = true;
            this.TimeoutImmunityGiftingCB.CheckedChanged += new System.EventHandler(this.TimeoutImmunityGiftingCB_CheckedChanged);
            // 
            // TimeoutImmunitySendPurchaseMessageCB
            // 
            this.TimeoutImmunitySendPurchaseMessageCB.AutoSize = true;
            this.TimeoutImmunitySendPurchaseMessageCB.Location = new System.Drawing.Point(7, 92);
            this.TimeoutImmunitySendPurchaseMessageCB.Name = "TimeoutImmunitySendPurchaseMessageCB";
            this.TimeoutImmunitySendPurchaseMessageCB.Size = new System.Drawing.Size(145, 17);
            this.TimeoutImmunitySendPurchaseMessageCB.TabIndex = 18;
            this.TimeoutImmunitySendPurchaseMessageCB.Text = "Send Purchase Message";
            this.InfoTT.SetToolTip(this.TimeoutImmunitySendPurchaseMessageCB, "If checked, a message will be sent in chat with their immunity length");
            this.TimeoutImmunitySendPurchaseMessageCB.UseVisualStyleBackColor = true;
            this.TimeoutImmunitySendPurchaseMessageCB.CheckedChanged += new System.EventHandler(this.TimeoutImmunitySendPurchaseMessageCB_CheckedChanged);
            // 
            // TimeoutImmunitySendUpdateMessageCB
            // 
            this.TimeoutImmunitySendUpdateMessageCB.AutoSize = true;
            this.TimeoutImmunitySendUpdateMessageCB.Location = new System.Drawing.Point(7, 115);
            this.TimeoutImmunitySendUpdateMessageCB.Name = "TimeoutImmunitySendUpdateMessageCB";
            this.TimeoutImmunitySendUpdateMessageCB.Size = new System.Drawing.Size(135, 17);
            this.TimeoutImmunitySendUpdateMessageCB.TabIndex = 19;
            this.TimeoutImmunitySendUpdateMessageCB.Text = "Send Update Message";
            this.InfoTT.SetToolTip(this.TimeoutImmunitySendUpdateMessageCB, "If checked, on an attempted timeout, a message will be sent with the remaining immunity length");
            this.TimeoutImmunitySendUpdateMessageCB.UseVisualStyleBackColor = true;
            this.TimeoutImmunitySendUpdateMessageCB.CheckedChanged += new System.EventHandler(this.TimeoutImmunitySendUpdateMessageCB_CheckedChanged);
            // 
            // TimeoutUsernameTxt
            // 
            this.TimeoutUsernameTxt.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.TimeoutUsernameTxt.Location = new System.Drawing.Point(6, 19);
            this.TimeoutUsernameTxt.Name = "TimeoutUsernameTxt";
            this.TimeoutUsernameTxt.Size = new System.Drawing.Size(325, 20);
            this.TimeoutUsernameTxt.TabIndex = 9;
            this.InfoTT.SetToolTip(this.TimeoutUsernameTxt, "Username to be timed out");
            // 
            // TimeoutBtn
            // 
            this.TimeoutBtn.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.TimeoutBtn.Location = new System.Drawing.Point(6, 83);
            this.TimeoutBtn.Name = "TimeoutBtn";
            this.TimeoutBtn.Size = new System.Drawing.Size(325, 23);
            this.TimeoutBtn.TabIndex = 10;
            this.TimeoutBtn.Text = "Timeout";
            this.InfoTT.SetToolTip(this.TimeoutBtn, "Timeout the above user - will auto remod if mod");
            this.TimeoutBtn.UseVisualStyleBackColor = true;
            this.TimeoutBtn.Click += new System.EventHandler(this.TimeoutBtn_Click);
            // 
            // TimeoutLengthNUD
            // 
            this.TimeoutLengthNUD.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.TimeoutLengthNUD.Location = new System.Drawing.Point(6, 59);
            this.TimeoutLengthNUD.Maximum = new decimal(new int[] { 1000000, 0, 0, 0 });
            this.TimeoutLengthNUD.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.TimeoutLengthNUD.Name = "TimeoutLengthNUD";
            this.TimeoutLengthNUD.Size = new System.Drawing.Size(325, 20);
            this.TimeoutLengthNUD.TabIndex = 12;
            this.InfoTT.SetToolTip(this.TimeoutLengthNUD, "The length of time to timeout for");
            this.TimeoutLengthNUD.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // VIPLengthNUD
            // 
            this.VIPLengthNUD.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.VIPLengthNUD.Location = new System.Drawing.Point(6, 59);
            this.VIPLengthNUD.Maximum = new decimal(new int[] { 1000000, 0, 0, 0 });
            this.VIPLengthNUD.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.VIPLengthNUD.Name = "VIPLengthNUD";
            this.VIPLengthNUD.Size = new System.Drawing.Size(325, 20);
            this.VIPLengthNUD.TabIndex = 17;
            this.InfoTT.SetToolTip(this.VIPLengthNUD, "The length of time to timeout for");
            this.VIPLengthNUD.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // VIPBtn
            // 
            this.VIPBtn.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.VIPBtn.Location = new System.Drawing.Point(6, 83);
            this.VIPBtn.Name = "VIPBtn";
            this.VIPBtn.Size = new System.Drawing.Size(325, 23);
            this.VIPBtn.TabIndex = 15;
            this.VIPBtn.Text = "Toggle VIP";
            this.InfoTT.SetToolTip(this.VIPBtn, "Toggle VIP for the above user for the specified length of time");
            this.VIPBtn.UseVisualStyleBackColor = true;
            this.VIPBtn.Click += new System.EventHandler(this.VIPBtn_Click);
            // 
            // VIPUsernameTxt
            // 
            this.VIPUsernameTxt.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.VIPUsernameTxt.Location = new System.Drawing.Point(6, 19);
            this.VIPUsernameTxt.Name = "VIPUsernameTxt";
            this.VIPUsernameTxt.Size = new System.Drawing.Size(325, 20);
            this.VIPUsernameTxt.TabIndex = 14;
            this.InfoTT.SetToolTip(this.VIPUsernameTxt, "Username to be timed out");
            // 
            // Label12
            // 
            this.Label12.AutoSize = true;
            this.Label12.Location = new System.Drawing.Point(6, 26);
            this.Label12.Name = "Label12";
            this.Label12.Size = new System.Drawing.Size(114, 13);
            this.Label12.TabIndex = 12;
            this.Label12.Text = "Max gifts in one cheer:";
            // 
            // Label13
            // 
            this.Label13.AutoSize = true;
            this.Label13.Location = new System.Drawing.Point(6, 26);
            this.Label13.Name = "Label13";
            this.Label13.Size = new System.Drawing.Size(100, 13);
            this.Label13.TabIndex = 15;
            this.Label13.Text = "Immunity command:";
            // 
            // TabControl1
            // 
            this.TabControl1.Controls.Add(this.TabPage1);
            this.TabControl1.Controls.Add(this.TabPage2);
            this.TabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TabControl1.Location = new System.Drawing.Point(0, 0);
            this.TabControl1.Name = "TabControl1";
            this.TabControl1.SelectedIndex = 0;
            this.TabControl1.Size = new System.Drawing.Size(345, 376);
            this.TabControl1.TabIndex = 14;
            // 
            // TabPage1
            // 
            this.TabPage1.Controls.Add(this.Label18);
            this.TabPage1.Controls.Add(this.TimeoutLengthNUD);
            this.TabPage1.Controls.Add(this.Label17);
            this.TabPage1.Controls.Add(this.TimeoutBtn);
            this.TabPage1.Controls.Add(this.TimeoutUsernameTxt);
            this.TabPage1.Controls.Add(this.Label16);
            this.TabPage1.Location = new System.Drawing.Point(4, 22);
            this.TabPage1.Name = "TabPage1";
            this.TabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.TabPage1.Size = new System.Drawing.Size(337, 350);
            this.TabPage1.TabIndex = 0;
            this.TabPage1.Text = "Timeout";
            this.TabPage1.UseVisualStyleBackColor = true;
            // 
            // Label18
            // 
            this.Label18.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.Label18.Location = new System.Drawing.Point(6, 110);
            this.Label18.Name = "Label18";
            this.Label18.Size = new System.Drawing.Size(325, 43);
            this.Label18.TabIndex = 13;
            this.Label18.Text = "This option is designed to timeout mods and auto remod them (like cheer timeouts).";
            // 
            // Label17
            // 
            this.Label17.AutoSize = true;
            this.Label17.Location = new System.Drawing.Point(6, 42);
            this.Label17.Name = "Label17";
            this.Label17.Size = new System.Drawing.Size(133, 13);
            this.Label17.TabIndex = 11;
            this.Label17.Text = "Timeout Length (seconds):";
            // 
            // Label16
            // 
            this.Label16.AutoSize = true;
            this.Label16.Location = new System.Drawing.Point(6, 3);
            this.Label16.Name = "Label16";
            this.Label16.Size = new System.Drawing.Size(58, 13);
            this.Label16.TabIndex = 8;
            this.Label16.Text = "Username:";
            // 
            // TabPage2
            // 
            this.TabPage2.Controls.Add(this.Label21);
            this.TabPage2.Controls.Add(this.VIPLengthNUD);
            this.TabPage2.Controls.Add(this.Label19);
            this.TabPage2.Controls.Add(this.VIPBtn);
            this.TabPage2.Controls.Add(this.VIPUsernameTxt);
            this.TabPage2.Controls.Add(this.Label20);
            this.TabPage2.Location = new System.Drawing.Point(4, 22);
            this.TabPage2.Name = "TabPage2";
            this.TabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.TabPage2.Size = new System.Drawing.Size(337, 350);
            this.TabPage2.TabIndex = 1;
            this.TabPage2.Text = "VIP";
            this.TabPage2.UseVisualStyleBackColor = true;
            // 
            // Label21
            // 
            this.Label21.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.Label21.Location = new System.Drawing.Point(6, 110);
            this.Label21.Name = "Label21";
            this.Label21.Size = new System.Drawing.Size(325, 43);
            this.Label21.TabIndex = 18;
            this.Label21.Text = "To grant random VIP use ?. To grant multiple random VIP do ?X where X is a number, e.g. ?5 for 5 VIPs.";
            // 
            // Label19
            // 
            this.Label19.AutoSize = true;
            this.Label19.Location = new System.Drawing.Point(6, 42);
            this.Label19.Name = "Label19";
            this.Label19.Size = new System.Drawing.Size(112, 13);
            this.Label19.TabIndex = 16;
            this.Label19.Text = "VIP Length (seconds):";
            // 
            // Label20
            // 
            this.Label20.AutoSize = true;
            this.Label20.Location = new System.Drawing.Point(6, 3);
            this.Label20.Name = "Label20";
            this.Label20.Size = new System.Drawing.Size(58, 13);
            this.Label20.TabIndex = 13;
            this.Label20.Text = "Username:";
            // 
            // TabControl2
            // 
            this.TabControl2.Controls.Add(this.ExcludedUsersTP);
            this.TabControl2.Controls.Add(this.EmoteOnlyTP);
            this.TabControl2.Controls.Add(this.SubRewardsTP);
            this.TabControl2.Controls.Add(this.CommunityVIPTP);
            this.TabControl2.Controls.Add(this.TimeoutImmunityTP);
            this.TabControl2.Controls.Add(this.ManualActionsTP);
            this.TabControl2.Controls.Add(this.StreamStatsTP);
            this.TabControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TabControl2.Location = new System.Drawing.Point(0, 0);
            this.TabControl2.Multiline = true;
            this.TabControl2.Name = "TabControl2";
            this.TabControl2.SelectedIndex = 0;
            this.TabControl2.Size = new System.Drawing.Size(353, 420);
            this.TabControl2.TabIndex = 14;
            // 
            // ExcludedUsersTP
            // 
            this.ExcludedUsersTP.Controls.Add(this.ExcludedLB);
            this.ExcludedUsersTP.Controls.Add(this.Panel1);
            this.ExcludedUsersTP.Location = new System.Drawing.Point(4, 40);
            this.ExcludedUsersTP.Name = "ExcludedUsersTP";
            this.ExcludedUsersTP.Padding = new System.Windows.Forms.Padding(3);
            this.ExcludedUsersTP.Size = new System.Drawing.Size(345, 376);
            this.ExcludedUsersTP.TabIndex = 0;
            this.ExcludedUsersTP.Text = "Excluded Users";
            this.ExcludedUsersTP.UseVisualStyleBackColor = true;
            // 
            // EmoteOnlyTP
            // 
            this.EmoteOnlyTP.Controls.Add(this.EmoteOnlyMinimumBitsNUD);
            this.EmoteOnlyTP.Controls.Add(this.Label5);
            this.EmoteOnlyTP.Controls.Add(this.EmoteOnlyLengthNUD);
            this.EmoteOnlyTP.Controls.Add(this.Label4);
            this.EmoteOnlyTP.Controls.Add(this.EmoteOnlyChatMessageTxt);
            this.EmoteOnlyTP.Controls.Add(this.Label3);
            this.EmoteOnlyTP.Controls.Add(this.EmoteChanceSubsCB);
            this.EmoteOnlyTP.Controls.Add(this.EmoteChanceYNUD);
            this.EmoteOnlyTP.Controls.Add(this.Label2);
            this.EmoteOnlyTP.Controls.Add(this.EmoteChanceXNUD);
            this.EmoteOnlyTP.Controls.Add(this.Label1);
            this.EmoteOnlyTP.Controls.Add(this.EmoteOnlyCB);
            this.EmoteOnlyTP.Location = new System.Drawing.Point(4, 40);
            this.EmoteOnlyTP.Name = "EmoteOnlyTP";
            this.EmoteOnlyTP.Padding = new System.Windows.Forms.Padding(3);
            this.EmoteOnlyTP.Size = new System.Drawing.Size(345, 376);
            this.EmoteOnlyTP.TabIndex = 1;
            this.EmoteOnlyTP.Text = "Emote Only";
            this.EmoteOnlyTP.UseVisualStyleBackColor = true;
            // 
            // SubRewardsTP
            // 
            this.SubRewardsTP.Controls.Add(this.Label15);
            this.SubRewardsTP.Controls.Add(this.Label14);
            this.SubRewardsTP.Controls.Add(this.T3GiftSubNUD);
            this.SubRewardsTP.Controls.Add(this.Label10);
            this.SubRewardsTP.Controls.Add(this.T2GiftSubNUD);
            this.SubRewardsTP.Controls.Add(this.Label11);
            this.SubRewardsTP.Controls.Add(this.T1GiftSubNUD);
            this.SubRewardsTP.Controls.Add(this.Label8);
            this.SubRewardsTP.Controls.Add(this.T3SubNUD);
            this.SubRewardsTP.Controls.Add(this.Label9);
            this.SubRewardsTP.Controls.Add(this.T2SubNUD);
            this.SubRewardsTP.Controls.Add(this.Label7);
            this.SubRewardsTP.Controls.Add(this.T1SubNUD);
            this.SubRewardsTP.Controls.Add(this.Label6);
            this.SubRewardsTP.Controls.Add(this.VIPForSubCB);
            this.SubRewardsTP.Controls.Add(this.Panel2);
            this.SubRewardsTP.Controls.Add(this.Panel3);
            this.SubRewardsTP.Location = new System.Drawing.Point(4, 40);
            this.SubRewardsTP.Name = "SubRewardsTP";
            this.SubRewardsTP.Size = new System.Drawing.Size(345, 376);
            this.SubRewardsTP.TabIndex = 2;
            this.SubRewardsTP.Text = "Sub Rewards";
            this.SubRewardsTP.UseVisualStyleBackColor = true;
            // 
            // CommunityVIPTP
            // 
            this.CommunityVIPTP.Controls.Add(this.CommunityVIPSendMessageCB);
            this.CommunityVIPTP.Controls.Add(this.CommunityVIPMaxNUD);
            this.CommunityVIPTP.Controls.Add(this.Label12);
            this.CommunityVIPTP.Controls.Add(this.CommunityVIPCB);
            this.CommunityVIPTP.Location = new System.Drawing.Point(4, 40);
            this.CommunityVIPTP.Name = "CommunityVIPTP";
            this.CommunityVIPTP.Size = new System.Drawing.Size(345, 376);
            this.CommunityVIPTP.TabIndex = 3;
            this.CommunityVIPTP.Text = "Community VIP";
            this.CommunityVIPTP.UseVisualStyleBackColor = true;
            // 
            // TimeoutImmunityTP
            // 
            this.TimeoutImmunityTP.Controls.Add(this.TimeoutImmunitySendUpdateMessageCB);
            this.TimeoutImmunityTP.Controls.Add(this.TimeoutImmunitySendPurchaseMessageCB);
            this.TimeoutImmunityTP.Controls.Add(this.TimeoutImmunityGiftingCB);
            this.TimeoutImmunityTP.Controls.Add(this.TimeoutImmunityCommandTxt);
            this.TimeoutImmunityTP.Controls.Add(this.Label13);
            this.TimeoutImmunityTP.Controls.Add(this.TimeoutImmunityCB);
            this.TimeoutImmunityTP.Location = new System.Drawing.Point(4, 40);
            this.TimeoutImmunityTP.Name = "TimeoutImmunityTP";
            this.TimeoutImmunityTP.Size = new System.Drawing.Size(345, 376);
            this.TimeoutImmunityTP.TabIndex = 4;
            this.TimeoutImmunityTP.Text = "Timeout Immunity";
            this.TimeoutImmunityTP.UseVisualStyleBackColor = true;
            // 
            // ManualActionsTP
            // 
            this.ManualActionsTP.Controls.Add(this.TabControl1);
            this.ManualActionsTP.Location = new System.Drawing.Point(4, 40);
            this.ManualActionsTP.Name = "ManualActionsTP";
            this.ManualActionsTP.Size = new System.Drawing.Size(345, 376);
            this.ManualActionsTP.TabIndex = 5;
            this.ManualActionsTP.Text = "Manual Actions";
            this.ManualActionsTP.UseVisualStyleBackColor = true;
            // 
            // StreamStatsTP
            // 
            this.StreamStatsTP.Controls.Add(this.StatsPB);
            this.StreamStatsTP.Controls.Add(this.GatherStatsBtn);
            this.StreamStatsTP.Controls.Add(this.StatsDGV);
            this.StreamStatsTP.Location = new System.Drawing.Point(4, 40);
            this.StreamStatsTP.Name = "StreamStatsTP";
            this.StreamStatsTP.Size = new System.Drawing.Size(345, 376);
            this.StreamStatsTP.TabIndex = 6;
            this.StreamStatsTP.Text = "Stream Stats";
            this.StreamStatsTP.UseVisualStyleBackColor = true;
            // 
            // StatsPB
            // 
            this.StatsPB.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.StatsPB.Location = new System.Drawing.Point(6, 320);
            this.StatsPB.Name = "StatsPB";
            this.StatsPB.Size = new System.Drawing.Size(334, 24);
            this.StatsPB.TabIndex = 2;
            // 
            // GatherStatsBtn
            // 
            this.GatherStatsBtn.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.GatherStatsBtn.Location = new System.Drawing.Point(6, 350);
            this.GatherStatsBtn.Name = "GatherStatsBtn";
            this.GatherStatsBtn.Size = new System.Drawing.Size(334, 23);
            this.GatherStatsBtn.TabIndex = 0;
            this.GatherStatsBtn.Text = "Gather Stats";
            this.GatherStatsBtn.UseVisualStyleBackColor = true;
            this.GatherStatsBtn.Click += new System.EventHandler(this.GatherStatsBtn_Click);
            // 
            // StatsDGV
            // 
            this.StatsDGV.AllowUserToAddRows = false;
            this.StatsDGV.AllowUserToDeleteRows = false;
            this.StatsDGV.AllowUserToResizeColumns = false;
            this.StatsDGV.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.LightBlue;
            this.StatsDGV.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.StatsDGV.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.StatsDGV.BackgroundColor = System.Drawing.Color.White;
            this.StatsDGV.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleVertical;
            this.StatsDGV.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.StatsDGV.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.StatColumn, this.CountColumn, this.PercentageColumn });
            this.StatsDGV.ContextMenuStrip = this.StatsCMS;
            this.StatsDGV.Location = new System.Drawing.Point(6, 8);
            this.StatsDGV.Name = "StatsDGV";
            this.StatsDGV.ReadOnly = true;
            this.StatsDGV.RowHeadersVisible = false;
            this.StatsDGV.Size = new System.Drawing.Size(334, 306);
            this.StatsDGV.TabIndex = 3;
            this.StatsDGV.SelectionChanged += new System.EventHandler(this.StatsDGV_SelectionChanged);
            // 
            // StatColumn
            // 
            this.StatColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.StatColumn.Frozen = true;
            this.StatColumn.HeaderText = "Stat";
            this.StatColumn.Name = "StatColumn";
            this.StatColumn.ReadOnly = true;
            this.StatColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.StatColumn.Width = 32;
            // 
            // CountColumn
            // 
            this.CountColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.CountColumn.Frozen = true;
            this.CountColumn.HeaderText = "Count";
            this.CountColumn.Name = "CountColumn";
            this.CountColumn.ReadOnly = true;
            this.CountColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.CountColumn.Width = 41;
            // 
            // PercentageColumn
            // 
            this.PercentageColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.PercentageColumn.HeaderText = "Percent";
            this.PercentageColumn.Name = "PercentageColumn";
            this.PercentageColumn.ReadOnly = true;
            this.PercentageColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // StatsCMS
            // 
            this.StatsCMS.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.CopyToolStripMenuItem });
            this.StatsCMS.Name = "StatsCMS";
            this.StatsCMS.Size = new System.Drawing.Size(103, 26);
            // 
            // CopyToolStripMenuItem
            // 
            this.CopyToolStripMenuItem.Name = "CopyToolStripMenuItem";
            this.CopyToolStripMenuItem.Size = new System.Drawing.Size(102, 22);
            this.CopyToolStripMenuItem.Text = "Copy";
            this.CopyToolStripMenuItem.Click += new System.EventHandler(this.CopyToolStripMenuItem_Click);
            // 
            // FrmSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(353, 420);
            this.Controls.Add(this.TabControl2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(256, 459);
            this.Name = "FrmSettings";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Manage Settings";
            this.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)this.EmoteOnlyMinimumBitsNUD).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.EmoteOnlyLengthNUD).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.EmoteChanceYNUD).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.EmoteChanceXNUD).EndInit();
            this.Panel3.ResumeLayout(false);
            this.Panel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)this.T3GiftSubNUD).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.T2GiftSubNUD).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.T1GiftSubNUD).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.T3SubNUD).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.T2SubNUD).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.T1SubNUD).EndInit();
            this.Panel2.ResumeLayout(false);
            this.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)this.CommunityVIPMaxNUD).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.TimeoutLengthNUD).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.VIPLengthNUD).EndInit();
            this.TabControl1.ResumeLayout(false);
            this.TabPage1.ResumeLayout(false);
            this.TabPage1.PerformLayout();
            this.TabPage2.ResumeLayout(false);
            this.TabPage2.PerformLayout();
            this.TabControl2.ResumeLayout(false);
            this.ExcludedUsersTP.ResumeLayout(false);
            this.EmoteOnlyTP.ResumeLayout(false);
            this.EmoteOnlyTP.PerformLayout();
            this.SubRewardsTP.ResumeLayout(false);
            this.SubRewardsTP.PerformLayout();
            this.CommunityVIPTP.ResumeLayout(false);
            this.CommunityVIPTP.PerformLayout();
            this.TimeoutImmunityTP.ResumeLayout(false);
            this.TimeoutImmunityTP.PerformLayout();
            this.ManualActionsTP.ResumeLayout(false);
            this.StreamStatsTP.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)this.StatsDGV).EndInit();
            this.StatsCMS.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        internal System.Windows.Forms.Button DeleteBtn;
        internal System.Windows.Forms.Button AddBtn;
        internal System.Windows.Forms.ListBox ExcludedLB;
        internal System.Windows.Forms.CheckBox EmoteOnlyCB;
        internal System.Windows.Forms.NumericUpDown EmoteChanceYNUD;
        internal System.Windows.Forms.Label Label2;
        internal System.Windows.Forms.CheckBox EmoteChanceSubsCB;
        internal System.Windows.Forms.TextBox EmoteOnlyChatMessageTxt;
        internal System.Windows.Forms.Label Label3;
        internal System.Windows.Forms.NumericUpDown EmoteOnlyLengthNUD;
        internal System.Windows.Forms.Label Label4;
        internal System.Windows.Forms.NumericUpDown EmoteChanceXNUD;
        internal System.Windows.Forms.Label Label1;
        internal System.Windows.Forms.NumericUpDown EmoteOnlyMinimumBitsNUD;
        internal System.Windows.Forms.Label Label5;
        internal System.Windows.Forms.CheckBox VIPForSubCB;
        internal System.Windows.Forms.NumericUpDown T3GiftSubNUD;
        internal System.Windows.Forms.Label Label10;
        internal System.Windows.Forms.NumericUpDown T2GiftSubNUD;
        internal System.Windows.Forms.Label Label11;
        internal System.Windows.Forms.NumericUpDown T1GiftSubNUD;
        internal System.Windows.Forms.Label Label8;
        internal System.Windows.Forms.NumericUpDown T3SubNUD;
        internal System.Windows.Forms.Label Label9;
        internal System.Windows.Forms.NumericUpDown T2SubNUD;
        internal System.Windows.Forms.Label Label7;
        internal System.Windows.Forms.NumericUpDown T1SubNUD;
        internal System.Windows.Forms.Label Label6;
        internal System.Windows.Forms.ToolTip InfoTT;
        internal System.Windows.Forms.CheckBox CommunityVIPCB;
        internal System.Windows.Forms.NumericUpDown CommunityVIPMaxNUD;
        internal System.Windows.Forms.Label Label12;
        internal System.Windows.Forms.CheckBox CommunityVIPSendMessageCB;
        internal System.Windows.Forms.CheckBox TimeoutImmunityCB;
        internal System.Windows.Forms.CheckBox TimeoutImmunityGiftingCB;
        internal System.Windows.Forms.TextBox TimeoutImmunityCommandTxt;
        internal System.Windows.Forms.Label Label13;
        internal System.Windows.Forms.CheckBox TimeoutImmunitySendPurchaseMessageCB;
        internal System.Windows.Forms.CheckBox TimeoutImmunitySendUpdateMessageCB;
        internal System.Windows.Forms.Label Label14;
        internal System.Windows.Forms.RadioButton SubRewardTimeoutRB;
        internal System.Windows.Forms.RadioButton SubRewardVIPRB;
        internal System.Windows.Forms.Label Label15;
        internal System.Windows.Forms.Panel Panel3;
        internal System.Windows.Forms.RadioButton SubRewardGiftedRecipientRB;
        internal System.Windows.Forms.RadioButton SubRewardGiftedGifterRB;
        internal System.Windows.Forms.NumericUpDown TimeoutLengthNUD;
        internal System.Windows.Forms.Label Label17;
        internal System.Windows.Forms.Button TimeoutBtn;
        internal System.Windows.Forms.TextBox TimeoutUsernameTxt;
        internal System.Windows.Forms.Label Label16;
        internal System.Windows.Forms.Label Label18;
        internal System.Windows.Forms.TabControl TabControl1;
        internal System.Windows.Forms.TabPage TabPage1;
        internal System.Windows.Forms.TabPage TabPage2;
        internal System.Windows.Forms.NumericUpDown VIPLengthNUD;
        internal System.Windows.Forms.Label Label19;
        internal System.Windows.Forms.Button VIPBtn;
        internal System.Windows.Forms.TextBox VIPUsernameTxt;
        internal System.Windows.Forms.Label Label20;
        internal System.Windows.Forms.Label Label21;
        internal System.Windows.Forms.Panel Panel1;
        internal System.Windows.Forms.Panel Panel2;
        internal System.Windows.Forms.TabControl TabControl2;
        internal System.Windows.Forms.TabPage ExcludedUsersTP;
        internal System.Windows.Forms.TabPage EmoteOnlyTP;
        internal System.Windows.Forms.TabPage SubRewardsTP;
        internal System.Windows.Forms.TabPage CommunityVIPTP;
        internal System.Windows.Forms.TabPage TimeoutImmunityTP;
        internal System.Windows.Forms.TabPage ManualActionsTP;
        internal System.Windows.Forms.TabPage StreamStatsTP;
        internal System.Windows.Forms.Button GatherStatsBtn;
        internal System.Windows.Forms.ProgressBar StatsPB;
        internal System.Windows.Forms.ContextMenuStrip StatsCMS;
        internal System.Windows.Forms.ToolStripMenuItem CopyToolStripMenuItem;
        internal System.Windows.Forms.DataGridView StatsDGV;
        internal System.Windows.Forms.DataGridViewTextBoxColumn StatColumn;
        internal System.Windows.Forms.DataGridViewTextBoxColumn CountColumn;
        internal System.Windows.Forms.DataGridViewTextBoxColumn PercentageColumn;
    }
}
