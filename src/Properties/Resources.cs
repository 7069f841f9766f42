using System.Drawing;
using System.Resources;

namespace Tallenex.Bimaxon.UI.Properties
{
	/// <summary>
	/// Strongly typed access to Resources.resx, as Visual Studio generates it.
	/// </summary>
	internal static class Resources
	{
		private static ResourceManager resourceMan;

		internal static ResourceManager ResourceManager =>
			resourceMan ??= new ResourceManager("Tallenex.Bimaxon.UI.Properties.Resources", typeof(Resources).Assembly);

		internal static Bitmap InfiniBIM_32x32 => (Bitmap)ResourceManager.GetObject("InfiniBIM_32x32");
	}
}
