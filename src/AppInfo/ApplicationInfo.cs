namespace Tallenex.AppInfo
{
	public static class ApplicationInfo
	{
		public static VendorInfoManager VendorInfoManager { get; } = new VendorInfoManager();
	}

	public class VendorInfoManager
	{
		/// <summary>
		/// Set by the host; "ZALTEZA" gives the login window its icon.
		/// </summary>
		public string SelectedTheme { get; set; }
	}
}
