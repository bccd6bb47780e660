/*
 * Loads an RDCP600 dataset folder and converts the collected blocks into realtime Device records.
 * It reads the config file and data description file first, then the data files, following link
 * files into further folders. Building the config needs the description file and a deployment
 * time, and conversion needs all three parts, so ReadFromRdcp600DataFolder must run before either
 * conversion method.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DALRIZO.Realtime.RTOutSchema;

namespace DALRIZO.Realtime.ClientInterface.FormatConversion.Rdcp600
{
	[CLSCompliant(false)]
	public class Rdcp600BinaryDataset
	{
		// ReSharper disable InconsistentNaming
		private const string DataDescriptionFileName = "DataDescriptionFile.dsu2";
		private const string LinkFileName = "DataSetLink.lnk";
		private const string ConfigFileName = "RDCPConfig.cfg";
		// ReSharper restore InconsistentNaming

		public ConfigFile ConfigFile { get; private set; }

		public DataDescriptionFile DataDescriptionFile { get; private set; }

		public DataFile DataFile { get; private set; }

		/// <summary>
		/// Zero before any folder has been read.
		/// </summary>
		public int NumberOfRecords
		{ 
			get
			{
				return DataFile == null ? 0 : DataFile.DataBlocks.Count;
			}
		}

		public void ReadFromRdcp600DataFolder(string folder)
		{
			if (string.IsNullOrEmpty(folder))
			{
				throw new ArgumentNullException("folder", @"The folder name cannot be null or empty.");
			}

			if (!Directory.Exists(folder))
			{
				throw new ArgumentException("The specified folder does not exist.", "folder");
			}

			// Later paths are built by string concatenation, so the trailing separator is
			// required.
			if (!folder.EndsWith(Path.DirectorySeparatorChar.ToString()))
			{
				folder = folder + Path.DirectorySeparatorChar;
			}

			try
			{
				ConfigFile = new ConfigFile();
				ConfigFile.Read(folder + ConfigFileName);
				DataDescriptionFile = new DataDescriptionFile();
				DataDescriptionFile.Read(folder + DataDescriptionFileName);
				// When the description file has no deployment time, the current UTC time is used
				// instead.
				var depTime = DataDescriptionFile.DeploymentInfoBlock.DeploymentTime.HasValue ? DataDescriptionFile.DeploymentInfoBlock.DeploymentTime.Value : DateTime.UtcNow;
				ConfigFile.GenerateRealTimeConfig(depTime, DataDescriptionFile);
				DataFile = new DataFile();

				var dataFileName = DataDescriptionFile.Header.FirstDataFileName;

				// One DataFile collects blocks from every folder in the chain. A missing data file
				// is skipped without error. The loop ends when there is no link file, when the
				// link gives an empty name, or when the folder has no parent.
				while (!string.IsNullOrEmpty(dataFileName))
				{
					if (Directory.Exists(folder) && File.Exists(folder + dataFileName))
					{
						DataFile.Read(folder, dataFileName, DataDescriptionFile.DeploymentInfoBlock.TimeFormat, DataDescriptionFile.Header.DecimalFormat);
					}
					if (File.Exists(folder + LinkFileName))
					{
						var linkFile = new LinkFile();
						linkFile.Read(folder + LinkFileName, DataDescriptionFile.DeploymentInfoBlock.TimeFormat);
						dataFileName = linkFile.FirstDataFileName;
						var directoryInfo = new DirectoryInfo(folder);
						if (directoryInfo.Parent == null)
						{
							break;
						}
						// The link's relative path is resolved against the parent of the current
						// folder, not against the folder itself.
						folder = Path.Combine(directoryInfo.Parent.FullName, linkFile.RelativePath) + Path.DirectorySeparatorChar;
					}
					else
					{
						dataFileName = null;
					}
				}
				
			}
			catch (Exception ex)
			{
				// Properties assigned before the failure keep their values. The message names the
				// folder reached at the failure, which may be a linked one.
				throw new InvalidOperationException("Reading RDCP600 dataset from folder '" + folder + "' failed. See the InnerException for more details.", ex);
			}
		}

		/// <summary>
		/// Exceptions here propagate as they are, without the completeness check and wrapping done
		/// by the overload below.
		/// </summary>
		public List<Device> ConvertToRealTimeFormat(int recordStartIndex, int recordCount)
		{
			var templateGenerator = new DeviceTemplateGenerator(ConfigFile, DataDescriptionFile);
			return DataFile.ConvertToRealTimeFormat(recordStartIndex, recordCount, templateGenerator); 
		}

		public List<Device> ConvertToRealTimeFormat()
		{
			if (ConfigFile == null || DataDescriptionFile == null || DataFile == null)
			{
				throw new InvalidOperationException("The dataset is incomplete and cannot be converted.");
			}

			try
			{
				var templateGenerator = new DeviceTemplateGenerator(ConfigFile, DataDescriptionFile);
				return DataFile.ConvertToRealTimeFormat(templateGenerator);
			}
			catch (Exception ex)
			{
				throw new InvalidOperationException("Unable to convert the current dataset. See the InnerException for more details.", ex);
			}
		}

	}
}
