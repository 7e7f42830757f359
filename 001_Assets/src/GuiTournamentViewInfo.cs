/*
 * Shows one tournament in a Unity panel: name, description, start time or progress, region flag,
 * colour-coded entry requirements, prize amounts and, once finished, the top three players with
 * avatars. LoadTournament binds a tournament and wires the buttons. SelectTournament then makes it
 * the updater's selected tournament and fills the detail views through LoadTournamentDetails.
 * OnSelectedTournamentLoaded refreshes the player count, requirements and footer when the updater
 * reports new data for the same Id, and Update re-runs LoadTime every 20 seconds. Only one of the
 * default, history and test-drive layouts is shown at a time; LoadTime picks it and
 * LoadRequirements may switch to test-drive afterwards. The buy button leads either to an in-game
 * purchase or to a store purchase, chosen by the pilot's rank.
 */
using System;
using System.Text;
using Assets.Resources.Objects.Helicopters.Scripts;
using Assets.Resources.Objects.Helicopters.Scripts.Info;
using Assets.Scripts.Localization;
using Assets.Scripts.Utils.StoreKit;
using Assets.Scripts.World.Players.PilotData.Rank;
using Assets.Scripts.World.Players.PilotData.VipStatus;
using static Irrelevant.Assets.Scripts.GuiMenu.GuiMenuCommon;
using TournamentUtils.Models;
using UnityEngine;
using Assets.Scripts.Utils.Price;

public class GuiTournamentViewInfo : MonoBehaviour
{
    /// <summary>
    /// Cached transform used for child lookups; set in Awake and again in LoadTournament.
    /// OnSelectedTournamentLoaded does nothing while it is null.
    /// </summary>
    private Transform baseTransform;

    /// <summary>
    /// Null until LoadTournament runs; Update and SelectTournament check for null before using it,
    /// while most other loaders assume it is set.
    /// </summary>
    private Tournament currentTournament;
    private bool isActiveTournament;

    /// <summary>
    /// The three alternative layouts below are switched by ShowDefaultInfo, ShowHistoryInfo and
    /// LoadTestDrive so that one of them is active.
    /// </summary>
    private GameObject objectDefaultInfo;
    private GameObject objectHistoryInfo;
    private GameObject objectTestDriveInfo;

    /// <summary>
    /// Registered badge: LoadTime hides it on every call and shows it only for a Created tournament
    /// whose Id matches GuiTournamentUpdater.CurrentTournament.
    /// </summary>
    private GameObject objectRegistered;

    /// <summary>
    /// Hidden on every LoadTournament; LoadRequirements shows it only while the tournament is
    /// Created and the pilot lacks the required non-test-drive helicopter.
    /// </summary>
    private GameObject objectButtonBuyHelicopter;

    /// <summary>
    /// Seconds left until Update next calls LoadTime. It starts at 0, so the first frame with a
    /// tournament loaded refreshes the time at once, and then every 20 seconds.
    /// </summary>
    private float timeTimer;

    /// <summary>
    /// Parent panel that receives the players and tree button clicks.
    /// </summary>
    private GuiTournamentMain tournamentMain;

    /// <summary>
    /// Winners of the finished tournament shown in the history footer: first and second from the
    /// final, third from the semifinal. Read by the avatar click handlers.
    /// </summary>
    private TournamentPlayer player1;
    private TournamentPlayer player2;
    private TournamentPlayer player3;

    /// <summary>
    /// Returns gameObject, fetching it on first access and reusing the cached reference after that.
    /// </summary>
    public GameObject GameObject
    {
        get
        {
            if (gameObjectCache == null)
            {
                gameObjectCache = gameObject;
            }

            return gameObjectCache;
        }
    }

    private GameObject gameObjectCache;

    /// <summary>
    /// True only when every requirement that has a value is met; a null bound counts as met.
    /// Returns false when the requirements or the pilot are missing. For example, MinExperience 500
    /// with a pilot at 400 experience gives false, whatever the other bounds say.
    /// </summary>
    public static bool CheckAllRequirements(TournamentRequirements requirements, bool checkPrice = true)
    {
        if (requirements == null || Profile.Pilot == null)
        {
            return false;
        }

        // A null IsHelicopterTestDrive counts as false. With a test drive, the model check passes
        // for any pilot who owns at least one helicopter, even without the required model.
        bool result = requirements.HelicopterModelType == null || CheckHelicopterModel((HelicopterModelType) requirements.HelicopterModelType, requirements.IsHelicopterTestDrive ?? false);

        result = result && 
                 (requirements.MinExperience == null || CheckMinExperience((int) requirements.MinExperience)) && 
                 (requirements.MaxExperience == null || CheckMaxExperience((int) requirements.MaxExperience)) &&
                 (requirements.MinFlightTime == null || CheckMinFlightTime((int) requirements.MinFlightTime)) &&
                 (requirements.MaxFlightTime == null || CheckMaxFlightTime((int) requirements.MaxFlightTime));

        // With checkPrice false the pilot's Gold is not compared with the entry Price, so only the
        // helicopter, experience and flight-time bounds decide the result.
        if (checkPrice)
        {
           result = result && (requirements.Price == null || CheckPrice((int) requirements.Price));;
        }

        return result;
    }

    /// <summary>
    /// Fails for a missing pilot or a pilot with no helicopters, even in test-drive mode. Otherwise
    /// it passes if the model is owned or isTestDrive is set.
    /// </summary>
    public static bool CheckHelicopterModel(HelicopterModelType helicopterModelType, bool isTestDrive = false)
    {
        if (Profile.Pilot == null || Profile.Pilot.NoHelicopters)
        {
            return false;
        }

        return ProfileHelicopterHelper.HasHelicopter(helicopterModelType) || isTestDrive;
    }

    /// <summary>
    /// This check and the four below read Profile.Pilot without a null check, so callers must make
    /// sure a pilot exists; CheckAllRequirements tests this first. All bounds are inclusive.
    /// </summary>
    public static bool CheckMaxExperience(int experience)
    {
        return Profile.Pilot.Experience <= experience;
    }

    public static bool CheckMaxFlightTime(int flightTime)
    {
        return Profile.Pilot.FlightSeconds <= flightTime;
    }

    public static bool CheckMinExperience(int experience)
    {
        return Profile.Pilot.Experience >= experience;
    }

    /// <summary>
    /// Inclusive: with MinFlightTime 3600 and FlightSeconds 3600 the check passes, and it fails at
    /// 3599.
    /// </summary>
    public static bool CheckMinFlightTime(int flightTime)
    {
        return Profile.Pilot.FlightSeconds >= flightTime;
    }

