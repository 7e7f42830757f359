// Stand-in for NGUI (not available here): a texture element; it holds its texture.
using UnityEngine;

public class UITexture : UIWidget
{
	public Texture mainTexture { get; set; }

	/// <summary>
	/// Sizes the element to its texture's pixels: the transform's scale becomes (width, height, 1).
	/// </summary>
	public void MakePixelPerfect()
	{
		if (mainTexture != null)
		{
			cachedTransform.localScale = new Vector3(mainTexture.width, mainTexture.height, 1f);
		}
	}
}
