using UnityEngine;

/// <summary>
/// The page marks under a paged tournament list: how many pages there are and which one shows.
/// </summary>
public class GuiTournamentPaging : MonoBehaviour
{
	public int PagesCount { get; private set; }

	public int CurrentPage { get; private set; }

	public void Init(int pagesCount)
	{
		PagesCount = pagesCount;
		CurrentPage = 0;
	}

	public void SetPage(int page)
	{
		CurrentPage = page;
	}
}