    public static bool CheckPrice(int price)
    {
        return Profile.Pilot.Gold >= price;
    }

    /// <summary>
    /// Binds the tournament and parent and sets the static parts. Requirements, time, footer and
    /// region are filled later by SelectTournament or OnSelectedTournamentLoaded. Reads
    /// tournament.Id right away, so tournament must not be null.
    /// </summary>
    public void LoadTournament(Tournament tournament, GuiTournamentMain parent)
    {
        // The requirements text is cleared only on the first load or when the Id changes. Loading
        // the same tournament again keeps the old text until LoadRequirements rewrites it.
        if (currentTournament == null || currentTournament.Id != tournament.Id)
        {
            transform.FindChild("Label Requirements List").GetComponent<UILabel>().text = string.Empty;
        }

        currentTournament = tournament;
        tournamentMain = parent;

        baseTransform = transform;

        LoadPlayerListButton(tournament);
        var btnPlayers = baseTransform.FindChild("Button Players").GetComponent<ButtonBehavior>();
        // Removing before adding keeps a single handler when LoadTournament runs several times on
        // the same panel; the same pattern is used for the tree, buy and updater events below.
        btnPlayers.ButtonClickEvent -= OnButtonPlayersClick;
        btnPlayers.ButtonClickEvent += OnButtonPlayersClick;
        // No players button for Finished or CancelledNotEnoughPlayers tournaments.
        btnPlayers.gameObject.SetActive(tournament.Status != TournamentStatus.Finished && tournament.Status != TournamentStatus.CancelledNotEnoughPlayers);

        var btnTree = baseTransform.FindChild("Button Tree").GetComponent<ButtonBehavior>();
        btnTree.ButtonClickEvent -= OnButtonTreeClick;
        btnTree.ButtonClickEvent += OnButtonTreeClick;
        // The tree button is hidden for CancelledNotEnoughPlayers and Created, and whenever
        // NextRoundLevel is 10 or more.
        btnTree.gameObject.SetActive(tournament.Status != TournamentStatus.CancelledNotEnoughPlayers && tournament.Status != TournamentStatus.Created && tournament.NextRoundLevel < 10);

        // Reset to hidden on each load so a button shown for an earlier tournament does not stay
        // visible. It is disabled while a store purchase is in progress.
        objectButtonBuyHelicopter.SetActive(false);
        objectButtonBuyHelicopter.GetComponent<UIButton>().isEnabled = !StoreKitManager.IsPurchaseInProcess;
        objectButtonBuyHelicopter.GetComponent<ButtonBehavior>().ButtonClickEvent -= OnButtonBuyHelicopterClick;
        objectButtonBuyHelicopter.GetComponent<ButtonBehavior>().ButtonClickEvent += OnButtonBuyHelicopterClick;
        
        var nameLabel = baseTransform.FindChild("Label Name").GetComponent<UILabel>();
        var descriptionLabel = baseTransform.FindChild("Label Description").GetComponent<UILabel>();

        GuiTournamentLocalizer.LocalizeLabel(nameLabel, currentTournament.Name);
        GuiTournamentLocalizer.LocalizeLabel(descriptionLabel, currentTournament.Description);

        // Listens for updater data so OnSelectedTournamentLoaded can refresh this panel; OnDestroy
        // removes the handler.
        GuiTournamentUpdater.Instance.SelectedTournamentLoaded -= OnSelectedTournamentLoaded;
        GuiTournamentUpdater.Instance.SelectedTournamentLoaded += OnSelectedTournamentLoaded;
    }

    /// <summary>
    /// Order matters. LoadTime picks the layout and, for Created and Active, already calls
    /// LoadRequirements. LocalizeLabels then blanks the three history gold labels. The final
    /// LoadRequirements refills them through LoadPrize, applies the test-drive switch after
    /// ShowDefaultInfo, and covers the Finished and other statuses, for which LoadTime does not
    /// call it.
    /// </summary>
    private void LoadTournamentDetails()
    {
        LoadTime();
        LocalizeLabels(baseTransform);
        LoadFooter();
        LoadRegion(baseTransform);
        LoadRequirements();
    }

    /// <summary>
    /// Makes this tournament the updater's selected one, asks the updater to load its info, and
    /// fills the details from the data already held. If the updater later raises
    /// SelectedTournamentLoaded for the same Id, the handler refreshes parts of the panel again.
    /// </summary>
    public void SelectTournament()
    {
        if (currentTournament != null)
        {
            GuiTournamentUpdater.Instance.SelectedTournament = currentTournament;
            GuiTournamentUpdater.LoadSelectedTournamentInfo();
            LoadTournamentDetails();
        }
        else
        {
            // With nothing loaded, only the requirements text is cleared and the layouts are left
            // as they are.
            transform.FindChild("Label Requirements List").GetComponent<UILabel>().text = string.Empty;
        }
    }

    /// <summary>
    /// Looks up children by their exact names; if a name is missing, FindChild returns null and
    /// reading .gameObject throws. Later loaders use these references without null checks.
    /// </summary>
    protected void Awake()
    {
        baseTransform = transform;

        objectRegistered = baseTransform.FindChild("Registered").gameObject;

        objectDefaultInfo = baseTransform.FindChild("Info Default").gameObject;
        objectHistoryInfo = baseTransform.FindChild("Info History").gameObject;
        objectTestDriveInfo = baseTransform.FindChild("Info Test Drive").gameObject;

        objectButtonBuyHelicopter = baseTransform.FindChild("Button Buy Helicopter").gameObject;
    }

    protected void Start()
    {
        // Gives the static headers and button labels their text before any tournament is selected,
        // and blanks the history gold labels.
        LocalizeLabels(baseTransform);
    }

    /// <summary>
    /// The updater outlives this panel, so its handler is taken off here.
    /// </summary>
    protected void OnDestroy()
    {
        GuiTournamentUpdater.Instance.SelectedTournamentLoaded -= OnSelectedTournamentLoaded;
    }

    /// <summary>
    /// Uses unscaled time so the countdown keeps refreshing when Time.timeScale is 0. Minute
    /// precision in LoadTime makes a 20-second period enough.
    /// </summary>
    protected void Update()
    {
        // The timer keeps falling while no tournament is loaded, so it is already negative when
        // one arrives and the first frame after that refreshes at once.
        timeTimer -= Time.unscaledDeltaTime;
        if (currentTournament != null && timeTimer < 0)
        {
            LoadTime();
            timeTimer = 20;
        }
    }

