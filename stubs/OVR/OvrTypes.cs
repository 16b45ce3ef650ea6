// Stand-in for the Oculus VR plug-in: the Ovr integer types Vector2i and Sizei that Ovr.Recti holds (two ints each, 8 bytes).
using System.Runtime.InteropServices;

namespace Ovr
{
	[StructLayout(LayoutKind.Sequential)]
	public struct Vector2i
	{
		public int x;
		public int y;
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct Sizei
	{
		public int w;
		public int h;
	}
}
