// Stand-in for NGUI (not available here): an atlas picture element; it holds the name of its sprite.
public class UISprite : UIWidget
{
	public string spriteName { get; set; }
}
