// Stand-in for the game's data tables on the CDN: Resources/Data/<Type>.json read for the servers, and zipped as /data/data.z for the client.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using ICSharpCode.SharpZipLib.Zip;
using Newtonsoft.Json.Linq;

namespace StandIn.Server
{
	public class GameData
	{
		readonly Dictionary<string, JArray> _tables = new Dictionary<string, JArray>();

		public byte[] Zip { get; private set; }
		public string Checksum { get; private set; }

		public GameData(string folder)
		{
			MemoryStream memory = new MemoryStream();
			using (ZipOutputStream zip = new ZipOutputStream(memory))
			{
				zip.IsStreamOwner = false;
				string[] files = Directory.GetFiles(folder, "*.json");
				Array.Sort(files, StringComparer.Ordinal);
				foreach (string file in files)
				{
					byte[] bytes = File.ReadAllBytes(file);
					_tables[Path.GetFileNameWithoutExtension(file)] = (JArray)JObject.Parse(File.ReadAllText(file))["data"];

					// LocalDataManager looks each table up as a root entry "<Type>.json".
					ZipEntry entry = new ZipEntry(Path.GetFileName(file));
					entry.DateTime = File.GetLastWriteTime(file);
					entry.Size = bytes.Length;
					zip.PutNextEntry(entry);
					zip.Write(bytes, 0, bytes.Length);
					zip.CloseEntry();
				}
			}
			Zip = memory.ToArray();
			Checksum = Convert.ToHexString(MD5.HashData(Zip)).ToLowerInvariant();
		}

		public JArray Rows(string type)
		{
			JArray rows;
			return _tables.TryGetValue(type, out rows) ? rows : new JArray();
		}

		public JObject Row(string type, string column, int value)
		{
			foreach (JObject row in Rows(type))
			{
				if ((int)row[column] == value)
				{
					return row;
				}
			}
			return null;
		}
	}
}
