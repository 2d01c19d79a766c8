/*
 * Wraps a DirectX Video in a user control that plays a clip inside its own window. Open disposes
 * any earlier Video, loads the file, makes this control the render owner and records whether the
 * clip should rewind at its end. Play shows the control and starts playback, and Stop hides it.
 * Paused and Playing report false until Open has created a player.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.DirectX.AudioVideoPlayback;


namespace AsyncDirectXTreeView
{
	[Serializable]
	public class AviPlayerEx : UserControl, IDisposable
	{
		#region Set-Get

		public AviPlayerEx()
		{
			InitializeComponent();
		}

		#endregion

		#region Events

		~AviPlayerEx()
		{
			Dispose(false);
		}

		// access -------------------------------------
		[Browsable(false)]
		[Localizable(false)]
		public bool Continous
		{
			get { return mfContinous; }
			// Changing this after Open affects Ending only when Open already subscribed it, and
			// Open subscribes it only for a continuous open.
			set { mfContinous        = value; }
		}

		[Browsable(false)]
		[Localizable(false)]
		public string FileName
		{
			get { return msFileName; }
			set { msFileName        = value; }
		}

		[Localizable(false)]
		[Browsable(false)]
		public bool Paused
		{
			get 
			{
				if (mdxAviPlayer != null)
				   return mdxAviPlayer.Paused;

				return false;
			}
		}

		[Localizable(false)]
		[Browsable(false)]
		public bool Playing
		{
			get 
			{
				if (mdxAviPlayer != null)
					return mdxAviPlayer.Playing;

				return false;
			}
		}

		// helpers ------------------------------------
		private void Ending(object sender, EventArgs e)
		{
			// Rewinds to position 0 when the clip ends. Only a continuous Open attaches this
			// handler, and it still checks the flag in case the flag was cleared later.
			if (mfContinous)
				mdxAviPlayer.CurrentPosition = 0;
		}

		// dispose ------------------------------------
		protected override void Dispose(bool disposing)
		{
			// A finalizer call passes false, so the player and components are left alone and only
			// the base control cleanup runs.
			if (disposing)
			{
				// direct x
				if (mdxAviPlayer != null)
					mdxAviPlayer.Dispose();

				// managed resources
				if (components  != null)
					components.Dispose();
			}

			base.Dispose(disposing);
		}

		// player -------------------------------------
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		#endregion


		#region Designer generated code

		/// <summary>
		/// Initializes the component.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// AviPlayerEx
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "AviPlayerEx";
			this.Size = new System.Drawing.Size(77, 63);
			this.ResumeLayout(false);

		}
		#endregion

		// member declaration --------------------------
		private Video mdxAviPlayer = null;

		private System.ComponentModel.IContainer components = null;

		private bool mfContinous = false;

		private string msFileName = string.Empty;

		#region Public methods

		// open / close methods -----------------------
		public void Open(string fileName, bool continous)
		{
			// Passes the control's current Size, because the other overload reassigns Size from
			// this argument.
			Open(fileName, Size, continous);
		}

		public void Open(string fileName, Size size, bool continous)
		{
			// dispose player
			if (mdxAviPlayer != null)
				mdxAviPlayer.Dispose();

			// instatiate player
			mdxAviPlayer = new Video(fileName);

			if (continous)
				mdxAviPlayer.Ending += Ending;

			// set owner
			mdxAviPlayer.Owner = this;

			// set sizes
			Size = size;

			mfContinous = continous;
		}

		// primitive methods --------------------------
		public void Pause()
		{
			if (mdxAviPlayer != null)
				mdxAviPlayer.Pause();
		}

		public void Play()
		{
			if (mdxAviPlayer != null)
			{
				Visible = true;
				mdxAviPlayer.Play();
			}
		}

		public void Stop()
		{
			if (mdxAviPlayer != null)
			{
				Visible = false;
				mdxAviPlayer.Stop();
			}
		}

		#endregion
	}
}
