// Stand-in for the Unity engine (not available here): UnityEngine.GUISkin, the set of GUIStyles GUI controls use by default.
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUISkin : Object
	{
		public GUISkin()
		{
			label = MakeStyle("label", TextAnchor.UpperLeft, true, new RectOffset(2, 2, 1, 2));
			button = MakeStyle("button", TextAnchor.MiddleCenter, false, new RectOffset(6, 6, 3, 3));
			box = MakeStyle("box", TextAnchor.UpperCenter, true, new RectOffset(4, 4, 4, 4));
			textField = MakeStyle("textfield", TextAnchor.UpperLeft, false, new RectOffset(3, 3, 3, 3));
			textArea = MakeStyle("textarea", TextAnchor.UpperLeft, true, new RectOffset(3, 3, 3, 3));
			toggle = MakeStyle("toggle", TextAnchor.UpperLeft, false, new RectOffset(15, 0, 3, 0));
			window = MakeStyle("window", TextAnchor.UpperCenter, false, new RectOffset(8, 8, 18, 8));
			horizontalSlider = MakeStyle("horizontalslider", TextAnchor.UpperLeft, false, new RectOffset());
			horizontalSliderThumb = MakeStyle("horizontalsliderthumb", TextAnchor.UpperLeft, false, new RectOffset());
			verticalSlider = MakeStyle("verticalslider", TextAnchor.UpperLeft, false, new RectOffset());
			verticalSliderThumb = MakeStyle("verticalsliderthumb", TextAnchor.UpperLeft, false, new RectOffset());
			horizontalScrollbar = MakeStyle("horizontalscrollbar", TextAnchor.UpperLeft, false, new RectOffset());
			horizontalScrollbarThumb = MakeStyle("horizontalscrollbarthumb", TextAnchor.UpperLeft, false, new RectOffset());
			horizontalScrollbarLeftButton = MakeStyle("horizontalscrollbarleftbutton", TextAnchor.UpperLeft, false, new RectOffset());
			horizontalScrollbarRightButton = MakeStyle("horizontalscrollbarrightbutton", TextAnchor.UpperLeft, false, new RectOffset());
			verticalScrollbar = MakeStyle("verticalscrollbar", TextAnchor.UpperLeft, false, new RectOffset());
			verticalScrollbarThumb = MakeStyle("verticalscrollbarthumb", TextAnchor.UpperLeft, false, new RectOffset());
			verticalScrollbarUpButton = MakeStyle("verticalscrollbarupbutton", TextAnchor.UpperLeft, false, new RectOffset());
			verticalScrollbarDownButton = MakeStyle("verticalscrollbardownbutton", TextAnchor.UpperLeft, false, new RectOffset());
			scrollView = MakeStyle("scrollview", TextAnchor.UpperLeft, false, new RectOffset());
			customStyles = new GUIStyle[0];
		}

		public Font font { get; set; }

		public GUIStyle label { get; set; }

		public GUIStyle button { get; set; }

		public GUIStyle box { get; set; }

		public GUIStyle textField { get; set; }

		public GUIStyle textArea { get; set; }

		public GUIStyle toggle { get; set; }

		public GUIStyle window { get; set; }

		public GUIStyle horizontalSlider { get; set; }

		public GUIStyle horizontalSliderThumb { get; set; }

		public GUIStyle verticalSlider { get; set; }

		public GUIStyle verticalSliderThumb { get; set; }

		public GUIStyle horizontalScrollbar { get; set; }

		public GUIStyle horizontalScrollbarThumb { get; set; }

		public GUIStyle horizontalScrollbarLeftButton { get; set; }

		public GUIStyle horizontalScrollbarRightButton { get; set; }

		public GUIStyle verticalScrollbar { get; set; }

		public GUIStyle verticalScrollbarThumb { get; set; }

		public GUIStyle verticalScrollbarUpButton { get; set; }

		public GUIStyle verticalScrollbarDownButton { get; set; }

		public GUIStyle scrollView { get; set; }

		public GUIStyle[] customStyles { get; set; }

		// The style of that name (case ignored), from the built-in ones and customStyles; a blank style if there is none.
		public GUIStyle GetStyle(string styleName)
		{
			GUIStyle style = FindStyle(styleName);
			if (style == null)
			{
				Debug.LogWarning("Unable to find style '" + styleName + "' in skin '" + name + "'");
				return GUIStyle.none;
			}
			return style;
		}

		public GUIStyle FindStyle(string styleName)
		{
			if (styleName == null)
			{
				return null;
			}
			List<GUIStyle> all = new List<GUIStyle>();
			all.Add(label);
			all.Add(button);
			all.Add(box);
			all.Add(textField);
			all.Add(textArea);
			all.Add(toggle);
			all.Add(window);
			all.Add(horizontalSlider);
			all.Add(horizontalSliderThumb);
			all.Add(verticalSlider);
			all.Add(verticalSliderThumb);
			all.Add(horizontalScrollbar);
			all.Add(horizontalScrollbarThumb);
			all.Add(horizontalScrollbarLeftButton);
			all.Add(horizontalScrollbarRightButton);
			all.Add(verticalScrollbar);
			all.Add(verticalScrollbarThumb);
			all.Add(verticalScrollbarUpButton);
			all.Add(verticalScrollbarDownButton);
			all.Add(scrollView);
			if (customStyles != null)
			{
				all.AddRange(customStyles);
			}
			for (int i = 0; i < all.Count; i++)
			{
				if (all[i] != null && string.Equals(all[i].name, styleName, System.StringComparison.OrdinalIgnoreCase))
				{
					return all[i];
				}
			}
			return null;
		}

		private static GUIStyle MakeStyle(string styleName, TextAnchor alignment, bool wordWrap, RectOffset padding)
		{
			GUIStyle style = new GUIStyle();
			style.name = styleName;
			style.alignment = alignment;
			style.wordWrap = wordWrap;
			style.padding = padding;
			style.normal.textColor = Color.white;
			return style;
		}
	}
}
