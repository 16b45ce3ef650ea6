using System.Runtime.InteropServices;
using UnityEngine;

namespace Ovr
{
	internal enum Eye
	{
		Left = 0,
		Right = 1,
		/// <summary>
		/// Count equals the number of eyes, usable as an array length.
		/// </summary>
		Count = 2,
	}

	internal enum TrackingCaps
	{
		/// <summary>
		/// Bit values, combined with bitwise OR.
		/// </summary>
		Orientation			= 0x0010,
		MagYawCorrection	= 0x0020,
		Position			= 0x0040,
		Idle				= 0x0100,
	};

	internal enum HmdCaps
	{
		/// <summary>
		/// Bit flags, combined with bitwise OR.
		/// </summary>
		Present					= 0x0001,	// This HMD exists (as opposed to being unplugged).
		Available				= 0x0002,	// HMD and is sensor is available for use
											// (it is not already in use by <OTHER> application)
		Captured				= 0x0004,	// HMD is currently captured by some application
		ExtendDesktop			= 0x0008,	// Using OS windowing system (e.g. windows 8): extended desktop
		DebugDevice				= 0x0010,	// HMD debug device isn't if form factor, but provide sensor and debug interface
		NoMirrorToWindow		= 0x2000,	// HMD output will not be shown in the regular application window/
		DisplayOff				= 0x0040,	// Turns off the Oculus HMD screen and output.
		LowPersistence			= 0x0080,	// Supports and uses the Low Persistence mode.
		DynamicPrediction		= 0x0200,	// Adjust prediction dynamically based on internally measured latency.
		NoVSync					= 0x1000,	// Support rendering without VSync for debugging.

		/// <summary>
		/// Equals NoMirrorToWindow, NoVSync, DynamicPrediction, LowPersistence and DisplayOff
		/// combined; a new writable flag must be added here too.
		/// </summary>
		WritableMask			= 0x32C0,
		/// <summary>
		/// Same as WritableMask without NoVSync.
		/// </summary>
		ServiceMask				= 0x22C0,
	}

	internal enum HmdType
	{
		/// <summary>
		/// Values are not contiguous; keep the explicit numbers when adding types.
		/// </summary>
		None 				= 0,
		DK1  				= 3,
		DKHD 				= 4,
		DK2  				= 6,
		BlackStar  			= 7,
		CB  				= 8,
		Other				= 9,
	}

	internal enum RenderAPIType
	{
		None		= 0,
		OpenGL		= 1,	// Deprecated. Use for Unity 4.x only.
		Android_GLES = 2,	// OpenGL ES (for Android)
		D3D9		= 3,
		D3D10		= 4,
		D3D11		= 5,
		/// <summary>
		/// Count follows D3D11, so it is 6 and stays last.
		/// </summary>
		Count
	}

	internal enum DistortionCaps
	{
		/// <summary>
		/// Bit flags; 0x04 is unused, so keep the explicit values.
		/// </summary>
		Chromatic			= 0x01,	// Supports chromatic aberration correction.
		TimeWarp			= 0x02,	// Supports timewarp.
		Vignette			= 0x08,	// Supports vignetting around the edges of the view.
		NoRestore			= 0x10,	// Do not save and restore the graphics state when rendering distortion.
		FlipInput			= 0x20,	// Flip the vertical texture coordinate of input images.
		SRGB				= 0x40,	// Assume input images are in SRGB gamma-corrected color space.
		Overdrive			= 0x80,	// Overdrive brightness transitions to reduce artifacts on DK2+ displays
		HqDistortion		= 0x100,// High-quality sampling of distortion buffer for anti-aliasing
		LinuxDevFullscreen	= 0x200,// Indicates window is fullscreen on a device when set. An example of a device is DK2.
		ComputeShader		= 0x400,// Using compute shader (field is out only).
		ProfileNoTimewarpSpinWaits	= 0x10000, // Use when profiling with timewarp to remove false positives
	}

	internal enum StatusBits
	{
		/// <summary>
		/// Bits combine; test each one with a bitwise AND.
		/// </summary>
		OrientationTracked	= 0x0001,	// Orientation is currently tracked (connected and in use).
		PositionTracked		= 0x0002,	// Position is currently tracked (false if out of range).
		CameraPoseTracked	= 0x0004,	// Camera pose is currently tracked.
		PositionConnected	= 0x0020,	// Position tracking hardware is connected.
		HmdConnected		= 0x0080,	// HMD Display is available and connected.
	}

	/// <summary>
	/// Explicit offsets fix the field positions in memory.
	/// </summary>
	[StructLayout(LayoutKind.Explicit)]
	internal struct Recti
	{
		[FieldOffset(0)]
		public Vector2i Pos;

		/// <summary>
		/// Offset 8 assumes Pos takes exactly 8 bytes; change both together.
		/// </summary>
		[FieldOffset(8)]
		public Sizei Size;
	}
}
