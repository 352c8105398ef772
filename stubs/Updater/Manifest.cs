// Stands in for the manifests of the Updater Application Block (Microsoft.ApplicationBlocks.Updater):
// Xsd.Manifest is a manifest file as it lies in the updates folder, Manifest the update it offers.
//
//   <manifest manifestId="tourclient-2">
//     <files base="tourclient-2"><file source="TourClient.exe" /></files>
//   </manifest>
//
// The files' base folder is taken beside the manifest file when it is not a full path.
using System;
using System.Xml.Serialization;

namespace Microsoft.ApplicationBlocks.Updater.Xsd
{
	[XmlRoot("manifest")]
	public class Manifest
	{
		[XmlAttribute("manifestId")]
		public string ManifestId = "";

		[XmlElement("files")]
		public ManifestFiles Files = new ManifestFiles();
	}

	public class ManifestFiles
	{
		[XmlAttribute("base")]
		public string Base = "";

		[XmlElement("file")]
		public ManifestFile[] Files = new ManifestFile[0];
	}

	public class ManifestFile
	{
		[XmlAttribute("source")]
		public string Source = "";
	}
}

namespace Microsoft.ApplicationBlocks.Updater
{
	public class Manifest
	{
		private Xsd.Manifest _file;
		private string _sourceFolder;

		internal Manifest(Xsd.Manifest file, string sourceFolder)
		{
			_file = file;
			_sourceFolder = sourceFolder;
		}

		internal string ManifestId { get { return _file.ManifestId; } }

		/// <summary>Set to take this update when the updater downloads and activates.</summary>
		public bool Apply { get; set; }

		internal Xsd.ManifestFile[] Files { get { return _file.Files.Files; } }
		internal string SourceFolder { get { return _sourceFolder; } }
		internal bool Downloaded { get; set; }
	}
}
