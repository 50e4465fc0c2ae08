using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using Microsoft.VisualBasic.CompilerServices;
using System.Runtime.CompilerServices;

namespace SelloutBits
{
    [DesignerGenerated()]
    public partial class FrmDebug : Form
    {

        // Form overrides dispose to clean up the component list.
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

        // Required by the Windows Form Designer
        private IContainer components;

        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.  
        // Do not modify it using the code editor.
        [DebuggerStepThrough()]
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmDebug));
            GroupBox1 = new GroupBox();
            CheersLB = new ListBox();
            GroupBox2 = new GroupBox();
            SubsLB = new ListBox();
            GroupBox3 = new GroupBox();
            LogTxt = new TextBox();
            LogCB = new CheckBox();
            GroupBox1.SuspendLayout();
            GroupBox2.SuspendLayout();
            GroupBox3.SuspendLayout();
            SuspendLayout();
            // 
            // GroupBox1
            // 
            GroupBox1.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left);
            GroupBox1.Controls.Add(CheersLB);
            GroupBox1.Location = new System.Drawing.Point(13, 13);
            GroupBox1.Name = "GroupBox1";
            GroupBox1.Size = new System.Drawing.Size(241, 425);
            GroupBox1.TabIndex = 0;
            GroupBox1.TabStop = false;
            GroupBox1.Text = "Cheers";
            // 
            // CheersLB
            // 
            CheersLB.Dock = DockStyle.Fill;
            CheersLB.FormattingEnabled = true;
            CheersLB.Location = new System.Drawing.Point(3, 16);
            CheersLB.Name = "CheersLB";
            CheersLB.Size = new System.Drawing.Size(235, 406);
            CheersLB.TabIndex = 0;
            // 
            // GroupBox2
            // 
            GroupBox2.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left);
            GroupBox2.Controls.Add(SubsLB);
            GroupBox2.Location = new System.Drawing.Point(260, 13);
            GroupBox2.Name = "GroupBox2";
            GroupBox2.Size = new System.Drawing.Size(241, 425);
            GroupBox2.TabIndex = 1;
            GroupBox2.TabStop = false;
            GroupBox2.Text = "Subs";
            // 
            // SubsLB
            // 
            SubsLB.Dock = DockStyle.Fill;
            SubsLB.FormattingEnabled = true;
            SubsLB.Location = new System.Drawing.Point(3, 16);
            SubsLB.Name = "SubsLB";
            SubsLB.Size = new System.Drawing.Size(235, 406);
            SubsLB.TabIndex = 0;
            // 
            // GroupBox3
            // 
            GroupBox3.Controls.Add(LogTxt);
            GroupBox3.Controls.Add(LogCB);
            GroupBox3.Location = new System.Drawing.Point(507, 13);
            GroupBox3.Name = "GroupBox3";
            GroupBox3.Size = new System.Drawing.Size(281, 425);
            GroupBox3.TabIndex = 2;
            GroupBox3.TabStop = false;
            GroupBox3.Text = "Logs";
            // 
            // LogTxt
            // 
            LogTxt.Dock = DockStyle.Fill;
            LogTxt.Location = new System.Drawing.Point(3, 40);
            LogTxt.Multiline = true;
            LogTxt.Name = "LogTxt";
            LogTxt.ScrollBars = ScrollBars.Both;
            LogTxt.Size = new System.Drawing.Size(275, 382);
            LogTxt.TabIndex = 1;
            // 
            // LogCB
            // 
            LogCB.Dock = DockStyle.Top;
            LogCB.Location = new System.Drawing.Point(3, 16);
            LogCB.Name = "LogCB";
            LogCB.Size = new System.Drawing.Size(275, 24);
            LogCB.TabIndex = 0;
            LogCB.Text = "Log";
            LogCB.UseVisualStyleBackColor = true;
            // 
            // FrmDebug
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 13.0f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(800, 450);
            Controls.Add(GroupBox3);
            Controls.Add(GroupBox2);
            Controls.Add(GroupBox1);
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            Name = "FrmDebug";
            Text = "Debug Window";
            GroupBox1.ResumeLayout(false);
            GroupBox2.ResumeLayout(false);
            GroupBox3.ResumeLayout(false);
            GroupBox3.PerformLayout();
            ResumeLayout(false);
        }

        internal virtual GroupBox GroupBox1
        {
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

        private GroupBox _GroupBox1;
        internal virtual ListBox CheersLB
        {
            get
            {
                return _CheersLB;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _CheersLB = value;
            }
        }

        private ListBox _CheersLB;
        internal virtual GroupBox GroupBox2
        {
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

        private GroupBox _GroupBox2;
        internal virtual ListBox SubsLB
        {
            get
            {
                return _SubsLB;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _SubsLB = value;
            }
        }

        private ListBox _SubsLB;
        internal virtual GroupBox GroupBox3
        {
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

        private GroupBox _GroupBox3;
        internal virtual TextBox LogTxt
        {
            get
            {
                return _LogTxt;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _LogTxt = value;
            }
        }

        private TextBox _LogTxt;
        internal virtual CheckBox LogCB
        {
            get
            {
                return _LogCB;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _LogCB = value;
            }
        }

        private CheckBox _LogCB;
    }
}
