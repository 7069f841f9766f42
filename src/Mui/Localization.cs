using System.Resources;

namespace Tallenex.Bimaxon.Mui
{
	public static class Localization
	{
		private static readonly ResourceManager Strings =
			new ResourceManager("Tallenex.Bimaxon.UI.Mui.Strings", typeof(Localization).Assembly);

		/// <summary>
		/// The text for the key from Strings.resx, or the key itself when it is missing.
		/// </summary>
		public static string GetString(string key)
		{
			return Strings.GetString(key) ?? key;
		}
	}
}
