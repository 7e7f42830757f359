/// <summary>
/// The menu font sizes, in pixels of the 960 x 640 design screen.
/// </summary>
public enum FontSize
{
	Pt18 = 18,
	Pt24 = 24,
	Pt30 = 30,
	Pt36 = 36
}
