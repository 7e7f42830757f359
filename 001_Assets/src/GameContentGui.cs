using UnityEngine;

/// <summary>
/// The script of GameContent's GUI object: while that object is active (the in-game pause, the
/// round results, the calibration), it draws them through GameContent.DoGui.
/// </summary>
public class GameContentGui : MonoBehaviour
{
	protected void OnGUI()
	{
		if (GameContent.Instance != null)
		{
			GameContent.Instance.DoGui();
		}
	}
}