    /// <summary>
    /// Fills the winners footer for Finished tournaments only. The three players are reset first, so
    /// avatar clicks do nothing for other tournaments or when the data is incomplete.
    /// </summary>
    private void LoadFooter()
    {
        player1 = null;
        player2 = null;
        player3 = null;

        // The footer is filled only for Finished tournaments with a games list; otherwise the
        // three players stay null and the labels are not touched.
        if (currentTournament != null && currentTournament.Status == TournamentStatus.Finished && currentTournament.Games != null)
        {

            var firstLabel = objectHistoryInfo.transform.FindChild("Label Name 1").GetComponent<UILabel>();
            var secondLabel = objectHistoryInfo.transform.FindChild("Label Name 2").GetComponent<UILabel>();
            var thirdLabel = objectHistoryInfo.transform.FindChild("Label Name 3").GetComponent<UILabel>();

            var firstAvatar = objectHistoryInfo.transform.FindChild("Texture Avatar 1").GetComponent<UITexture>();
            var secondAvatar = objectHistoryInfo.transform.FindChild("Texture Avatar 2").GetComponent<UITexture>();
            var thirdAvatar = objectHistoryInfo.transform.FindChild("Texture Avatar 3").GetComponent<UITexture>();

            firstAvatar.enabled = secondAvatar.enabled = thirdAvatar.enabled = true;

            // Removing before adding stops handlers piling up, because LoadFooter runs on every
            // selection and on every updater refresh.
            objectHistoryInfo.transform.FindChild("Texture Avatar 1").GetComponent<ButtonBehavior>().ButtonClickEvent -= OnFacebook1Click;
            objectHistoryInfo.transform.FindChild("Texture Avatar 2").GetComponent<ButtonBehavior>().ButtonClickEvent -= OnFacebook2Click;
            objectHistoryInfo.transform.FindChild("Texture Avatar 3").GetComponent<ButtonBehavior>().ButtonClickEvent -= OnFacebook3Click;

            objectHistoryInfo.transform.FindChild("Texture Avatar 1").GetComponent<ButtonBehavior>().ButtonClickEvent += OnFacebook1Click;
            objectHistoryInfo.transform.FindChild("Texture Avatar 2").GetComponent<ButtonBehavior>().ButtonClickEvent += OnFacebook2Click;
            objectHistoryInfo.transform.FindChild("Texture Avatar 3").GetComponent<ButtonBehavior>().ButtonClickEvent += OnFacebook3Click;

            // By the names used here, round level 1 is the final and 2 the semifinal. A semifinal
            // with fewer than three results has no third place.
            var finalGame = currentTournament.Games.Find(g => g.RoundLevel == 1);
            // Takes the first RoundLevel 2 game that has at least three results, because index 2
            // is read after sorting.
            var semifinalGame = currentTournament.Games.Find(g => g.RoundLevel == 2 && g.Results != null && g.Results.Count > 2);

            // The final needs at least two results, since indexes 0 and 1 are read below. Without
            // them the method returns with all three players null and the labels left as they
            // were.
            if (finalGame == null || finalGame.Results == null || finalGame.Results.Count < 2)
            {
                return;
            }

            // Sorts the tournament's own result lists in place by ascending Place, so index 0 is
            // place 1. For example, places 3, 1, 2 become 1, 2, 3.
            finalGame.Results.Sort((gr1, gr2) => gr1.Place - gr2.Place);
            if (semifinalGame != null)
            {
                semifinalGame.Results.Sort((gr1, gr2) => gr1.Place - gr2.Place);
            }

            // Results are matched to players by UserId. If a result has no matching player, that
            // player stays null and the label and avatar for that place are not updated.
            player1 = finalGame.Players.Find(p => p.UserId == finalGame.Results[0].UserId);
            player2 = finalGame.Players.Find(p => p.UserId == finalGame.Results[1].UserId);
            if (semifinalGame != null)
            {
                // Third place comes from the semifinal's third result, not from the final.
                player3 = semifinalGame.Players.Find(p => p.UserId == semifinalGame.Results[2].UserId);
            }

            if (player1 != null)
            {
                GuiTournamentLocalizer.LocalizeLabel(firstLabel, player1.PilotName);
                LoadAvatar(player1.UserId, firstAvatar);
            }

            if (player2 != null)
            {
                GuiTournamentLocalizer.LocalizeLabel(secondLabel, player2.PilotName);
                LoadAvatar(player2.UserId, secondAvatar);
            }

            if (player3 != null)
            {
                GuiTournamentLocalizer.LocalizeLabel(thirdLabel, player3.PilotName);
                LoadAvatar(player3.UserId, thirdAvatar);
            }
        }
    }

    private void OnFacebook3Click(object sender, EventArgs eventargs)
    {
        GoToFacebook(player3);
    }

    private void OnFacebook2Click(object sender, EventArgs eventargs)
    {
        GoToFacebook(player2);
    }

    private void OnFacebook1Click(object sender, EventArgs eventargs)
    {
        GoToFacebook(player1);
    }

    /// <summary>
    /// Does nothing for a null player or when the helper returns no URL for that user.
    /// </summary>
    private void GoToFacebook(TournamentPlayer tournamentPlayer)
    {
        if (tournamentPlayer != null)
        {
            string url = GameCenterUserFacebookPictureHelper.GetFacebookUrl(tournamentPlayer.UserId);
            if (!string.IsNullOrEmpty(url))
            {
                NetworkManager.OpenUrl(url);
            }
        }
    }

    /// <summary>
    /// The first call returns whatever picture is available now, which may be null and is then
    /// ignored by SetPlayerAvatar. When the helper invokes the callback, the picture is fetched
    /// again without a callback and applied to the same avatar slot that the closure captured.
    /// </summary>
    private void LoadAvatar(int userId, UITexture avatarTexture)
    {
        Texture texture = GameCenterUserFacebookPictureHelper.GetFacebookPictureOfUser(userId,
                                                                                       (facebookAvatar) =>
                                                                                       {
                                                                                           Texture newPicture =
                                                                                               GameCenterUserFacebookPictureHelper
                                                                                                   .GetFacebookPictureOfUser(
                                                                                                       facebookAvatar.
                                                                                                           UserId,
                                                                                                       (Action<FacebookAvatar>) null);
                                                                                           SetPlayerAvatar(
                                                                                               avatarTexture, newPicture);
                                                                                       });
        SetPlayerAvatar(avatarTexture, texture);
    }

