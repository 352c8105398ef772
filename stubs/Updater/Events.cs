// Stands in for the events of the Updater Application Block (Microsoft.ApplicationBlocks.Updater):
// their handler types and arguments.
using System;

namespace Microsoft.ApplicationBlocks.Updater
{
	public delegate void DownloadStartedEventHandler(object sender, DownloadStartedEventArgs e);
	public delegate void DownloadProgressEventHandler(object sender, DownloadProgressEventArgs e);
	public delegate void DownloadCompletedEventHandler(object sender, ManifestEventArgs e);
	public delegate void DownloadErrorEventHandler(object sender, ManifestErrorEventArgs e);
	public delegate void ActivationInitializingEventHandler(object sender, ManifestEventArgs e);
	public delegate void ActivationStartedEventHandler(object sender, ManifestEventArgs e);
	public delegate void ActivationInitializationAbortedEventHandler(object sender, ManifestEventArgs e);
	public delegate void ActivationErrorEventHandler(object sender, ManifestErrorEventArgs e);
	public delegate void ActivationCompletedEventHandler(object sender, ActivationCompleteEventArgs e);

	public class ManifestEventArgs : EventArgs
	{
		private Manifest _manifest;

		public ManifestEventArgs(Manifest manifest)
		{
			_manifest = manifest;
		}

		public Manifest Manifest { get { return _manifest; } }
	}

	public class ManifestErrorEventArgs : ManifestEventArgs
	{
		private Exception _exception;

		public ManifestErrorEventArgs(Manifest manifest, Exception exception) : base(manifest)
		{
			_exception = exception;
		}

		public Exception Exception { get { return _exception; } }
	}

	public class DownloadStartedEventArgs : ManifestEventArgs
	{
		public DownloadStartedEventArgs(Manifest manifest) : base(manifest)
		{
		}
	}

	public class DownloadProgressEventArgs : ManifestEventArgs
	{
		public DownloadProgressEventArgs(Manifest manifest, long bytesTotal, long bytesTransferred) : base(manifest)
		{
			BytesTotal = bytesTotal;
			BytesTransferred = bytesTransferred;
		}

		public long BytesTotal { get; private set; }
		public long BytesTransferred { get; private set; }
	}

	public class ActivationCompleteEventArgs : ManifestEventArgs
	{
		public ActivationCompleteEventArgs(Manifest manifest, bool success) : base(manifest)
		{
			Success = success;
		}

		public bool Success { get; private set; }
	}
}
