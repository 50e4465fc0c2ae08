/*
 * Edits which channel point reward ids trigger four kinds of action (timeouts, VIP, emote-only and
 * subscriber-only). Each kind is an id-to-number dictionary on Globals.INSTANCE.S, plus an enabled
 * flag. Load copies the four flags into check boxes and fills each level list with "number | id"
 * text, sorted by number. The add, delete and check handlers change that shared settings object,
 * call Save at once and refill the affected list. The loading flag keeps check changes made during
 * construction and Load from being written back, and a close by the user only hides the form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Microsoft.VisualBasic.CompilerServices;

namespace SelloutBits
{
    /// <summary>
    /// Designer-built form; every control is created in InitializeComponent and stored through the
    /// properties below.
    /// </summary>
    [DesignerGenerated()]
    public class FrmRewards : Form
    {
        /// <summary>
        /// Container for non-control components; Dispose releases it only when disposing is true.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// Each AccessedThroughProperty attribute ties a backing field to the property of that
        /// name, and that property's setter is where event handlers are attached.
        /// </summary>
        [AccessedThroughProperty("GroupBox1")]
        private GroupBox _GroupBox1;
        [AccessedThroughProperty("GroupBox2")]
        private GroupBox _GroupBox2;
        [AccessedThroughProperty("GroupBox3")]
        private GroupBox _GroupBox3;
        [AccessedThroughProperty("RewardsLB")]
        private ListBox _RewardsLB;
        [AccessedThroughProperty("TimeoutLevelDelBtn")]
        private Button _TimeoutLevelDelBtn;
        [AccessedThroughProperty("TimeoutLevelAddBtn")]
        private Button _TimeoutLevelAddBtn;
        [AccessedThroughProperty("TimeoutLevelsLB")]
        private ListBox _TimeoutLevelsLB;
        [AccessedThroughProperty("VIPLevelDelBtn")]
        private Button _VIPLevelDelBtn;
        [AccessedThroughProperty("VIPLevelAddBtn")]
        private Button _VIPLevelAddBtn;
        [AccessedThroughProperty("VIPLevelsLB")]
        private ListBox _VIPLevelsLB;
        [AccessedThroughProperty("TimeoutEnabledCB")]
        private CheckBox _TimeoutEnabledCB;
        [AccessedThroughProperty("VIPEnabledCB")]
        private CheckBox _VIPEnabledCB;
        [AccessedThroughProperty("SplitContainer1")]
        private SplitContainer _SplitContainer1;
        [AccessedThroughProperty("GroupBox5")]
        private GroupBox _GroupBox5;
        [AccessedThroughProperty("SubscriberOnlyEnabledCB")]
        private CheckBox _SubscriberOnlyEnabledCB;
        [AccessedThroughProperty("SubscriberOnlyLevelDelBtn")]
        private Button _SubscriberOnlyLevelDelBtn;
        [AccessedThroughProperty("SubscriberOnlyLevelAddBtn")]
        private Button _SubscriberOnlyLevelAddBtn;
        [AccessedThroughProperty("SubscriberOnlyLevelsLB")]
        private ListBox _SubscriberOnlyLevelsLB;
        [AccessedThroughProperty("GroupBox4")]
        private GroupBox _GroupBox4;
        [AccessedThroughProperty("EmoteOnlyEnabledCB")]
        private CheckBox _EmoteOnlyEnabledCB;
        [AccessedThroughProperty("EmoteOnlyLevelDelBtn")]
        private Button _EmoteOnlyLevelDelBtn;
        [AccessedThroughProperty("EmoteOnlyLevelAddBtn")]
        private Button _EmoteOnlyLevelAddBtn;
        [AccessedThroughProperty("EmoteOnlyLevelsLB")]
        private ListBox _EmoteOnlyLevelsLB;

        /// <summary>
        /// Plain wrapper: group boxes have no handled events, so the setter only stores the value,
        /// while Synchronized makes each setter lock the form instance as it runs.
        /// </summary>
        internal virtual GroupBox GroupBox1 { get { return _GroupBox1; } [MethodImpl(MethodImplOptions.Synchronized)] set { _GroupBox1 = value; } }

        internal virtual GroupBox GroupBox2 { get { return _GroupBox2; } [MethodImpl(MethodImplOptions.Synchronized)] set { _GroupBox2 = value; } }

        internal virtual GroupBox GroupBox3 { get { return _GroupBox3; } [MethodImpl(MethodImplOptions.Synchronized)] set { _GroupBox3 = value; } }

        /// <summary>
        /// The setter moves the KeyDown handler from the old list box to the new one. A fresh
        /// delegate can still unsubscribe the earlier one because delegates for the same method and
        /// target compare equal. InitializeComponent assigns through this property, and that
        /// assignment is what wires Ctrl+C copying.
        /// </summary>
        internal virtual ListBox RewardsLB { get { return _RewardsLB; } [MethodImpl(MethodImplOptions.Synchronized)] set { KeyEventHandler val = new KeyEventHandler(RewardsLB_KeyDown); if (_RewardsLB != null) { _RewardsLB.KeyDown -= val; } _RewardsLB = value; if (_RewardsLB != null) { _RewardsLB.KeyDown += val; } } }

        /// <summary>
        /// Same swap pattern for Click; a null on either side is skipped, so assigning null only
        /// detaches the handler.
        /// </summary>
        internal virtual Button TimeoutLevelDelBtn { get { return _TimeoutLevelDelBtn; } [MethodImpl(MethodImplOptions.Synchronized)] set { EventHandler val = new EventHandler(TimeoutLevelDelBtn_Click); if (_TimeoutLevelDelBtn != null) { _TimeoutLevelDelBtn.Click -= val; } _TimeoutLevelDelBtn = value; if (_TimeoutLevelDelBtn != null) { _TimeoutLevelDelBtn.Click += val; } } }

        internal virtual Button TimeoutLevelAddBtn { get { return _TimeoutLevelAddBtn; } [MethodImpl(MethodImplOptions.Synchronized)] set { EventHandler val = new EventHandler(TimeoutLevelAddBtn_Click); if (_TimeoutLevelAddBtn != null) { _TimeoutLevelAddBtn.Click -= val; } _TimeoutLevelAddBtn = value; if (_TimeoutLevelAddBtn != null) { _TimeoutLevelAddBtn.Click += val; } } }

        /// <summary>
        /// The level lists handle no events; their contents come only from the Populate methods.
        /// </summary>
        internal virtual ListBox TimeoutLevelsLB { get { return _TimeoutLevelsLB; } [MethodImpl(MethodImplOptions.Synchronized)] set { _TimeoutLevelsLB = value; } }

        internal virtual Button VIPLevelDelBtn { get { return _VIPLevelDelBtn; } [MethodImpl(MethodImplOptions.Synchronized)] set { EventHandler val = new EventHandler(VIPLevelDelBtn_Click); if (_VIPLevelDelBtn != null) { _VIPLevelDelBtn.Click -= val; } _VIPLevelDelBtn = value; if (_VIPLevelDelBtn != null) { _VIPLevelDelBtn.Click += val; } } }

        internal virtual Button VIPLevelAddBtn { get { return _VIPLevelAddBtn; } [MethodImpl(MethodImplOptions.Synchronized)] set { EventHandler val = new EventHandler(VIPLevelAddBtn_Click); if (_VIPLevelAddBtn != null) { _VIPLevelAddBtn.Click -= val; } _VIPLevelAddBtn = value; if (_VIPLevelAddBtn != null) { _VIPLevelAddBtn.Click += val; } } }

        internal virtual ListBox VIPLevelsLB { get { return _VIPLevelsLB; } [MethodImpl(MethodImplOptions.Synchronized)] set { _VIPLevelsLB = value; } }

        /// <summary>
        /// CheckedChanged is attached here, before InitializeComponent sets Checked, so the
        /// designer's Checked = true already reaches the handler; the loading flag is what stops
        /// that from being saved.
        /// </summary>
        internal virtual CheckBox TimeoutEnabledCB { get { return _TimeoutEnabledCB; } [MethodImpl(MethodImplOptions.Synchronized)] set { EventHandler val = new EventHandler(TimeoutEnabledCB_CheckedChanged); if (_TimeoutEnabledCB != null) { _TimeoutEnabledCB.CheckedChanged -= val; } _TimeoutEnabledCB = value; if (_TimeoutEnabledCB != null) { _TimeoutEnabledCB.CheckedChanged += val; } } }

        internal virtual CheckBox VIPEnabledCB { get { return _VIPEnabledCB; } [MethodImpl(MethodImplOptions.Synchronized)] set { EventHandler val = new EventHandler(VIPEnabledCB_CheckedChanged); if (_VIPEnabledCB != null) { _VIPEnabledCB.CheckedChanged -= val; } _VIPEnabledCB = value; if (_VIPEnabledCB != null) { _VIPEnabledCB.CheckedChanged += val; } } }

        internal virtual SplitContainer SplitContainer1 { get { return _SplitContainer1; } [MethodImpl(MethodImplOptions.Synchronized)] set { _SplitContainer1 = value; } }

        internal virtual GroupBox GroupBox5 { get { return _GroupBox5; } [MethodImpl(MethodImplOptions.Synchronized)] set { _GroupBox5 = value; } }

        internal virtual CheckBox SubscriberOnlyEnabledCB { get { return _SubscriberOnlyEnabledCB; } [MethodImpl(MethodImplOptions.Synchronized)] set { EventHandler val = new EventHandler(SubscriberOnlyEnabledCB_CheckedChanged); if (_SubscriberOnlyEnabledCB != null) { _SubscriberOnlyEnabledCB.CheckedChanged -= val; } _SubscriberOnlyEnabledCB = value; if (_SubscriberOnlyEnabledCB != null) { _SubscriberOnlyEnabledCB.CheckedChanged += val; } } }

        internal virtual Button SubscriberOnlyLevelDelBtn { get { return _SubscriberOnlyLevelDelBtn; } [MethodImpl(MethodImplOptions.Synchronized)] set { EventHandler val = new EventHandler(SubscriberOnlyLevelDelBtn_Click); if (_SubscriberOnlyLevelDelBtn != null) { _SubscriberOnlyLevelDelBtn.Click -= val; } _SubscriberOnlyLevelDelBtn = value; if (_SubscriberOnlyLevelDelBtn != null) { _SubscriberOnlyLevelDelBtn.Click += val; } } }

        internal virtual Button SubscriberOnlyLevelAddBtn { get { return _SubscriberOnlyLevelAddBtn; } [MethodImpl(MethodImplOptions.Synchronized)] set { EventHandler val = new EventHandler(SubscriberOnlyLevelAddBtn_Click); if (_SubscriberOnlyLevelAddBtn != null) { _SubscriberOnlyLevelAddBtn.Click -= val; } _SubscriberOnlyLevelAddBtn = value; if (_SubscriberOnlyLevelAddBtn != null) { _SubscriberOnlyLevelAddBtn.Click += val; } } }

        internal virtual ListBox SubscriberOnlyLevelsLB { get { return _SubscriberOnlyLevelsLB; } [MethodImpl(MethodImplOptions.Synchronized)] set { _SubscriberOnlyLevelsLB = value; } }

        internal virtual GroupBox GroupBox4 { get { return _GroupBox4; } [MethodImpl(MethodImplOptions.Synchronized)] set { _GroupBox4 = value; } }

        internal virtual CheckBox EmoteOnlyEnabledCB { get { return _EmoteOnlyEnabledCB; } [MethodImpl(MethodImplOptions.Synchronized)] set { EventHandler val = new EventHandler(EmoteOnlyEnabledCB_CheckedChanged); if (_EmoteOnlyEnabledCB != null) { _EmoteOnlyEnabledCB.CheckedChanged -= val; } _EmoteOnlyEnabledCB = value; if (_EmoteOnlyEnabledCB != null) { _EmoteOnlyEnabledCB.CheckedChanged += val; } } }

        internal virtual Button EmoteOnlyLevelDelBtn { get { return _EmoteOnlyLevelDelBtn; } [MethodImpl(MethodImplOptions.Synchronized)] set { EventHandler val = new EventHandler(EmoteOnlyLevelDelBtn_Click); if (_EmoteOnlyLevelDelBtn != null) { _EmoteOnlyLevelDelBtn.Click -= val; } _EmoteOnlyLevelDelBtn = value; if (_EmoteOnlyLevelDelBtn != null) { _EmoteOnlyLevelDelBtn.Click += val; } } }

        internal virtual Button EmoteOnlyLevelAddBtn { get { return _EmoteOnlyLevelAddBtn; } [MethodImpl(MethodImplOptions.Synchronized)] set { EventHandler val = new EventHandler(EmoteOnlyLevelAddBtn_Click); if (_EmoteOnlyLevelAddBtn != null) { _EmoteOnlyLevelAddBtn.Click -= val; } _EmoteOnlyLevelAddBtn = value; if (_EmoteOnlyLevelAddBtn != null) { _EmoteOnlyLevelAddBtn.Click += val; } } }

        internal virtual ListBox EmoteOnlyLevelsLB { get { return _EmoteOnlyLevelsLB; } [MethodImpl(MethodImplOptions.Synchronized)] set { _EmoteOnlyLevelsLB = value; } }

        /// <summary>
        /// True from construction until the end of FrmRewards_Load; each CheckedChanged handler
        /// ignores changes while it is set.
        /// </summary>
        private bool loading;

        public FrmRewards()
        {
            // Load runs once, before the form is first shown, and FormClosing runs on each close
            // attempt.
            Load += new EventHandler(FrmRewards_Load);
            FormClosing += FrmRewards_FormClosing;
            // Set before InitializeComponent, which switches all four Enabled check boxes from
            // unchecked to checked and so raises CheckedChanged; without it, each flag would be
            // overwritten with true and saved before the stored values are read.
            loading = true;
            InitializeComponent();
        }

        /// <summary>
        /// Releases the component container only when called from Dispose rather than a finalizer,
        /// and the finally block lets the base Form free its handle and child controls even if that
        /// release throws.
        /// </summary>
        [DebuggerNonUserCode()]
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

        /// <summary>
        /// A horizontal SplitContainer on the left holds the Timeouts and VIP groups in its top
        /// panel and the Emote Only and Subscriber Only groups in its bottom panel, and the
        /// Redeemed Rewards group fills the right side. Each group has an Enabled check box, a
        /// level list anchored to all four sides, and Add and Delete buttons anchored to the bottom
        /// corners so they follow the group on resize.
        /// </summary>
        [DebuggerStepThrough()]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmRewards));
            this.GroupBox1 = new System.Windows.Forms.GroupBox();
            this.TimeoutEnabledCB = new System.Windows.Forms.CheckBox();
            this.TimeoutLevelDelBtn = new System.Windows.Forms.Button();
            this.TimeoutLevelAddBtn = new System.Windows.Forms.Button();
            this.TimeoutLevelsLB = new System.Windows.Forms.ListBox();
            this.GroupBox2 = new System.Windows.Forms.GroupBox();
            this.VIPEnabledCB = new System.Windows.Forms.CheckBox();
            this.VIPLevelDelBtn = new System.Windows.Forms.Button();
            this.VIPLevelAddBtn = new System.Windows.Forms.Button();
            this.VIPLevelsLB = new System.Windows.Forms.ListBox();
            this.GroupBox3 = new System.Windows.Forms.GroupBox();
            this.RewardsLB = new System.Windows.Forms.ListBox();
            this.SplitContainer1 = new System.Windows.Forms.SplitContainer();
            this.GroupBox5 = new System.Windows.Forms.GroupBox();
            this.SubscriberOnlyEnabledCB = new System.Windows.Forms.CheckBox();
            this.SubscriberOnlyLevelDelBtn = new System.Windows.Forms.Button();
            this.SubscriberOnlyLevelAddBtn = new System.Windows.Forms.Button();
            this.SubscriberOnlyLevelsLB = new System.Windows.Forms.ListBox();
            this.GroupBox4 = new System.Windows.Forms.GroupBox();
            this.EmoteOnlyEnabledCB = new System.Windows.Forms.CheckBox();
            this.EmoteOnlyLevelDelBtn = new System.Windows.Forms.Button();
            this.EmoteOnlyLevelAddBtn = new System.Windows.Forms.Button();
            this.EmoteOnlyLevelsLB = new System.Windows.Forms.ListBox();
            this.GroupBox1.SuspendLayout();
            this.GroupBox2.SuspendLayout();
            this.GroupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SplitContainer1)).BeginInit();
            this.SplitContainer1.Panel1.SuspendLayout();
            this.SplitContainer1.Panel2.SuspendLayout();
            this.SplitContainer1.SuspendLayout();
            this.GroupBox5.SuspendLayout();
            this.GroupBox4.SuspendLayout();
            this.SuspendLayout();
            // 
            // GroupBox1
            // 
            this.GroupBox1.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
            this.GroupBox1.Controls.Add(this.TimeoutEnabledCB);
            this.GroupBox1.Controls.Add(this.TimeoutLevelDelBtn);
            this.GroupBox1.Controls.Add(this.TimeoutLevelAddBtn);
            this.GroupBox1.Controls.Add(this.TimeoutLevelsLB);
            this.GroupBox1.Location = new System.Drawing.Point(2, 2);
            this.GroupBox1.Name = "GroupBox1";
            this.GroupBox1.Size = new System.Drawing.Size(200, 258);
            this.GroupBox1.TabIndex = 0;
            this.GroupBox1.TabStop = false;
            this.GroupBox1.Text = "Timeouts";
            // 
            // TimeoutEnabledCB
            // 
            this.TimeoutEnabledCB.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this.TimeoutEnabledCB.AutoSize = true;
            this.TimeoutEnabledCB.Checked = true;
            this.TimeoutEnabledCB.CheckState = System.Windows.Forms.CheckState.Checked;
            this.TimeoutEnabledCB.Location = new System.Drawing.Point(6, 19);
            this.TimeoutEnabledCB.Name = "TimeoutEnabledCB";
            this.TimeoutEnabledCB.Size = new System.Drawing.Size(65, 17);
            this.TimeoutEnabledCB.TabIndex = 8;
            this.TimeoutEnabledCB.Text = "Enabled";
            this.TimeoutEnabledCB.UseVisualStyleBackColor = true;
            // 
            // TimeoutLevelDelBtn
            // 
            this.TimeoutLevelDelBtn.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
            this.TimeoutLevelDelBtn.Location = new System.Drawing.Point(119, 229);
            this.TimeoutLevelDelBtn.Name = "TimeoutLevelDelBtn";
            this.TimeoutLevelDelBtn.Size = new System.Drawing.Size(75, 23);
            this.TimeoutLevelDelBtn.TabIndex = 7;
            this.TimeoutLevelDelBtn.Text = "Delete";
            this.TimeoutLevelDelBtn.UseVisualStyleBackColor = true;
            // 
            // TimeoutLevelAddBtn
            // 
            this.TimeoutLevelAddBtn.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
            this.TimeoutLevelAddBtn.Location = new System.Drawing.Point(6, 229);
            this.TimeoutLevelAddBtn.Name = "TimeoutLevelAddBtn";
            this.TimeoutLevelAddBtn.Size = new System.Drawing.Size(75, 23);
            this.TimeoutLevelAddBtn.TabIndex = 6;
            this.TimeoutLevelAddBtn.Text = "Add";
            this.TimeoutLevelAddBtn.UseVisualStyleBackColor = true;
            // 
            // TimeoutLevelsLB
            // 
            this.TimeoutLevelsLB.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.TimeoutLevelsLB.FormattingEnabled = true;
            this.TimeoutLevelsLB.Location = new System.Drawing.Point(6, 45);
            this.TimeoutLevelsLB.Name = "TimeoutLevelsLB";
            this.TimeoutLevelsLB.Size = new System.Drawing.Size(188, 160);
            this.TimeoutLevelsLB.TabIndex = 5;
            // 
            // GroupBox2
            // 
            this.GroupBox2.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
            this.GroupBox2.Controls.Add(this.VIPEnabledCB);
            this.GroupBox2.Controls.Add(this.VIPLevelDelBtn);
            this.GroupBox2.Controls.Add(this.VIPLevelAddBtn);
            this.GroupBox2.Controls.Add(this.VIPLevelsLB);
            this.GroupBox2.Location = new System.Drawing.Point(208, 2);
            this.GroupBox2.Name = "GroupBox2";
            this.GroupBox2.Size = new System.Drawing.Size(200, 258);
            this.GroupBox2.TabIndex = 1;
            this.GroupBox2.TabStop = false;
            this.GroupBox2.Text = "VIP";
            // 
            // VIPEnabledCB
            // 
            this.VIPEnabledCB.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this.VIPEnabledCB.AutoSize = true;
            this.VIPEnabledCB.Checked = true;
            this.VIPEnabledCB.CheckState = System.Windows.Forms.CheckState.Checked;
            this.VIPEnabledCB.Location = new System.Drawing.Point(6, 19);
            this.VIPEnabledCB.Name = "VIPEnabledCB";
            this.VIPEnabledCB.Size = new System.Drawing.Size(65, 17);
            this.VIPEnabledCB.TabIndex = 9;
            this.VIPEnabledCB.Text = "Enabled";
            this.VIPEnabledCB.UseVisualStyleBackColor = true;
            // 
            // VIPLevelDelBtn
            // 
            this.VIPLevelDelBtn.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
            this.VIPLevelDelBtn.Location = new System.Drawing.Point(119, 229);
            this.VIPLevelDelBtn.Name = "VIPLevelDelBtn";
            this.VIPLevelDelBtn.Size = new System.Drawing.Size(75, 23);
            this.VIPLevelDelBtn.TabIndex = 9;
            this.VIPLevelDelBtn.Text = "Delete";
            this.VIPLevelDelBtn.UseVisualStyleBackColor = true;
            // 
            // VIPLevelAddBtn
            // 
            this.VIPLevelAddBtn.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
            this.VIPLevelAddBtn.Location = new System.Drawing.Point(6, 229);
            this.VIPLevelAddBtn.Name = "VIPLevelAddBtn";
            this.VIPLevelAddBtn.Size = new System.Drawing.Size(75, 23);
            this.VIPLevelAddBtn.TabIndex = 8;
            this.VIPLevelAddBtn.Text = "Add";
            this.VIPLevelAddBtn.UseVisualStyleBackColor = true;
            // 
            // VIPLevelsLB
            // 
            this.VIPLevelsLB.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.VIPLevelsLB.FormattingEnabled = true;
            this.VIPLevelsLB.Location = new System.Drawing.Point(6, 45);
            this.VIPLevelsLB.Name = "VIPLevelsLB";
            this.VIPLevelsLB.Size = new System.Drawing.Size(188, 160);
            this.VIPLevelsLB.TabIndex = 7;
            // 
            // GroupBox3
            // 
            this.GroupBox3.Anchor = (System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.GroupBox3.Controls.Add(this.RewardsLB);
            this.GroupBox3.Location = new System.Drawing.Point(428, 13);
            this.GroupBox3.Name = "GroupBox3";
            this.GroupBox3.Size = new System.Drawing.Size(224, 547);
            this.GroupBox3.TabIndex = 2;
            this.GroupBox3.TabStop = false;
            this.GroupBox3.Text = "Redeemed Rewards";
            // 
            // RewardsLB
            // 
            this.RewardsLB.Dock = System.Windows.Forms.DockStyle.Fill;
            this.RewardsLB.FormattingEnabled = true;
            this.RewardsLB.Location = new System.Drawing.Point(3, 16);
            this.RewardsLB.Name = "RewardsLB";
            this.RewardsLB.Size = new System.Drawing.Size(218, 528);
            this.RewardsLB.TabIndex = 0;
            // 
            // SplitContainer1
            // 
            this.SplitContainer1.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left));
            this.SplitContainer1.Location = new System.Drawing.Point(12, 12);
            this.SplitContainer1.Name = "SplitContainer1";
            this.SplitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // SplitContainer1.Panel1
            // 
            this.SplitContainer1.Panel1.Controls.Add(this.GroupBox1);
            this.SplitContainer1.Panel1.Controls.Add(this.GroupBox2);
            // 
            // SplitContainer1.Panel2
            // 
            this.SplitContainer1.Panel2.Controls.Add(this.GroupBox5);
            this.SplitContainer1.Panel2.Controls.Add(this.GroupBox4);
            this.SplitContainer1.Size = new System.Drawing.Size(410, 548);
            this.SplitContainer1.SplitterDistance = 263;
            this.SplitContainer1.TabIndex = 11;
            // 
            // GroupBox5
            // 
            this.GroupBox5.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
            this.GroupBox5.Controls.Add(this.SubscriberOnlyEnabledCB);
            this.GroupBox5.Controls.Add(this.SubscriberOnlyLevelDelBtn);
            this.GroupBox5.Controls.Add(this.SubscriberOnlyLevelAddBtn);
            this.GroupBox5.Controls.Add(this.SubscriberOnlyLevelsLB);
            this.GroupBox5.Location = new System.Drawing.Point(210, 3);
            this.GroupBox5.Name = "GroupBox5";
            this.GroupBox5.Size = new System.Drawing.Size(200, 276);
            this.GroupBox5.TabIndex = 11;
            this.GroupBox5.TabStop = false;
            this.GroupBox5.Text = "Subscriber Only";
            // 
            // SubscriberOnlyEnabledCB
            // 
            this.SubscriberOnlyEnabledCB.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this.SubscriberOnlyEnabledCB.AutoSize = true;
            this.SubscriberOnlyEnabledCB.Checked = true;
            this.SubscriberOnlyEnabledCB.CheckState = System.Windows.Forms.CheckState.Checked;
            this.SubscriberOnlyEnabledCB.Location = new System.Drawing.Point(6, 19);
            this.SubscriberOnlyEnabledCB.Name = "SubscriberOnlyEnabledCB";
            this.SubscriberOnlyEnabledCB.Size = new System.Drawing.Size(65, 17);
            this.SubscriberOnlyEnabledCB.TabIndex = 9;
            this.SubscriberOnlyEnabledCB.Text = "Enabled";
            this.SubscriberOnlyEnabledCB.UseVisualStyleBackColor = true;
            // 
            // SubscriberOnlyLevelDelBtn
            // 
            this.SubscriberOnlyLevelDelBtn.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
            this.SubscriberOnlyLevelDelBtn.Location = new System.Drawing.Point(119, 247);
            this.SubscriberOnlyLevelDelBtn.Name = "SubscriberOnlyLevelDelBtn";
            this.SubscriberOnlyLevelDelBtn.Size = new System.Drawing.Size(75, 23);
            this.SubscriberOnlyLevelDelBtn.TabIndex = 9;
            this.SubscriberOnlyLevelDelBtn.Text = "Delete";
            this.SubscriberOnlyLevelDelBtn.UseVisualStyleBackColor = true;
            // 
            // SubscriberOnlyLevelAddBtn
            // 
            this.SubscriberOnlyLevelAddBtn.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
            this.SubscriberOnlyLevelAddBtn.Location = new System.Drawing.Point(6, 247);
            this.SubscriberOnlyLevelAddBtn.Name = "SubscriberOnlyLevelAddBtn";
            this.SubscriberOnlyLevelAddBtn.Size = new System.Drawing.Size(75, 23);
            this.SubscriberOnlyLevelAddBtn.TabIndex = 8;
            this.SubscriberOnlyLevelAddBtn.Text = "Add";
            this.SubscriberOnlyLevelAddBtn.UseVisualStyleBackColor = true;
            // 
            // SubscriberOnlyLevelsLB
            // 
            this.SubscriberOnlyLevelsLB.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.SubscriberOnlyLevelsLB.FormattingEnabled = true;
            this.SubscriberOnlyLevelsLB.Location = new System.Drawing.Point(6, 45);
            this.SubscriberOnlyLevelsLB.Name = "SubscriberOnlyLevelsLB";
            this.SubscriberOnlyLevelsLB.Size = new System.Drawing.Size(188, 186);
            this.SubscriberOnlyLevelsLB.TabIndex = 7;
            // 
            // GroupBox4
            // 
            this.GroupBox4.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
            this.GroupBox4.Controls.Add(this.EmoteOnlyEnabledCB);
            this.GroupBox4.Controls.Add(this.EmoteOnlyLevelDelBtn);
            this.GroupBox4.Controls.Add(this.EmoteOnlyLevelAddBtn);
            this.GroupBox4.Controls.Add(this.EmoteOnlyLevelsLB);
            this.GroupBox4.Location = new System.Drawing.Point(2, 2);
            this.GroupBox4.Name = "GroupBox4";
            this.GroupBox4.Size = new System.Drawing.Size(200, 276);
            this.GroupBox4.TabIndex = 10;
            this.GroupBox4.TabStop = false;
            this.GroupBox4.Text = "Emote Only";
            // 
            // EmoteOnlyEnabledCB
            // 
            this.EmoteOnlyEnabledCB.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this.EmoteOnlyEnabledCB.AutoSize = true;
            this.EmoteOnlyEnabledCB.Checked = true;
            this.EmoteOnlyEnabledCB.CheckState = System.Windows.Forms.CheckState.Checked;
            this.EmoteOnlyEnabledCB.Location = new System.Drawing.Point(6, 19);
            this.EmoteOnlyEnabledCB.Name = "EmoteOnlyEnabledCB";
            this.EmoteOnlyEnabledCB.Size = new System.Drawing.Size(65, 17);
            this.EmoteOnlyEnabledCB.TabIndex = 9;
            this.EmoteOnlyEnabledCB.Text = "Enabled";
            this.EmoteOnlyEnabledCB.UseVisualStyleBackColor = true;
            // 
            // EmoteOnlyLevelDelBtn
            // 
            this.EmoteOnlyLevelDelBtn.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
            this.EmoteOnlyLevelDelBtn.Location = new System.Drawing.Point(119, 247);
            this.EmoteOnlyLevelDelBtn.Name = "EmoteOnlyLevelDelBtn";
            this.EmoteOnlyLevelDelBtn.Size = new System.Drawing.Size(75, 23);
            this.EmoteOnlyLevelDelBtn.TabIndex = 9;
            this.EmoteOnlyLevelDelBtn.Text = "Delete";
            this.EmoteOnlyLevelDelBtn.UseVisualStyleBackColor = true;
            // 
            // EmoteOnlyLevelAddBtn
            // 
            this.EmoteOnlyLevelAddBtn.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
            this.EmoteOnlyLevelAddBtn.Location = new System.Drawing.Point(6, 247);
            this.EmoteOnlyLevelAddBtn.Name = "EmoteOnlyLevelAddBtn";
            this.EmoteOnlyLevelAddBtn.Size = new System.Drawing.Size(75, 23);
            this.EmoteOnlyLevelAddBtn.TabIndex = 8;
            this.EmoteOnlyLevelAddBtn.Text = "Add";
            this.EmoteOnlyLevelAddBtn.UseVisualStyleBackColor = true;
            // 
            // EmoteOnlyLevelsLB
            // 
            this.EmoteOnlyLevelsLB.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.EmoteOnlyLevelsLB.FormattingEnabled = true;
            this.EmoteOnlyLevelsLB.Location = new System.Drawing.Point(6, 45);
            this.EmoteOnlyLevelsLB.Name = "EmoteOnlyLevelsLB";
            this.EmoteOnlyLevelsLB.Size = new System.Drawing.Size(188, 186);
            this.EmoteOnlyLevelsLB.TabIndex = 7;
            // 
            // FrmRewards
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(664, 572);
            this.Controls.Add(this.SplitContainer1);
            this.Controls.Add(this.GroupBox3);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FrmRewards";
            this.Text = "Channel Point Rewards";
            this.GroupBox1.ResumeLayout(false);
            this.GroupBox1.PerformLayout();
            this.GroupBox2.ResumeLayout(false);
            this.GroupBox2.PerformLayout();
            this.GroupBox3.ResumeLayout(false);
            this.SplitContainer1.Panel1.ResumeLayout(false);
            this.SplitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.SplitContainer1)).EndInit();
            this.SplitContainer1.ResumeLayout(false);
            this.GroupBox5.ResumeLayout(false);
            this.GroupBox5.PerformLayout();
            this.GroupBox4.ResumeLayout(false);
            this.GroupBox4.PerformLayout();
            this.ResumeLayout(false);

        }
        /// <summary>
        /// Copies the id of the selected redemption to the clipboard on Ctrl+C.
        /// </summary>
        private void RewardsLB_KeyDown(object sender, KeyEventArgs e)
        {
            // Modifiers must equal Control exactly, so Ctrl+Shift+C does nothing, and the index
            // check means SelectedItem refers to an existing item.
            if (RewardsLB.SelectedIndex >= 0 && e.KeyCode == Keys.C && e.Modifiers == Keys.Control)
            {
                // Redemptions read "name (login) | title (id) | text", so the id is the text in
                // the last brackets of the second part. For example, "Hug (abc)" copies "abc".
                string reward = RewardsLB.SelectedItem.ToString().Split('|')[1].Trim();
                // When the part has no '(', LastIndexOf returns -1, the start becomes 0 and the
                // whole part is copied less any trailing ')', so "Hug" copies "Hug".
                Clipboard.SetText(reward.Substring(reward.LastIndexOf('(') + 1).TrimEnd(')'));
            }
        }

        /// <summary>
        /// Flags are set first, while loading is still true, so their CheckedChanged handlers skip
        /// saving; then the four lists are filled from the same settings object.
        /// </summary>
        private void FrmRewards_Load(object sender, EventArgs e)
        {
            TimeoutEnabledCB.Checked = Globals.INSTANCE.S.RewardTimeoutEnabled;
            VIPEnabledCB.Checked = Globals.INSTANCE.S.RewardVIPEnabled;
            EmoteOnlyEnabledCB.Checked = Globals.INSTANCE.S.RewardEmoteOnlyEnabled;
            SubscriberOnlyEnabledCB.Checked = Globals.INSTANCE.S.RewardSubscriberOnlyEnabled;
            PopulateTimeoutLevels();
            PopulateVIPLevels();
            PopulateEmoteOnlyLevels();
            PopulateSubscriberOnlyLevels();
            // Cleared last, so only changes the user makes after this point reach the settings and
            // Save.
            loading = false;
        }

        /// <summary>
        /// Rebuilds the list from scratch, so repeated calls never duplicate entries.
        /// </summary>
        private void PopulateTimeoutLevels()
        {
            TimeoutLevelsLB.Items.Clear();
            // Ascending by number, so {abc: 60, xyz: 10} lists "10 | xyz" before "60 | abc".
            foreach (KeyValuePair<string, long> pair in Globals.INSTANCE.S.RewardTimeoutLevels.OrderBy(x => x.Value))
            {
                // This "number | id" text is parsed back by TimeoutLevelDelBtn_Click, which takes
                // the part after the first '|', so the format and that parsing must change
                // together.
                TimeoutLevelsLB.Items.Add(pair.Value + " | " + pair.Key);
            }
        }

        /// <summary>
        /// Same rebuild and ordering as PopulateTimeoutLevels, for the VIP dictionary.
        /// </summary>
        private void PopulateVIPLevels()
        {
            VIPLevelsLB.Items.Clear();
            foreach (KeyValuePair<string, long> pair in Globals.INSTANCE.S.RewardVIPLevels.OrderBy(x => x.Value))
            {
                VIPLevelsLB.Items.Add(pair.Value + " | " + pair.Key);
            }
        }

        /// <summary>
        /// Same rebuild and ordering as PopulateTimeoutLevels, for the emote-only dictionary.
        /// </summary>
        private void PopulateEmoteOnlyLevels()
        {
            EmoteOnlyLevelsLB.Items.Clear();
            foreach (KeyValuePair<string, long> pair in Globals.INSTANCE.S.RewardEmoteOnlyLevels.OrderBy(x => x.Value))
            {
                EmoteOnlyLevelsLB.Items.Add(pair.Value + " | " + pair.Key);
            }
        }

        /// <summary>
        /// Same rebuild and ordering as PopulateTimeoutLevels, for the subscriber-only dictionary.
        /// </summary>
        private void PopulateSubscriberOnlyLevels()
        {
            SubscriberOnlyLevelsLB.Items.Clear();
            foreach (KeyValuePair<string, long> pair in Globals.INSTANCE.S.RewardSubscriberOnlyLevels.OrderBy(x => x.Value))
            {
                SubscriberOnlyLevelsLB.Items.Add(pair.Value + " | " + pair.Key);
            }
        }

        private void FrmRewards_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancelling keeps the form and its controls alive so it can be shown again. Hiding it
            // gives the user the visible effect of closing. Only the user's close is cancelled,
            // so an application exit or a shutdown still closes it.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Visible = false;
            }
        }

        /// <summary>
        /// Writes the timeout flag straight to the shared settings and saves it at once, so every
        /// toggle is persisted on its own.
        /// </summary>
        private void TimeoutEnabledCB_CheckedChanged(object sender, EventArgs e)
        {
            // Skips when there is no settings object, and while the form is still applying its own
            // stored values.
            if (Globals.INSTANCE.S != null && !loading)
            {
                Globals.INSTANCE.S.RewardTimeoutEnabled = TimeoutEnabledCB.Checked;
                Globals.INSTANCE.S.Save();
            }
        }

        /// <summary>
        /// Same guard and immediate save as the timeout flag, for the VIP flag.
        /// </summary>
        private void VIPEnabledCB_CheckedChanged(object sender, EventArgs e)
        {
            if (Globals.INSTANCE.S != null && !loading)
            {
                Globals.INSTANCE.S.RewardVIPEnabled = VIPEnabledCB.Checked;
                Globals.INSTANCE.S.Save();
            }
        }

        /// <summary>
        /// Same guard and immediate save as the timeout flag, for the emote-only flag.
        /// </summary>
        private void EmoteOnlyEnabledCB_CheckedChanged(object sender, EventArgs e)
        {
            if (Globals.INSTANCE.S != null && !loading)
            {
                Globals.INSTANCE.S.RewardEmoteOnlyEnabled = EmoteOnlyEnabledCB.Checked;
                Globals.INSTANCE.S.Save();
            }
        }

        /// <summary>
        /// Same guard and immediate save as the timeout flag, for the subscriber-only flag.
        /// </summary>
        private void SubscriberOnlyEnabledCB_CheckedChanged(object sender, EventArgs e)
        {
            if (Globals.INSTANCE.S != null && !loading)
            {
                Globals.INSTANCE.S.RewardSubscriberOnlyEnabled = SubscriberOnlyEnabledCB.Checked;
                Globals.INSTANCE.S.Save();
            }
        }

        /// <summary>
        /// Removes the selected entry from the timeout dictionary, saves, and redraws the list;
        /// with nothing selected it does nothing.
        /// </summary>
        private void TimeoutLevelDelBtn_Click(object sender, EventArgs e)
        {
            if (TimeoutLevelsLB.SelectedIndex >= 0)
            {
                // "30 | abc" splits into "30 " and " abc", and trimming the second piece gives the
                // key "abc".
                string id = TimeoutLevelsLB.SelectedItem.ToString().Split('|')[1].Trim();
                Globals.INSTANCE.S.RewardTimeoutLevels.Remove(id);
                Globals.INSTANCE.S.Save();
                // Rebuilding the list clears the selection, so the next item to delete has to be
                // selected again.
                PopulateTimeoutLevels();
            }
        }

        /// <summary>
        /// Same parse, remove, save and refresh as TimeoutLevelDelBtn_Click, for the VIP
        /// dictionary.
        /// </summary>
        private void VIPLevelDelBtn_Click(object sender, EventArgs e)
        {
            if (VIPLevelsLB.SelectedIndex >= 0)
            {
                string id = VIPLevelsLB.SelectedItem.ToString().Split('|')[1].Trim();
                Globals.INSTANCE.S.RewardVIPLevels.Remove(id);
                Globals.INSTANCE.S.Save();
                PopulateVIPLevels();
            }
        }

        /// <summary>
        /// Same parse, remove, save and refresh as TimeoutLevelDelBtn_Click, for the emote-only
        /// dictionary.
        /// </summary>
        private void EmoteOnlyLevelDelBtn_Click(object sender, EventArgs e)
        {
            if (EmoteOnlyLevelsLB.SelectedIndex >= 0)
            {
                string id = EmoteOnlyLevelsLB.SelectedItem.ToString().Split('|')[1].Trim();
                Globals.INSTANCE.S.RewardEmoteOnlyLevels.Remove(id);
                Globals.INSTANCE.S.Save();
                PopulateEmoteOnlyLevels();
            }
        }

        /// <summary>
        /// Same parse, remove, save and refresh as TimeoutLevelDelBtn_Click, for the
        /// subscriber-only dictionary.
        /// </summary>
        private void SubscriberOnlyLevelDelBtn_Click(object sender, EventArgs e)
        {
            if (SubscriberOnlyLevelsLB.SelectedIndex >= 0)
            {
                string id = SubscriberOnlyLevelsLB.SelectedItem.ToString().Split('|')[1].Trim();
                Globals.INSTANCE.S.RewardSubscriberOnlyLevels.Remove(id);
                Globals.INSTANCE.S.Save();
                PopulateSubscriberOnlyLevels();
            }
        }

        /// <summary>
        /// Asks for an id and a number in a modal dialog, then adds them to the timeout dictionary
        /// if the id is new.
        /// </summary>
        private void TimeoutLevelAddBtn_Click(object sender, EventArgs e)
        {
            // The using block disposes the dialog once it closes, because a form shown with
            // ShowDialog is only hidden, not disposed, when it closes.
            using (AddRewardDialogue frm = new AddRewardDialogue())
            {
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    // A blank or whitespace-only id is dropped with no message.
                    if (!string.IsNullOrWhiteSpace(frm.Id))
                    {
                        Settings s = Globals.INSTANCE.S;
                        // Checks all four dictionaries, not just this one, so an id added here
                        // belongs to at most one action kind; Any stops at the first dictionary
                        // that already holds it.
                        if (new[] { s.RewardTimeoutLevels, s.RewardVIPLevels, s.RewardEmoteOnlyLevels, s.RewardSubscriberOnlyLevels }.Any(x => x.ContainsKey(frm.Id)))
                        {
                            MessageBox.Show("Could not add reward due to duplicate id.", "Error adding reward", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else
                        {
                            // frm.Seconds becomes the number shown before the '|' and used for
                            // sorting the list.
                            s.RewardTimeoutLevels[frm.Id] = frm.Seconds;
                            s.Save();
                            PopulateTimeoutLevels();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same dialog, blank check and four-way duplicate check as TimeoutLevelAddBtn_Click,
        /// storing into the VIP dictionary.
        /// </summary>
        private void VIPLevelAddBtn_Click(object sender, EventArgs e)
        {
            using (AddRewardDialogue frm = new AddRewardDialogue())
            {
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    if (!string.IsNullOrWhiteSpace(frm.Id))
                    {
                        Settings s = Globals.INSTANCE.S;
                        if (new[] { s.RewardTimeoutLevels, s.RewardVIPLevels, s.RewardEmoteOnlyLevels, s.RewardSubscriberOnlyLevels }.Any(x => x.ContainsKey(frm.Id)))
                        {
                            MessageBox.Show("Could not add reward due to duplicate id.", "Error adding reward", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else
                        {
                            s.RewardVIPLevels[frm.Id] = frm.Seconds;
                            s.Save();
                            PopulateVIPLevels();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same dialog, blank check and four-way duplicate check as TimeoutLevelAddBtn_Click,
        /// storing into the emote-only dictionary.
        /// </summary>
        private void EmoteOnlyLevelAddBtn_Click(object sender, EventArgs e)
        {
            using (AddRewardDialogue frm = new AddRewardDialogue())
            {
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    if (!string.IsNullOrWhiteSpace(frm.Id))
                    {
                        Settings s = Globals.INSTANCE.S;
                        if (new[] { s.RewardTimeoutLevels, s.RewardVIPLevels, s.RewardEmoteOnlyLevels, s.RewardSubscriberOnlyLevels }.Any(x => x.ContainsKey(frm.Id)))
                        {
                            MessageBox.Show("Could not add reward due to duplicate id.", "Error adding reward", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else
                        {
                            s.RewardEmoteOnlyLevels[frm.Id] = frm.Seconds;
                            s.Save();
                            PopulateEmoteOnlyLevels();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same dialog, blank check and four-way duplicate check as TimeoutLevelAddBtn_Click,
        /// storing into the subscriber-only dictionary.
        /// </summary>
        private void SubscriberOnlyLevelAddBtn_Click(object sender, EventArgs e)
        {
            using (AddRewardDialogue frm = new AddRewardDialogue())
            {
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    if (!string.IsNullOrWhiteSpace(frm.Id))
                    {
                        Settings s = Globals.INSTANCE.S;
                        if (new[] { s.RewardTimeoutLevels, s.RewardVIPLevels, s.RewardEmoteOnlyLevels, s.RewardSubscriberOnlyLevels }.Any(x => x.ContainsKey(frm.Id)))
                        {
                            MessageBox.Show("Could not add reward due to duplicate id.", "Error adding reward", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else
                        {
                            s.RewardSubscriberOnlyLevels[frm.Id] = frm.Seconds;
                            s.Save();
                            PopulateSubscriberOnlyLevels();
                        }
                    }
                }
            }
        }
    }
}
