/*
 * Hosts a TreeViewEx folder/file picker with a status bar and two buttons, and reacts to the
 * tree's busy, status and exception callbacks. While the tree reports IsAsyncBusy, the buttons are
 * disabled, closing is cancelled, and minimize, maximize and restore are blocked. Show Selections
 * swaps the picker panel for a read-only text box listing the tree's Selections.
 */
using System;
using System.Windows.Forms;


namespace AsyncDirectXTreeView
{
	public class DemoForm : Form
	{
		private Button                        btnClose;
		private StatusStrip                   ctlStatusStrip;
		private ToolStripStatusLabel          staStatus;
		private Button                        btnShow;
		private Panel                         pnlSelections1;
		private Label                         lblHeader1;
		private GroupBox                      grpHeader1;
		private GroupBox                      grpBorder1;
		private TreeViewEx                    tvwExplorer;
		private Panel                         pnlSelections2;
		private Label                         lblHeader2;
		private GroupBox                      grpHeader2;
		private GroupBox                      groupBox2;
		private TextBox                       txtSelections;
		private Panel                         pnlButtons;
		private Panel                         panel1;

		#region Set-Get

		public DemoForm()
		{
			InitializeComponent();

			Text = Program.AssemblyTitle;
		}

		#endregion


		#region Events

		~DemoForm()
		{
			Dispose(false);
		}

		private void BusyStateChanged(bool busy)
		{
			// Both buttons are disabled while the tree is busy and enabled again when it reports
			// idle.
			btnShow.Enabled   = btnClose.Enabled = !busy;
		}

		private void PublishException(Exception exception)
		{
			Program.ShowMessage(exception);
		}

		private void PublishStatus(string text)
		{
			staStatus.Text = text;
		}

		#endregion


		#region Windows Form Designer generated code

		// dispose -------------------------------------
		private System.ComponentModel.IContainer components = null;
		private bool mfDisposed = false;

		// safely dispose any allocated resources
		protected override void Dispose(bool disposing)
		{
			if (!this.mfDisposed)
			{
				if(disposing)
				{
					if (components != null)
						components.Dispose();
				}
				this.mfDisposed = true;
			}
			base.Dispose(disposing);
		}
		// ---------------------------------------------

