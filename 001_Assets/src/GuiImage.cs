using Irrelevant.Assets.Scripts.GUI.Elements;
using UnityEngine;

/// <summary>
/// A picture of the in-game HUD (a GUITexture on a child object), made by
/// GuiManager.InitGuiElement. It is placed by its centre: relative to a screen point
/// (SetElementPosition, as GuiElementInitParameters describes) or at a screen position
/// (SetAbsolutePosition), and sized by its design size times the scale given.
/// </summary>
public class GuiImage : UnityBehaviour
{
	private GUITexture image;
	private Vector2 designSize;
	private bool visible = true;

	/// <summary>
	/// Whether the element is shown.
	/// </summary>
	public virtual bool Visible
	{
		get { return visible; }
		set
		{
			visible = value;
			image.enabled = value;
		}
	}

	/// <summary>
	/// The size in design pixels (before scaling).
	/// </summary>
	protected Vector2 DesignSize
	{
		get { return designSize; }
	}

	/// <summary>
	/// Sets the element up from the parameters, placed as they say at the given scale.
	/// </summary>
	public virtual void Init(GuiElementInitParameters parameters, float scale)
	{
		// The picture is a child object sized by its pixel inset alone (scale 0), so the element's
		// own object keeps a plain transform for the objects below it.
		var pictureObject = new GameObject(gameObject.name + " picture");
		pictureObject.transform.parent = Transform;
		pictureObject.transform.localScale = Vector3.zero;
		image = pictureObject.AddComponent<GUITexture>();
		if (!string.IsNullOrEmpty(parameters.TexturePath))
		{
			image.texture = (Texture)Resources.Load(parameters.TexturePath, typeof(Texture2D));
		}
		image.color = parameters.TextuteColor;

		float width = parameters.Width;
		float height = parameters.Height;
		if (image.texture != null)
		{
			if (width <= 0)
			{
				width = image.texture.width;
			}
			if (height <= 0)
			{
				height = image.texture.height;
			}
		}
		designSize = new Vector2(width, height);
		SetElementPosition(parameters.Position, parameters.Align, scale);
	}

	/// <summary>
	/// Centres the element Position design pixels (times scale) away from the screen point Align
	/// (screen fractions, y up), at its design size times scale.
	/// </summary>
	public virtual void SetElementPosition(Vector2 position, Vector2 align, float scale)
	{
		image.transform.position = new Vector3(align.x, align.y, 0f);
		SetInset(position * scale, scale);
	}

	/// <summary>
	/// Centres the element on a screen position in pixels (y up, as Camera.WorldToScreenPoint
	/// gives), at its design size times scale.
	/// </summary>
	public void SetAbsolutePosition(Vector3 screenPosition, float scale)
	{
		image.transform.position = Vector3.zero;
		SetInset(new Vector2(screenPosition.x, screenPosition.y), scale);
	}

	public void SetTexture(Texture2D texture)
	{
		image.texture = texture;
	}

	public void SetTextureColor(Color color)
	{
		image.color = color;
	}

	/// <summary>
	/// The picture's area on the screen in pixels (y up) relative to its screen point, as a
	/// GUITexture's pixel inset; moving it moves the picture (a tutorial hint moved by its own size,
	/// say) until the element is placed again.
	/// </summary>
	public Rect PixelInset
	{
		get { return image.pixelInset; }
		set { image.pixelInset = value; }
	}

	/// <summary>
	/// The picture, for a subclass that draws less than the whole picture.
	/// </summary>
	protected GUITexture Image
	{
		get { return image; }
	}

	/// <summary>
	/// The picture goes with the element, also when only the element (the component) is destroyed.
	/// </summary>
	protected virtual void OnDestroy()
	{
		if (image != null)
		{
			Destroy(image.gameObject);
		}
	}

	/// <summary>
	/// Puts the picture's centre at the offset (pixels) from the element's screen point, sized by
	/// the scale.
	/// </summary>
	protected virtual void SetInset(Vector2 centre, float scale)
	{
		float width = designSize.x * scale;
		float height = designSize.y * scale;
		image.pixelInset = new Rect(centre.x - width / 2f, centre.y - height / 2f, width, height);
	}
}
