/*
 * Shows a small fixed dialog with a text box and one spin box, and gives the trimmed text and the
 * whole number of seconds through Id and Seconds. OK and Cancel close a modal ShowDialog call with
 * their DialogResult, and Enter and Escape press them through AcceptButton and CancelButton.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Microsoft.VisualBasic.CompilerServices;

namespace SelloutBits
{
    /// <summary>
    /// Asks for one channel-point reward: its id and the seconds it buys. The caller reads Id and
    /// Seconds after OK; it ignores a blank id and refuses one already in use.
    /// </summary>
    [DesignerGenerated()]
    public class AddRewardDialogue : Form
    {
        private IContainer components;

        [AccessedThroughProperty("Label1")]
        private Label _Label1;
        [AccessedThroughProperty("Label2")]
        private Label _Label2;
        [AccessedThroughProperty("IdTxt")]
        private TextBox _IdTxt;
        [AccessedThroughProperty("SecondsNUD")]
        private NumericUpDown _SecondsNUD;
        [AccessedThroughProperty("OKBtn")]
        private Button _OKBtn;
        [AccessedThroughProperty("CancelBtn")]
        private Button _CancelBtn;

        internal virtual Label Label1 { get { return _Label1; } [MethodImpl(MethodImplOptions.Synchronized)] set { _Label1 = value; } }

        internal virtual Label Label2 { get { return _Label2; } [MethodImpl(MethodImplOptions.Synchronized)] set { _Label2 = value; } }

        internal virtual TextBox IdTxt { get { return _IdTxt; } [MethodImpl(MethodImplOptions.Synchronized)] set { _IdTxt = value; } }

        internal virtual NumericUpDown SecondsNUD { get { return _SecondsNUD; } [MethodImpl(MethodImplOptions.Synchronized)] set { _SecondsNUD = value; } }

        internal virtual Button OKBtn { get { return _OKBtn; } [MethodImpl(MethodImplOptions.Synchronized)] set { _OKBtn = value; } }

        internal virtual Button CancelBtn { get { return _CancelBtn; } [MethodImpl(MethodImplOptions.Synchronized)] set { _CancelBtn = value; } }

        public string Id
        {
            get
            {
                // Leading and trailing white space is dropped, so "  abc " gives "abc" and a box
                // holding only spaces gives an empty string.
                return IdTxt.Text.Trim();
            }
        }

        public long Seconds
        {
            get
            {
                // The spin box keeps the value between 1 and 1,209,600, well inside long range.
                return (long)SecondsNUD.Value;
            }
        }

        public AddRewardDialogue()
        {
            // Id and Seconds read the controls that this creates.
            InitializeComponent();
        }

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
        /// The text box starts empty and the seconds start at 60, so pressing OK at once gives an
        /// empty Id.
        /// </summary>
        [DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.Label1 = new System.Windows.Forms.Label();
            this.Label2 = new System.Windows.Forms.Label();
            this.IdTxt = new System.Windows.Forms.TextBox();
            this.SecondsNUD = new System.Windows.Forms.NumericUpDown();
            this.OKBtn = new System.Windows.Forms.Button();
            this.CancelBtn = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.SecondsNUD)).BeginInit();
            this.SuspendLayout();
            // 
            // Label1
            // 
            this.Label1.AutoSize = true;
            this.Label1.Location = new System.Drawing.Point(12, 14);
            this.Label1.Name = "Label1";
            this.Label1.Size = new System.Drawing.Size(55, 13);
            this.Label1.TabIndex = 0;
            this.Label1.Text = "Reward id:";
            // 
            // Label2
            // 
            this.Label2.AutoSize = true;
            this.Label2.Location = new System.Drawing.Point(12, 40);
            this.Label2.Name = "Label2";
            this.Label2.Size = new System.Drawing.Size(52, 13);
            this.Label2.TabIndex = 2;
            this.Label2.Text = "Seconds:";
            // 
            // IdTxt
            // 
            this.IdTxt.Location = new System.Drawing.Point(80, 12);
            this.IdTxt.Name = "IdTxt";
            this.IdTxt.Size = new System.Drawing.Size(240, 20);
            this.IdTxt.TabIndex = 1;
            // 
            // SecondsNUD
            // 
            this.SecondsNUD.Location = new System.Drawing.Point(80, 38);
            this.SecondsNUD.Maximum = new decimal(new int[] { 1209600, 0, 0, 0 });
            this.SecondsNUD.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.SecondsNUD.Name = "SecondsNUD";
            this.SecondsNUD.Size = new System.Drawing.Size(120, 20);
            this.SecondsNUD.TabIndex = 3;
            this.SecondsNUD.Value = new decimal(new int[] { 60, 0, 0, 0 });
            // 
            // OKBtn
            // 
            this.OKBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OKBtn.Location = new System.Drawing.Point(164, 70);
            this.OKBtn.Name = "OKBtn";
            this.OKBtn.Size = new System.Drawing.Size(75, 23);
            this.OKBtn.TabIndex = 4;
            this.OKBtn.Text = "OK";
            this.OKBtn.UseVisualStyleBackColor = true;
            // 
            // CancelBtn
            // 
            this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelBtn.Location = new System.Drawing.Point(245, 70);
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.Size = new System.Drawing.Size(75, 23);
            this.CancelBtn.TabIndex = 5;
            this.CancelBtn.Text = "Cancel";
            this.CancelBtn.UseVisualStyleBackColor = true;
            // 
            // AddRewardDialogue
            // 
            this.AcceptButton = this.OKBtn;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 13.0f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.CancelBtn;
            this.ClientSize = new System.Drawing.Size(332, 105);
            this.Controls.Add(this.Label1);
            this.Controls.Add(this.IdTxt);
            this.Controls.Add(this.Label2);
            this.Controls.Add(this.SecondsNUD);
            this.Controls.Add(this.OKBtn);
            this.Controls.Add(this.CancelBtn);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddRewardDialogue";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Add Reward";
            ((System.ComponentModel.ISupportInitialize)(this.SecondsNUD)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
