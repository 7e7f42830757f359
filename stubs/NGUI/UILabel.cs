// Stand-in for NGUI (not available here): a text element; it holds its text (NGUI colour tags included).
public class UILabel : UIWidget
{
	private string labelText = string.Empty;

	public string text
	{
		get { return labelText; }
		set { labelText = value ?? string.Empty; }
	}
}
