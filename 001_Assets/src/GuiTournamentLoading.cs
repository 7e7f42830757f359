using UnityEngine;

/// <summary>
/// The tournament screens' "loading" indicator, shown while a replay is read.
/// </summary>
public class GuiTournamentLoading : MonoBehaviour
{
	private static GuiTournamentLoading instance;

	public static GuiTournamentLoading Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new GameObject("GuiTournamentLoading").AddComponent<GuiTournamentLoading>();
				instance.gameObject.SetActive(false);
			}
			return instance;
		}
	}

	public void Show()
	{
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}
}
