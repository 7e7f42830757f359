using UnityEngine;

namespace Irrelevant.Assets.Scripts.GUI.Elements
{
	/// <summary>
	/// A HUD bar: its picture is drawn from the left edge over the share Slider (0 to 1) of its
	/// length.
	/// </summary>
	public class GuiSlider : GuiImage
	{
		private float slider = 1f;
		private Vector2 lastCentre;
		private float lastScale;

		/// <summary>
		/// How full the bar is, 0 to 1 (beyond 1 is drawn full).
		/// </summary>
		public float Slider
		{
			get { return slider; }
			set
			{
				slider = value;
				SetInset(lastCentre, lastScale);
			}
		}

		protected override void SetInset(Vector2 centre, float scale)
		{
			lastCentre = centre;
			lastScale = scale;
			float width = DesignSize.x * scale;
			float height = DesignSize.y * scale;
			Image.pixelInset = new Rect(centre.x - width / 2f, centre.y - height / 2f, width * Mathf.Clamp01(slider), height);
		}
	}
}
