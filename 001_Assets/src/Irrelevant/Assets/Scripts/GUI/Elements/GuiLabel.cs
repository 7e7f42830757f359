using UnityEngine;

namespace Irrelevant.Assets.Scripts.GUI.Elements
{
	/// <summary>
	/// A HUD text on an optional background picture. The text (a GUIText on a child object) is
	/// placed on its own (SetLabelPosition), anchored by the parameters' TextAnchor.
	/// </summary>
	public class GuiLabel : GuiImage
	{
		private GUIText label;

		public string Text
		{
			get { return label.text; }
			set { label.text = value ?? string.Empty; }
		}

		public override bool Visible
		{
			get { return base.Visible; }
			set
			{
				base.Visible = value;
				label.enabled = value;
			}
		}

		public override void Init(GuiElementInitParameters parameters, float scale)
		{
			var textObject = new GameObject(gameObject.name + " text");
			textObject.transform.parent = Transform;
			label = textObject.AddComponent<GUIText>();
			label.anchor = parameters.TextAnchor;
			label.alignment = parameters.TextAnchor;
			if (!string.IsNullOrEmpty(parameters.FontPath))
			{
				label.font = (UnityEngine.Font)UnityEngine.Resources.Load(parameters.FontPath, typeof(UnityEngine.Font));
			}
			label.color = parameters.TextColor;
			base.Init(parameters, scale);
			SetLabelPosition(parameters.TextPosition, parameters.Align, scale);
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
			if (label != null)
			{
				Destroy(label.gameObject);
			}
		}

		/// <summary>
		/// Puts the text's anchor point Position design pixels (times scale) away from the screen
		/// point Align (screen fractions, y up).
		/// </summary>
		public void SetLabelPosition(Vector2 position, Vector2 align, float scale)
		{
			label.transform.position = new Vector3(align.x, align.y, 1f);
			label.pixelOffset = position * scale;
		}
	}
}