		/// <summary>
		/// Initializes the component.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DemoForm));
            this.btnClose = new System.Windows.Forms.Button();
            this.ctlStatusStrip = new System.Windows.Forms.StatusStrip();
            this.staStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.btnShow = new System.Windows.Forms.Button();
            this.pnlSelections1 = new System.Windows.Forms.Panel();
            this.lblHeader1 = new System.Windows.Forms.Label();
            this.grpHeader1 = new System.Windows.Forms.GroupBox();
            this.grpBorder1 = new System.Windows.Forms.GroupBox();
            this.pnlSelections2 = new System.Windows.Forms.Panel();
            this.lblHeader2 = new System.Windows.Forms.Label();
            this.grpHeader2 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.txtSelections = new System.Windows.Forms.TextBox();
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.tvwExplorer = new AsyncDirectXTreeView.TreeViewEx();
            this.panel1 = new System.Windows.Forms.Panel();
            this.ctlStatusStrip.SuspendLayout();
            this.pnlSelections1.SuspendLayout();
            this.grpBorder1.SuspendLayout();
            this.pnlSelections2.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.pnlButtons.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(114, 1);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(103, 32);
            this.btnClose.TabIndex = 14;
            this.btnClose.Text = "Close Application";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // ctlStatusStrip
            // 
            this.ctlStatusStrip.AutoSize = false;
            this.ctlStatusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.staStatus});
            this.ctlStatusStrip.Location = new System.Drawing.Point(0, 262);
            this.ctlStatusStrip.Name = "ctlStatusStrip";
            this.ctlStatusStrip.Size = new System.Drawing.Size(264, 24);
            this.ctlStatusStrip.TabIndex = 38;
            this.ctlStatusStrip.Text = "statusStrip1";
            // 
            // staStatus
            // 
            this.staStatus.Name = "staStatus";
            this.staStatus.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.staStatus.Size = new System.Drawing.Size(249, 19);
            this.staStatus.Spring = true;
            this.staStatus.Text = "Ready.";
            this.staStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnShow
            // 
            this.btnShow.Location = new System.Drawing.Point(1, 1);
            this.btnShow.Name = "btnShow";
            this.btnShow.Size = new System.Drawing.Size(103, 32);
            this.btnShow.TabIndex = 39;
            this.btnShow.Text = "Show Selections";
            this.btnShow.UseVisualStyleBackColor = true;
            this.btnShow.Click += new System.EventHandler(this.btnShow_Click);
            // 
            // pnlSelections1
            // 
            this.pnlSelections1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlSelections1.Controls.Add(this.lblHeader1);
            this.pnlSelections1.Controls.Add(this.grpHeader1);
            this.pnlSelections1.Controls.Add(this.grpBorder1);
            this.pnlSelections1.Location = new System.Drawing.Point(2, 2);
            this.pnlSelections1.Name = "pnlSelections1";
            this.pnlSelections1.Size = new System.Drawing.Size(260, 222);
            this.pnlSelections1.TabIndex = 40;
            // 
            // lblHeader1
            // 
            this.lblHeader1.AutoSize = true;
            this.lblHeader1.BackColor = System.Drawing.Color.Transparent;
            this.lblHeader1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHeader1.Location = new System.Drawing.Point(12, 8);
            this.lblHeader1.Name = "lblHeader1";
            this.lblHeader1.Size = new System.Drawing.Size(119, 15);
            this.lblHeader1.TabIndex = 37;
            this.lblHeader1.Text = "Folder/File Selection";
            this.lblHeader1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // grpHeader1
            // 
            this.grpHeader1.Location = new System.Drawing.Point(6, 0);
            this.grpHeader1.Name = "grpHeader1";
            this.grpHeader1.Padding = new System.Windows.Forms.Padding(1);
            this.grpHeader1.Size = new System.Drawing.Size(128, 28);
            this.grpHeader1.TabIndex = 38;
            this.grpHeader1.TabStop = false;
            // 
            // grpBorder1
            // 
            this.grpBorder1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.grpBorder1.Controls.Add(this.tvwExplorer);
            this.grpBorder1.Location = new System.Drawing.Point(2, 14);
            this.grpBorder1.Name = "grpBorder1";
            this.grpBorder1.Padding = new System.Windows.Forms.Padding(5, 3, 5, 5);
            this.grpBorder1.Size = new System.Drawing.Size(256, 207);
            this.grpBorder1.TabIndex = 36;
            this.grpBorder1.TabStop = false;
            // 
            // pnlSelections2
            // 
            this.pnlSelections2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlSelections2.Controls.Add(this.lblHeader2);
            this.pnlSelections2.Controls.Add(this.grpHeader2);
            this.pnlSelections2.Controls.Add(this.groupBox2);
            this.pnlSelections2.Location = new System.Drawing.Point(2, 2);
            this.pnlSelections2.Name = "pnlSelections2";
            this.pnlSelections2.Size = new System.Drawing.Size(260, 222);
            this.pnlSelections2.TabIndex = 41;
            this.pnlSelections2.Visible = false;
            // 
            // lblHeader2
            // 
            this.lblHeader2.AutoSize = true;
            this.lblHeader2.BackColor = System.Drawing.Color.Transparent;
            this.lblHeader2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHeader2.Location = new System.Drawing.Point(12, 8);
            this.lblHeader2.Name = "lblHeader2";
            this.lblHeader2.Size = new System.Drawing.Size(107, 15);
            this.lblHeader2.TabIndex = 40;
            this.lblHeader2.Text = "Current Selections";
            this.lblHeader2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // grpHeader2
            // 
            this.grpHeader2.Location = new System.Drawing.Point(6, 0);
            this.grpHeader2.Name = "grpHeader2";
            this.grpHeader2.Padding = new System.Windows.Forms.Padding(1);
            this.grpHeader2.Size = new System.Drawing.Size(118, 28);
            this.grpHeader2.TabIndex = 41;
            this.grpHeader2.TabStop = false;
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.panel1);
            this.groupBox2.Location = new System.Drawing.Point(2, 14);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Padding = new System.Windows.Forms.Padding(5, 3, 5, 5);
            this.groupBox2.Size = new System.Drawing.Size(256, 207);
            this.groupBox2.TabIndex = 39;
            this.groupBox2.TabStop = false;
            // 
            // txtSelections
            // 
            this.txtSelections.BackColor = System.Drawing.SystemColors.Window;
            this.txtSelections.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtSelections.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtSelections.Location = new System.Drawing.Point(0, 0);
            this.txtSelections.Multiline = true;
            this.txtSelections.Name = "txtSelections";
            this.txtSelections.ReadOnly = true;
            this.txtSelections.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtSelections.Size = new System.Drawing.Size(244, 184);
            this.txtSelections.TabIndex = 1;
            // 
            // pnlButtons
            // 
            this.pnlButtons.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.pnlButtons.Controls.Add(this.btnShow);
            this.pnlButtons.Controls.Add(this.btnClose);
            this.pnlButtons.Location = new System.Drawing.Point(19, 225);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size(218, 34);
            this.pnlButtons.TabIndex = 42;
            // 
            // tvwExplorer
            // 
            this.tvwExplorer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvwExplorer.Location = new System.Drawing.Point(5, 16);
            this.tvwExplorer.Name = "tvwExplorer";
            this.tvwExplorer.Selections = ((System.Collections.Generic.List<string>)(resources.GetObject("tvwExplorer.Selections")));
            this.tvwExplorer.Size = new System.Drawing.Size(246, 186);
            this.tvwExplorer.TabIndex = 39;
            this.tvwExplorer.OnBusyStateChanged += new AsyncDirectXTreeView.BooleanHandler(this.BusyStateChanged);
            this.tvwExplorer.OnPublishException += new AsyncDirectXTreeView.ExceptionHandler(this.PublishException);
            this.tvwExplorer.OnPublishStatus += new AsyncDirectXTreeView.TextHandler(this.PublishStatus);
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.txtSelections);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(5, 16);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(246, 186);
            this.panel1.TabIndex = 2;
            // 
            // DemoForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(264, 286);
            this.Controls.Add(this.pnlButtons);
            this.Controls.Add(this.ctlStatusStrip);
            this.Controls.Add(this.pnlSelections2);
            this.Controls.Add(this.pnlSelections1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "DemoForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Demo Form";
            this.Load += new System.EventHandler(this.DemoForm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DemoForm_FormClosing);
            this.Resize += new System.EventHandler(this.DemoForm_Resize);
            this.ctlStatusStrip.ResumeLayout(false);
            this.ctlStatusStrip.PerformLayout();
            this.pnlSelections1.ResumeLayout(false);
            this.pnlSelections1.PerformLayout();
            this.grpBorder1.ResumeLayout(false);
            this.pnlSelections2.ResumeLayout(false);
            this.pnlSelections2.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.pnlButtons.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion

		protected override void WndProc(ref Message m)
		{
			const int WM_SYSCOMMAND      = 0x0112;
			// A double-click on the title bar also maximizes or restores the window, so that
			// message is swallowed too.
			const int WM_NCLBUTTONDBLCLK = 0x00A3;
			const int SC_MINIMIZE        = 0xF020;
			const int SC_MAXIMIZE        = 0xF030;
			const int SC_RESTORE         = 0xF120;

			// Window state changes are dropped only while the tree is busy; otherwise every
			// message reaches the base handler.
			if (tvwExplorer.IsAsyncBusy)
			{
				if (m.Msg == WM_SYSCOMMAND)
				{
					// the low four bits of the command are the system's own.
					int command = m.WParam.ToInt32() & 0xFFF0;

					// Masking drops the low four bits, e.g. 0xF032 & 0xFFF0 = 0xF030, which
					// matches SC_MAXIMIZE.
					if (command == SC_RESTORE || command == SC_MAXIMIZE ||
						command == SC_MINIMIZE)
						return;
				}
				else if (m.Msg == WM_NCLBUTTONDBLCLK)
					return;
			}

			base.WndProc(ref m);
		}

		private void DemoForm_Load(object sender, EventArgs e)
		{
			// simple addition of initial directory path
			tvwExplorer.Selections.Add(@"C:\Windows\addins");

			// now call control initialize
			tvwExplorer.Initialize();

			Application.DoEvents();
		}

		private void DemoForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Closing is refused while the tree is busy, so the user must wait until it reports
			// idle.
			e.Cancel = tvwExplorer.IsAsyncBusy;
		}

		private void DemoForm_Resize(object sender, EventArgs e)
		{
			// Centres the button panel horizontally, e.g. a Width of 300 gives (300 - 218) / 2 =
			// 41.
			pnlButtons.Left = (Width - pnlButtons.Width)/2;
		}

		private void btnShow_Click(object sender, EventArgs e)
		{
			// The two panels share one location and only one starts visible, so toggling both
			// keeps exactly one shown.
			pnlSelections1.Visible = !pnlSelections1.Visible;
			pnlSelections2.Visible = !pnlSelections2.Visible;
			btnShow.Text           = (pnlSelections1.Visible ? "Show" : "Hide") + " Selections";

			if (pnlSelections2.Visible)
			{
				// Copies a snapshot of Selections each time this panel is shown, so later tree
				// changes appear only on the next toggle.
				txtSelections.Lines = tvwExplorer.Selections.ToArray();
			}
		}

		private void btnClose_Click(object sender, EventArgs e)
		{
			Close();
		}
	}
}
