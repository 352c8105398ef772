// Stands in for the Updater Application Block's manager (Microsoft.ApplicationBlocks.Updater): the
// update server is a folder of manifest files, named by the setting UpdateManifestsPath (taken
// beside the program when relative). Download copies an update's files into a folder under the
// temp folder; Activate puts them beside the program and records the manifest as applied in
// AppliedManifests.txt there, so it is not offered again.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Xml.Serialization;

namespace Microsoft.ApplicationBlocks.Updater
{
	public class ApplicationUpdaterManager
	{
		private string _manifestsPath;
		private string _appFolder;

		public event DownloadStartedEventHandler DownloadStarted;
		public event DownloadProgressEventHandler DownloadProgress;
		public event DownloadCompletedEventHandler DownloadCompleted;
		public event DownloadErrorEventHandler DownloadError;
		public event ActivationInitializingEventHandler ActivationInitializing;
		public event ActivationStartedEventHandler ActivationStarted;
		public event ActivationInitializationAbortedEventHandler ActivationInitializationAborted;
		public event ActivationErrorEventHandler ActivationError;
		public event ActivationCompletedEventHandler ActivationCompleted;

		private ApplicationUpdaterManager()
		{
			_appFolder = AppDomain.CurrentDomain.BaseDirectory;
			string setting = ConfigurationSettings.AppSettings["UpdateManifestsPath"];
			if (setting != null && setting.Trim().Length > 0)
				_manifestsPath = Path.Combine(_appFolder, setting.Replace('\\', Path.DirectorySeparatorChar));
		}

		public static ApplicationUpdaterManager GetUpdater()
		{
			return new ApplicationUpdaterManager();
		}

		private string AppliedList { get { return Path.Combine(_appFolder, "AppliedManifests.txt"); } }

		/// <summary>The manifests in the updates folder that have not been applied yet.</summary>
		public Manifest[] CheckForUpdates()
		{
			List<Manifest> found = new List<Manifest>();
			if (_manifestsPath == null || !Directory.Exists(_manifestsPath))
				return found.ToArray();
			List<string> applied = new List<string>();
			if (File.Exists(AppliedList))
				applied.AddRange(File.ReadAllLines(AppliedList));
			XmlSerializer serializer = new XmlSerializer(typeof(Xsd.Manifest));
			string[] files = Directory.GetFiles(_manifestsPath, "*.xml");
			Array.Sort(files);
			foreach (string file in files)
			{
				Xsd.Manifest content;
				using (StreamReader reader = new StreamReader(file))
					content = (Xsd.Manifest)serializer.Deserialize(reader);
				if (applied.Contains(content.ManifestId))
					continue;
				found.Add(new Manifest(content, Path.Combine(_manifestsPath, content.Files.Base)));
			}
			return found.ToArray();
		}

		private static string DownloadFolder(Manifest manifest)
		{
			return Path.Combine(Path.Combine(Path.GetTempPath(), "updates"), manifest.ManifestId);
		}

		/// <summary>Copies the files of each manifest marked Apply into its download folder, with
		/// no deadline (the program passes TimeSpan.MaxValue).</summary>
		public void Download(Manifest[] manifests, TimeSpan maxWaitTime)
		{
			foreach (Manifest manifest in manifests)
			{
				if (!manifest.Apply)
					continue;
				try
				{
					if (DownloadStarted != null)
						DownloadStarted(this, new DownloadStartedEventArgs());
					string folder = DownloadFolder(manifest);
					Directory.CreateDirectory(folder);
					for (int i = 0; i < manifest.Files.Length; i++)
					{
						string source = Path.Combine(manifest.SourceFolder, manifest.Files[i].Source);
						File.Copy(source, Path.Combine(folder, Path.GetFileName(source)), true);
						if (DownloadProgress != null)
							DownloadProgress(this, new DownloadProgressEventArgs());
					}
					manifest.Downloaded = true;
					if (DownloadCompleted != null)
						DownloadCompleted(this, new ManifestEventArgs());
				}
				catch (Exception)
				{
					if (DownloadError != null)
						DownloadError(this, new ManifestErrorEventArgs());
				}
			}
		}

		/// <summary>Puts the downloaded files of each manifest marked Apply beside the program. A
		/// manifest not downloaded is not activated (ActivationInitializationAborted).</summary>
		public void Activate(Manifest[] manifests)
		{
			foreach (Manifest manifest in manifests)
			{
				if (!manifest.Apply)
					continue;
				if (ActivationInitializing != null)
					ActivationInitializing(this, new ManifestEventArgs());
				if (!manifest.Downloaded)
				{
					if (ActivationInitializationAborted != null)
						ActivationInitializationAborted(this, new ManifestEventArgs());
					continue;
				}
				try
				{
					if (ActivationStarted != null)
						ActivationStarted(this, new ManifestEventArgs());
					foreach (Xsd.ManifestFile file in manifest.Files)
					{
						string name = Path.GetFileName(file.Source);
						string target = Path.Combine(_appFolder, name);
						// A running program keeps the file it loaded; the new one takes its place.
						if (File.Exists(target))
							File.Delete(target);
						File.Copy(Path.Combine(DownloadFolder(manifest), name), target);
					}
					File.AppendAllText(AppliedList, manifest.ManifestId + Environment.NewLine);
					if (ActivationCompleted != null)
						ActivationCompleted(this, new ActivationCompleteEventArgs());
				}
				catch (Exception)
				{
					if (ActivationError != null)
						ActivationError(this, new ManifestErrorEventArgs());
				}
			}
		}
	}
}
