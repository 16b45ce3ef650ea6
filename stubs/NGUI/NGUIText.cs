// Stand-in for the NGUI UI plug-in: NGUIText, only its Alignment enum (a label's horizontal alignment).
public static class NGUIText
{
	public enum Alignment
	{
		Automatic,
		Left,
		Center,
		Right,
	}
}
