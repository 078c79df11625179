// Stand-in for the FreeImage .NET wrapper, handing on to libfreeimage3.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace FreeImageAPI
{
	public enum FIF
	{
		FIF_PBM = 7
	}

	public static class FreeImage
	{
		const string Lib = "libfreeimage.so.3";
		// Handle n is the native pointer at n - 1; handle 0 is a failed load.
		static List<IntPtr> bitmaps = new List<IntPtr>();

		[DllImport(Lib)]
		static extern FIF FreeImage_GetFileType(string filename, int size);

		[DllImport(Lib)]
		static extern IntPtr FreeImage_Load(FIF fif, string filename, int flags);

		[DllImport(Lib)]
		static extern int FreeImage_Save(FIF fif, IntPtr dib, string filename, int flags);

		[DllImport(Lib)]
		static extern void FreeImage_Unload(IntPtr dib);

		static IntPtr Bitmap(uint dib)
		{
			return dib == 0 ? IntPtr.Zero : bitmaps[(int)dib - 1];
		}

		public static FIF GetFileType(string filename, int size)
		{
			// Backslashes become slashes here, unlike FreeImage, which passes the file name on
			// unchanged.
			return FreeImage_GetFileType(filename.Replace('\\', '/'), size);
		}

		public static uint Load(FIF fif, string filename, int flags)
		{
			IntPtr p = FreeImage_Load(fif, filename.Replace('\\', '/'), flags);
			if (p == IntPtr.Zero)
				return 0;
			bitmaps.Add(p);
			return (uint)bitmaps.Count;
		}

		public static bool Save(FIF fif, uint dib, string filename, int flags)
		{
			return FreeImage_Save(fif, Bitmap(dib), filename.Replace('\\', '/'), flags) != 0;
		}

		public static void Unload(uint dib)
		{
			FreeImage_Unload(Bitmap(dib));
		}
	}
}