    private void SetPlayerAvatar(UITexture avatarTexture, Texture userPicture)
    {
        // A null texture, a texture with an empty name or a missing target leaves the current
        // avatar unchanged.
        if (userPicture != null && !string.IsNullOrEmpty(userPicture.name) && avatarTexture != null)
        {
            // A negative mip bias makes sampling pick sharper mip levels, which matters when the
            // texture is shrunk to a small size.
            userPicture.mipMapBias = -2f;
            avatarTexture.mainTexture = userPicture;
            avatarTexture.MakePixelPerfect();

            Vector3 scale = avatarTexture.cachedTransform.localScale;

            // MakePixelPerfect sets the scale to the texture's pixel size; this factor then
            // shrinks it so the larger side becomes 22. For example, 50x100 gives min(0.44, 0.22)
            // = 0.22, which results in 11x22.
            float newSize = Mathf.Min(22f / scale.x, 22f / scale.y);

            avatarTexture.cachedTransform.localScale = scale * newSize;
        }
    }

    /// <summary>
    /// When Finished the label shows the player count, even 0, and stays blank when Players is null.
    /// Otherwise an empty or missing list shows the localized "players list" text instead of a
    /// count.
    /// </summary>
    private void LoadPlayerListButton(Tournament tournament)
    {
        var playerListLabel = baseTransform.FindChild("Button Players").FindChild("Label").GetComponent<UILabel>();
        if (tournament.Status == TournamentStatus.Finished)
        {
            playerListLabel.text = string.Empty;
            if (tournament.Players != null)
            {
                // Shows the bare count, for example 16, through the localizer rather than a
                // localization key.
                GuiTournamentLocalizer.LocalizeLabel(playerListLabel, string.Format("{0}", tournament.Players.Count));
            }
        }
        else
        {
            if (tournament.Players != null && tournament.Players.Count > 0)
            {
                GuiTournamentLocalizer.LocalizeLabel(playerListLabel, string.Format("{0}", tournament.Players.Count));
            }
            else
            {
                GuiTournamentLocalizer.LocalizeLabel(playerListLabel, LocalizationKey.PlayersList);
            }
        }
    }

    /// <summary>
    /// Does nothing when there is no entry price. The price is cast to int, so a value of 12.7 is
    /// passed to GetGoldByRound as 12, together with the registered player count.
    /// </summary>
    private void LoadPrize(decimal? price)
    {
        if (price != null)
        {
            var priceLabel = objectDefaultInfo.transform.FindChild("Label Prize").GetComponent<UILabel>();
            var testDrivePriceLabel = objectTestDriveInfo.transform.FindChild("Label Prize").GetComponent<UILabel>();

            // The default and test-drive layouts both show the (1, 1) amount, which is the amount
            // the history layout lists first.
            GuiTournamentLocalizer.LocalizeLabel(priceLabel,
                                                 string.Format("{0} {1}!", GuiTournamentWin.GetGoldByRound(1, 1, (int) price, currentTournament.RegisteredPlayersCount), LocalizationManager.ToLocalizedString(LocalizationKey.Gold)));

            GuiTournamentLocalizer.LocalizeLabel(testDrivePriceLabel,
                                                 string.Format("{0} {1}!", GuiTournamentWin.GetGoldByRound(1, 1, (int)price, currentTournament.RegisteredPlayersCount), LocalizationManager.ToLocalizedString(LocalizationKey.Gold)));

            var firstLabel = objectHistoryInfo.transform.FindChild("Label Gold 1").GetComponent<UILabel>();
            var secondLabel = objectHistoryInfo.transform.FindChild("Label Gold 2").GetComponent<UILabel>();
            var thirdLabel = objectHistoryInfo.transform.FindChild("Label Gold 3").GetComponent<UILabel>();

            // The (1, 1), (1, 2) and (2, 3) argument pairs feed the first, second and third
            // labels. These match LoadFooter, which takes the first two places from round level 1
            // and third place from round level 2.
            GuiTournamentLocalizer.LocalizeLabel(firstLabel, string.Format("{0} {1}",
                                                                           GuiTournamentWin.GetGoldByRound(1, 1, (int) price, currentTournament.RegisteredPlayersCount), LocalizationManager.ToLocalizedString(LocalizationKey.Gold)));
            GuiTournamentLocalizer.LocalizeLabel(secondLabel, string.Format("{0} {1}",
                                                                            GuiTournamentWin.GetGoldByRound(1, 2, (int) price, currentTournament.RegisteredPlayersCount), LocalizationManager.ToLocalizedString(LocalizationKey.Gold)));
            GuiTournamentLocalizer.LocalizeLabel(thirdLabel, string.Format("{0} {1}",
                                                                           GuiTournamentWin.GetGoldByRound(2, 3, (int) price, currentTournament.RegisteredPlayersCount), LocalizationManager.ToLocalizedString(LocalizationKey.Gold)));
        }
    }

    /// <summary>
    /// Null region shows the combined flag. Asia and Japan share a flag, and any other region
    /// falls back to the EU flag.
    /// </summary>
    private void LoadRegion(Transform trans)
    {
        var regionSprite = trans.FindChild("Sprite Flag").GetComponent<UISprite>();
        if (currentTournament.Region == null)
        {
            regionSprite.spriteName = "MenuFlagUsEu";
        }
        else
        {
            switch (currentTournament.Region.Value)
            {
                case Region.American:
                regionSprite.spriteName = "MenuFlagUs";
                    break;

                case Region.Europe:
                regionSprite.spriteName = "MenuFlagEu";
                    break;

                case Region.Asia:
                case Region.Japan:
                regionSprite.spriteName = "MenuFlagAsia";
                    break;

                default:
                regionSprite.spriteName = "MenuFlagEu";
                    break;
            }
        }
    }

