using System;
using System.IO;
using System.Text.Json;

namespace Tallenex.Bimaxon.Models.DTO
{
	/// <summary>
	/// The credentials the login dialog remembers, in one JSON file.
	/// </summary>
	public class Creds
	{
		public static string FilePath { get; set; } = Path.Combine(
			Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Tallenex", "Bimaxon", "creds.json");

		public string Eml { get; set; }
		public string Ky { get; set; }

		/// <summary>
		/// Null when none are saved.
		/// </summary>
		public static Creds GetCreds()
		{
			return File.Exists(FilePath) ? JsonSerializer.Deserialize<Creds>(File.ReadAllText(FilePath)) : null;
		}

		public static void Save(string email, string password)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
			File.WriteAllText(FilePath, JsonSerializer.Serialize(new Creds { Eml = email, Ky = password }));
		}

		public static void Delete()
		{
			if (File.Exists(FilePath)) File.Delete(FilePath);
		}
	}
}
