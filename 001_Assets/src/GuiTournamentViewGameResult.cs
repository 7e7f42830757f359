/*
 * A Unity panel that shows one tournament game's players or results on horizontally paged grids
 * and lets the user download and replay that game's recorded video. Awake resolves child objects
 * and the cache folder, so it must run before LoadTournamentGame, which fills the grid and picks
 * the download or play button from whether the game's archive is cached. Update refreshes the
 * countdown for unfinished games, starts the player once a read callback has set a flag, and runs
 * the paging and camera code every frame. Download and read completions come back through
 * callbacks that only set labels, buttons or flags.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Assets.Scripts.Localization;
using Assets.Scripts.Utils.GameVideo;
using TournamentUtils.Models;
using UnityEngine;

public class GuiTournamentViewGameResult : MonoBehaviour
{
	/// <summary>
	/// Local position of the results page at the end of the previous frame, used to turn each
	/// frame's horizontal movement into camera rotation.
	/// </summary>
	private Vector3 anchorPosition;
	private Transform anchorResults;
	private Transform buttonDownload;
	private Transform buttonPlay;
	/// <summary>
	/// Stays zero until a game is loaded, which keeps UpdatePaging from snapping or animating pages
	/// before then.
	/// </summary>
	private int countPages;
	private int countVideoFrames;
	private TournamentGame currentGame;
	private int currentPage;
	private bool isDestroy;
	private bool isPagingAnimation;
	private bool isStartVideoPlayer;
	private GuiTournamentPaging pagingResults;
	/// <summary>
	/// Seconds until the countdown labels are refreshed. It starts at zero, so the first Update
	/// after loading refreshes at once.
	/// </summary>
	private float timer;
	private string videoFolderPath;
	/// <summary>
	/// Number of archives ClearOldVideos aims to keep after trimming.
	/// </summary>
	private const int DefaultVideoFiles = 10;
	private const float PageWidth = 700f;
	/// <summary>
	/// Horizontal distance from the current page's position that a released drag must exceed to
	/// move one page.
	/// </summary>
	private const float PagingDelta = 50f;
	private const int MaxVideoFiles = 30;

	public GuiTournamentViewGameResult()
	{
	}

	/// <summary>
	/// Awake must already have run, since this uses the cached folder path, page anchor and paging
	/// control.
	/// </summary>
	public void LoadTournamentGame(TournamentGame game)
	{
		UIGrid gridResults = base.transform.FindChild("Tournament GameResult Page").FindChild("Results Grid").GetComponent<UIGrid>();
		currentGame = game;
		Transform transform = base.transform;
		buttonDownload = transform.FindChild("Button Download");
		buttonDownload.gameObject.SetActive(false);
		buttonDownload.GetComponent<ButtonBehavior>().ButtonClickEvent += OnDownloadButtonClick;
		GuiTournamentLocalizer.LocalizeLabel(buttonDownload.FindChild("Label").GetComponent<UILabel>(), LocalizationKey.DownloadVideo);
		buttonPlay = transform.FindChild("Button Play");
		buttonPlay.GetComponent<ButtonBehavior>().ButtonClickEvent += OnPlayButtonClick;
		GuiTournamentLocalizer.LocalizeLabel(buttonPlay.FindChild("Label").GetComponent<UILabel>(), LocalizationKey.PlayVideo);
		// Both buttons start hidden, and at most one is shown again below: play when the archive
		// is already on disk, download otherwise.
		ShowButton(buttonDownload, false);
		ShowButton(buttonPlay, false);
		if (game.Status == TournamentGameStatus.Finished)
		{
			LoadFinishedGame(game, gridResults);
			ShowButton(FileWrapper.Exists(Path.Combine(videoFolderPath, game.Id + ".zip")) ? buttonPlay : buttonDownload, true);
		}
		else
		{
			LoadCreatedGame(game, gridResults);
		}
		// With fewer than two pages there is nothing to swipe to, so dragging the results is
		// turned off.
		if (countPages < 2)
		{
			anchorResults.GetComponent<UIDragObject>().enabled = false;
		}
		gridResults.Reposition();
	}

	/// <summary>
	/// Returns null, leaving videoHeader null, when the game's archive is not in the cache folder.
	/// Otherwise it returns the list right away while StartRead's callback fills it.
	/// </summary>
	public List<VideoFrame> ProcessVideoFile(int gameId, out VideoHeader videoHeader)
	{
		List<VideoFrame> result;
		string filePath;
		videoHeader = null;
		filePath = Path.Combine(videoFolderPath, gameId + ".zip");
		if (!FileWrapper.Exists(filePath))
		{
			return null;
		}
		result = new List<VideoFrame>();
		VideoFileReader.StartRead(filePath, delegate(int i)
		{
			// Frames are read into the returned list until the first null, at most 10000, pausing
			// 1 ms between reads; the list fills on the reader's thread after this returns.
			for (int position = 0; position < 10000; position++)
			{
				VideoFrame videoFrame = VideoFileReader.GetVideoFrameAtPosition(position);
				if (videoFrame == null)
				{
					break;
				}
				result.Add(videoFrame);
				Thread.Sleep(1);
			}
			VideoFileReader.EndRead();
		});
		return result;
	}

	protected void Awake()
	{
		anchorResults = base.transform.FindChild("Tournament GameResult Page");
		pagingResults = base.transform.FindChild("Paging").GetComponent<GuiTournamentPaging>();
		anchorPosition = anchorResults.localPosition;
		// All archives live under the app's persistent data path, and the folder is created here
		// so later existence checks and downloads have a target.
		videoFolderPath = Path.Combine(Application.persistentDataPath, "tournament_video");
		if (!DirectoryWrapper.Exists(videoFolderPath))
		{
			DirectoryWrapper.CreateDirectory(videoFolderPath);
		}
	}

	protected void OnDestroy()
	{
		isDestroy = true;
	}

	protected void Start()
	{
		Transform transform = base.transform;
		UILabel headerNameLabel = transform.FindChild("Label Header Name").GetComponent<UILabel>();
		UILabel headerRatingLabel = transform.FindChild("Label Header Rating").GetComponent<UILabel>();
		GuiTournamentLocalizer.LocalizeLabel(headerNameLabel, LocalizationKey.PlayerName);
		GuiTournamentLocalizer.LocalizeLabel(headerRatingLabel, LocalizationKey.PlayerRating);
	}

	protected void Update()
	{
		if (currentGame != null)
		{
			// The flag is set by the read callback in OnPlayButtonClick and handled here on the
			// next frame. Paging is skipped for that one frame.
			if (isStartVideoPlayer)
			{
				GuiTournamentLoading.Instance.Hide();
				StartVideoPlayer();
				isStartVideoPlayer = false;
				return;
			}
			else
			{
				timer -= Time.unscaledDeltaTime;
				if (timer <= 0f)
				{
					// Finished games get no countdown, and their labels stay as LoadFinishedGame
					// set them.
					if (currentGame.Status == TournamentGameStatus.Created || currentGame.Status == TournamentGameStatus.Started)
					{
						timer = 10f;
						DateTime startTime = DateTime.SpecifyKind(currentGame.StartTime, DateTimeKind.Utc).ToLocalTime();
						// Local time shifted by the updater's offset in milliseconds, so the
						// countdown follows the server clock rather than the device clock.
						DateTime serverNow = DateTime.Now - TimeSpan.FromMilliseconds(GuiTournamentUpdater.TimeOffset);
						// Rounded up and floored at 1: a start 90 seconds away shows 2 minutes,
						// and a start already passed shows 1.
						int minutesLeft = (int)Mathf.Ceil((float)(startTime - serverNow).TotalMinutes);
						if (minutesLeft < 1)
						{
							minutesLeft = 1;
						}
						UILabel titleLabel = base.transform.FindChild("Label Title").GetComponent<UILabel>();
						UILabel startTimeLabel = base.transform.FindChild("Label Start Time").GetComponent<UILabel>();
						// A created game always shows time to start. A started game switches to
						// time to end (start plus Duration minutes) once its start has passed.
						if (currentGame.Status == TournamentGameStatus.Created || startTime > serverNow)
						{
							GuiTournamentLocalizer.LocalizeLabel(titleLabel, LocalizationKey.GameInfo);
							GuiTournamentLocalizer.LocalizeLabel(startTimeLabel, string.Format(LocalizationManager.ToLocalizedString(LocalizationKey.TimeToStart), minutesLeft));
						}
						else
						{
							DateTime endTime = DateTime.SpecifyKind(currentGame.StartTime, DateTimeKind.Utc).ToLocalTime() + TimeSpan.FromSeconds(currentGame.Duration * 60);
							minutesLeft = (int)Mathf.Ceil((float)(endTime - serverNow).TotalMinutes);
							if (minutesLeft < 1)
							{
								minutesLeft = 1;
							}
							GuiTournamentLocalizer.LocalizeLabel(titleLabel, LocalizationKey.GameInfo);
							GuiTournamentLocalizer.LocalizeLabel(startTimeLabel, string.Format(LocalizationManager.ToLocalizedString(LocalizationKey.TimeToEnd), minutesLeft));
						}
					}
				}
			}
		}
		UpdatePaging();
	}

	/// <summary>
	/// Hiding always applies. Showing is skipped on web builds, so there neither video button ever
	/// appears.
	/// </summary>
	private static void ShowButton(Transform button, bool isShow)
	{
		if (!isShow || !Version.IsWeb)
		{
			button.gameObject.SetActive(isShow);
		}
	}

	/// <summary>
	/// Trims the replay cache only once it holds more than 30 archives, then deletes the oldest by
	/// creation time, each with the replay unpacked from it, until about 10 remain. With 35 files
	/// of distinct times, 25 are deleted.
	/// </summary>
	private void ClearOldVideos()
	{
		string[] files = DirectoryWrapper.GetFiles(videoFolderPath, "*.zip");
		if (files.Length <= MaxVideoFiles)
		{
			return;
		}
		// Keyed by creation time, so a file whose time equals one already added is left out, and
		// neither counted nor deleted.
		SortedList<DateTime, string> sortedList = new SortedList<DateTime, string>();
		int index = 0;
		while (index < files.Length)
		{
			string file = files[index];
			DateTime creationTimeUtc = FileWrapper.GetCreationTimeUtc(file);
			if (!sortedList.ContainsKey(creationTimeUtc))
			{
				sortedList.Add(creationTimeUtc, file);
			}
			index++;
		}
		// With 35 distinct times, 25 deletions are wanted.
		int filesToDelete = sortedList.Count - DefaultVideoFiles;
		using (IEnumerator<KeyValuePair<DateTime, string>> enumerator = sortedList.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				KeyValuePair<DateTime, string> current = enumerator.Current;
				// A failed delete is swallowed without lowering the count, so the loop moves on to
				// the next newer file in its place.
				try
				{
					FileWrapper.Delete(sortedList[current.Key]);
					FileWrapper.Delete(Path.ChangeExtension(sortedList[current.Key], ".cv"));
					filesToDelete--;
					if (filesToDelete > 0)
					{
						continue;
					}
					break;
				}
				catch
				{
				}
			}
		}
	}

	private void LoadCreatedGame(TournamentGame game, UIGrid gridResults)
	{
		// Before the game finishes, players are listed alphabetically by pilot name, and numbered
		// in that order.
		game.Players.Sort((TournamentPlayer p1, TournamentPlayer p2) => string.Compare(p1.PilotName, p2.PilotName));
		int number = 1;
		currentPage = 0;
		// Eight items per page, rounded up: 17 players give 16/8+1 = 3 pages, and an empty list
		// still gives one page.
		countPages = (game.Players.Count - 1) / 8 + 1;
		pagingResults.Init(countPages);
		pagingResults.SetPage(currentPage);
		using (List<TournamentPlayer>.Enumerator enumerator = game.Players.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				TournamentPlayer current = enumerator.Current;
				Transform itemTransform = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("GUI/Prefabs/Tournament Game Result Item"))).transform;
				itemTransform.parent = gridResults.transform;
				itemTransform.localPosition = Vector3.zero;
				itemTransform.localScale = Vector3.one;
				itemTransform.GetComponent<GuiTournamentGameResultItem>().LoadUnknowResult(current, number);
				number++;
			}
		}
	}

	private void LoadFinishedGame(TournamentGame game, UIGrid gridResults)
	{
		// Results are ordered by ascending place, so first place lands at the top of the first
		// page.
		game.Results.Sort((TournamentGameResult gr1, TournamentGameResult gr2) => gr1.Place - gr2.Place);
		currentPage = 0;
		countPages = (game.Results.Count - 1) / 8 + 1;
		pagingResults.Init(countPages);
		pagingResults.SetPage(currentPage);
		UILabel titleLabel = base.transform.FindChild("Label Title").GetComponent<UILabel>();
		UILabel startTimeLabel = base.transform.FindChild("Label Start Time").GetComponent<UILabel>();
		GuiTournamentLocalizer.LocalizeLabel(titleLabel, LocalizationKey.GameResults);
		startTimeLabel.text = string.Empty;
		using (List<TournamentGameResult>.Enumerator enumerator = game.Results.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				TournamentGameResult current = enumerator.Current;
				Transform itemTransform = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("GUI/Prefabs/Tournament Game Result Item"))).transform;
				itemTransform.parent = gridResults.transform;
				itemTransform.localPosition = Vector3.zero;
				itemTransform.localScale = Vector3.one;
				itemTransform.GetComponent<GuiTournamentGameResultItem>().LoadResult(game, current);
			}
		}
	}

	private void OnDownloadButtonClick(object sender, EventArgs eventargs)
	{
		if (!(currentGame == null))
		{
			if (!Version.IsWeb)
			{
				// The cache is trimmed before each new download so the folder never grows much
				// past the limit.
				ClearOldVideos();
				NetworkManager.StartLoadingFileFromWebToDisk("http://tournament-service.example/TournamentServiceNew.svc/Tournament/GetVideoFileStream?gameId=" + currentGame.Id, Path.Combine(videoFolderPath, currentGame.Id + ".zip"), VideoDownloadingComplete, VideoDownloadingError);
				// The download button stays hidden while loading, and one of the completion
				// callbacks shows a button again.
				ShowButton(buttonDownload, false);
				GuiTournamentLocalizer.LocalizeLabel(base.transform.FindChild("Label Start Time").GetComponent<UILabel>(), LocalizationKey.Downloading);
			}
		}
	}

	private void OnPlayButtonClick(object sender, EventArgs eventargs)
	{
		if (currentGame != null)
		{
			string filePath = Path.Combine(videoFolderPath, currentGame.Id + ".zip");
			if (FileWrapper.Exists(filePath))
			{
				ShowButton(buttonPlay, false);
				GuiTournamentLoading.Instance.Show();
				// The callback gets the frame count and only sets fields. Update later hides the
				// loading screen and calls StartVideoPlayer.
				VideoFileReader.StartRead(filePath, delegate(int countFrames)
				{
					isStartVideoPlayer = true;
					countVideoFrames = countFrames;
				});
			}
			else
			{
				GuiTournamentMessage.Instance.ShowOk(LocalizationManager.ToLocalizedString(LocalizationKey.PlayVideoError), null);
				ShowButton(buttonDownload, true);
				ShowButton(buttonPlay, false);
			}
		}
	}

	private void StartVideoPlayer()
	{
		// A read that yields no frames counts as a failed replay: an error is shown and download
		// is offered again.
		if (countVideoFrames > 0)
		{
			MissionDescriptionVideo missionDescriptionVideo = new MissionDescriptionVideo();
			missionDescriptionVideo.GameId = currentGame.Id;
			// Reads the header held by VideoFileReader, so it depends on the read started in
			// OnPlayButtonClick.
			missionDescriptionVideo.VideoHeader = VideoFileReader.Header;
			missionDescriptionVideo.CountFrames = countVideoFrames;
			missionDescriptionVideo.FilePath = Path.Combine(videoFolderPath, currentGame.Id + ".zip");
			PlayerFactory.LoadTraining(missionDescriptionVideo, 0);
		}
		else
		{
			GuiTournamentMessage.Instance.ShowOk(LocalizationManager.ToLocalizedString(LocalizationKey.PlayVideoError), null);
			ShowButton(buttonDownload, true);
			ShowButton(buttonPlay, false);
		}
	}

	private void UpdatePaging()
	{
		// Snapping and easing run only while no touch or left mouse button is held. Pressing again
		// clears isPagingAnimation, so each release can move at most one page.
		if (Input.touchCount == 0 && !Input.GetMouseButton(0) && countPages > 0)
		{
			Vector3 localPosition = anchorResults.localPosition;
			if (!isPagingAnimation)
			{
				// Page n sits at x = -700n. From page 0, releasing at x = -80 is 80 away, more
				// than 50, and to the left, so the page becomes 1.
				float pageX = -PageWidth * (float)currentPage;
				if (Mathf.Abs(pageX - localPosition.x) > PagingDelta)
				{
					if (localPosition.x < pageX)
					{
						currentPage++;
						if (currentPage >= countPages)
						{
							currentPage = countPages - 1;
						}
					}
					else
					{
						currentPage--;
						if (currentPage < 0)
						{
							currentPage = 0;
						}
					}
					pagingResults.SetPage(currentPage);
					isPagingAnimation = true;
				}
			}
			float targetX = -PageWidth * (float)currentPage;
			if (Mathf.Abs(localPosition.x - targetX) > 0.1f)
			{
				// Eases toward the target at three times the remaining distance per second, at
				// least 1 unit per frame. From -80 to -700 with a 0.02 s frame, the step is about
				// -37.
				float step = (targetX - localPosition.x) * 3f * Time.unscaledDeltaTime;
				if (Mathf.Abs(step) < 1f)
				{
					step = Mathf.Sign(step);
				}
				localPosition.x += step;
				// Rounding to whole units lets the 1-unit minimum step land exactly on the target.
				localPosition.x = Mathf.Round(localPosition.x);
				anchorResults.localPosition = localPosition;
			}
		}
		else
		{
			isPagingAnimation = false;
		}
		// Runs every frame, including while dragging, turning each unit of horizontal movement
		// into a 0.1 camera rotation.
		float deltaX = anchorResults.localPosition.x - anchorPosition.x;
		GuiMenuCameraHelper.RotateCamera(deltaX * 0.1f);
		anchorPosition = anchorResults.localPosition;
	}

	private void VideoDownloadingComplete()
	{
		// Callbacks may arrive after the panel is destroyed. The flag set in OnDestroy keeps them
		// from touching its objects.
		if (!isDestroy)
		{
			base.transform.FindChild("Label Start Time").GetComponent<UILabel>().text = string.Empty;
			string filePath = Path.Combine(videoFolderPath, currentGame.Id + ".zip");
			// Completion alone is not trusted: the file's presence decides whether play or
			// download is offered.
			if (!FileWrapper.Exists(filePath))
			{
				ShowButton(buttonDownload, true);
			}
			else
			{
				ShowButton(buttonPlay, true);
			}
		}
	}

	private void VideoDownloadingError(string error)
	{
		if (!isDestroy)
		{
			base.transform.FindChild("Label Start Time").GetComponent<UILabel>().text = string.Empty;
			ShowButton(buttonDownload, true);
			GuiTournamentMessage.Instance.ShowOk(LocalizationManager.ToLocalizedString(LocalizationKey.DownloadVideoError), null);
		}
	}
}
