/*
 * Shows a small fixed dialog with three spin boxes and gives their values as whole numbers through
 * Bits, MaxBits and Seconds. The OK and Cancel buttons carry DialogResult values, so clicking
 * either one closes a modal ShowDialog call with that result. Enter and Escape press those buttons
 * through AcceptButton and CancelButton. The spin boxes keep every value at 1 or more, with
 * defaults of 100, 100 and 60.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Microsoft.VisualBasic.CompilerServices;

namespace SelloutBits
{
    /// <summary>
    /// Asks for one timeout or VIP level: the bits it starts at, the bits it ends at and the
    /// seconds it buys. The caller reads Bits, MaxBits and Seconds after OK and makes its own
    /// checks.
    /// </summary>
    [DesignerGenerated()]
    public class AddLevelDialogue : Form
    {
        private IContainer components;

        [AccessedThroughProperty("Label1")]
        private Label _Label1;
        [AccessedThroughProperty("Label2")]
        private Label _Label2;
        [AccessedThroughProperty("Label3")]
        private Label _Label3;
        [AccessedThroughProperty("BitsNUD")]
        private NumericUpDown _BitsNUD;
        [AccessedThroughProperty("MaxBitsNUD")]
        private NumericUpDown _MaxBitsNUD;
        [AccessedThroughProperty("SecondsNUD")]
        private NumericUpDown _SecondsNUD;
        [AccessedThroughProperty("OKBtn")]
        private Button _OKBtn;
        [AccessedThroughProperty("CancelBtn")]
        private Button _CancelBtn;

        /// <summary>
        /// Each control setter is marked Synchronized, so it runs under a lock on this form.
        /// </summary>
        internal virtual Label Label1 { get { return _Label1; } [MethodImpl(MethodImplOptions.Synchronized)] set { _Label1 = value; } }

        internal virtual Label Label2 { get { return _Label2; } [MethodImpl(MethodImplOptions.Synchronized)] set { _Label2 = value; } }

        internal virtual Label Label3 { get { return _Label3; } [MethodImpl(MethodImplOptions.Synchronized)] set { _Label3 = value; } }

        internal virtual NumericUpDown BitsNUD { get { return _BitsNUD; } [MethodImpl(MethodImplOptions.Synchronized)] set { _BitsNUD = value; } }

        internal virtual NumericUpDown MaxBitsNUD { get { return _MaxBitsNUD; } [MethodImpl(MethodImplOptions.Synchronized)] set { _MaxBitsNUD = value; } }

        internal virtual NumericUpDown SecondsNUD { get { return _SecondsNUD; } [MethodImpl(MethodImplOptions.Synchronized)] set { _SecondsNUD = value; } }

        internal virtual Button OKBtn { get { return _OKBtn; } [MethodImpl(MethodImplOptions.Synchronized)] set { _OKBtn = value; } }

        internal virtual Button CancelBtn { get { return _CancelBtn; } [MethodImpl(MethodImplOptions.Synchronized)] set { _CancelBtn = value; } }

        public int Bits
        {
            get
            {
                // Minimum 1 and Maximum 10,000,000 keep the value inside int range before this
                // cast.
                return (int)BitsNUD.Value;
            }
        }

        public int MaxBits
        {
            get
            {
                return (int)MaxBitsNUD.Value;
            }
        }

        public long Seconds
        {
            get
            {
                // The spin box allows 1 to 1,209,600 seconds, which is 14 × 86,400, or 14 days.
                return (long)SecondsNUD.Value;
            }
        }

        public AddLevelDialogue()
        {
            // The value properties read the spin boxes, which exist only after this runs.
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
                // This runs in finally, so the base form and its controls are disposed even when
                // components.Dispose throws.
                base.Dispose(disposing);
            }
        }

        /// <summary>
        /// BeginInit and EndInit hold back the range checks on the spin boxes until Minimum,
        /// Maximum and Value are all set.
        /// </summary>
        [DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.Label1 = new System.Windows.Forms.Label();
            this.Label2 = new System.Windows.Forms.Label();
            this.Label3 = new System.Windows.Forms.Label();
            this.BitsNUD = new System.Windows.Forms.NumericUpDown();
            this.MaxBitsNUD = new System.Windows.Forms.NumericUpDown();
            this.SecondsNUD = new System.Windows.Forms.NumericUpDown();
            this.OKBtn = new System.Windows.Forms.Button();
            this.CancelBtn = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.BitsNUD)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MaxBitsNUD)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SecondsNUD)).BeginInit();
            this.SuspendLayout();
            // 
            // Label1
            // 
            this.Label1.AutoSize = true;
            this.Label1.Location = new System.Drawing.Point(12, 14);
            this.Label1.Name = "Label1";
            this.Label1.Size = new System.Drawing.Size(56, 13);
            this.Label1.TabIndex = 0;
            this.Label1.Text = "Bits from:";
            // 
            // Label2
            // 
            this.Label2.AutoSize = true;
            this.Label2.Location = new System.Drawing.Point(12, 40);
            this.Label2.Name = "Label2";
            this.Label2.Size = new System.Drawing.Size(45, 13);
            this.Label2.TabIndex = 2;
            this.Label2.Text = "Bits to:";
            // 
            // Label3
            // 
            this.Label3.AutoSize = true;
            this.Label3.Location = new System.Drawing.Point(12, 66);
            this.Label3.Name = "Label3";
            this.Label3.Size = new System.Drawing.Size(52, 13);
            this.Label3.TabIndex = 4;
            this.Label3.Text = "Seconds:";
            // 
            // BitsNUD
            // 
            this.BitsNUD.Location = new System.Drawing.Point(80, 12);
            this.BitsNUD.Maximum = new decimal(new int[] { 10000000, 0, 0, 0 });
            this.BitsNUD.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.BitsNUD.Name = "BitsNUD";
            this.BitsNUD.Size = new System.Drawing.Size(120, 20);
            this.BitsNUD.TabIndex = 1;
            this.BitsNUD.Value = new decimal(new int[] { 100, 0, 0, 0 });
            // 
            // MaxBitsNUD
            // 
            this.MaxBitsNUD.Location = new System.Drawing.Point(80, 38);
            this.MaxBitsNUD.Maximum = new decimal(new int[] { 10000000, 0, 0, 0 });
            this.MaxBitsNUD.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.MaxBitsNUD.Name = "MaxBitsNUD";
            this.MaxBitsNUD.Size = new System.Drawing.Size(120, 20);
            this.MaxBitsNUD.TabIndex = 3;
            this.MaxBitsNUD.Value = new decimal(new int[] { 100, 0, 0, 0 });
            // 
            // SecondsNUD
            // 
            this.SecondsNUD.Location = new System.Drawing.Point(80, 64);
            this.SecondsNUD.Maximum = new decimal(new int[] { 1209600, 0, 0, 0 });
            this.SecondsNUD.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.SecondsNUD.Name = "SecondsNUD";
            this.SecondsNUD.Size = new System.Drawing.Size(120, 20);
            this.SecondsNUD.TabIndex = 5;
            this.SecondsNUD.Value = new decimal(new int[] { 60, 0, 0, 0 });
            // 
            // OKBtn
            // 
            this.OKBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OKBtn.Location = new System.Drawing.Point(44, 96);
            this.OKBtn.Name = "OKBtn";
            this.OKBtn.Size = new System.Drawing.Size(75, 23);
            this.OKBtn.TabIndex = 6;
            this.OKBtn.Text = "OK";
            this.OKBtn.UseVisualStyleBackColor = true;
            // 
            // CancelBtn
            // 
            this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelBtn.Location = new System.Drawing.Point(125, 96);
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.Size = new System.Drawing.Size(75, 23);
            this.CancelBtn.TabIndex = 7;
            this.CancelBtn.Text = "Cancel";
            this.CancelBtn.UseVisualStyleBackColor = true;
            // 
            // AddLevelDialogue
            // 
            this.AcceptButton = this.OKBtn;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 13.0f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.CancelBtn;
            this.ClientSize = new System.Drawing.Size(212, 131);
            this.Controls.Add(this.Label1);
            this.Controls.Add(this.BitsNUD);
            this.Controls.Add(this.Label2);
            this.Controls.Add(this.MaxBitsNUD);
            this.Controls.Add(this.Label3);
            this.Controls.Add(this.SecondsNUD);
            this.Controls.Add(this.OKBtn);
            this.Controls.Add(this.CancelBtn);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddLevelDialogue";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Add Level";
            ((System.ComponentModel.ISupportInitialize)(this.BitsNUD)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MaxBitsNUD)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SecondsNUD)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
