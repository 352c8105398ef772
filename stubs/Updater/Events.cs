// Stands in for the events of the Updater Application Block (Microsoft.ApplicationBlocks.Updater):
// their handler types and arguments; the arguments carry nothing, as no handler reads them.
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

	/// <summary>
	/// Carries no manifest in this stub, unlike the Updater Application Block, whose
	/// ManifestEventArgs gives handlers the manifest that the event concerns.
	/// </summary>
	public class ManifestEventArgs : EventArgs
	{
	}

	public class ManifestErrorEventArgs : ManifestEventArgs
	{
	}

	public class DownloadStartedEventArgs : ManifestEventArgs
	{
	}

	public class DownloadProgressEventArgs : ManifestEventArgs
	{
	}

	public class ActivationCompleteEventArgs : ManifestEventArgs
	{
	}
}