    /// <summary>
    /// Builds the requirements list as NGUI colour-tagged lines: red [FF1313] for unmet, white
    /// [F0F0F0] for met. Finished tournaments are always white. With no requirements it returns
    /// without touching the label.
    /// </summary>
    private void LoadRequirements()
    {
        // With no requirements the label keeps its text, the prize labels are not filled and no
        // test-drive switch happens.
        if (currentTournament.Requirements == null)
        {
            return;
        }

        var label = transform.FindChild("Label Requirements List").GetComponent<UILabel>();

        var buffer = new StringBuilder();
        if (currentTournament.Requirements.HelicopterModelType != null)
        {
            // A test-drive helicopter gets no requirement line and no buy button here; the
            // test-drive layout at the end of the method shows it instead.
            if (currentTournament.Requirements.IsHelicopterTestDrive != true)
            {
                string red = "[FF1313]";
                string white = "[F0F0F0]";
                string color;

                var helicopterModelType = (HelicopterModelType) currentTournament.Requirements.HelicopterModelType;

                if (currentTournament.Status == TournamentStatus.Finished || CheckHelicopterModel(helicopterModelType))
                {
                    color = white;
                }
                else
                {
                    color = red;
                }

                // Arguments are placed as colour, localized prefix, then model name. For example,
                // a missing Ka52 gives the red tag, the localized helicopter text, then Ka52.
                buffer.AppendFormat("{0}{2}{1}\n", color, helicopterModelType, LocalizationManager.ToLocalizedString(LocalizationKey.RequirementsHelicopter));

                // The button appears only before the tournament starts and only while the model is
                // not owned. Its enabled state is refreshed from the store's purchase flag.
                objectButtonBuyHelicopter.SetActive(currentTournament.Status == TournamentStatus.Created && !CheckHelicopterModel(helicopterModelType));
                objectButtonBuyHelicopter.GetComponent<UIButton>().isEnabled = !StoreKitManager.IsPurchaseInProcess;
            }
        }

        // Experience bounds are shown as ranks derived through RankHelper, not as raw numbers. Two
        // bounds make one range line; a single bound uses its own min or max text.
        if (currentTournament.Requirements.MinExperience != null)
        {
            if (currentTournament.Requirements.MaxExperience != null)
            {
                string red = "[FF1313]";
                string white = "[F0F0F0]";
                string color;

                // && binds tighter than ||, so this reads Finished || (min && max).
                if (currentTournament.Status == TournamentStatus.Finished || CheckMinExperience((int) currentTournament.Requirements.MinExperience) && CheckMaxExperience((int) currentTournament.Requirements.MaxExperience))
                {
                    color = white;
                }
                else
                {
                    color = red;
                }

                // Range line: colour, localized rank label, then min rank - max rank. It is red if
                // either bound fails, unless the tournament is Finished.
                buffer.AppendFormat("{0}{1}{2} - {3}\n",
                                    color,
                                    LocalizationManager.ToLocalizedString(LocalizationKey.RequirementsRank),
                                    RankHelper.GetRankString(RankHelper.GetRankByExperience((int) currentTournament.Requirements.MinExperience)),
                                    RankHelper.GetRankString(RankHelper.GetRankByExperience((int) currentTournament.Requirements.MaxExperience)));
            }
            else
            {
                string red = "[FF1313]";
                string white = "[F0F0F0]";
                string color;

                if (currentTournament.Status == TournamentStatus.Finished || CheckMinExperience((int) currentTournament.Requirements.MinExperience))
                {
                    color = white;
                }
                else
                {
                    color = red;
                }

                // Placed as colour, localized min-rank text, then the rank name, the same order as
                // the other single-bound lines.
                buffer.AppendFormat("{0}{2}{1}\n",
                                    color,
                                    RankHelper.GetRankString(RankHelper.GetRankByExperience((int) currentTournament.Requirements.MinExperience)),
                                    LocalizationManager.ToLocalizedString(LocalizationKey.RequirementsMinRank));
            }
        }
        else if (currentTournament.Requirements.MaxExperience != null)
        {
            string red = "[FF1313]";
            string white = "[F0F0F0]";
            string color;

            if (currentTournament.Status == TournamentStatus.Finished || CheckMaxExperience((int) currentTournament.Requirements.MaxExperience))
            {
                color = white;
            }
            else
            {
                color = red;
            }

            buffer.AppendFormat("{0}{2}{1}\n",
                                color,
                                RankHelper.GetRankString(RankHelper.GetRankByExperience((int) currentTournament.Requirements.MaxExperience)),
                                LocalizationManager.ToLocalizedString(LocalizationKey.RequirementsMaxRank));
        }

        // Flight-time bounds follow the same min, max and range pattern as experience. The seconds
        // values are formatted by MoneyHelper and compared against FlightSeconds.
        if (currentTournament.Requirements.MinFlightTime != null)
        {
            if (currentTournament.Requirements.MaxFlightTime != null)
            {
                string red = "[FF1313]";
                string white = "[F0F0F0]";
                string color;

                if (currentTournament.Status == TournamentStatus.Finished || CheckMinFlightTime((int) currentTournament.Requirements.MinFlightTime) && CheckMaxFlightTime((int) currentTournament.Requirements.MaxFlightTime))
                {
                    color = white;
                }
                else
                {
                    color = red;
                }

                buffer.AppendFormat("{0}{1}{2} - {3}\n",
                                    color,
                                    LocalizationManager.ToLocalizedString(LocalizationKey.Flown),
                                    MoneyHelper.GetFormattedTimeHourMinutesString((int) currentTournament.Requirements.MinFlightTime, true, true, true),
                                    MoneyHelper.GetFormattedTimeHourMinutesString((int) currentTournament.Requirements.MaxFlightTime, true, true, true));
            }
            else
            {
                string red = "[FF1313]";
                string white = "[F0F0F0]";
                string color;

                if (currentTournament.Status == TournamentStatus.Finished || CheckMinFlightTime((int) currentTournament.Requirements.MinFlightTime))
                {
                    color = white;
                }
                else
                {
                    color = red;
                }

                buffer.AppendFormat("{0}{2}{1}\n",
                                    color,
                                    MoneyHelper.GetFormattedTimeHourMinutesString((int) currentTournament.Requirements.MinFlightTime, true, true, true),
                                    LocalizationManager.ToLocalizedString(LocalizationKey.RequirementsMinFlightTime));
            }
        }
        else if (currentTournament.Requirements.MaxFlightTime != null)
        {
            string red = "[FF1313]";
            string white = "[F0F0F0]";
            string color;

            if (currentTournament.Status == TournamentStatus.Finished || CheckMaxFlightTime((int) currentTournament.Requirements.MaxFlightTime))
            {
                color = white;
            }
            else
            {
                color = red;
            }

            buffer.AppendFormat("{0}{2}{1}\n",
                                color,
                                MoneyHelper.GetFormattedTimeHourMinutesString((int) currentTournament.Requirements.MaxFlightTime, true, true, true),
                                LocalizationManager.ToLocalizedString(LocalizationKey.RequirementsMaxFlightTime));
        }

        // LoadPrize fills the prize labels in all three layouts whenever a price exists,
        // independently of the cost line built below.
        if (currentTournament.Requirements.Price != null)
        {
            LoadPrize(currentTournament.Requirements.Price);

            // When this tournament is the updater's CurrentTournament, the cost line is always
            // white and the pilot's Gold is not checked.
            if (GuiTournamentUpdater.CurrentTournament != null && currentTournament.Id == GuiTournamentUpdater.CurrentTournament.Id)
            {
                string white = "[F0F0F0]";
                string color = white;
                // Cost line placed as colour, localized cost text, integer price, then the
                // localized gold word.
                buffer.AppendFormat("{0}{2}{1} {3}\n",
                                    color,
                                    (int) currentTournament.Requirements.Price,
                                    LocalizationManager.ToLocalizedString(LocalizationKey.RequirementsCost),
                                    LocalizationManager.ToLocalizedString(LocalizationKey.Gold));
            }
            else
            {
                string red = "[FF1313]";
                string white = "[F0F0F0]";
                string color;

                // This branch runs only when Price has a value, so GetValueOrDefault returns that
                // value.
                if (currentTournament.Status == TournamentStatus.Finished || CheckPrice((int)currentTournament.Requirements.Price.GetValueOrDefault()))
                {
                    color = white;
                }
                else
                {
                    color = red;
                }

                buffer.AppendFormat("{0}{2}{1} {3}\n",
                                    color,
                                    (int) currentTournament.Requirements.Price,
                                    LocalizationManager.ToLocalizedString(LocalizationKey.RequirementsCost),
                                    LocalizationManager.ToLocalizedString(LocalizationKey.Gold));
            }
        }

        // A test-drive helicopter switches the panel to the test-drive layout, except when Finished.
        // LoadTime's ShowDefaultInfo runs before this, so the switch takes effect.
        if (currentTournament.Requirements.IsHelicopterTestDrive ?? false)
        {
            if (currentTournament.Requirements.HelicopterModelType != null)
            {
                if (currentTournament.Status != TournamentStatus.Finished)
                {
                    LoadTestDrive((HelicopterModelType) currentTournament.Requirements.HelicopterModelType);
                }
            }
        }

        // Every line ends in a newline, and an empty buffer is still written. This happens when
        // only a test-drive helicopter is required, for example, which leaves the list blank.
        GuiTournamentLocalizer.LocalizeLabel(label, buffer.ToString());
    }

