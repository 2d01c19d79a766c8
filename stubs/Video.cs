// Stand-in for Managed DirectX's Microsoft.DirectX.AudioVideoPlayback.Video, a video renderer that
// Linux does not have. It draws nothing: it opens the file, keeps the state that Play, Pause and
// Stop set, and holds only the members AviPlayerEx calls.
using System;
using System.IO;
using System.Windows.Forms;


namespace Microsoft.DirectX.AudioVideoPlayback
{
	public class Video : IDisposable
	{
		#region Set-Get

		public Video(string fileName)
		{
			// The real player cannot open a file that is not there.
			if (!File.Exists(fileName))
				throw new FileNotFoundException("The video file was not found.", fileName);
		}

		#endregion

		#region Events

		public event EventHandler Ending;

		// access -------------------------------------
		public Control Owner { get; set; }

		public double CurrentPosition { get; set; }

		public bool Playing
		{
			get { return mfPlaying; }
		}

		public bool Paused
		{
			get { return mfPaused; }
		}

		public void Dispose()
		{
			Stop();
		}

		#endregion

		// member declarations -------------------------
		private bool mfPlaying = false;
		private bool mfPaused  = false;

		#region Public methods

		public void Play()
		{
			mfPlaying = true;
			mfPaused  = false;
		}

		public void Pause()
		{
			mfPlaying = false;
			mfPaused  = true;
		}

		public void Stop()
		{
			mfPlaying = false;
			mfPaused  = false;
			CurrentPosition = 0;
		}

		#endregion
	}
}
