/*
 * Shows one exception's message and stack trace in two read-only text boxes inside a fixed tool
 * window centered on screen, titled with Program.AssemblyTitle. The Okay button closes the form.
 * The constructor has to call InitializeComponent before filling the text boxes, because that
 * method creates them.
 */
using System;
using System.Windows.Forms;

namespace AsyncDirectXTreeView
{
    public class ExceptionForm : Form
    {
        #region Private Declarations

        private Button btnClose;
        private GroupBox grpMessageBorder;
        private GroupBox grpMessageHeader;
        private Label lblMessageHeader;
        private TextBox txtErrorMessage;
        private Label lblTraceHeader;
        private GroupBox grpTraceHeader;
        private GroupBox grpTraceBorder;
        private TextBox txtStackTrace;

        /// <summary>
        /// Makes sure components is disposed at most once. base.Dispose still runs on every call.
        /// </summary>
        private bool mfDisposed = false;

        #endregion

        #region Private Data Members

        private System.ComponentModel.IContainer components = null;

        #endregion

        #region Public Constructors

        /// <summary>
        /// The exception must not be null, since Message and StackTrace are read from it directly.
        /// </summary>
        public ExceptionForm(Exception exception)
        {
            InitializeComponent();

            // set the error message
            txtErrorMessage.Text = exception.Message;

            // set the trace
            txtStackTrace.Text = exception.StackTrace;

            // set the form header
            this.Text = Program.AssemblyTitle;
        }

        /// <summary>
        /// The finalizer passes false, so only the flag is set and base disposal runs, and
        /// components is left alone.
        /// </summary>
        ~ExceptionForm()
        {
            Dispose(false);
        }

        #endregion

        #region Protected Methods

        protected override void Dispose(bool bDisposing)
        {
            if (!mfDisposed)
            {
                // The designer components are released only on an explicit Dispose.
                if (bDisposing)
                    if (components != null)
                        components.Dispose();

                mfDisposed = true;
            }

            base.Dispose(bDisposing);
        }

        #endregion

