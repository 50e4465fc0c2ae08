/*
 * Main window of a chat bot for one streamer's channel. It checks a pasted OAuth token against the
 * identity service, then starts a PubSub listener (TwitchPubSub) and a chat client (BotBase). From
 * then on it reacts to cheers, chat lines, subscriptions and channel-point redemptions by timing
 * users out, giving or taking VIP, or turning on emote-only and subscriber-only mode. Settings in
 * S are loaded in FrmMain_Load before any handler needs them, and most changes are saved at once.
 * Expiry times kept in S are enforced by UsersTmr, which sends the undoing chat command once a
 * stored time has passed; Chatters, Mods, Staff and ForeignNames are rebuilt from chat traffic and
 * filter who can be picked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Runtime.CompilerServices;
using System.Text;
using System.Web;
using Microsoft.VisualBasic.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SelloutBits.My;
using System.Windows.Forms;

namespace SelloutBits
{
    /// <summary>
    /// One class holds both the layout and the runtime logic. Each control that raises a handled
    /// event is exposed through a property whose setter moves the subscription from the old control
    /// to the new one, so the assignments in InitializeComponent are what wire every handler up.
    /// </summary>
    [DesignerGenerated()]
    public class FrmMain : Form
    {
        // Form overrides dispose to clean up the component list.
        [DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            // The try/finally makes base.Dispose run even when disposing the component container
            // throws, so the window handle is still released.
            try
            {
                // Components are only disposed on an explicit Dispose call; during finalization
                // (disposing false) other managed objects must not be touched.
                if (disposing && components is object)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        // Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;

        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.  
        // Do not modify it using the code editor.
        [DebuggerStepThrough()]
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmMain));
            SelloutLbl = new LinkLabel();
            DebugCMS = new ContextMenuStrip(components);
            DebugToolStripMenuItem = new ToolStripMenuItem();
            GroupBox1 = new GroupBox();
            LoginBtn = new Button();
            OAuthTxt = new TextBox();
            Panel1 = new Panel();
            RewardsBtn = new Button();
            SettingsBtn = new Button();
            OAuthLink = new LinkLabel();
            GroupBox2 = new GroupBox();
            SplitContainer1 = new SplitContainer();
            GroupBox3 = new GroupBox();
            ModsExemptTimeoutCB = new CheckBox();
            TimeoutEnabledCB = new CheckBox();
            TimeoutLevelDelBtn = new Button();
            TimeoutLevelAddBtn = new Button();
            TimeoutLevelsLB = new ListBox();
            TimeoutCommandTxt = new TextBox();
            Label1 = new Label();
            GroupBox4 = new GroupBox();
            VIPToggleCB = new CheckBox();
            VIPEnabledCB = new CheckBox();
            VIPLevelDelBtn = new Button();
            VIPLevelAddBtn = new Button();
            VIPLevelsLB = new ListBox();
            VIPCommandTxt = new TextBox();
            Label2 = new Label();
            UsersTmr = new Timer(components);
            ModsTmr = new Timer(components);
            InfoTT = new ToolTip(components);
            DebugCMS.SuspendLayout();
            GroupBox1.SuspendLayout();
            Panel1.SuspendLayout();
            GroupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)SplitContainer1).BeginInit();
            SplitContainer1.Panel1.SuspendLayout();
            SplitContainer1.Panel2.SuspendLayout();
            SplitContainer1.SuspendLayout();
            GroupBox3.SuspendLayout();
            GroupBox4.SuspendLayout();
            SuspendLayout();
            // 
            // SelloutLbl
            // 
            SelloutLbl.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            SelloutLbl.AutoSize = true;
            SelloutLbl.ContextMenuStrip = DebugCMS;
            SelloutLbl.Location = new Point(347, 9);
            SelloutLbl.Name = "SelloutLbl";
            SelloutLbl.Size = new Size(129, 13);
            SelloutLbl.TabIndex = 0;
            SelloutLbl.TabStop = true;
            SelloutLbl.Text = "Made with love by Welsavan";
            InfoTT.SetToolTip(SelloutLbl, "Made by Welsavan of the PelroVan dev team - Originally for melraVik");
            // 
            // DebugCMS
            // 
            DebugCMS.Items.AddRange(new ToolStripItem[] { DebugToolStripMenuItem });
            DebugCMS.Name = "ContextMenuStrip1";
            DebugCMS.Size = new Size(110, 26);
            // 
            // DebugToolStripMenuItem
            // 
            DebugToolStripMenuItem.Name = "DebugToolStripMenuItem";
            DebugToolStripMenuItem.Size = new Size(109, 22);
            DebugToolStripMenuItem.Text = "Debug";
            // 
            // GroupBox1
            // 
            GroupBox1.Controls.Add(LoginBtn);
            GroupBox1.Controls.Add(OAuthTxt);
            GroupBox1.Dock = DockStyle.Top;
            GroupBox1.Location = new Point(0, 0);
            GroupBox1.Name = "GroupBox1";
            GroupBox1.Size = new Size(479, 56);
            GroupBox1.TabIndex = 1;
            GroupBox1.TabStop = false;
            GroupBox1.Text = "Login";
            // 
            // LoginBtn
            // 
            LoginBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            LoginBtn.Location = new Point(398, 18);
            LoginBtn.Name = "LoginBtn";
            LoginBtn.Size = new Size(75, 23);
            LoginBtn.TabIndex = 1;
            LoginBtn.Text = "Login";
            LoginBtn.UseVisualStyleBackColor = true;
            // 
            // OAuthTxt
            // 
            OAuthTxt.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            OAuthTxt.Location = new Point(7, 20);
            OAuthTxt.Name = "OAuthTxt";
            OAuthTxt.Size = new Size(384, 20);
            OAuthTxt.TabIndex = 0;
            InfoTT.SetToolTip(OAuthTxt, "This needs to be a valid chat OAuth for your user. This is to enable VIP and timing out mods");
            // 
            // Panel1
            // 
            Panel1.Controls.Add(RewardsBtn);
            Panel1.Controls.Add(SettingsBtn);
            Panel1.Controls.Add(OAuthLink);
            Panel1.Controls.Add(SelloutLbl);
            Panel1.Dock = DockStyle.Bottom;
            Panel1.Location = new Point(0, 419);
            Panel1.Name = "Panel1";
            Panel1.Size = new Size(479, 31);
            Panel1.TabIndex = 2;
            // 
            // RewardsBtn
            // 
            RewardsBtn.Location = new Point(159, 4);
            RewardsBtn.Name = "RewardsBtn";
            RewardsBtn.Size = new Size(98, 23);
            RewardsBtn.TabIndex = 3;
            RewardsBtn.Text = "Rewards Settings";
            RewardsBtn.UseVisualStyleBackColor = true;
            // 
            // SettingsBtn
            // 
            SettingsBtn.Anchor = AnchorStyles.None;
            SettingsBtn.Location = new Point(259, 4);
            SettingsBtn.Name = "SettingsBtn";
            SettingsBtn.Size = new Size(82, 23);
            SettingsBtn.TabIndex = 2;
            SettingsBtn.Text = "Other Settings";
            InfoTT.SetToolTip(SettingsBtn, "All other settings");
            SettingsBtn.UseVisualStyleBackColor = true;
            // 
            // OAuthLink
            // 
            OAuthLink.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            OAuthLink.AutoSize = true;
            OAuthLink.Location = new Point(3, 9);
            OAuthLink.Name = "OAuthLink";
            OAuthLink.Size = new Size(132, 13);
            OAuthLink.TabIndex = 1;
            OAuthLink.TabStop = true;
            OAuthLink.Text = "Get OAuth from PelroVan.example";
            InfoTT.SetToolTip(OAuthLink, "TwitchApps.com is a 3rd party site to easily generate the required OAuth");
            // 
            // GroupBox2
            // 
            GroupBox2.Controls.Add(SplitContainer1);
            GroupBox2.Dock = DockStyle.Fill;
            GroupBox2.Enabled = false;
            GroupBox2.Location = new Point(0, 56);
            GroupBox2.Name = "GroupBox2";
            GroupBox2.Size = new Size(479, 363);
            GroupBox2.TabIndex = 3;
            GroupBox2.TabStop = false;
            GroupBox2.Text = "Settings";
            // 
            // SplitContainer1
            // 
            SplitContainer1.Dock = DockStyle.Fill;
            SplitContainer1.Location = new Point(3, 16);
            SplitContainer1.Name = "SplitContainer1";
            // 
            // SplitContainer1.Panel1
            // 
            SplitContainer1.Panel1.Controls.Add(GroupBox3);
            // 
            // SplitContainer1.Panel2
            // 
            SplitContainer1.Panel2.Controls.Add(GroupBox4);
            SplitContainer1.Size = new Size(473, 344);
            SplitContainer1.SplitterDistance = 237;
            SplitContainer1.TabIndex = 0;
            // 
            // GroupBox3
            // 
            GroupBox3.Controls.Add(ModsExemptTimeoutCB);
            GroupBox3.Controls.Add(TimeoutEnabledCB);
            GroupBox3.Controls.Add(TimeoutLevelDelBtn);
            GroupBox3.Controls.Add(TimeoutLevelAddBtn);
            GroupBox3.Controls.Add(TimeoutLevelsLB);
            GroupBox3.Controls.Add(TimeoutCommandTxt);
            GroupBox3.Controls.Add(Label1);
            GroupBox3.Dock = DockStyle.Fill;
            GroupBox3.Location = new Point(0, 0);
            GroupBox3.Name = "GroupBox3";
            GroupBox3.Size = new Size(237, 344);
            GroupBox3.TabIndex = 0;
            GroupBox3.TabStop = false;
            GroupBox3.Text = "Timeouts";
            // 
            // ModsExemptTimeoutCB
            // 
            ModsExemptTimeoutCB.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            ModsExemptTimeoutCB.AutoSize = true;
            ModsExemptTimeoutCB.Location = new Point(70, 18);
            ModsExemptTimeoutCB.Name = "ModsExemptTimeoutCB";
            ModsExemptTimeoutCB.Size = new Size(90, 17);
            ModsExemptTimeoutCB.TabIndex = 6;
            ModsExemptTimeoutCB.Text = "Mods Exempt";
            InfoTT.SetToolTip(ModsExemptTimeoutCB, "If checked, mods can no longer be timed out by bits");
            ModsExemptTimeoutCB.UseVisualStyleBackColor = true;
            // 
            // TimeoutEnabledCB
            // 
            TimeoutEnabledCB.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            TimeoutEnabledCB.AutoSize = true;
            TimeoutEnabledCB.Checked = true;
            TimeoutEnabledCB.CheckState = CheckState.Checked;
            TimeoutEnabledCB.Location = new Point(166, 18);
            TimeoutEnabledCB.Name = "TimeoutEnabledCB";
            TimeoutEnabledCB.Size = new Size(65, 17);
            TimeoutEnabledCB.TabIndex = 5;
            TimeoutEnabledCB.Text = "Enabled";
            InfoTT.SetToolTip(TimeoutEnabledCB, "Timeouts with bits enabled when this is checked");
            TimeoutEnabledCB.UseVisualStyleBackColor = true;
            // 
            // TimeoutLevelDelBtn
            // 
            TimeoutLevelDelBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            TimeoutLevelDelBtn.Location = new Point(156, 304);
            TimeoutLevelDelBtn.Name = "TimeoutLevelDelBtn";
            TimeoutLevelDelBtn.Size = new Size(75, 23);
            TimeoutLevelDelBtn.TabIndex = 4;
            TimeoutLevelDelBtn.Text = "Delete";
            InfoTT.SetToolTip(TimeoutLevelDelBtn, "Delete selected Timeout Level");
            TimeoutLevelDelBtn.UseVisualStyleBackColor = true;
            // 
            // TimeoutLevelAddBtn
            // 
            TimeoutLevelAddBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            TimeoutLevelAddBtn.Location = new Point(12, 304);
            TimeoutLevelAddBtn.Name = "TimeoutLevelAddBtn";
            TimeoutLevelAddBtn.Size = new Size(75, 23);
            TimeoutLevelAddBtn.TabIndex = 3;
            TimeoutLevelAddBtn.Text = "Add";
            InfoTT.SetToolTip(TimeoutLevelAddBtn, "Open dialogue to add Timeout Level");
            TimeoutLevelAddBtn.UseVisualStyleBackColor = true;
            // 
            // TimeoutLevelsLB
            // 
            TimeoutLevelsLB.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            TimeoutLevelsLB.FormattingEnabled = true;
            TimeoutLevelsLB.Location = new Point(12, 64);
            TimeoutLevelsLB.Name = "TimeoutLevelsLB";
            TimeoutLevelsLB.Size = new Size(219, 225);
            TimeoutLevelsLB.TabIndex = 2;
            // 
            // TimeoutCommandTxt
            // 
            TimeoutCommandTxt.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            TimeoutCommandTxt.Location = new Point(12, 38);
            TimeoutCommandTxt.Name = "TimeoutCommandTxt";
            TimeoutCommandTxt.Size = new Size(219, 20);
            TimeoutCommandTxt.TabIndex = 1;
            // 
            // Label1
            // 
            Label1.AutoSize = true;
            Label1.Location = new Point(9, 22);
            Label1.Name = "Label1";
            Label1.Size = new Size(57, 13);
            Label1.TabIndex = 0;
            Label1.Text = "Command:";
            // 
            // GroupBox4
            // 
            GroupBox4.Controls.Add(VIPToggleCB);
            GroupBox4.Controls.Add(VIPEnabledCB);
            GroupBox4.Controls.Add(VIPLevelDelBtn);
            GroupBox4.Controls.Add(VIPLevelAddBtn);
            GroupBox4.Controls.Add(VIPLevelsLB);
            GroupBox4.Controls.Add(VIPCommandTxt);
            GroupBox4.Controls.Add(Label2);
            GroupBox4.Dock = DockStyle.Fill;
            GroupBox4.Location = new Point(0, 0);
            GroupBox4.Name = "GroupBox4";
            GroupBox4.Size = new Size(232, 344);
            GroupBox4.TabIndex = 1;
            GroupBox4.TabStop = false;
            GroupBox4.Text = "VIP";
            // 
            // VIPToggleCB
            // 
            VIPToggleCB.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            VIPToggleCB.AutoSize = true;
            VIPToggleCB.Location = new Point(75, 21);
            VIPToggleCB.Name = "VIPToggleCB";
            VIPToggleCB.Size = new Size(79, 17);
            VIPToggleCB.TabIndex = 8;
            VIPToggleCB.Text = "VIP Toggle";
            InfoTT.SetToolTip(VIPToggleCB, "If checked, permanent VIPs will instead temporarily lose VIP for the gifted time period");
            VIPToggleCB.UseVisualStyleBackColor = true;
            // 
            // VIPEnabledCB
            // 
            VIPEnabledCB.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            VIPEnabledCB.AutoSize = true;
            VIPEnabledCB.Checked = true;
            VIPEnabledCB.CheckState = CheckState.Checked;
            VIPEnabledCB.Location = new Point(160, 21);
            VIPEnabledCB.Name = "VIPEnabledCB";
            VIPEnabledCB.Size = new Size(65, 17);
            VIPEnabledCB.TabIndex = 7;
            VIPEnabledCB.Text = "Enabled";
            InfoTT.SetToolTip(VIPEnabledCB, "VIP with bits enabled when this is checked");
            VIPEnabledCB.UseVisualStyleBackColor = true;
            // 
            // VIPLevelDelBtn
            // 
            VIPLevelDelBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            VIPLevelDelBtn.Location = new Point(150, 304);
            VIPLevelDelBtn.Name = "VIPLevelDelBtn";
            VIPLevelDelBtn.Size = new Size(75, 23);
            VIPLevelDelBtn.TabIndex = 6;
            VIPLevelDelBtn.Text = "Delete";
            InfoTT.SetToolTip(VIPLevelDelBtn, "Delete selected VIP Level");
            VIPLevelDelBtn.UseVisualStyleBackColor = true;
            // 
            // VIPLevelAddBtn
            // 
            VIPLevelAddBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            VIPLevelAddBtn.Location = new Point(6, 304);
            VIPLevelAddBtn.Name = "VIPLevelAddBtn";
            VIPLevelAddBtn.Size = new Size(75, 23);
            VIPLevelAddBtn.TabIndex = 5;
            VIPLevelAddBtn.Text = "Add";
            InfoTT.SetToolTip(VIPLevelAddBtn, "Open dialogue to add VIP Level");
            VIPLevelAddBtn.UseVisualStyleBackColor = true;
            // 
            // VIPLevelsLB
            // 
            VIPLevelsLB.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            VIPLevelsLB.FormattingEnabled = true;
            VIPLevelsLB.Location = new Point(6, 64);
            VIPLevelsLB.Name = "VIPLevelsLB";
            VIPLevelsLB.Size = new Size(219, 225);
            VIPLevelsLB.TabIndex = 4;
            // 
            // VIPCommandTxt
            // 
            VIPCommandTxt.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            VIPCommandTxt.Location = new Point(7, 38);
            VIPCommandTxt.Name = "VIPCommandTxt";
            VIPCommandTxt.Size = new Size(218, 20);
            VIPCommandTxt.TabIndex = 3;
            // 
            // Label2
            // 
            Label2.AutoSize = true;
            Label2.Location = new Point(4, 22);
            Label2.Name = "Label2";
            Label2.Size = new Size(57, 13);
            Label2.TabIndex = 2;
            Label2.Text = "Command:";
            // 
            // UsersTmr
            // 
            UsersTmr.Interval = 5000;
            // 
            // ModsTmr
            // 
            ModsTmr.Interval = 5000;
            // 
            // FrmMain
            // 
            AutoScaleDimensions = new SizeF(6.0f, 13.0f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(479, 450);
            Controls.Add(GroupBox2);
            Controls.Add(GroupBox1);
            Controls.Add(Panel1);
            Icon = (Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            MinimumSize = new Size(495, 489);
            Name = "FrmMain";
            Text = "Sellout with Bits - By Welsavan";
            DebugCMS.ResumeLayout(false);
            GroupBox1.ResumeLayout(false);
            GroupBox1.PerformLayout();
            Panel1.ResumeLayout(false);
            Panel1.PerformLayout();
            GroupBox2.ResumeLayout(false);
            SplitContainer1.Panel1.ResumeLayout(false);
            SplitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)SplitContainer1).EndInit();
            SplitContainer1.ResumeLayout(false);
            GroupBox3.ResumeLayout(false);
            GroupBox3.PerformLayout();
            GroupBox4.ResumeLayout(false);
            GroupBox4.PerformLayout();
            ResumeLayout(false);
        }

        /// <summary>
        /// Backing field for the footer link label; only the property below writes it.
        /// </summary>
        private LinkLabel _SelloutLbl;

        /// <summary>
        /// The property wrappers all lock on the form instance through
        /// MethodImplOptions.Synchronized, so a get and a set of the same wrapper cannot
        /// interleave.
        /// </summary>
        internal virtual LinkLabel SelloutLbl
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _SelloutLbl;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // A fresh delegate is built on every set, yet the removal below still finds the
                // earlier one, because delegates to the same method on the same target compare
                // equal.
                LinkLabelLinkClickedEventHandler value_default = new LinkLabelLinkClickedEventHandler(SelloutLbl_LinkClicked);
                // Detaching from the old label first means a replaced label no longer calls into
                // this form, and the new one is subscribed exactly once.
                if (_SelloutLbl != null)
                {
                    _SelloutLbl.LinkClicked -= value_default;
                }

                _SelloutLbl = value;
                if (_SelloutLbl != null)
                {
                    // A null assignment leaves no subscription at all, which is how clearing the
                    // control also unhooks SelloutLbl_LinkClicked.
                    _SelloutLbl.LinkClicked += value_default;
                }
            }
        }

        private GroupBox _GroupBox1;

        /// <summary>
        /// Plain container with no handler, so the setter only stores the reference.
        /// </summary>
        internal virtual GroupBox GroupBox1
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _GroupBox1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _GroupBox1 = value;
            }
        }

        private TextBox _OAuthTxt;

        /// <summary>
        /// Assigning the token box moves its TextChanged subscription to OAuthTxt_TextChanged,
        /// which copies every edit into S and saves.
        /// </summary>
        internal virtual TextBox OAuthTxt
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _OAuthTxt;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value_default = new EventHandler(OAuthTxt_TextChanged);
                if (_OAuthTxt != null)
                {
                    _OAuthTxt.TextChanged -= value_default;
                }

                _OAuthTxt = value;
                if (_OAuthTxt != null)
                {
                    _OAuthTxt.TextChanged += value_default;
                }
            }
        }

        private Button _LoginBtn;

        /// <summary>
        /// Setting the button moves its Click subscription to LoginBtn_Click, which logs in on the
        /// first press and reconnects on later presses.
        /// </summary>
        internal virtual Button LoginBtn
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _LoginBtn;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value_default = new EventHandler(LoginBtn_Click);
                if (_LoginBtn != null)
                {
                    _LoginBtn.Click -= value_default;
                }

                _LoginBtn = value;
                if (_LoginBtn != null)
                {
                    _LoginBtn.Click += value_default;
                }
            }
        }

        private Panel _Panel1;

        internal virtual Panel Panel1
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _Panel1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Panel1 = value;
            }
        }

        private GroupBox _GroupBox2;

        internal virtual GroupBox GroupBox2
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _GroupBox2;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _GroupBox2 = value;
            }
        }

        private SplitContainer _SplitContainer1;

        internal virtual SplitContainer SplitContainer1
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _SplitContainer1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _SplitContainer1 = value;
            }
        }

        private GroupBox _GroupBox3;

        internal virtual GroupBox GroupBox3
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _GroupBox3;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _GroupBox3 = value;
            }
        }

        private GroupBox _GroupBox4;

        internal virtual GroupBox GroupBox4
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _GroupBox4;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _GroupBox4 = value;
            }
        }

        private TextBox _TimeoutCommandTxt;

        /// <summary>
        /// The timeout command box saves its text to S on every change through
        /// TimeoutCommandTxt_TextChanged; the saved text is what Bot_BitsMessageReceived compares
        /// cheer commands against.
        /// </summary>
        internal virtual TextBox TimeoutCommandTxt
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _TimeoutCommandTxt;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value_default = new EventHandler(TimeoutCommandTxt_TextChanged);
                if (_TimeoutCommandTxt != null)
                {
                    _TimeoutCommandTxt.TextChanged -= value_default;
                }

                _TimeoutCommandTxt = value;
                if (_TimeoutCommandTxt != null)
                {
                    _TimeoutCommandTxt.TextChanged += value_default;
                }
            }
        }

        private Label _Label1;

        internal virtual Label Label1
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _Label1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label1 = value;
            }
        }

        private TextBox _VIPCommandTxt;

        /// <summary>
        /// Same wiring for the VIP command box; VIPCommandTxt_TextChanged keeps S.VIPCommand in
        /// step with the text.
        /// </summary>
        internal virtual TextBox VIPCommandTxt
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _VIPCommandTxt;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value_default = new EventHandler(VIPCommandTxt_TextChanged);
                if (_VIPCommandTxt != null)
                {
                    _VIPCommandTxt.TextChanged -= value_default;
                }

                _VIPCommandTxt = value;
                if (_VIPCommandTxt != null)
                {
                    _VIPCommandTxt.TextChanged += value_default;
                }
            }
        }

        private Label _Label2;

        internal virtual Label Label2
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _Label2;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label2 = value;
            }
        }

        private ListBox _TimeoutLevelsLB;

        /// <summary>
        /// The list box items are the BitLevel objects held in S.TimeoutLevels, so the delete
        /// handler can remove the selected item straight from the settings list.
        /// </summary>
        internal virtual ListBox TimeoutLevelsLB
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _TimeoutLevelsLB;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _TimeoutLevelsLB = value;
            }
        }

        private ListBox _VIPLevelsLB;

        /// <summary>
        /// Holds the very BitLevel objects from S.VIPLevels, sorted for display by
        /// PopulateVIPLevels.
        /// </summary>
        internal virtual ListBox VIPLevelsLB
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _VIPLevelsLB;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _VIPLevelsLB = value;
            }
        }

        private Button _TimeoutLevelDelBtn;

        /// <summary>
        /// Click goes to TimeoutLevelDelBtn_Click, which removes the selected level and refills the
        /// list.
        /// </summary>
        internal virtual Button TimeoutLevelDelBtn
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _TimeoutLevelDelBtn;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value_default = new EventHandler(TimeoutLevelDelBtn_Click);
                if (_TimeoutLevelDelBtn != null)
                {
                    _TimeoutLevelDelBtn.Click -= value_default;
                }

                _TimeoutLevelDelBtn = value;
                if (_TimeoutLevelDelBtn != null)
                {
                    _TimeoutLevelDelBtn.Click += value_default;
                }
            }
        }

        private Button _TimeoutLevelAddBtn;

        /// <summary>
        /// Click goes to TimeoutLevelAddBtn_Click, which opens the level dialogue and rejects a
        /// duplicate starting bit amount.
        /// </summary>
        internal virtual Button TimeoutLevelAddBtn
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _TimeoutLevelAddBtn;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value_default = new EventHandler(TimeoutLevelAddBtn_Click);
                if (_TimeoutLevelAddBtn != null)
                {
                    _TimeoutLevelAddBtn.Click -= value_default;
                }

                _TimeoutLevelAddBtn = value;
                if (_TimeoutLevelAddBtn != null)
                {
                    _TimeoutLevelAddBtn.Click += value_default;
                }
            }
        }

        private Button _VIPLevelDelBtn;

        internal virtual Button VIPLevelDelBtn
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _VIPLevelDelBtn;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value_default = new EventHandler(VIPLevelDelBtn_Click);
                if (_VIPLevelDelBtn != null)
                {
                    _VIPLevelDelBtn.Click -= value_default;
                }

                _VIPLevelDelBtn = value;
                if (_VIPLevelDelBtn != null)
                {
                    _VIPLevelDelBtn.Click += value_default;
                }
            }
        }

        private Button _VIPLevelAddBtn;

        internal virtual Button VIPLevelAddBtn
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _VIPLevelAddBtn;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value_default = new EventHandler(VIPLevelAddBtn_Click);
                if (_VIPLevelAddBtn != null)
                {
                    _VIPLevelAddBtn.Click -= value_default;
                }

                _VIPLevelAddBtn = value;
                if (_VIPLevelAddBtn != null)
                {
                    _VIPLevelAddBtn.Click += value_default;
                }
            }
        }

        private Timer _UsersTmr;

        /// <summary>
        /// Tick goes to UsersTmr_Tick; the designer sets a 5000 ms interval, and the timer is
        /// started only after a login or reconnect.
        /// </summary>
        internal virtual Timer UsersTmr
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _UsersTmr;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value_default = new EventHandler(UsersTmr_Tick);
                if (_UsersTmr != null)
                {
                    _UsersTmr.Tick -= value_default;
                }

                _UsersTmr = value;
                if (_UsersTmr != null)
                {
                    _UsersTmr.Tick += value_default;
                }
            }
        }

        private Timer _ModsTmr;

        /// <summary>
        /// Tick goes to ModsTmr_Tick, which re-requests the moderator and VIP lists on the same
        /// 5000 ms interval.
        /// </summary>
        internal virtual Timer ModsTmr
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _ModsTmr;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value_default = new EventHandler(ModsTmr_Tick);
                if (_ModsTmr != null)
                {
                    _ModsTmr.Tick -= value_default;
                }

                _ModsTmr = value;
                if (_ModsTmr != null)
                {
                    _ModsTmr.Tick += value_default;
                }
            }
        }

        private LinkLabel _OAuthLink;

        internal virtual LinkLabel OAuthLink
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _OAuthLink;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                LinkLabelLinkClickedEventHandler value_default = new LinkLabelLinkClickedEventHandler(OAuthLink_LinkClicked);
                if (_OAuthLink != null)
                {
                    _OAuthLink.LinkClicked -= value_default;
                }

                _OAuthLink = value;
                if (_OAuthLink != null)
                {
                    _OAuthLink.LinkClicked += value_default;
                }
            }
        }

        private Button _SettingsBtn;

        internal virtual Button SettingsBtn
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _SettingsBtn;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value_default = new EventHandler(SettingsBtn_Click);
                if (_SettingsBtn != null)
                {
                    _SettingsBtn.Click -= value_default;
                }

                _SettingsBtn = value;
                if (_SettingsBtn != null)
                {
                    _SettingsBtn.Click += value_default;
                }
            }
        }

        private CheckBox _TimeoutEnabledCB;

        /// <summary>
        /// Each settings check box writes its Checked value into S and saves through its
        /// CheckedChanged handler; with S still null, as during InitializeComponent, nothing is
        /// written.
        /// </summary>
        internal virtual CheckBox TimeoutEnabledCB
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _TimeoutEnabledCB;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value_default = new EventHandler(TimeoutEnabledCB_CheckedChanged);
                if (_TimeoutEnabledCB != null)
                {
                    _TimeoutEnabledCB.CheckedChanged -= value_default;
                }

                _TimeoutEnabledCB = value;
                if (_TimeoutEnabledCB != null)
                {
                    _TimeoutEnabledCB.CheckedChanged += value_default;
                }
            }
        }

        private CheckBox _VIPEnabledCB;

        internal virtual CheckBox VIPEnabledCB
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _VIPEnabledCB;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value_default = new EventHandler(VIPEnabledCB_CheckedChanged);
                if (_VIPEnabledCB != null)
                {
                    _VIPEnabledCB.CheckedChanged -= value_default;
                }

                _VIPEnabledCB = value;
                if (_VIPEnabledCB != null)
                {
                    _VIPEnabledCB.CheckedChanged += value_default;
                }
            }
        }

        private ContextMenuStrip _DebugCMS;

        internal virtual ContextMenuStrip DebugCMS
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _DebugCMS;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _DebugCMS = value;
            }
        }

        private ToolStripMenuItem _DebugToolStripMenuItem;

        /// <summary>
        /// Click on the single context-menu entry makes the hidden debug window visible.
        /// </summary>
        internal virtual ToolStripMenuItem DebugToolStripMenuItem
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _DebugToolStripMenuItem;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value_default = new EventHandler(DebugToolStripMenuItem_Click);
                if (_DebugToolStripMenuItem != null)
                {
                    _DebugToolStripMenuItem.Click -= value_default;
                }

                _DebugToolStripMenuItem = value;
                if (_DebugToolStripMenuItem != null)
                {
                    _DebugToolStripMenuItem.Click += value_default;
                }
            }
        }

        private CheckBox _ModsExemptTimeoutCB;

        internal virtual CheckBox ModsExemptTimeoutCB
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _ModsExemptTimeoutCB;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value_default = new EventHandler(ModsExemptTimeoutCB_CheckedChanged);
                if (_ModsExemptTimeoutCB != null)
                {
                    _ModsExemptTimeoutCB.CheckedChanged -= value_default;
                }

                _ModsExemptTimeoutCB = value;
                if (_ModsExemptTimeoutCB != null)
                {
                    _ModsExemptTimeoutCB.CheckedChanged += value_default;
                }
            }
        }

        private CheckBox _VIPToggleCB;

        internal virtual CheckBox VIPToggleCB
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _VIPToggleCB;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value_default = new EventHandler(VIPToggleCB_CheckedChanged);
                if (_VIPToggleCB != null)
                {
                    _VIPToggleCB.CheckedChanged -= value_default;
                }

                _VIPToggleCB = value;
                if (_VIPToggleCB != null)
                {
                    _VIPToggleCB.CheckedChanged += value_default;
                }
            }
        }

        private ToolTip _InfoTT;

        internal virtual ToolTip InfoTT
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _InfoTT;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _InfoTT = value;
            }
        }

        private Button _RewardsBtn;

        internal virtual Button RewardsBtn
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _RewardsBtn;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value_default = new EventHandler(RewardsBtn_Click);
                if (_RewardsBtn != null)
                {
                    _RewardsBtn.Click -= value_default;
                }

                _RewardsBtn = value;
                if (_RewardsBtn != null)
                {
                    _RewardsBtn.Click += value_default;
                }
            }
        }

        /// <summary>
        /// The FormClosing and Load handlers are attached before InitializeComponent;
        /// LocationChanged and SizeChanged are attached only after it, so the designer's own size
        /// and position settings never reach the save handlers.
        /// </summary>
        public FrmMain()
        {
            FormClosing += FrmMain_FormClosing;
            Load += FrmMain_Load;

            // The user id stays -1 and the name empty until LoginBtn_Click stores the values
            // returned by the validate call.
            _UserID = -1;
            _UserName = "";
            _OAuth = "";
            _UserIDMap = new Dictionary<int, string>();
            _SubMap = new Dictionary<int, bool>();
            // A token must carry every one of these scopes; LoginBtn_Click refuses any token whose
            // scope list misses even one, while extra scopes are allowed.
            _Scopes = new string[] { "bits:read", "channel:read:subscriptions", "channel:read:redemptions", "channel_subscriptions", "channel:moderate", "chat:edit", "chat:read" };
            // Starts with "bonus"; the channel's cheer prefixes are appended at login. The list is
            // used to strip cheer tokens such as a prefix followed by a number out of cheer
            // messages.
            Cheermotes = new List<string>() { "bonus" };
            Mods = new List<string>();
            VIPs = new List<string>();
            Staff = new List<string>();
            Chatters = new Dictionary<string, DateTime>();
            ForeignNames = new Dictionary<string, string>();
            _Bits = 0L;
            // True when any command-line argument contains "debug" in any case, for example
            // "-Debug". In that mode login switches to a fixed channel, and timeouts, VIP changes
            // and immunity messages are not sent.
            _debugging = My.MyProject.Application.CommandLineArgs.Any(x => Globals.ContainsIgnoreCase(x, "debug"));

            // The fields above are set before InitializeComponent so the designer's control
            // assignments, which subscribe handlers, run against a fully initialised form.
            InitializeComponent();
            LocationChanged += FrmMain_LocationChanged;
            SizeChanged += FrmMain_SizeChanged;
        }

        /// <summary>
        /// Null until FrmMain_Load; the UI handlers test for null, while the chat and PubSub
        /// handlers assume it is loaded because they only fire after login.
        /// </summary>
        private Settings _S;

        public Settings S
        {
            get
            {
                return _S;
            }

            set
            {
                _S = value;
            }
        }

        private int _UserID;

        public int UserID
        {
            get
            {
                return _UserID;
            }
        }

        private string _UserName;

        public string UserName
        {
            get
            {
                return _UserName;
            }
        }

        private string _OAuth;

        public string OAuth
        {
            get
            {
                return _OAuth;
            }
        }

        /// <summary>
        /// Maps a numeric user id to a login name; filled at login and from every chat or cheer
        /// line. TPS_RewardRedeemed looks up the channel id here to know which channel to send mode
        /// commands to.
        /// </summary>
        private Dictionary<int, string> _UserIDMap;

        public Dictionary<int, string> UserIDMap
        {
            get
            {
                return _UserIDMap;
            }
        }

        /// <summary>
        /// Records for each user id whether the user last showed a subscriber badge or arrived
        /// through a subscription event.
        /// </summary>
        private Dictionary<int, bool> _SubMap;

        public Dictionary<int, bool> SubMap
        {
            get
            {
                return _SubMap;
            }
        }

        private string[] _Scopes;

        public string[] Scopes
        {
            get
            {
                return _Scopes;
            }
        }

        private readonly List<string> Cheermotes;
        private BotBase _Bot;

        /// <summary>
        /// The getter is unsynchronised but the setter is locked, so replacing the bot and rewiring
        /// its four events happen as one step.
        /// </summary>
        public virtual BotBase Bot
        {
            get
            {
                return _Bot;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                BotBase.BitsMessageReceivedEventHandler value_BitsMessageReceived;
                value_BitsMessageReceived = new BotBase.BitsMessageReceivedEventHandler(Bot_BitsMessageReceived);
                BotBase.ChatMessageReceivedEventHandler value_ChatMessageReceived;
                value_ChatMessageReceived = new BotBase.ChatMessageReceivedEventHandler(Bot_ChatMessageReceived);
                BotBase.RecreateNeededEventHandler value_RecreateNeeded;
                value_RecreateNeeded = new BotBase.RecreateNeededEventHandler(Bot_RecreateNeeded);
                BotBase.RawMessageReceivedEventHandler value_RawMessageReceived;
                value_RawMessageReceived = new BotBase.RawMessageReceivedEventHandler(Bot_RawMessageReceived);

                // The old client is captured so its handlers are removed before the field changes;
                // otherwise a discarded client would keep raising events into this form alongside
                // the new one.
                var bot = _Bot;
                if (bot != null)
                {
                    bot.BitsMessageReceived -= value_BitsMessageReceived;
                    bot.ChatMessageReceived -= value_ChatMessageReceived;
                    bot.RecreateNeeded -= value_RecreateNeeded;
                    bot.RawMessageReceived -= value_RawMessageReceived;
                }

                _Bot = value;
                bot = _Bot;

                if (bot != null)
                {
                    bot.BitsMessageReceived += value_BitsMessageReceived;
                    bot.ChatMessageReceived += value_ChatMessageReceived;
                    bot.RecreateNeeded += value_RecreateNeeded;
                    bot.RawMessageReceived += value_RawMessageReceived;
                }
            }
        }

        private TwitchPubSub _TPS;

        /// <summary>
        /// Same rewiring scheme as Bot, for the PubSub client's error, subscription, gift and
        /// reward events.
        /// </summary>
        public virtual TwitchPubSub TPS
        {
            get
            {
                return _TPS;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {

                TwitchPubSub.ErrorThrownEventHandler value_ErrorThrown;
                value_ErrorThrown = new TwitchPubSub.ErrorThrownEventHandler(TPS_ErrorThrown);
                TwitchPubSub.SubscriptionReceivedEventHandler value_SubscriptionReceived;
                value_SubscriptionReceived = new TwitchPubSub.SubscriptionReceivedEventHandler(TPS_SubscriptionReceived);
                TwitchPubSub.GiftSubscriptionReceivedEventHandler value_GiftSubscriptionReceived;
                value_GiftSubscriptionReceived = new TwitchPubSub.GiftSubscriptionReceivedEventHandler(TPS_GiftSubscriptionReceived);
                TwitchPubSub.RewardRedeemedEventHandler value_RewardRedeemed;
                value_RewardRedeemed = new TwitchPubSub.RewardRedeemedEventHandler(TPS_RewardRedeemed);

                TwitchPubSub eventInstance = _TPS;
                if (eventInstance != null)
                {
                    eventInstance.ErrorThrown -= value_ErrorThrown;
                    eventInstance.SubscriptionReceived -= value_SubscriptionReceived;
                    eventInstance.GiftSubscriptionReceived -= value_GiftSubscriptionReceived;
                    eventInstance.RewardRedeemed -= value_RewardRedeemed;
                }

                _TPS = value;
                eventInstance = _TPS;

                if (eventInstance != null)
                {
                    eventInstance.ErrorThrown += value_ErrorThrown;
                    eventInstance.SubscriptionReceived += value_SubscriptionReceived;
                    eventInstance.GiftSubscriptionReceived += value_GiftSubscriptionReceived;
                    eventInstance.RewardRedeemed += value_RewardRedeemed;
                }
            }
        }

        /// <summary>
        /// Filled from the mod tag of chat lines by Bot_ChatMessageReceived. It decides mod
        /// exemption from timeouts, the re-mod after a timed-out moderator's ban, and exclusion
        /// from VIP gifts.
        /// </summary>
        public readonly List<string> Mods;
        /// <summary>
        /// Consulted to decide whether ToggleVIPUser grants or takes VIP, and to cap how many
        /// community VIPs one cheer can hand out.
        /// </summary>
        public readonly List<string> VIPs;
        /// <summary>
        /// Users whose badges contain "staff"; they are never timed out, whether picked at random
        /// or named directly.
        /// </summary>
        public readonly List<string> Staff;
        /// <summary>
        /// Login name to last time seen, from chat, cheers and redemptions. Community picks only
        /// use entries seen within the last 60 minutes, and UsersTmr drops entries older than 1.5
        /// hours.
        /// </summary>
        public readonly Dictionary<string, DateTime> Chatters;
        /// <summary>
        /// Display name to login name, recorded only when the two differ beyond letter case, so a
        /// target typed as a display name resolves to a login.
        /// </summary>
        public readonly Dictionary<string, string> ForeignNames;
        /// <summary>
        /// Debug window, created once in FrmMain_Load and kept hidden until the context-menu entry
        /// shows it; the cheer, sub and raw-log handlers write into its controls.
        /// </summary>
        private FrmDebug _Debug;

        public FrmDebug Debug
        {
            get
            {
                return _Debug;
            }
        }

        private FrmRewards _Rewards;

        public FrmRewards Rewards
        {
            get
            {
                return _Rewards;
            }
        }

        private FrmSettings _SettingsF;

        public FrmSettings SettingsF
        {
            get
            {
                return _SettingsF;
            }
        }

        /// <summary>
        /// Session total of counted cheer bits; every set refreshes the title bar, so the shown
        /// total follows each counted cheer at once.
        /// </summary>
        private long _Bits;

        public long Bits
        {
            get
            {
                return _Bits;
            }

            set
            {
                _Bits = value;
                SetTitle();
            }
        }

        private bool _debugging;

        public bool debugging
        {
            get
            {
                return _debugging;
            }
        }

        private void SelloutLbl_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Only a left click opens the page; a right click on the label shows DebugCMS instead.
            if (e.Button == MouseButtons.Left)
            {
                Process.Start("https://www.pelrovan.example");
            }
        }

        private void FrmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The bot is disconnected before settings are saved on close; both steps are skipped
            // if login or load never created them.
            if (Bot is object)
            {
                Bot.Disconnect();
            }

            if (S is object)
            {
                S.Save();
            }
        }

        private void FrmMain_Load(object sender, EventArgs e)
        {
            // The form is handed to Globals first, before settings and child windows exist.
            Globals.SetInstance(this);
            // A settings file in the working folder is moved to the settings path only when
            // nothing is at that path yet, so an existing file there is never overwritten. A
            // failed move is ignored and Settings.Load reads whatever is at the new path.
            if (System.IO.File.Exists("Settings.json") && !System.IO.File.Exists(Settings.SettingsFile))
            {
                try
                {
                    // On the first run that uses the new place its folder does not exist yet.
                    System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(Settings.SettingsFile));
                    System.IO.File.Move("Settings.json", Settings.SettingsFile);
                }
                catch (Exception)
                {
                }
            }

            // Everything below needs S, so it must come straight after loading.
            S = Settings.Load();
            // Restoring values raises TextChanged and CheckedChanged, and those handlers save S
            // straight back. Nothing is lost because they write the values just loaded; the saved
            // window state is read first, since setting Size saves the current one over it.
            var windowState = S.WindowState;
            Location = S.Location;
            Size = S.Size;
            WindowState = windowState;
            OAuthTxt.Text = S.OAuth;
            TimeoutCommandTxt.Text = S.TimeoutCommand;
            TimeoutEnabledCB.Checked = S.TimeoutEnabled;
            ModsExemptTimeoutCB.Checked = S.ModsExemptTimeout;
            VIPCommandTxt.Text = S.VIPCommand;
            VIPEnabledCB.Checked = S.VIPEnabled;
            VIPToggleCB.Checked = S.VIPToggle;
            // The level lists are filled only after S is loaded, since both read from it.
            PopulateTimeoutLevels();
            PopulateVIPLevels();
            // Each child form is shown and then hidden, which creates its window without leaving
            // it on screen; later the buttons only flip Visible back to true.
            _Debug = new FrmDebug();
            Debug.Show();
            Debug.Visible = false;
            _Rewards = new FrmRewards();
            Rewards.Show();
            Rewards.Visible = false;
            _SettingsF = new FrmSettings();
            SettingsF.Show();
            SettingsF.Visible = false;
        }

        private void SetTitle()
        {
            // Shows the logged-in login name in parentheses and the session bit total; before
            // login the parentheses are empty.
            Text = $"({UserName}) Sellout with Bits - By Welsavan - {Bits} bits this session";
        }

        /// <summary>
        /// Rebuilds the timeout list sorted by starting bits while keeping the selected position.
        /// With item 3 selected and one level deleted leaving three items, Math.Min(3, 2) selects
        /// the new last item; an empty list gives Math.Min(x, -1) = -1, which clears the selection.
        /// </summary>
        private void PopulateTimeoutLevels()
        {
            var oldIndex = TimeoutLevelsLB.SelectedIndex;
            // BeginUpdate and EndUpdate hold back repaints while the list is cleared and refilled.
            TimeoutLevelsLB.BeginUpdate();
            TimeoutLevelsLB.Items.Clear();
            foreach (var l in S.TimeoutLevels.OrderBy(x => x.Bits))
                TimeoutLevelsLB.Items.Add(l);
            TimeoutLevelsLB.SelectedIndex = Math.Min(oldIndex, TimeoutLevelsLB.Items.Count - 1);
            TimeoutLevelsLB.EndUpdate();
        }

        /// <summary>
        /// Same rebuild for the VIP list, with the same index clamping.
        /// </summary>
        private void PopulateVIPLevels()
        {
            var oldIndex = VIPLevelsLB.SelectedIndex;
            VIPLevelsLB.BeginUpdate();
            VIPLevelsLB.Items.Clear();
            foreach (var l in S.VIPLevels.OrderBy(x => x.Bits))
                VIPLevelsLB.Items.Add(l);
            VIPLevelsLB.SelectedIndex = Math.Min(oldIndex, VIPLevelsLB.Items.Count - 1);
            VIPLevelsLB.EndUpdate();
        }

        private void FrmMain_LocationChanged(object sender, EventArgs e)
        {
            if (S is object)
            {
                // The position is only stored while the window is in its normal state, so a
                // minimized or maximized position never replaces the restore position.
                if (WindowState == FormWindowState.Normal)
                {
                    S.Location = Location;
                    S.Save();
                }
            }
        }

        private void FrmMain_SizeChanged(object sender, EventArgs e)
        {
            if (S is object)
            {
                // Size follows the same normal-state rule, but the window state itself is saved on
                // every size change so a maximized window reopens maximized.
                if (WindowState == FormWindowState.Normal)
                {
                    S.Size = Size;
                }

                S.WindowState = WindowState;
                S.Save();
            }
        }

        private void OAuthTxt_TextChanged(object sender, EventArgs e)
        {
            if (S is object)
            {
                // Saved on every keystroke, so a half-typed token is what stays on disk if the app
                // closes mid-edit.
                S.OAuth = OAuthTxt.Text;
                S.Save();
            }
        }


        private void LoginBtn_Click(object sender, EventArgs e)
        {
            // Bot is created only after a fully checked login, so a null Bot means not logged in
            // yet and a later press reconnects instead.
            if (Bot is null)
            {
                if (!string.IsNullOrWhiteSpace(OAuthTxt.Text))
                {
                    // The prefix is added when missing; from here on Substring(6) strips the six
                    // characters of "oauth:" to get the bare token.
                    if (!OAuthTxt.Text.StartsWith("oauth:"))
                    {
                        OAuthTxt.Text = "oauth:" + OAuthTxt.Text;
                    }

                    try
                    {
                        using (var wc = new WebClient() { Encoding = Encoding.UTF8 })
                        {
                            // The validate request carries the API version in Accept, the client
                            // id, and the bare token in the "OAuth" authorization scheme.
                            wc.Headers.Add(HttpRequestHeader.Accept, "application/vnd.twitchtv.v5+json");
                            wc.Headers["Client-ID"] = "YOUR_TWITCH_CLIENT_ID";
                            wc.Headers["Authorization"] = "OAuth " + OAuthTxt.Text.Substring(6);
                            var response = JObject.Parse(wc.DownloadString(Globals.IdAddress + "/oauth2/validate"));
                            // A response missing the login, user id or scope list is treated as an
                            // invalid token.
                            if (response.ContainsKey("login") && response.ContainsKey("user_id") && response.ContainsKey("scopes"))
                            {
                                var scopes = (JArray)response["scopes"];
                                // An empty scope array gets the same message as a missing scope,
                                // since no required scope can be present.
                                if (scopes.Count > 0)
                                {
                                    var tokenScopes = scopes.Select(x => x.ToString()).ToList();
                                    // Every scope in Scopes must appear among the token's scopes;
                                    // order does not matter.
                                    if (Scopes.All(x => tokenScopes.Contains(x)))
                                    {
                                        _OAuth = OAuthTxt.Text.Substring(6);
                                        _UserID = (int)response["user_id"];
                                        _UserName = (string)response["login"];
                                        // debugging, USE MY CHANNEL NOT YOURS
                                        if (debugging)
                                        {
                                            _UserName = "melravik";
                                            wc.Headers["Authorization"] = "Bearer " + OAuthTxt.Text.Substring(6);
                                            response = JObject.Parse(wc.DownloadString(Globals.ApiAddress + "/helix/users?login=" + HttpUtility.UrlEncode(UserName)));
                                            var data = (JArray)response["data"];
                                            _UserID = (int)data[0]["id"];
                                            wc.Headers["Authorization"] = "OAuth " + OAuthTxt.Text.Substring(6);
                                        }

                                        // The UI switches to the logged-in state: the token box is
                                        // locked, the button becomes a reconnect button, and the
                                        // settings group is enabled.
                                        UserIDMap[UserID] = UserName;
                                        OAuthTxt.Enabled = false;
                                        LoginBtn.Text = "Reconnect";
                                        GroupBox2.Enabled = true;
                                        SetTitle();
                                        // The bits actions request goes out without the user's
                                        // authorization header, carrying only the client id and
                                        // Accept headers.
                                        wc.Headers.Remove("Authorization");
                                        var actions = (JArray)JObject.Parse(wc.DownloadString($@"{Globals.ApiAddress}/v5/bits/actions?channel_id={UserID}"))["actions"];
                                        // Each cheermote prefix from the channel's bits actions is
                                        // added for the cheer-token stripping in
                                        // Bot_BitsMessageReceived.
                                        Cheermotes.AddRange(actions.Select(x => x["prefix"].ToString()));
                                        MessageBox.Show("Logged in!", "Logged in", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                        // Startup order: PubSub listening for the user id, then
                                        // the chat client connects, joins the user's own channel,
                                        // asks for the moderator and VIP lists, and the two timers
                                        // start.
                                        TPS = new TwitchPubSub();
                                        TPS.Listen(UserID, OAuthTxt.Text.Substring(6));
                                        // The chat client gets the token with its "oauth:" prefix,
                                        // unlike PubSub, which gets the bare token.
                                        Bot = new BotBase(UserID, UserName, UserName, OAuthTxt.Text);
                                        Bot.Connect();
                                        Bot.JoinChannel(UserName);
                                        // The replies to these list requests are kept out of the
                                        // debug log by Bot_RawMessageReceived; ModsTmr repeats
                                        // both requests on every tick.
                                        Bot.SendMessage(UserName, ".mods");
                                        Bot.SendMessage(UserName, ".vips");
                                        UsersTmr.Start();
                                        ModsTmr.Start();
                                    }
                                    else
                                    {
                                        MessageBox.Show(@"Invalid OAuth token. Token needs the following scopes: " + string.Join("; ", Scopes) + ".", "Error logging in", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    }
                                }
                                else
                                {
                                    MessageBox.Show(@"Invalid OAuth token. Token needs the following scopes: " + string.Join("; ", Scopes) + ".", "Error logging in", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                            }
                            else
                            {
                                MessageBox.Show("Invalid OAuth token.", "Error logging in", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any exception from the web requests, JSON parsing or client startup ends
                        // up here with "Login" as the context.
                        Globals.HandleError(ex, "Login");
                    }
                }
            }
            else
            {
                Reconnect();
            }
        }

        private void TimeoutCommandTxt_TextChanged(object sender, EventArgs e)
        {
            if (S is object)
            {
                S.TimeoutCommand = TimeoutCommandTxt.Text;
                S.Save();
            }
        }

        private void VIPCommandTxt_TextChanged(object sender, EventArgs e)
        {
            if (S is object)
            {
                S.VIPCommand = VIPCommandTxt.Text;
                S.Save();
            }
        }

        private void TimeoutLevelDelBtn_Click(object sender, EventArgs e)
        {
            // A negative index means nothing is selected, so the click does nothing.
            if (TimeoutLevelsLB.SelectedIndex >= 0)
            {
                // The selected item is the same BitLevel instance as in S.TimeoutLevels, so Remove
                // finds it there.
                var L = (BitLevel)TimeoutLevelsLB.SelectedItem;
                S.TimeoutLevels.Remove(L);
                S.Save();
                PopulateTimeoutLevels();
            }
        }

        private void VIPLevelDelBtn_Click(object sender, EventArgs e)
        {
            if (VIPLevelsLB.SelectedIndex >= 0)
            {
                var L = (BitLevel)VIPLevelsLB.SelectedItem;
                S.VIPLevels.Remove(L);
                S.Save();
                PopulateVIPLevels();
            }
        }

        private void TimeoutLevelAddBtn_Click(object sender, EventArgs e)
        {
            using (var d = new AddLevelDialogue())
            {
                // Only an OK result adds a level; cancelling the dialogue changes nothing.
                if (d.ShowDialog() == DialogResult.OK)
                {
                    // Duplicates are judged by starting bits only. Overlapping ranges are still
                    // allowed, and for those the first match in stored (insertion) order wins when
                    // a cheer is matched.
                    if (S.TimeoutLevels.Any(x => x.Bits == d.Bits))
                    {
                        MessageBox.Show("Could not add timeout level due to duplicate bit amount.", "Error adding level", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    // The level is built from the dialogue's start bits, end bits and seconds; the
                    // new list is then saved and redisplayed sorted.
                    S.TimeoutLevels.Add(new BitLevel(d.Bits, d.MaxBits, d.Seconds));
                    S.Save();
                    PopulateTimeoutLevels();
                }
            }
        }

        private void VIPLevelAddBtn_Click(object sender, EventArgs e)
        {
            using (var d = new AddLevelDialogue())
            {
                if (d.ShowDialog() == DialogResult.OK)
                {
                    // Same duplicate rule for VIP levels: the starting bit amount must be unique.
                    if (S.VIPLevels.Any(x => x.Bits == d.Bits))
                    {
                        MessageBox.Show("Could not add VIP level due to duplicate bit amount.", "Error adding level", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    S.VIPLevels.Add(new BitLevel(d.Bits, d.MaxBits, d.Seconds));
                    S.Save();
                    PopulateVIPLevels();
                }
            }
        }

        /// <summary>
        /// Handles a cheer: it records the sender, may trigger emote-only mode at random, strips
        /// cheer tokens, and then treats the first remaining word as a command for a timeout, a VIP
        /// gift or immunity.
        /// </summary>
        private void Bot_BitsMessageReceived(BotBase sender, BotBase.IrcMessage iMsg, long bits)
        {
            // The sender's id, subscriber badge and last-seen time are recorded before any command
            // is handled, so a cheering user counts as a recent chatter.
            UserIDMap[iMsg.UserId] = iMsg.Sender;
            var sub = iMsg.Tags.ContainsKey("badges") && Globals.ContainsIgnoreCase(iMsg.Tags["badges"], "subscriber");
            SubMap[iMsg.UserId] = sub;
            Chatters[iMsg.Sender] = DateTime.Now;
            // The emote-only roll passes when Globals.NextRand of the chance denominator is below
            // EmoteChanceX. For subscribers with EmoteChanceSubs on, the denominator EmoteChanceY
            // is halved and rounded to even, so Y = 5 gives Math.Round(2.5) = 2.
            if (S.EmoteOnlyEnabled && bits >= S.EmoteOnlyMinimumBits)
            {
                if (Globals.NextRand((int)Math.Round(S.EmoteChanceSubs && sub ? S.EmoteChanceY / 2d : S.EmoteChanceY)) < S.EmoteChanceX)
                {
                    // A cheer that wins the roll is counted here; it can be counted again below if
                    // its text is also a command.
                    Bits += bits;
                    Bot.SendMessage(UserName, S.EmoteOnlyChatMessage);
                    Bot.SendMessage(UserName, "/emoteonly");
                    if (S.EmoteOnlyTimeout.HasValue)
                    {
                        // An existing expiry is extended rather than restarted, so two wins of 60
                        // seconds each leave 120 seconds in total from the first start; UsersTmr
                        // turns the mode off once the stored time has passed.
                        S.EmoteOnlyTimeout = S.EmoteOnlyTimeout.Value.AddSeconds(S.EmoteOnlyLength);
                    }
                    else
                    {
                        S.EmoteOnlyTimeout = DateTime.Now.AddSeconds(S.EmoteOnlyLength);
                    }

                    S.Save();
                }
            }

            var l = iMsg.Message.Split(' ').ToList();
            foreach (var p in Cheermotes)
            {
                // The scan runs backwards so that RemoveAt does not shift the tokens not yet
                // checked.
                for (int i = l.Count - 1; i >= 0; i--)
                {
                    var s = l[i];
                    // A token is removed only if it starts with a prefix, is not the bare prefix,
                    // and the rest parses as an integer. With prefix "cheer", "Cheer100 !to @bob"
                    // leaves "!to" and "@bob", while "cheer" alone or "cheerful" stays.
                    if (!Globals.EqualsIgnoreCase(s, p) && s.StartsWith(p, StringComparison.OrdinalIgnoreCase))
                    {
                        var right = s.Substring(p.Length);
                        if (int.TryParse(right, out _))
                        {
                            l.RemoveAt(i);
                        }
                    }
                }
            }

            // Empty entries left by doubled spaces are dropped, so the first remaining word is the
            // command and the rest are its arguments.
            l = l.Where(x => !string.IsNullOrWhiteSpace(x)).ToList();
            if (l.Count > 0)
            {
                var c = l[0];
                var args = l.Skip(1).ToArray();
                // Each cheer command is logged on two lines, the timestamped command and the
                // indented arguments, and the list scrolls to the newest line.
                Debug.CheersLB.Items.Add(DateTime.Now.ToString("[yyyy-MM-dd HH:mm:ss]: ") + c);
                Debug.CheersLB.Items.Add("    " + string.Join(" ", args));
                Debug.CheersLB.SelectedIndex = Debug.CheersLB.Items.Count - 1;
                var cmdLower = c.ToLower();
                // Commands compare in lower case; the timeout command is tried first, then the VIP
                // command, then the immunity command, so if two settings hold the same word only
                // the first one runs.
                if (cmdLower == TimeoutCommandTxt.Text.ToLower())
                {
                    if (TimeoutEnabledCB.Checked)
                    {
                        // The bits count toward the session total whenever timeouts are enabled,
                        // even if no argument or level matches and nothing happens.
                        Bits += bits;
                        if (args.Length > 0)
                        {
                            BitLevel L = null;
                            // An exact single-amount level (start and end equal to the cheer) is
                            // preferred; otherwise the first level whose range holds the amount is
                            // used. With levels 100–100 and 50–200, 100 bits picks the first and
                            // 150 the second.
                            var exact = S.TimeoutLevels.Where(x => x.Bits == bits && x.MaxBits == bits);
                            if (exact.Count() > 0)
                            {
                                L = exact.First();
                            }
                            else
                            {
                                var ranges = S.TimeoutLevels.Where(x => bits >= x.Bits && bits <= x.MaxBits);
                                if (ranges.Count() > 0)
                                {
                                    L = ranges.First();
                                }
                            }

                            if (L is object)
                            {
                                // The target is trimmed, loses any leading "@" signs, is turned
                                // into a login through ForeignNames, then lowercased.
                                var target = args[0];
                                target = target.Trim();
                                while (target.StartsWith("@"))
                                {
                                    target = target.Substring(1);
                                }

                                if (ForeignNames.ContainsKey(target))
                                {
                                    target = ForeignNames[target];
                                }

                                target = target.ToLower();
                                var num = 1;
                                // Three forms ask for random targets: "?" alone, "?N" and "N?".
                                // "?3" and "3?" both set num to 3. A failed parse in the middle
                                // check sets num to 0, which the clamping below raises back to 1.
                                if (Globals.EqualsIgnoreCase(target, "?") || (target.StartsWith("?") && int.TryParse(target.Substring(1).Trim(), out num)) || (target.EndsWith("?") && int.TryParse(target.Substring(0, target.Length - 1), out num)))
                                {
                                    // With community gifting switched off, the random forms do
                                    // nothing, although the bits were already counted.
                                    if (S.CommunityVIPEnabled)
                                    {
                                        // For a bare "?" the count comes from the next argument,
                                        // and a missing or non-numeric one means 1.
                                        if (Globals.EqualsIgnoreCase(target, "?"))
                                        {
                                            if (args.Count() > 1)
                                            {
                                                if (!int.TryParse(args[1], out num))
                                                {
                                                    num = 1;
                                                }
                                            }
                                            else
                                            {
                                                num = 1;
                                            }
                                        }
                                        
                                        // The pool holds recent chatters (seen within 60 minutes),
                                        // minus mods when mods are exempt, the broadcaster, staff,
                                        // the literal target text and excluded users, all
                                        // lowercased.
                                        var lChatters = Chatters.Where(x => !string.IsNullOrWhiteSpace(x.Key)).Where(x => (!S.ModsExemptTimeout || !Mods.Contains(x.Key.ToLower()))).Where(x => !Globals.EqualsIgnoreCase(UserName, x.Key) && !Staff.Contains(x.Key.ToLower()) && !Globals.EqualsIgnoreCase(target, x.Key) && !S.ExcludedUsers.Any(x2 => Globals.EqualsIgnoreCase(x2, x.Key))).Where(x => (DateTime.Now - x.Value).TotalMinutes < 60d).Select(x => x.Key.Trim().ToLower()).ToList();
                                        if (lChatters.Count > 0)
                                        {
                                            // The count is clamped to the configured maximum and
                                            // the pool size, and to at least 1. With 10 asked, a
                                            // maximum of 5 and 3 eligible chatters, num is 3, and
                                            // 300 bits give Math.Round(300 / 3.0) = 100 bits per
                                            // user.
                                            num = Math.Min(num, S.CommunityVIPMax);
                                            num = Math.Min(num, lChatters.Count);
                                            num = Math.Max(num, 1);
                                            var bitsPerUser = (int)Math.Round(bits / (double)num);
                                            // The level is chosen again for the per-user amount,
                                            // so splitting a large cheer can land in a lower level
                                            // or in none, in which case nobody is timed out.
                                            L = null;
                                            exact = S.TimeoutLevels.Where(x => x.Bits == bitsPerUser && x.MaxBits == bitsPerUser);
                                            if (exact.Count() > 0)
                                            {
                                                L = exact.First();
                                            }
                                            else
                                            {
                                                var ranges = S.TimeoutLevels.Where(x => bitsPerUser >= x.Bits && bitsPerUser <= x.MaxBits);
                                                if (ranges.Count() > 0)
                                                {
                                                    L = ranges.First();
                                                }
                                            }

                                            if (L is object)
                                            {
                                                var luckyUsers = new List<string>();
                                                // Each pick is taken out of the pool so nobody is
                                                // chosen twice; num never exceeds the pool size
                                                // after clamping, so the break only stops an emptied
                                                // pool.
                                                for (int i = 1; i <= num; i++)
                                                {
                                                    var luckyUser = lChatters.ElementAt(Globals.NextRand(lChatters.Count));
                                                    luckyUsers.Add(luckyUser);
                                                    lChatters.Remove(luckyUser);
                                                    if (lChatters.Count == 0)
                                                    {
                                                        break;
                                                    }
                                                }

                                                // Names are sorted for the announcement only; the
                                                // timeouts below follow that same sorted order.
                                                luckyUsers.Sort();
                                                // The announcement gives the level's seconds with a
                                                // plural "s" for anything but 1, and the number of
                                                // users actually picked.
                                                var sb = new StringBuilder("/me " + iMsg.DisplayName + " randomly gave " + L.Seconds + " second" + (L.Seconds != 1L ? "s" : "") + " of timeout to " + luckyUsers.Count + " viewers: ");
                                                var first = true;
                                                foreach (var luckyUser in luckyUsers)
                                                {
                                                    // Each pick goes through TimeoutUser, which still
                                                    // applies immunity, staff and mod-exemption rules
                                                    // and may send its own immunity messages.
                                                    TimeoutUser(iMsg.DisplayName, luckyUser, L.Seconds);
                                                    if (S.CommunityVIPSendMessage)
                                                    {
                                                        if (first)
                                                        {
                                                            first = false;
                                                        }
                                                        else
                                                        {
                                                            sb.Append(", ");
                                                        }

                                                        sb.Append(luckyUser);
                                                        // Once the text reaches 475 characters it is sent
                                                        // and restarted with "/me ", so a long list goes out
                                                        // in several messages without a repeated header.
                                                        if (sb.Length >= 475)
                                                        {
                                                            Bot.SendMessage(UserName, sb.ToString());
                                                            sb.Clear();
                                                            sb.Append("/me ");
                                                            first = true;
                                                        }
                                                    }
                                                }

                                                // Sends whatever is left over, unless a flush left
                                                // only the "/me " prefix.
                                                if (S.CommunityVIPSendMessage && sb.ToString() != "/me ")
                                                {
                                                    Bot.SendMessage(UserName, sb.ToString());
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // A plain named target gets the matched level's seconds
                                    // through TimeoutUser.
                                    TimeoutUser(iMsg.DisplayName, target, L.Seconds);
                                }
                            }
                        }
                    }
                }
                else if (cmdLower == VIPCommandTxt.Text.ToLower())
                {
                    if (VIPEnabledCB.Checked)
                    {
                        // As with timeouts, the bits are counted as soon as the VIP command is
                        // enabled, whether or not a level matches.
                        Bits += bits;
                        BitLevel L = null;
                        var exact = S.VIPLevels.Where(x => x.Bits == bits && x.MaxBits == bits);
                        if (exact.Count() > 0)
                        {
                            L = exact.First();
                        }
                        else
                        {
                            var ranges = S.VIPLevels.Where(x => bits >= x.Bits && bits <= x.MaxBits);
                            if (ranges.Count() > 0)
                            {
                                L = ranges.First();
                            }
                        }

                        if (L is object)
                        {
                            // Without an argument, the VIP is given to the cheerer themself.
                            var target = args.Count() > 0 ? args[0] : iMsg.Sender;
                            target = target.Trim();
                            while (target.StartsWith("@"))
                            {
                                target = target.Substring(1);
                            }

                            if (ForeignNames.ContainsKey(target))
                            {
                                target = ForeignNames[target];
                            }

                            target = target.ToLower();
                            var num = 1;
                            if (Globals.EqualsIgnoreCase(target, "?") || (target.StartsWith("?") && int.TryParse(target.Substring(1).Trim(), out num)) || (target.EndsWith("?") && int.TryParse(target.Substring(0, target.Length - 1), out num)))
                            {
                                if (S.CommunityVIPEnabled)
                                {
                                    if (Globals.EqualsIgnoreCase(target, "?"))
                                    {
                                        if (args.Count() > 1)
                                        {
                                            if (!int.TryParse(args[1], out num))
                                            {
                                                num = 1;
                                            }
                                        }
                                        else
                                        {
                                            num = 1;
                                        }
                                    }

                                    // The VIP pool always leaves out moderators, the broadcaster,
                                    // the literal target text and excluded users; unlike the
                                    // timeout pool it does not leave out staff.
                                    var lChatters = Chatters.Where(x => !string.IsNullOrWhiteSpace(x.Key)).Where(x => !Globals.EqualsIgnoreCase(UserName, x.Key) && (!Mods.Contains(x.Key.ToLower()))).Where(x => !Globals.EqualsIgnoreCase(target, x.Key) && !S.ExcludedUsers.Any(x2 => Globals.EqualsIgnoreCase(x2, x.Key))).Where(x => (DateTime.Now - x.Value).TotalMinutes < 60d).Select(x => x.Key.Trim().ToLower()).ToList();
                                    if (lChatters.Count > 0)
                                    {
                                        num = Math.Min(num, S.CommunityVIPMax);
                                        num = Math.Min(num, lChatters.Count);
                                        // The count is also held to 100 minus the current VIP
                                        // count; the Math.Max afterwards still forces at least one
                                        // pick when that difference is zero or negative.
                                        num = Math.Min(num, 100 - VIPs.Count);
                                        num = Math.Max(num, 1);
                                        var bitsPerUser = (int)Math.Round(bits / (double)num);
                                        L = null;
                                        exact = S.VIPLevels.Where(x => x.Bits == bitsPerUser && x.MaxBits == bitsPerUser);
                                        if (exact.Count() > 0)
                                        {
                                            L = exact.First();
                                        }
                                        else
                                        {
                                            var ranges = S.VIPLevels.Where(x => bitsPerUser >= x.Bits && bitsPerUser <= x.MaxBits);
                                            if (ranges.Count() > 0)
                                            {
                                                L = ranges.First();
                                            }
                                        }

                                        if (L is object)
                                        {
                                            var luckyUsers = new List<string>();
                                            for (int i = 1; i <= num; i++)
                                            {
                                                var luckyUser = lChatters.ElementAt(Globals.NextRand(lChatters.Count));
                                                luckyUsers.Add(luckyUser);
                                                lChatters.Remove(luckyUser);
                                                if (lChatters.Count == 0)
                                                {
                                                    break;
                                                }
                                            }

                                            luckyUsers.Sort();
                                            var sb = new StringBuilder("/me " + iMsg.DisplayName + " gifted " + L.Seconds + " second" + (L.Seconds != 1L ? "s" : "") + " VIP to " + luckyUsers.Count + " viewers: ");
                                            var first = true;
                                            foreach (var luckyUser in luckyUsers)
                                            {
                                                // Each pick goes through ToggleVIPUser, so someone
                                                // who is already a VIP may lose VIP instead when
                                                // VIPToggle is on.
                                                ToggleVIPUser(luckyUser, L.Seconds);
                                                if (S.CommunityVIPSendMessage)
                                                {
                                                    if (first)
                                                    {
                                                        first = false;
                                                    }
                                                    else
                                                    {
                                                        sb.Append(", ");
                                                    }

                                                    sb.Append(luckyUser);
                                                    if (sb.Length >= 475)
                                                    {
                                                        Bot.SendMessage(UserName, sb.ToString());
                                                        sb.Clear();
                                                        sb.Append("/me ");
                                                        first = true;
                                                    }
                                                }
                                            }

                                            if (S.CommunityVIPSendMessage && sb.ToString() != "/me ")
                                            {
                                                Bot.SendMessage(UserName, sb.ToString());
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // A plain named target, or the cheerer, is passed to ToggleVIPUser
                                // with the level's seconds.
                                ToggleVIPUser(target, L.Seconds);
                            }
                        }

                    }
                }
                else if (cmdLower == S.TimeoutImmunityCommand.ToLower() && S.TimeoutImmunityEnabled)
                {
                    Bits += bits;
                    BitLevel L = null;
                    var exact = S.TimeoutLevels.Where(x => x.Bits == bits && x.MaxBits == bits);
                    if (exact.Count() > 0)
                    {
                        L = exact.First();
                    }
                    else
                    {
                        var ranges = S.TimeoutLevels.Where(x => bits >= x.Bits && bits <= x.MaxBits);
                        if (ranges.Count() > 0)
                        {
                            L = ranges.First();
                        }
                    }

                    if (L is object)
                    {
                        // Without an argument, the cheerer buys immunity for themself.
                        var target = args.Count() > 0 ? args[0] : iMsg.Sender;
                        target = target.Trim();
                        while (target.StartsWith("@"))
                        {
                            target = target.Substring(1);
                        }

                        if (ForeignNames.ContainsKey(target))
                        {
                            target = ForeignNames[target];
                        }

                        target = target.ToLower();
                        // No immunity is recorded for an empty name, the broadcaster or an
                        // excluded user, though the bits were already counted.
                        if (!string.IsNullOrWhiteSpace(target) && !Globals.EqualsIgnoreCase(target, UserName) && !S.ExcludedUsers.Any(x => Globals.EqualsIgnoreCase(x, target)))
                        {
                            // Immunity adds up: 30 seconds held plus a 60-second level leaves 90,
                            // which TimeoutUser later spends against incoming timeouts.
                            var immunity = 0L;
                            if (S.ImmuneUsers.ContainsKey(target))
                            {
                                immunity = S.ImmuneUsers[target];
                            }

                            immunity = immunity + L.Seconds;
                            S.ImmuneUsers[target] = immunity;
                            S.Save();
                            if (!debugging && S.TimeoutImmunitySendPurchaseMessage)
                            {
                                // The wording depends on whether the buyer named themself or
                                // someone else, with the total seconds of immunity now held.
                                if (Globals.EqualsIgnoreCase(target, iMsg.Sender))
                                {
                                    Bot.SendMessage(UserName, "/me " + iMsg.DisplayName + " now has " + immunity + " second" + (immunity != 1L ? "s" : "") + " worth of immunity from cheer timeouts.");
                                }
                                else
                                {
                                    Bot.SendMessage(UserName, "/me " + iMsg.DisplayName + " has gifted " + target + " immunity from cheer timeouts. They now have " + immunity + " second" + (immunity != 1L ? "s" : "") + " worth of immunity.");
                                }
                            }

                            if (!debugging)
                            {
                                Bot.SendMessage(UserName, "/timeout " + target + " " + L.Seconds + (args.Length > 1 ? " " + string.Join(" ", args.Skip(1).ToArray()) : ""));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs every 5 seconds while connected and undoes any timed effect whose stored expiry has
        /// passed.
        /// </summary>
        private void UsersTmr_Tick(object sender, EventArgs e)
        {
            if (Bot is object && Bot.Connected)
            {
                var now = DateTime.Now;
                // Expired keys are copied to a list first, because removing entries while
                // enumerating the dictionary itself would throw.
                var lBannedMods = S.BannedMods.Where(x => DateTime.Compare(x.Value, now) < 0).Select(x => x.Key).ToList();
                foreach (var bannedMod in lBannedMods)
                {
                    // Each expired entry is removed and saved before its chat command goes out, so
                    // a crash after saving cannot repeat the command on the next tick.
                    S.BannedMods.Remove(bannedMod);
                    S.Save();
                    // A moderator timed out by a cheer is unbanned and given mod back once the
                    // stored time passes; TimeoutUser stores that time.
                    Bot.SendMessage(UserName, "/unban " + bannedMod);
                    Bot.SendMessage(UserName, "/mod " + bannedMod);
                }

                var lVIPUsers = S.VIPUsers.Where(x => DateTime.Compare(x.Value, now) < 0).Select(x => x.Key).ToList();
                foreach (var vipUser in lVIPUsers)
                {
                    S.VIPUsers.Remove(vipUser);
                    S.Save();
                    // A temporary VIP whose time ran out loses VIP.
                    Bot.SendMessage(UserName, "/unvip " + vipUser);
                }

                var lRemovedVIPUsers = S.RemovedVIPUsers.Where(x => DateTime.Compare(x.Value, now) < 0).Select(x => x.Key).ToList();
                foreach (var removedVIPUser in lRemovedVIPUsers)
                {
                    S.RemovedVIPUsers.Remove(removedVIPUser);
                    S.Save();
                    // A permanent VIP whose VIP was taken by VIPToggle gets it back after the
                    // gifted period.
                    Bot.SendMessage(UserName, "/vip " + removedVIPUser);
                }

                if (S.EmoteOnlyTimeout.HasValue)
                {
                    if (DateTime.Compare(S.EmoteOnlyTimeout.Value, now) < 0)
                    {
                        // Assigning default to the nullable time clears it, so HasValue is false
                        // and the mode is not switched off twice.
                        S.EmoteOnlyTimeout = default;
                        S.Save();
                        Bot.SendMessage(UserName, "/emoteonlyoff");
                    }
                }

                if (S.SubscriberOnlyTimeout.HasValue)
                {
                    if (DateTime.Compare(S.SubscriberOnlyTimeout.Value, now) < 0)
                    {
                        S.SubscriberOnlyTimeout = default;
                        S.Save();
                        Bot.SendMessage(UserName, "/subscribersoff");
                    }
                }

                // Entries older than 1.5 hours are dropped; random picks already ignore anyone
                // unseen for 60 minutes.
                var lChatters = Chatters.Where(x => (DateTime.Now - x.Value).TotalHours >= 1.5d).Select(x => x.Key.Trim().ToLower()).ToList();
                foreach (var c in lChatters)
                    Chatters.Remove(c);
            }
        }

        private void Bot_ChatMessageReceived(BotBase sender, BotBase.IrcMessage iMsg)
        {
            // Every chat line refreshes the id-to-login map and the subscriber flag for its
            // sender.
            UserIDMap[iMsg.UserId] = iMsg.Sender;
            SubMap[iMsg.UserId] = iMsg.Tags.ContainsKey("badges") && Globals.ContainsIgnoreCase(iMsg.Tags["badges"], "subscriber");
            // A "staff" badge adds the sender to Staff, and nothing here ever removes them.
            if (iMsg.Tags.ContainsKey("badges") && iMsg.Tags["badges"].Contains("staff"))
            {
                if (!Staff.Contains(iMsg.Sender))
                {
                    Staff.Add(iMsg.Sender);
                }
            }

            // The mod tag is re-read on every line, so a demoted moderator leaves Mods the next
            // time they speak.
            if (iMsg.Tags.ContainsKey("mod") && Globals.EqualsIgnoreCase(iMsg.Tags["mod"], "1"))
            {
                if (!Mods.Contains(iMsg.Sender))
                {
                    Mods.Add(iMsg.Sender);
                }
            }
            else if (Mods.Contains(iMsg.Sender))
            {
                Mods.Remove(iMsg.Sender);
            }

            // Only names that differ beyond letter case are mapped, so "Bob" and "bob" need no
            // entry.
            if (!Globals.EqualsIgnoreCase(iMsg.Sender, iMsg.DisplayName))
            {
                ForeignNames[iMsg.DisplayName] = iMsg.Sender;
            }

            // Lines from "jtv" are not tracked as chatters, so they never enter the random pools.
            if (iMsg.Sender != "jtv")
            {
                Chatters[iMsg.Sender] = DateTime.Now;
            }
        }

        private void ModsTmr_Tick(object sender, EventArgs e)
        {
            // Both lists are requested again on every tick while connected.
            if (Bot is object && Bot.Connected)
            {
                Bot.SendMessage(UserName, ".mods");
                Bot.SendMessage(UserName, ".vips");
            }
        }

        private void OAuthLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // As with the footer link, only a left click opens the token page.
            if (e.Button == MouseButtons.Left)
            {
                System.Diagnostics.Process.Start("https://www.pelrovan.example/oauth/twitch.aspx");
            }
        }

        private void SettingsBtn_Click(object sender, EventArgs e)
        {
            // Show is enough because the window was already created and hidden in FrmMain_Load.
            SettingsF.Show();
        }

        private void TimeoutEnabledCB_CheckedChanged(object sender, EventArgs e)
        {
            // The toggle takes effect at once because Bot_BitsMessageReceived reads the check box
            // itself rather than S.
            if (S is object)
            {
                S.TimeoutEnabled = TimeoutEnabledCB.Checked;
                S.Save();
            }
        }

        private void ModsExemptTimeoutCB_CheckedChanged(object sender, EventArgs e)
        {
            if (S is object)
            {
                // Read from S by TimeoutUser and the community pool, so it affects both named and
                // random targets.
                S.ModsExemptTimeout = ModsExemptTimeoutCB.Checked;
                S.Save();
            }
        }

        private void VIPEnabledCB_CheckedChanged(object sender, EventArgs e)
        {
            if (S is object)
            {
                S.VIPEnabled = VIPEnabledCB.Checked;
                S.Save();
            }
        }

        private void VIPToggleCB_CheckedChanged(object sender, EventArgs e)
        {
            if (S is object)
            {
                // Read from S by ToggleVIPUser; when off, a VIP command aimed at an existing VIP
                // does nothing.
                S.VIPToggle = VIPToggleCB.Checked;
                S.Save();
            }
        }

        private void DebugToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Debug.Visible = true;
        }

        private void Bot_RecreateNeeded(BotBase sender)
        {
            // The chat client asks for a rebuild, which goes through the same path as the
            // reconnect button.
            Reconnect();
        }

        private void Reconnect()
        {
            // Timers stop first so no tick sends through a client that is being torn down.
            UsersTmr.Stop();
            ModsTmr.Stop();
            Bot?.Disconnect();
            // Setting null first detaches the old client's handlers before the new one is
            // assigned.
            Bot = null;
            // The new client is built from the current token text and the stored id and name; the
            // token is not validated again and PubSub is left running.
            Bot = new BotBase(UserID, UserName, UserName, OAuthTxt.Text);
            Bot.Connect();
            Bot.JoinChannel(UserName);
            Bot.SendMessage(UserName, ".mods");
            Bot.SendMessage(UserName, ".vips");
            UsersTmr.Start();
            ModsTmr.Start();
        }

        private void Bot_RawMessageReceived(BotBase sender, string msg)
        {
            // Raw lines are logged only when the debug log box is checked, and the replies to the
            // moderator and VIP list requests sent every 5 seconds are left out.
            if (Debug.LogCB.Checked && !msg.StartsWith("@msg-id=room_mods") && !msg.StartsWith("@msg-id=vips_success"))
            {
                Debug.LogTxt.Text += msg + "\r\n";
            }
        }

        private void RewardsBtn_Click(object sender, EventArgs e)
        {
            Rewards.Visible = true;
        }

        private void TPS_ErrorThrown(TwitchPubSub sender, Exception ex)
        {
            // PubSub errors are passed to the shared error handler tagged "TwitchPubSub".
            Globals.HandleError(ex, "TwitchPubSub");
        }

        private void TPS_SubscriptionReceived(TwitchPubSub sender, TwitchPubSub.SubscriptionContext Context, int UserId, string UserName, string DisplayName, short Tier, int CumulativeMonths, int StreakMonths, string Message)
        {
            // The login is lowercased so it matches the lowercased keys used in S.VIPUsers and the
            // exclusion checks.
            var uName = UserName.ToLower();
            Debug.SubsLB.Items.Add(DateTime.Now.ToString("[yyyy-MM-dd HH:mm:ss]: ") + uName + " subscribed for " + CumulativeMonths + " month(s) at T" + Tier);
            Debug.SubsLB.SelectedIndex = Debug.SubsLB.Items.Count - 1;
            // A subscription event marks the user as a subscriber right away, before their next
            // chat line.
            SubMap[UserId] = true;
            if (S.VIPForSubEnabled)
            {
                // When subs are set to grant a timeout, the timeout length is taken from the
                // tier's sub length settings. The subscriber times themselves out, with "I" as
                // the sender in the chat reason.
                if (S.VIPForSubIsTimeout)
                {
                    int subLength;
                    // Tier 2 and 3 have their own lengths; any other tier value, tier 1 included,
                    // uses the tier 1 length.
                    switch (Tier)
                    {
                        case 2:
                            {
                                subLength = S.T2SubLength;
                                break;
                            }
                        case 3:
                            {
                                subLength = S.T3SubLength;
                                break;
                            }

                        default:
                            {
                                subLength = S.T1SubLength;
                                break;
                            }
                    }

                    // The timeout goes through TimeoutUser, so immunity, staff, broadcaster and
                    // mod-exemption rules still apply.
                    TimeoutUser("I", uName, subLength);
                }
                else if (!VIPs.Contains(uName) && !Mods.Contains(uName) && !Globals.EqualsIgnoreCase(uName, this.UserName) && !S.ExcludedUsers.Any(x => Globals.EqualsIgnoreCase(x, uName)))
                {
                    int subLength;
                    switch (Tier)
                    {
                        case 2:
                            {
                                subLength = S.T2SubLength;
                                break;
                            }
                        case 3:
                            {
                                subLength = S.T3SubLength;
                                break;
                            }

                        default:
                            {
                                subLength = S.T1SubLength;
                                break;
                            }
                    }

                    // A length of zero or less turns the reward off for that tier.
                    if (subLength > 0)
                    {
                        // A user already holding a temporary VIP gets their expiry pushed back,
                        // with no second /vip command; otherwise the expiry starts now and /vip is
                        // sent.
                        if (S.VIPUsers.ContainsKey(uName))
                        {
                            S.VIPUsers[uName] = S.VIPUsers[uName].AddSeconds(subLength);
                        }
                        else
                        {
                            S.VIPUsers[uName] = DateTime.Now.AddSeconds(subLength);
                            Bot.SendMessage(this.UserName, "/vip " + uName);
                        }

                        S.Save();
                    }
                }
            }
        }

        private void TPS_GiftSubscriptionReceived(TwitchPubSub sender, TwitchPubSub.SubscriptionContext Context, int UserId, string UserName, string DisplayName, int RecipientUserId, string RecipientUserName, string RecipientDisplayName, short Tier, int Months)
        {
            // A setting chooses whether the recipient or the gifter gets the reward, and the name
            // is lowercased for the same lookups as regular subs.
            var uName = (S.SubRewardGiftedIsRecipient ? RecipientUserName : UserName).ToLower();
            Debug.SubsLB.Items.Add(DateTime.Now.ToString("[yyyy-MM-dd HH:mm:ss]: ") + uName + " gifted a subscription to " + RecipientUserName + " at T" + Tier);
            Debug.SubsLB.SelectedIndex = Debug.SubsLB.Items.Count - 1;
            // The recipient is marked as a subscriber whichever user gets the reward.
            SubMap[RecipientUserId] = true;
            // Anonymous or missing names leave uName blank, and then no reward is given.
            if (!string.IsNullOrWhiteSpace(uName) && S.VIPForSubEnabled)
            {
                if (S.VIPForSubIsTimeout)
                {
                    int subLength;
                    switch (Tier)
                    {
                        case 2:
                            {
                                subLength = S.T2GiftSubLength;
                                break;
                            }
                        case 3:
                            {
                                subLength = S.T3GiftSubLength;
                                break;
                            }

                        default:
                            {
                                subLength = S.T1GiftSubLength;
                                break;
                            }
                    }

                    TimeoutUser("I", uName, subLength);
                }
                else if (!VIPs.Contains(uName) && !Mods.Contains(uName) && !Globals.EqualsIgnoreCase(uName, this.UserName) && !S.ExcludedUsers.Any(x => Globals.EqualsIgnoreCase(x, uName)))
                {
                    int subLength;
                    switch (Tier)
                    {
                        case 2:
                            {
                                subLength = S.T2GiftSubLength;
                                break;
                            }
                        case 3:
                            {
                                subLength = S.T3GiftSubLength;
                                break;
                            }

                        default:
                            {
                                subLength = S.T1GiftSubLength;
                                break;
                            }
                    }

                    // As for regular subs, a non-positive length gives nothing, and an existing
                    // temporary VIP is extended instead of granted again.
                    if (subLength > 0)
                    {
                        if (S.VIPUsers.ContainsKey(uName))
                        {
                            S.VIPUsers[uName] = S.VIPUsers[uName].AddSeconds(subLength);
                        }
                        else
                        {
                            S.VIPUsers[uName] = DateTime.Now.AddSeconds(subLength);
                            Bot.SendMessage(this.UserName, "/vip " + uName);
                        }

                        S.Save();
                    }
                }
            }
        }

        /// <summary>
        /// Runs one reward action at most: timeout, VIP, emote-only or subscriber-only, checked in
        /// that order, each only when switched on and mapped for this reward id. Every redemption
        /// is logged either way.
        /// </summary>
        private void TPS_RewardRedeemed(TwitchPubSub sender, long ChannelId, string RewardId, string RewardTitle, int Cost, int UserId, string UserName, string DisplayName, string Message, string ImageUrl)
        {
            // The redeemer counts as a recent chatter, which puts them in the random pools.
            Chatters[UserName] = DateTime.Now;
            if (S.RewardTimeoutEnabled && S.RewardTimeoutLevels.ContainsKey(RewardId))
            {
                // The first word of the redemption message names the target; an empty message
                // targets the redeemer, and the redeemer's name is the sender shown in the timeout
                // reason.
                TimeoutUser(UserName, string.IsNullOrWhiteSpace(Message) ? UserName : Message.Split(' ')[0], S.RewardTimeoutLevels[RewardId]);
            }
            else if (S.RewardVIPEnabled && S.RewardVIPLevels.ContainsKey(RewardId))
            {
                ToggleVIPUser(string.IsNullOrWhiteSpace(Message) ? UserName : Message.Split(' ')[0], S.RewardVIPLevels[RewardId]);
            }
            else if (UserIDMap.ContainsKey((int)ChannelId) && S.RewardEmoteOnlyEnabled && S.RewardEmoteOnlyLevels.ContainsKey(RewardId))
            {
                Bot.SendMessage(UserIDMap[(int)ChannelId], "/emoteonly");
                if (S.EmoteOnlyTimeout.HasValue)
                {
                    // As with cheers, an active emote-only period is extended by the reward's
                    // seconds rather than restarted.
                    S.EmoteOnlyTimeout = S.EmoteOnlyTimeout.Value.AddSeconds(S.RewardEmoteOnlyLevels[RewardId]);
                }
                else
                {
                    S.EmoteOnlyTimeout = DateTime.Now.AddSeconds(S.RewardEmoteOnlyLevels[RewardId]);
                }

                S.Save();
            }
            else if (UserIDMap.ContainsKey((int)ChannelId) && S.RewardSubscriberOnlyEnabled && S.RewardSubscriberOnlyLevels.ContainsKey(RewardId))
            {
                Bot.SendMessage(UserIDMap[(int)ChannelId], "/subscribers");
                if (S.SubscriberOnlyTimeout.HasValue)
                {
                    // Subscriber-only time stacks the same way and is switched off by UsersTmr
                    // once it passes.
                    S.SubscriberOnlyTimeout = S.SubscriberOnlyTimeout.Value.AddSeconds(S.RewardSubscriberOnlyLevels[RewardId]);
                }
                else
                {
                    S.SubscriberOnlyTimeout = DateTime.Now.AddSeconds(S.RewardSubscriberOnlyLevels[RewardId]);
                }

                S.Save();
            }

            // The log line holds display name, login, reward title, reward id and message, whether
            // or not an action ran.
            Rewards.RewardsLB.Items.Add(DisplayName + " (" + UserName + ") | " + RewardTitle + " (" + RewardId + ") | " + Message);
        }

        /// <summary>
        /// Times out a user with immunity taken into account. sender is only used in messages and
        /// the timeout reason; target may be a display name or "?" for one random chatter.
        /// </summary>
        public void TimeoutUser(string sender, string target, long seconds)
        {
            target = target.Trim();
            while (target.StartsWith("@"))
            {
                target = target.Substring(1);
            }

            if (ForeignNames.ContainsKey(target))
            {
                target = ForeignNames[target];
            }

            target = target.ToLower();
            var isRandom = false;
            if (target == "?")
            {
                // A random pick here uses every tracked chatter, with no 60-minute limit, and
                // leaves out mods when exempt, the broadcaster, staff and excluded users.
                var lChatters = Chatters.ToList().Where(x => !string.IsNullOrWhiteSpace(x.Key)).Where(x => (!S.ModsExemptTimeout || !Mods.Contains(x.Key.ToLower()))).Where(x => !Globals.EqualsIgnoreCase(UserName, x.Key) && !Staff.Contains(x.Key.ToLower()) && !Globals.EqualsIgnoreCase(target, x.Key) && !S.ExcludedUsers.Any(x2 => Globals.EqualsIgnoreCase(x2, x.Key))).Select(x => x.Key.Trim().ToLower()).ToList();
                if (lChatters.Count > 0)
                {
                    target = lChatters.ElementAt(Globals.NextRand(lChatters.Count)).ToLower();
                }
                else
                {
                    Bot.SendMessage(UserName, "/me Could not find random user to gift VIP.");
                    return;
                }

                isRandom = true;
            }

            // Nothing happens for an empty name, staff, the broadcaster, excluded users or a
            // length under one second.
            if (!string.IsNullOrWhiteSpace(target) && !Staff.Contains(target) && !Globals.EqualsIgnoreCase(target, UserName) && !S.ExcludedUsers.Any(x => Globals.EqualsIgnoreCase(x, target)) && seconds >= 1L)
            {
                if (S.ImmuneUsers.ContainsKey(target))
                {
                    var immunity = S.ImmuneUsers[target];
                    // Immunity larger than the timeout absorbs it whole: 90 seconds of immunity
                    // against 60 leaves 30 and no timeout.
                    if (immunity > seconds)
                    {
                        immunity = immunity - seconds;
                        seconds = 0L;
                        if (immunity == 0L)
                        {
                            S.ImmuneUsers.Remove(target);
                        }
                        else
                        {
                            S.ImmuneUsers[target] = immunity;
                        }

                        S.Save();
                        if (!debugging && (S.TimeoutImmunitySendUpdateMessage || isRandom))
                        {
                            Bot.SendMessage(UserName, sender + " just tried to time out " + target + " but they were immune. They have " + (immunity <= 0L ? "no immunity left." : immunity + " second" + (immunity != 1L ? "s" : "") + " of immunity left."));
                        }
                    }
                    else
                    {
                        // Immunity equal to or smaller than the timeout is used up and the rest is
                        // applied: 30 against 60 times out for 30; 60 against 60 leaves 0, so only
                        // the "used the last" message is sent.
                        S.ImmuneUsers.Remove(target);
                        S.Save();
                        seconds = seconds - immunity;
                        if (!debugging)
                        {
                            // Random targets always get the immunity message, even when those
                            // update messages are switched off.
                            if (S.TimeoutImmunitySendUpdateMessage || isRandom)
                            {
                                if (seconds == 0L)
                                {
                                    Bot.SendMessage(UserName, "/me " + sender + " just tried to time out " + target + " and used the last of their immunity.");
                                }
                                else
                                {
                                    Bot.SendMessage(UserName, "/me " + sender + " just used the last of " + target + "'s immunity and timed them out for " + seconds + " second" + (seconds != 1L ? "s" : "") + ".");
                                }
                            }
                        }
                    }
                }

                // Nothing is sent in debug mode or when immunity absorbed the whole timeout.
                if (seconds > 0L && !debugging)
                {
                    if (Mods.Contains(target))
                    {
                        if (S.ModsExemptTimeout)
                        {
                            // An exempt moderator is skipped here as well, which covers named
                            // targets that the random pools did not filter.
                            return;
                        }

                        // The moderator's unban-and-remod time is stored one second past the
                        // timeout, so UsersTmr acts only after the timeout has run out.
                        S.BannedMods[target] = DateTime.Now.AddSeconds(seconds + 1L);
                        S.Save();
                    }

                    // The reason names the sender as the one who redeemed the timeout.
                    Bot.SendMessage(UserName, "/timeout " + target + " " + seconds + " " + sender + " redeemed timeout.");
                    if (isRandom)
                    {
                        Bot.SendMessage(UserName, "/me Random timeout given to: " + target);
                    }
                }
            }
        }

        /// <summary>
        /// Gives a temporary VIP, or, for an existing VIP with VIPToggle on, takes VIP away for the
        /// same time. Targets are normalised as in TimeoutUser, and "?" picks one random tracked
        /// chatter.
        /// </summary>
        public void ToggleVIPUser(string target, long seconds)
        {
            target = target.Trim();
            while (target.StartsWith("@"))
            {
                target = target.Substring(1);
            }

            if (ForeignNames.ContainsKey(target))
            {
                target = ForeignNames[target];
            }

            target = target.ToLower();
            var isRandom = false;
            if (target == "?")
            {
                // The random pool leaves out moderators, the broadcaster and excluded users, and
                // does not use the 60-minute limit.
                var lChatters = Chatters.ToList().Where(x => !string.IsNullOrWhiteSpace(x.Key)).Where(x => !Globals.EqualsIgnoreCase(UserName, x.Key) && (!Mods.Contains(x.Key.ToLower()))).Where(x => !Globals.EqualsIgnoreCase(target, x.Key) && !S.ExcludedUsers.Any(x2 => Globals.EqualsIgnoreCase(x2, x.Key))).Select(x => x.Key.Trim().ToLower()).ToList();
                if (lChatters.Count > 0)
                {
                    target = lChatters.ElementAt(Globals.NextRand(lChatters.Count)).ToLower();
                }
                else
                {
                    Bot.SendMessage(UserName, "/me Could not find random user to gift VIP.");
                    return;
                }

                isRandom = true;
            }

            // Moderators, the broadcaster and excluded users never have their VIP changed.
            if (!string.IsNullOrWhiteSpace(target) && !Mods.Contains(target) && !Globals.EqualsIgnoreCase(target, UserName) && !S.ExcludedUsers.Any(x => Globals.EqualsIgnoreCase(x, target)))
            {
                if (VIPs.Contains(target))
                {
                    // Without VIPToggle, or in debug mode, a VIP command aimed at an existing VIP
                    // changes nothing.
                    if (S.VIPToggle && !debugging)
                    {
                        // A VIP already removed for a while has the restore time pushed back;
                        // otherwise /unvip is sent and UsersTmr sends /vip once the time passes.
                        if (S.RemovedVIPUsers.ContainsKey(target))
                        {
                            S.RemovedVIPUsers[target] = S.RemovedVIPUsers[target].AddSeconds(seconds);
                        }
                        else
                        {
                            S.RemovedVIPUsers[target] = DateTime.Now.AddSeconds(seconds);
                            Bot.SendMessage(UserName, "/unvip " + target);
                        }

                        S.Save();
                        if (isRandom)
                        {
                            Bot.SendMessage(UserName, "/me Random VIP taken from: " + target);
                        }
                    }
                }
                else if (!debugging)
                {
                    // An active temporary VIP is extended without a second /vip; a new one starts
                    // now and is granted at once, and UsersTmr sends /unvip when it expires.
                    if (S.VIPUsers.ContainsKey(target))
                    {
                        S.VIPUsers[target] = S.VIPUsers[target].AddSeconds(seconds);
                    }
                    else
                    {
                        S.VIPUsers[target] = DateTime.Now.AddSeconds(seconds);
                        Bot.SendMessage(UserName, "/vip " + target);
                    }

                    S.Save();
                    if (isRandom)
                    {
                        Bot.SendMessage(UserName, "/me Random VIP given to: " + target);
                    }
                }
            }
        }
    }
}