    /// <summary>
    /// Replaces the default layout with the test-drive one and leaves the history layout as it is.
    /// Models without a case keep the sprite from the previous selection.
    /// </summary>
    private void LoadTestDrive(HelicopterModelType helicopterModelType)
    {
        objectDefaultInfo.SetActive(false);
        objectTestDriveInfo.SetActive(true);

        var helicopterSprite = objectTestDriveInfo.transform.FindChild("Sprite Helicopter").GetComponent<UISprite>();
        switch (helicopterModelType)
        {
            case HelicopterModelType.Ah1W:
            helicopterSprite.spriteName = "heli ah 1w";
                break;

            case HelicopterModelType.Ah64:
            helicopterSprite.spriteName = "heli ah64";
                break;

            case HelicopterModelType.As332:
            helicopterSprite.spriteName = "heli as332";
                break;

            case HelicopterModelType.At99:
            helicopterSprite.spriteName = "heli at99";
                break;

            case HelicopterModelType.Ch14:
            helicopterSprite.spriteName = "heli ch14";
                break;

            case HelicopterModelType.Csh2:
            helicopterSprite.spriteName = "heli denel";
                break;

            case HelicopterModelType.Ka50:
            helicopterSprite.spriteName = "heli ka50";
                break;

            case HelicopterModelType.Ka52:
            helicopterSprite.spriteName = "heli ka52";
                break;

            case HelicopterModelType.Ka58:
            helicopterSprite.spriteName = "heli ka58";
                break;

            case HelicopterModelType.Ka85:
            helicopterSprite.spriteName = "heli ka85";
                break;

            case HelicopterModelType.Lynx:
            helicopterSprite.spriteName = "heli westland";
                break;

            case HelicopterModelType.Md500:
            helicopterSprite.spriteName = "heli md500";
                break;

            case HelicopterModelType.Mi24:
            helicopterSprite.spriteName = "heli mi24";
                break;

            case HelicopterModelType.Mi28:
            helicopterSprite.spriteName = "heli mi28";
                break;

            case HelicopterModelType.Mi8:
            helicopterSprite.spriteName = "heli mi8";
                break;

            case HelicopterModelType.Pah2:
            helicopterSprite.spriteName = "heli pah2";
                break;

            case HelicopterModelType.Rah66:
            helicopterSprite.spriteName = "heli comanche";
                break;

            case HelicopterModelType.Uh1:
            helicopterSprite.spriteName = "heli uh1";
                break;

            case HelicopterModelType.Uh60:
            helicopterSprite.spriteName = "heli uh60";
                break;

            case HelicopterModelType.W3A:
            helicopterSprite.spriteName = "heli pzl";
                break;

            case HelicopterModelType.X2:
            helicopterSprite.spriteName = "heli siorsky";
                break;

            case HelicopterModelType.Z10:
            helicopterSprite.spriteName = "heli z10";
                break;
        }
    }