        #region Private Methods

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            this.btnClose = new System.Windows.Forms.Button();
            this.grpMessageBorder = new System.Windows.Forms.GroupBox();
            this.txtErrorMessage = new System.Windows.Forms.TextBox();
            this.grpMessageHeader = new System.Windows.Forms.GroupBox();
            this.lblMessageHeader = new System.Windows.Forms.Label();
            this.lblTraceHeader = new System.Windows.Forms.Label();
            this.grpTraceHeader = new System.Windows.Forms.GroupBox();
            this.grpTraceBorder = new System.Windows.Forms.GroupBox();
            this.txtStackTrace = new System.Windows.Forms.TextBox();
            this.grpMessageBorder.SuspendLayout();
            this.grpTraceBorder.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(122, 256);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(140, 38);
            this.btnClose.TabIndex = 14;
            this.btnClose.Text = "Okay";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // grpMessageBorder
            // 
            this.grpMessageBorder.Controls.Add(this.txtErrorMessage);
            this.grpMessageBorder.Location = new System.Drawing.Point(10, 13);
            this.grpMessageBorder.Name = "grpMessageBorder";
            this.grpMessageBorder.Padding = new System.Windows.Forms.Padding(5, 3, 5, 5);
            this.grpMessageBorder.Size = new System.Drawing.Size(361, 64);
            this.grpMessageBorder.TabIndex = 33;
            this.grpMessageBorder.TabStop = false;
            // 
            // txtErrorMessage
            // 
            this.txtErrorMessage.BackColor = System.Drawing.SystemColors.Window;
            this.txtErrorMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtErrorMessage.Location = new System.Drawing.Point(5, 16);
            this.txtErrorMessage.Multiline = true;
            this.txtErrorMessage.Name = "txtErrorMessage";
            this.txtErrorMessage.ReadOnly = true;
            this.txtErrorMessage.Size = new System.Drawing.Size(351, 43);
            this.txtErrorMessage.TabIndex = 0;
            // 
            // grpMessageHeader
            // 
            this.grpMessageHeader.Location = new System.Drawing.Point(14, -1);
            this.grpMessageHeader.Name = "grpMessageHeader";
            this.grpMessageHeader.Padding = new System.Windows.Forms.Padding(1);
            this.grpMessageHeader.Size = new System.Drawing.Size(98, 28);
            this.grpMessageHeader.TabIndex = 35;
            this.grpMessageHeader.TabStop = false;
            // 
            // lblMessageHeader
            // 
            this.lblMessageHeader.AutoSize = true;
            this.lblMessageHeader.BackColor = System.Drawing.Color.Transparent;
            this.lblMessageHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMessageHeader.Location = new System.Drawing.Point(20, 7);
            this.lblMessageHeader.Name = "lblMessageHeader";
            this.lblMessageHeader.Size = new System.Drawing.Size(88, 15);
            this.lblMessageHeader.TabIndex = 34;
            this.lblMessageHeader.Text = "Error Message";
            this.lblMessageHeader.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblTraceHeader
            // 
            this.lblTraceHeader.AutoSize = true;
            this.lblTraceHeader.BackColor = System.Drawing.Color.Transparent;
            this.lblTraceHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTraceHeader.Location = new System.Drawing.Point(22, 83);
            this.lblTraceHeader.Name = "lblTraceHeader";
            this.lblTraceHeader.Size = new System.Drawing.Size(71, 15);
            this.lblTraceHeader.TabIndex = 37;
            this.lblTraceHeader.Text = "Stack Trace";
            this.lblTraceHeader.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // grpTraceHeader
            // 
            this.grpTraceHeader.Location = new System.Drawing.Point(16, 75);
            this.grpTraceHeader.Name = "grpTraceHeader";
            this.grpTraceHeader.Padding = new System.Windows.Forms.Padding(1);
            this.grpTraceHeader.Size = new System.Drawing.Size(82, 28);
            this.grpTraceHeader.TabIndex = 38;
            this.grpTraceHeader.TabStop = false;
            // 
            // grpTraceBorder
            // 
            this.grpTraceBorder.Controls.Add(this.txtStackTrace);
            this.grpTraceBorder.Location = new System.Drawing.Point(12, 89);
            this.grpTraceBorder.Name = "grpTraceBorder";
            this.grpTraceBorder.Padding = new System.Windows.Forms.Padding(5, 3, 5, 5);
            this.grpTraceBorder.Size = new System.Drawing.Size(361, 161);
            this.grpTraceBorder.TabIndex = 36;
            this.grpTraceBorder.TabStop = false;
            // 
            // txtStackTrace
            // 
            this.txtStackTrace.BackColor = System.Drawing.SystemColors.Window;
            this.txtStackTrace.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtStackTrace.Location = new System.Drawing.Point(5, 16);
            this.txtStackTrace.Multiline = true;
            this.txtStackTrace.Name = "txtStackTrace";
            this.txtStackTrace.ReadOnly = true;
            this.txtStackTrace.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtStackTrace.Size = new System.Drawing.Size(351, 140);
            this.txtStackTrace.TabIndex = 0;
            // 
            // ExceptionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(385, 301);
            this.Controls.Add(this.lblMessageHeader);
            this.Controls.Add(this.grpMessageHeader);
            this.Controls.Add(this.grpMessageBorder);
            this.Controls.Add(this.lblTraceHeader);
            this.Controls.Add(this.grpTraceHeader);
            this.Controls.Add(this.grpTraceBorder);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "ExceptionForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Exception Form";
            this.grpMessageBorder.ResumeLayout(false);
            this.grpMessageBorder.PerformLayout();
            this.grpTraceBorder.ResumeLayout(false);
            this.grpTraceBorder.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
