using System.Windows;
using System.Windows.Input;

namespace Tallenex.CommonInterfaces.UI
{
	public static class WindowExtensions
	{
		/// <summary>
		/// Puts the window's top left corner at the mouse pointer.
		/// </summary>
		public static void SetFormLocationByMouse(this Window window)
		{
			var position = window.PointToScreen(Mouse.GetPosition(window));
			var target = PresentationSource.FromVisual(window)?.CompositionTarget;
			if (target != null) position = target.TransformFromDevice.Transform(position);
			window.Left = position.X;
			window.Top = position.Y;
		}
	}
}