    private void LoadTime()
    {
        // Hidden first so that only the registered Created branch below shows it again.
        objectRegistered.SetActive(false);

        var defaultTimeLabel = objectDefaultInfo.transform.FindChild("Label Time").GetComponent<UILabel>();
        var testDriveTimeLabel = objectTestDriveInfo.transform.FindChild("Label Time").GetComponent<UILabel>();

        switch (currentTournament.Status)
        {
            case TournamentStatus.Created:
            // The default layout is set before LoadRequirements so that a test-drive requirement
            // can replace it.
            ShowDefaultInfo();
            LoadRequirements();
            defaultTimeLabel.text = string.Empty;
            testDriveTimeLabel.text = string.Empty;

            // Both branches build the same time text; the registered branch also shows the badge.
            if (GuiTournamentUpdater.CurrentTournament != null && currentTournament.Id == GuiTournamentUpdater.CurrentTournament.Id)
            {
                objectRegistered.SetActive(true);
                // StartTime is treated as UTC whatever its Kind is, then converted to device local
                // time for display and for the countdown.
                DateTime startDateTime = DateTime.SpecifyKind(currentTournament.StartTime, DateTimeKind.Utc);
                var startTime = startDateTime.ToLocalTime();
                var buffer = new StringBuilder();
                // GuiTournamentUpdater.TimeOffset, in milliseconds, is added to the local
                // difference. The minutes are rounded up and clamped to at least 1: 90 seconds
                // left gives ceil(1.5) = 2, and a start already in the past shows 1.
                TimeSpan timeLeft = startTime - DateTime.Now + TimeSpan.FromMilliseconds(GuiTournamentUpdater.TimeOffset);
                int minutesLeft = (int) Mathf.Ceil((float) timeLeft.TotalMinutes);
                if (minutesLeft < 1)
                {
                    minutesLeft = 1;
                }

                buffer.AppendFormat(LocalizationManager.ToLocalizedString(LocalizationKey.StartTime), LanguageHelper.GetDateStringLocalized(startTime));
                buffer.AppendLine();

                // Below 60 the LeftTime format takes the minute count. At 59.2 minutes the ceiling
                // is 60, so the hours-and-minutes text built from the unrounded total seconds is
                // used instead.
                if (minutesLeft < 60)
                {
                    buffer.AppendFormat(LocalizationManager.ToLocalizedString(LocalizationKey.LeftTime), minutesLeft);
                }
                else
                {
                    buffer.AppendFormat("{0}: {1}", LocalizationManager.ToLocalizedString(LocalizationKey.Left), MoneyHelper.GetFormattedTimeHourMinutesString((int) timeLeft.TotalSeconds, true, true, false));
                }

                GuiTournamentLocalizer.LocalizeLabel(defaultTimeLabel, buffer.ToString());
                GuiTournamentLocalizer.LocalizeLabel(testDriveTimeLabel, buffer.ToString());
            }
            else
            {
                DateTime startDateTime = DateTime.SpecifyKind(currentTournament.StartTime, DateTimeKind.Utc);
                var startTime = startDateTime.ToLocalTime();
                var buffer = new StringBuilder();
                TimeSpan timeLeft = startTime - DateTime.Now + TimeSpan.FromMilliseconds(GuiTournamentUpdater.TimeOffset);
                int minutesLeft = (int) Mathf.Ceil((float) timeLeft.TotalMinutes);
                if (minutesLeft < 1)
                {
                    minutesLeft = 1;
                }

                buffer.AppendFormat(LocalizationManager.ToLocalizedString(LocalizationKey.StartTime), LanguageHelper.GetDateStringLocalized(startTime));
                buffer.AppendLine();
                if (minutesLeft < 60)
                {
                    buffer.AppendFormat(LocalizationManager.ToLocalizedString(LocalizationKey.LeftTime), minutesLeft);
                }
                else
                {
                    buffer.AppendFormat("{0}: {1}", LocalizationManager.ToLocalizedString(LocalizationKey.Left), MoneyHelper.GetFormattedTimeHourMinutesString((int) timeLeft.TotalSeconds, true, true, false));
                }

                GuiTournamentLocalizer.LocalizeLabel(defaultTimeLabel, buffer.ToString());
                GuiTournamentLocalizer.LocalizeLabel(testDriveTimeLabel, buffer.ToString());
            }

            break;

            case TournamentStatus.Active:
            // Shows the same layout and requirements as Created, with an in-progress label in
            // place of the countdown.
            ShowDefaultInfo();
            LoadRequirements();
            GuiTournamentLocalizer.LocalizeLabel(defaultTimeLabel, LocalizationKey.InProgress);
            GuiTournamentLocalizer.LocalizeLabel(testDriveTimeLabel, LocalizationKey.InProgress);
            break;

            // Finished, CancelledNotEnoughPlayers and any other status show only the start date.
            default:
            ShowHistoryInfo();
            var timeLabel = objectHistoryInfo.transform.FindChild("Label Time").GetComponent<UILabel>();
            DateTime dateTime = DateTime.SpecifyKind(currentTournament.StartTime, DateTimeKind.Utc).ToLocalTime();
            GuiTournamentLocalizer.LocalizeLabel(timeLabel, LanguageHelper.GetShortDateStringLocalized(dateTime));
            // The test-drive time label also gets the date, although the history layout is the one
            // shown.
            GuiTournamentLocalizer.LocalizeLabel(testDriveTimeLabel, LanguageHelper.GetShortDateStringLocalized(dateTime));
            break;
        }
    }

    /// <summary>
    /// Sets the fixed headers and button label and blanks the three history gold labels. Those
    /// labels are filled again only when a later LoadRequirements calls LoadPrize.
    /// </summary>
    private void LocalizeLabels(Transform trans)
    {
        var btnTreeLabel = trans.FindChild("Button Tree").FindChild("Label").GetComponent<UILabel>();
        var labelDescription = trans.FindChild("Label Description Header").GetComponent<UILabel>();
        var labelRequirements = trans.FindChild("Label Requirements").GetComponent<UILabel>();
        var btnBuyHelicopterLabel = objectButtonBuyHelicopter.transform.FindChild("Label").GetComponent<UILabel>();

        GuiTournamentLocalizer.LocalizeLabel(btnTreeLabel, LocalizationKey.TournamentTree);
        GuiTournamentLocalizer.LocalizeLabel(labelDescription, LocalizationKey.Description);
        GuiTournamentLocalizer.LocalizeLabel(labelRequirements, LocalizationKey.Requirements);
        GuiTournamentLocalizer.LocalizeLabel(btnBuyHelicopterLabel, LocalizationKey.Buy);

        objectHistoryInfo.transform.FindChild("Label Gold 1").GetComponent<UILabel>().text = string.Empty;
        objectHistoryInfo.transform.FindChild("Label Gold 2").GetComponent<UILabel>().text = string.Empty;
        objectHistoryInfo.transform.FindChild("Label Gold 3").GetComponent<UILabel>().text = string.Empty;
    }

    /// <summary>
    /// The parent switches to the players view for this tournament; the tree handler below does the
    /// same with the tree view.
    /// </summary>
    private void OnButtonPlayersClick(object sender, EventArgs eventargs)
    {
        tournamentMain.LoadTournamentInfo(currentTournament, GuiTournamentViewState.Players);
    }

    private void OnButtonTreeClick(object sender, EventArgs eventargs)
    {
        tournamentMain.LoadTournamentInfo(currentTournament, GuiTournamentViewState.Tree);
    }

    /// <summary>
    /// Does nothing unless the tournament still requires a specific helicopter model.
    /// </summary>
    private void OnButtonBuyHelicopterClick(object sender, EventArgs eventargs)
    {
        if (currentTournament.Requirements != null)
        {
            if (currentTournament.Requirements.HelicopterModelType != null)
            {
                BuyHelicopter((HelicopterModelType) currentTournament.Requirements.HelicopterModelType);
            }
        }
    }

    /// <summary>
    /// An owned model needs no purchase. Otherwise a rank that allows the model leads to the
    /// in-game currency path, and any other rank leads to the store path.
    /// </summary>
    private void BuyHelicopter(HelicopterModelType helicopterModelType)
    {
        if (!ProfileHelicopterHelper.HasHelicopter(helicopterModelType))
        {
            if (RankHelper.CanThatRankHaveHelicopter(Profile.Pilot.Rank, helicopterModelType))
            {
                BuyHelicopterForGameMoney(helicopterModelType);
            }
            else
            {
                BuyHelicopterInStore(helicopterModelType);
            }
        }
    }

