namespace Irrelevant.Assets.Scripts.GuiMenu
{
	/// <summary>
	/// Layout of the menu windows, in design units of the 960 x 640 screen. The main window is
	/// 720 wide at x 120, y 63; its buttons sit on its bottom edge. The "NotScaleFrom" values are
	/// the anchors RectHelper scales the windows around: the middle of the screen, so the windows
	/// stay centred on any screen.
	/// </summary>
	public static class Consts
	{
		public const int MainWindowWidth = 720;
		public const int MainWindowLeftNotScaleFrom = 480;
		public const int MainWindowTopNotScaleFrom = 320;

		/// <summary>The right button's left edge, from the window's left edge.</summary>
		public const int MainWindowRightButtonLeftOffset = 500;

		/// <summary>The top of the buttons, from the window's top edge.</summary>
		public const int MainWindowRightButtonTopOffset = 505;

		/// <summary>The button left of the right one, from the window's left edge.</summary>
		public const int MainWindowRightLeftButtonLeftOffset = 290;

		/// <summary>
		/// The middle one of three buttons in a row, from the window's left edge. The distance to
		/// the right button is the step between neighbouring top buttons (200).
		/// </summary>
		public const int MainWindowRightLeftCentralButtonLeftOffset = 300;

		/// <summary>The in-game result and statistics tables: 730 wide, centred.</summary>
		public const int MainWindowSmallLeft = 115;
		public const int MainWindowSmallLeftNotScaleFrom = 480;
		public const int MainWindowSmallTopNotScaleFrom = 320;

		public const int StatisticsItemSmallHeight = 70;

		/// <summary>The local player's row: a small row plus the reward line.</summary>
		public const int StatisticsItemBigHeight = 110;

		public const int PilotItemFullHeight = 73;

		/// <summary>How far the frame of a touch-scrolled cell reaches above the cell.</summary>
		public const int CornersTopTouchSliderOffset = 10;
	}
}
