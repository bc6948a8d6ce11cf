/*
 * Declares Windows interop for the Desktop Window Manager and themed non-client drawing: extending
 * the frame into the client area, asking whether composition is on, and setting window theme
 * attributes.
 */
using System;
using System.Runtime.InteropServices;
namespace SELDALIX.SSP
{
	public class DWM
	{
		public struct MARGINS
		{
			public int Left;
			public int Right;
			public int Top;
			public int Bottom;
		}
        public enum WindowThemeAttributeType : int
		{
			WTA_NONCLIENT = 1,
		}

		/// <summary>
		/// Each flag is a distinct bit, OR'ed into WTA_OPTIONS.Flags, with Mask naming which bits
		/// take effect.
		/// </summary>
		public static uint WTNCA_NODRAWCAPTION = 0x00000001;
		public static uint WTNCA_NODRAWICON = 0x00000002;
		public static uint WTNCA_NOSYSMENU = 0x00000004;
		public static uint WTNCA_NOMIRRORHELP = 0x00000008;
		public struct WTA_OPTIONS
		{
			public uint Flags;
			public uint Mask;
		}

		[DllImport("dwmapi.dll", PreserveSig = false)]
		public static extern void DwmExtendFrameIntoClientArea(IntPtr hWnd,
			ref MARGINS Margins);

		[DllImport("dwmapi.dll", PreserveSig = false)]
		public static extern Boolean DwmIsCompositionEnabled();

		/// <summary>
		/// size is the byte size of WTA_OPTIONS: two uints, so 8.
		/// </summary>
		[DllImport("UxTheme.dll")]
		public static extern int SetWindowThemeAttribute(IntPtr hWnd,
			WindowThemeAttributeType wtype,
			ref WTA_OPTIONS attributes,
			uint size);
	}
}