    private void BuyHelicopterForGameMoney(HelicopterModelType helicopterModelType)
    {
        HelicopterModelTypeDataBase helicopterModelData = HelicopterModelTypeDataFactory.GetHelicopterModelTypeData(helicopterModelType);
        // The VIP discount is applied both to the displayed price and, through the same
        // percentage, to the affordability check and the purchase call.
        int helicopterPrice = PriceManager.GetPriceWithDiscount(helicopterModelData.Cost, VipStatusHelper.HelicopterDiscountInPercentages);
        bool priceInGold = helicopterModelData.IsGold;
        if (MoneyHelper.IsEnoughMoneyToBuyHelicopter(helicopterModelType, VipStatusHelper.HelicopterDiscountInPercentages))
        {
            string price = MoneyHelper.GetFormattedMoneyString(helicopterPrice, !priceInGold);
            string helicopterShortName = helicopterModelData.ShortName;

            // On Yes the button is disabled, the helicopter is bought and initialized, and
            // LoadRequirements is re-run so the requirement line and buy button reflect ownership.
            GuiTournamentMessage.Instance.ShowYesNo(string.Format(LocalizationManager.ToLocalizedString(LocalizationKey.AreYouSureBuyHelicopter), helicopterShortName, price) + "?",
                                                    () =>
                                                    {
                                                        objectButtonBuyHelicopter.GetComponent<UIButton>().isEnabled = false;
                                                        ProfileHelicopterHelper.BuyHelicopter(helicopterModelType, true, false, HelicopterUpgradeLevel.WithoutUpgrade, VipStatusHelper.HelicopterDiscountInPercentages);
                                                        Irrelevant.Assets.Scripts.GuiMenu.GuiMenuCommon.Helicopter.InitializeHelicopter(helicopterModelType);
                                                        LoadRequirements();
                                                    });
        }
        else
        {
            // Not enough money shows the shortfall, in gold or silver depending on the model's
            // currency.
            ShowNotEnoughMoneyMessage(priceInGold, helicopterPrice);
        }
    }

    private void BuyHelicopterInStore(HelicopterModelType helicopterModelType)
    {
        HelicopterModelTypeDataBase helicopterModelData = HelicopterModelTypeDataFactory.GetHelicopterModelTypeData(helicopterModelType);

        // The store product is matched by the integer value of the helicopter's Product field.
        // With no match, only the rank notice is shown.
        StoreKitProduct product = StoreKitManager.StoreKitProducts.Find(p => p.ProductId == (int) helicopterModelData.Product);
        if (product != null)
        {
            string purchaseNotice = string.Format("{0} {1}", string.Format(LocalizationManager.ToLocalizedString(LocalizationKey.HelicopterAvailableWithRank), RankHelper.GetRankString(RankHelper.GetMinRankForHelicopter(helicopterModelType))),
                                                  string.Format(LocalizationManager.ToLocalizedString(LocalizationKey.GetSpecialAccessToHelicopter), product.Price, product.CurrencySymbol));
            GuiTournamentMessage.Instance.ShowYesNo(purchaseNotice,
                                                    () =>
                                                    {
                                                        // The button is disabled only when Purchase returns
                                                        // true. LoadTournament and LoadRequirements later
                                                        // set it from StoreKitManager.IsPurchaseInProcess.
                                                        if (product.Purchase())
                                                        {
                                                            objectButtonBuyHelicopter.GetComponent<UIButton>().isEnabled = false;
                                                        }
                                                    });
        }
        else
        {
            GuiTournamentMessage.Instance.ShowOk(string.Format(LocalizationManager.ToLocalizedString(LocalizationKey.HelicopterAvailableWithRank), RankHelper.GetRankString(RankHelper.GetMinRankForHelicopter(helicopterModelType))));
        }
    }

    /// <summary>
    /// The shortfall is price minus the matching balance. For example, price 500 in gold with 320
    /// Gold gives 180. A recharge offer is added only when the purchase page and the internet are
    /// both available; otherwise only an OK message is shown.
    /// </summary>
    public static void ShowNotEnoughMoneyMessage(bool isGold, int price)
    {
        int moneyLeft = price - (isGold ? Profile.Pilot.Gold : Profile.Pilot.Money);
        string message = string.Format(LocalizationManager.ToLocalizedString(LocalizationKey.YouDontHaveEnough), moneyLeft, isGold ? LocalizationManager.ToLocalizedString(LocalizationKey.Gold) : LocalizationManager.ToLocalizedString(LocalizationKey.Silver));

        if (!MoneyHelper.IsPurchasePageAvailable || !NetworkManager.IsInternetAvailable)
        {
            GuiTournamentMessage.Instance.ShowOk(message);
        }
        else
        {
            message = string.Format("{0} {1}", message, LocalizationManager.ToLocalizedString(LocalizationKey.DoYouWantToRechargeIt));

            GuiTournamentMessage.Instance.ShowYesNo(message, GoToPurchasePage);
        }
    }

    /// <summary>
    /// Hides the tournament menu, opens the purchase page and sets the CommonGameObject flag named
    /// for showing the tournament menu on awake.
    /// </summary>
    private static void GoToPurchasePage()
    {
        GuiTournamentMain.Hide();
        Irrelevant.Assets.Scripts.GuiMenu.GuiMenuCommon.Draw.GoToPurchasePage(null);
        CommonGameObject.Instance.NeedToShowTournamentMenuOnAwake = true;
    } 

    /// <summary>
    /// Reacts only when the updater's selected tournament has the same Id as this panel's and the
    /// panel has been loaded. It adopts the updater's object and refreshes the player count,
    /// requirements and winners footer, but not the time, region or name.
    /// </summary>
    private void OnSelectedTournamentLoaded(object sender)
    {
        if (currentTournament != null && GuiTournamentUpdater.Instance.SelectedTournament != null && 
            GuiTournamentUpdater.Instance.SelectedTournament.Id == currentTournament.Id && baseTransform != null)
        {
            currentTournament = GuiTournamentUpdater.Instance.SelectedTournament;
            LoadPlayerListButton(currentTournament);
            LoadRequirements();
            LoadFooter();
        }
    }
    
    /// <summary>
    /// Each of these helpers activates at most one of the three layouts and deactivates the others.
    /// </summary>
    private void ShowDefaultInfo()
    {
        objectDefaultInfo.SetActive(true);
        objectHistoryInfo.SetActive(false);
        objectTestDriveInfo.SetActive(false);
    }

    private void ShowHistoryInfo()
    {
        objectDefaultInfo.SetActive(false);
        objectHistoryInfo.SetActive(true);
        objectTestDriveInfo.SetActive(false);
    }

    private void HideAllInfo()
    {
        objectDefaultInfo.SetActive(false);
        objectHistoryInfo.SetActive(false);
        objectTestDriveInfo.SetActive(false);
    }
}
