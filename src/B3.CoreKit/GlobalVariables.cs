/*
 * Exposes a settable process-wide flag for Windows NT version 6 or later.
 */
using System;

namespace B3.CoreKit {
	public static class GlobalVariables {
		public static bool IsWindowsVistaOrUp = Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version.Major >= 6;
	}
}
