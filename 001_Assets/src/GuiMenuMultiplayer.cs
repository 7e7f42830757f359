/*
 * Draws the multiplayer lobby with Unity's immediate-mode GUI: a back button and title, sortable
 * column captions, a checkbox that hides full servers, a scrollable server list, and Create and
 * Join buttons. Awake clears the selection and resets sorting, OnGui draws one GUI pass, and
 * Update forwards to the list's slider. Each OnGui pass first re-checks the selected server
 * against a freshly built list, then draws. Clicks come back through callbacks that change the
 * static selection, sort and hide state. The nested SortServers rebuilds the list from
 * PhotonNetworkManager.UserServers and sorts it on every read, and joining a paid server takes
 * gold only after the player confirms.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Assets.Scripts.Localization;
using Assets.Scripts.Utils.Network;
using Irrelevant.Assets.Scripts.GuiMenu;
using Irrelevant.Assets.Scripts.Utils.Network;
using UnityEngine;
using ServerType=Assets.Scripts.Utils.Network.ServerType;

public static class GuiMenuMultiplayer
{
    private const float ReceiveServersTimeOutInSeconds = 10;
    private const float RefreshServersTimeOutInSeconds = 10;

    private const int BoxLeft = 120;
    private const int BoxTop = 63;
    /// <summary>
    /// Set false by Awake and OnCreateClick, and set true on the first OnGui pass after either of
    /// them.
    /// </summary>
    private static bool isServerJustCreated;

    /// <summary>
    /// A single slider serves the server list: DrawListOfServers opens and closes it each pass,
    /// DrawServer reads IsMoving, and Update forwards per-frame updates to it.
    /// </summary>
    private static GuiMenuSlider slider = new GuiMenuSlider();

    private const int ScrollLeft = 130;
    private const int ScrollTop = 167;

    private const int ServerNameLeft = 140;
    private const int ServerStakeLeft = 330;
    private const int ServerCostLeft = 390;
    private const int ServerMapLeft = 465;
    private const int ServerTimeLeft = 560;
    private const int ServerPlayersLeft = 660;
    private const int ServerItemFullHeight = 73;

    /// <summary>
    /// The server the Join button acts on; null means none. CheckSelectedServerIsAvalible replaces
    /// it each pass with the current list entry that has the same RoomName, so its player counts
    /// stay current.
    /// </summary>
    private static ServerInformation selectedServer = null;

    private static Rect scrollRect = new Rect(320, 54, 613, Consts.PilotItemFullHeight * 4);
    private static Rect scrollViewRect = new Rect(0, 0, 613, Consts.PilotItemFullHeight * 4);

    /// <summary>
    /// Starts true and is not touched by Awake, so the player's choice carries over when the dialog
    /// is opened again.
    /// </summary>
    private static bool hideServersWithMaxConnections = true;

    /// <summary>
    /// Clears the selection, starts the camera rotation for this dialog, then returns sorting to
    /// its start state with no cached list.
    /// </summary>
    public static void Awake()
    {
        isServerJustCreated = false;
        ResetSelectedServer();
        GuiMenuCameraHelper.StartRotation(GameDialog.Multiplayer);
        SortServers.Awake();
    }

    /// <summary>
    /// The selection is validated before anything is drawn, so the Join button, the row border and
    /// any join callback in this pass see a server that is still listed and not full.
    /// </summary>
    public static void OnGui()
    {
        CheckSelectedServerIsAvalible();

        if (!isServerJustCreated)
        {
            isServerJustCreated = true;
        }

        string backText = LocalizationManager.ToLocalizedString(LocalizationKey.Back);
        GuiMenuCommon.Draw.DrawMainTopButton(backText, Back);

        string titleText = LocalizationManager.ToLocalizedString(LocalizationKey.Multiplayer);
        GuiMenuCommon.Draw.DrawTitle(titleText);
        DrawMainWindow();
        DrawCaptions();
        DrawHideServersBotton();
        DrawListOfServers();
        DrawBottomButtons();
    }

    /// <summary>
    /// Looks up list entries by RoomName, the key used for selection throughout. With exactly one
    /// match, the selection becomes that fresh object. With no match, or when the selection reports
    /// HasMaxConnections, the selection is cleared. For example, a selected room that filled up
    /// since the last pass is deselected in the next pass.
    /// </summary>
    private static void CheckSelectedServerIsAvalible()
    {
        if (selectedServer != null)
        {
            var serversWithRoomName = from m in SortServers.SortedListOfServers where m.RoomName == selectedServer.RoomName select m;

            var serversWithRoomNameList = serversWithRoomName.ToList();
            if (serversWithRoomNameList.Count == 1)
            {
                selectedServer = serversWithRoomNameList[0];
            }

            if (selectedServer.HasMaxConnections || serversWithRoomNameList.Count == 0)
            {
                ResetSelectedServer();
            }
        }
    }


    public static void Back()
    {
        GuiMenuCommon.Click.OnNextDialogClick(GameDialog.MainMenu, 0f);
    }

    public static void Update()
    {
        slider.Update();
    }

    private static void DrawBottomButtons()
    {
        DrawCreateJoinButtons();
    }


    private static void DrawCreateJoinButtons()
    {
        string joinText = LocalizationManager.ToLocalizedString(LocalizationKey.Join);
        string createText = LocalizationManager.ToLocalizedString(LocalizationKey.Create);

        // Create is drawn only once the pilot's experience reaches the minimum for
        // RankHelper.MinRankForCreatingPersonalServers; below that no Create button appears at
        // all.
        bool hasMinRankForCreatingServers = Profile.Pilot.Experience >= RankHelper.GetMinExperienceForRank(RankHelper.MinRankForCreatingPersonalServers);

        if (hasMinRankForCreatingServers)
        {
            GuiMenuCommon.Draw.DrawRightLeftButtonOnMainWindow(OnCreateClick, null, createText, leftDisabled: false, applyLeftOffset:false);
        }

        // Join is always drawn but is enabled only when a server is selected, and that selection
        // was already validated earlier in this pass.
        bool showButtons = selectedServer != null;

        GuiMenuCommon.Draw.DrawRightButtonOnMainWindow(OnJoinClick, null, joinText, enabled:showButtons, applyRightOffset:false);
    }


    private static void DrawMainWindow()
    {
        GuiMenuCommon.Draw.DrawMainWindow();
    }

    private static void DrawCaptions()
    {
        DrawCaption(
            LocalizationManager.ToLocalizedString(LocalizationKey.ServerName), ServerNameLeft, 250,
            SortServers.SortType.ServerName);
        DrawCaption(
            LocalizationManager.ToLocalizedString(LocalizationKey.Cost), ServerCostLeft, 75,
            SortServers.SortType.Cost);
        DrawCaption(
            LocalizationManager.ToLocalizedString(LocalizationKey.Map), ServerMapLeft, 95, SortServers.SortType.Map);
        DrawCaption(
            LocalizationManager.ToLocalizedString(LocalizationKey.Time), ServerTimeLeft, 100, SortServers.SortType.Time);
        DrawCaption(
            LocalizationManager.ToLocalizedString(LocalizationKey.Players), ServerPlayersLeft, 200,
            SortServers.SortType.Players);

    }

    /// <summary>
    /// Draws a caption label with a clickable button over the same rect, which passes sortType to
    /// SortServers.SelectSortType. The active column also gets an up or down arrow just to the
    /// right of its text.
    /// </summary>
    private static void DrawCaption(string label, int left, int width, SortServers.SortType sortType)
    {

        Rect captionRect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, 
            left, 78, width, 45, Consts.MainWindowLeftNotScaleFrom, Consts.MainWindowTopNotScaleFrom); 

        // The font size is set before the CalcSize call below so that the measured width matches
        // the text the label draws.
        FontHelper.SetFontSize(FontSize.Pt30);
        GUIStyle style = StyleHelper.LabelStyle;
        style.normal.textColor = ColorHelper.OrangeColor;

        GUI.Label(captionRect, label, style);
        
        ButtonHelper.Button(captionRect, SortServers.SelectSortType, new object[] { sortType });

        bool selected = SortServers.CurrentSortType == sortType;

        if (selected)
        {
            Texture sortIcon = SortServers.IsSortingAscending
                                   ? GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuSortUp"]
                                   : GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuSortDown"];

            // The measured width is divided by SizeMultiplier to bring it into the same unscaled
            // units as left. For example, 150 px with a multiplier of 1.5 gives 100, which puts
            // the arrow at left + 103.
            var captionWidth = (int) (style.CalcSize(StyleHelper.GuiContent(label)).x/DeviceMultipliers.SizeMultiplier);

            // The arrow is drawn at half its texture size, at y 91 rather than the caption's 78.
            captionRect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left + captionWidth + 3, 91, sortIcon.width / 2, sortIcon.height / 2,
                Consts.MainWindowLeftNotScaleFrom, Consts.MainWindowTopNotScaleFrom);

            GUI.DrawTexture(captionRect, sortIcon);
        }
    }

    private static void DrawHideServersBotton()
    {
        bool isChecked = hideServersWithMaxConnections;


        // Drawn from the current flag. A click flips the flag through OnHideServersButtonClick,
        // and the list reflects the change on the next pass.
        GuiMenuCommon.Draw.DrawCheckBox(isChecked,
            LocalizationManager.ToLocalizedString(LocalizationKey.HideServersWithMaxConnections),
            ScrollLeft, 559, OnHideServersButtonClick, null,
            Consts.MainWindowLeftNotScaleFrom, Consts.MainWindowTopNotScaleFrom);
    }

    private static void OnHideServersButtonClick(object[] objects)
    {
        hideServersWithMaxConnections = !hideServersWithMaxConnections;
    }

    private static void DrawListOfServers()
    {

        // Reading SortedListOfServers rebuilds the list and refreshes CountOfUnfilledServers, so
        // the count used for the content height is valid only after this read. The content height
        // is the number of shown rows times ServerItemFullHeight: 5 servers with 2 full and hiding
        // on give 3 * 73 = 219.
        int serversCount = SortServers.SortedListOfServers.Count;

        //because of "hideFullServers"
        int heightServersCount = hideServersWithMaxConnections ? SortServers.CountOfUnfilledServers : SortServers.SortedListOfServers.Count; 

        // The viewport is 438 high, which is exactly six rows (6 * 73), so the content overflows
        // it once more than six rows are shown.
        slider.BeginSlider(ScrollLeft, 123, 700, 438, Consts.MainWindowLeftNotScaleFrom, Consts.MainWindowTopNotScaleFrom,
            0, 0, 700, heightServersCount*ServerItemFullHeight, GuiMenuSliderType.Vertical, ScaleType.ScalePosition, ScaleType.ScalePosition);

        int actualIndex = 0;   //shows actual index of current server taking into consideration the hiding of full servers      
        // Because rows are positioned by the shown-row index, the light and dark shading
        // alternates over shown rows only.
        for (int i = 0; i < serversCount; i++)
        {
            ServerInformation serverInformation = SortServers.SortedListOfServers[i];

            if (hideServersWithMaxConnections)
            {
                if (serverInformation.HasMaxConnections)
                    continue;
            }

            DrawServer(serverInformation, actualIndex);
            actualIndex++;
        }

        slider.EndSlider();

        // The scrollbar is drawn after EndSlider closes the scroll region, at x 806 just right of
        // the 700-wide list.
        slider.DrawVerticalScrollBar(806, 123, 437, Consts.MainWindowLeftNotScaleFrom, Consts.MainWindowTopNotScaleFrom);
    }

    /// <summary>
    /// Draws one row at indexToDraw * ServerItemFullHeight inside the slider's content area;
    /// clicking the row selects its server through OnSelectServer.
    /// </summary>
    private static void DrawServer(ServerInformation serverInformation, int indexToDraw)
    {
        string serverName = serverInformation.Name;
        Texture mapTexture = LevelHelper.GetSmallTextureOfMap(serverInformation.Map);
        // Capacity is shown as MaxConnections + 1, and a full server shows its count equal to
        // capacity. For example, MaxConnections 7 with 3 connected gives "3/8", and a full server
        // gives "8/8" whatever ConnectedPlayers holds.
        var playersCount = serverInformation.HasMaxConnections ? serverInformation.MaxConnections + 1 : serverInformation.ConnectedPlayers;

        string playersString = playersCount + "/" +
                               (serverInformation.MaxConnections + 1);

        int fullGameTimeInSeconds = serverInformation.GameTime;

        // Splits the seconds into whole minutes and a two-digit remainder: 125 gives 2 and 5,
        // shown as "2:05", and 3600 gives "60:00".
        int gameTimeInMinutes = fullGameTimeInSeconds / 60;
        int gameTimeInSeconds = fullGameTimeInSeconds - gameTimeInMinutes*60;
        
        string gameTime = gameTimeInMinutes + ":" + gameTimeInSeconds.ToString("D2");

        int topCoordinate = indexToDraw * ServerItemFullHeight;
        // Even rows get the light texture and odd rows the dark one, and the row rect takes the
        // background texture's size.
        Texture rowBackground = indexToDraw % 2 == 0
                                    ? CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuTabLight"]
                                    : CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuTabDark"];

        Rect rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, 0, topCoordinate, rowBackground.width, rowBackground.height);

        // No select button is drawn while the slider is moving, so a drag that passes over a row
        // does not select it.
        if (!slider.IsMoving)
        {
            //first we draw the transparent button
            ButtonHelper.Button(rect, OnSelectServer, new object[] { serverInformation });
        }

        //and then place the label and image on top of it
        GUI.DrawTexture(rect, rowBackground);


        //and last of all draw the border for the selected server
        if (selectedServer != null)
        {
            // The row is matched to the selection by RoomName rather than by reference, because
            // the same room may arrive as a different object.
            if (serverInformation.RoomName == selectedServer.RoomName)
            {
                GUI.DrawTexture(rect, CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuTabBorder"]);
            }
        }


        int labelWidth = 300;
        int labelHeigh = 100; 
        int topOffset = 18;

        //Server name
        string label = serverName;

        // The name gets 250 units starting at x 10. With isHistoryActive set to true, the style's
        // color is AlmostWhiteColor, and that style is reused for the cost, time and players
        // labels.
        rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, 10, topCoordinate + topOffset, 250, labelHeigh);

        var serverStyle = StyleHelper.LabelStyle;

        bool isHistoryActive = true;
        serverStyle.normal.textColor = isHistoryActive ? ColorHelper.AlmostWhiteColor : ColorHelper.DarkGreyColor;

        GUI.Label(rect, label, serverStyle);

        //Cost
        if (serverInformation.GameCost.Value > 0)
        {
            // The amount and gold icon appear only for paid servers, so free rows leave this
            // column empty. The icon sits at x 260, left of the amount at 287.
            label = serverInformation.GameCost.Value.ToString();
            rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, 287, topCoordinate + topOffset, 48, labelHeigh);
            GUI.Label(rect, label, serverStyle);

            Texture gold = CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuGoldSmall"];
            rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, 260, topCoordinate + topOffset, gold.width, gold.height);
            GUI.DrawTexture(rect, gold);
        }

        //Map
        //map icon
        rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, 335, topCoordinate + 9, 48, 48);
        // The 48 by 48 map thumbnail is placed 9 units below the row top rather than at topOffset.
        GUI.DrawTexture(rect, mapTexture);

        //Time
        label = gameTime;
        rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, 430, topCoordinate + topOffset, labelWidth, labelHeigh);
        GUI.Label(rect, label, serverStyle);

        //Players
        label = playersString;
        rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, 530, topCoordinate + topOffset, labelWidth, labelHeigh);
        GUI.Label(rect, label, serverStyle);

    }

    /// <summary>
    /// A full server is refused with a notice and the selection is cleared. For a paid server, gold
    /// is checked first; if there is enough, the player is asked to confirm the cost. A free server
    /// connects at once.
    /// </summary>
    private static void OnJoinClick(object[] parameters)
    {
        if (selectedServer != null)
        {
            if (selectedServer.HasMaxConnections)
            {
                // The notice shows capacity as MaxConnections + 1, matching the list's player
                // column.
                string message = (string.Format(LocalizationManager.ToLocalizedString(LocalizationKey.AchievedMaxNumberOfPlayers)
                                                   , (selectedServer.MaxConnections + 1).ToString()));
                AlertHelper.AddNotification(message);
                selectedServer = null;
            }
            else
            {
                if(selectedServer.GameCost.Value>0)
                {
                    // When gold is short, only the not-enough-money message is shown: no
                    // confirmation alert is raised and the selection is kept.
                    if(!MoneyHelper.IsEnoughGoldToBuy(selectedServer.GameCost.Value))  
                    {
                        GuiMenuCommon.Draw.ShowNotEnoughMoneyMessage(true, selectedServer.GameCost.Value);
                        return;
                    }

                    AlertHelper.AddAlert(LocalizationManager.ToLocalizedString(LocalizationKey.AreYouSure),
                                         string.Format(LocalizationManager.ToLocalizedString(LocalizationKey.CostGameMessage),
                                            selectedServer.GameCost.Value), true, delegate
                        {
                            // Gold is taken only inside the confirmation callback, just before
                            // connecting. Dismissing the alert costs nothing. The callback reads
                            // selectedServer when it runs, not when the alert was made: a server
                            // that filled up or left the list meanwhile is no longer selected, and
                            // nothing is taken or joined.
                            if (selectedServer == null)
                            {
                                return;
                            }
                            Profile.Pilot.Gold -= selectedServer.GameCost.Value;
                            Connect();
                        });

                    
                }
                else
                {
                    Connect();
                }
            }
        }
    }

    /// <summary>
    /// Needs a non-null selectedServer. GameContent.ActiveServer is set before JoinGame, so it
    /// already holds the server when the join starts.
    /// </summary>
    private static void Connect()
    {
        GameContent.ActiveServer = selectedServer;
        NetworkManager.JoinGame(ServerType.Personal, selectedServer);
    }

    /// <summary>
    /// parameters[0] is the ServerInformation that DrawServer bound to the row. Full rows are
    /// listed when hiding is off; clicking one shows the capacity notice and leaves the current
    /// selection unchanged.
    /// </summary>
    private static void OnSelectServer(object[] parameters)
    {
        var info = (ServerInformation) parameters[0];

        if (info.HasMaxConnections)  //chech if selected server has max connections
        {
            AlertHelper.AddNotification(string.Format(LocalizationManager.ToLocalizedString(LocalizationKey.AchievedMaxNumberOfPlayers),
                                   (info.MaxConnections+1).ToString(CultureInfo.InvariantCulture)));    
        }
        else
        {
            selectedServer = info;
        }
    }

    public static void ResetSelectedServer()
    {
        selectedServer = null;
    }
    
    /// <summary>
    /// Clears the selection and sets Options.GameCost to 0 before opening the NewServer dialog, so
    /// that dialog opens with a cost of 0.
    /// </summary>
    private static void OnCreateClick(object[] parameters)
    {
        isServerJustCreated = false;
        ResetSelectedServer();
        Options.GameCost = 0;
        GuiMenuCommon.Click.OnNextDialogClick(GameDialog.NewServer, 0f);
    }


    /// <summary>
    /// Keeps the sort column and direction across passes and builds the sorted list on demand.
    /// Because the list is rebuilt on every read, only sortType and ascending carry state from one
    /// read to the next.
    /// </summary>
    static class SortServers
    {
        public enum SortType
        {
            ServerName,
            Cost,
            Map,
            Players,
            Time
        }

        private static SortType sortType;
        private static bool ascending = false;

        /// <summary>
        /// The number of servers without max connections, as counted by the last
        /// SortedListOfServers read; ResetListOfServers sets it to 0 until the next read.
        /// </summary>
        public static int CountOfUnfilledServers;

        public static SortType CurrentSortType
        {
            get { return sortType; }
        }

        public static bool IsSortingAscending
        {
            get { return ascending; }
        }

        static List<ServerInformation> listOfServers;


        /// <summary>
        /// Each read makes a new list from PhotonNetworkManager.UserServers, recounts the unfilled
        /// servers and sorts. A caller holding an earlier result keeps that snapshot, while later
        /// reads reflect new server data.
        /// </summary>
        public static List<ServerInformation> SortedListOfServers
        {
            get
            {
                listOfServers = new List<ServerInformation>();
                CountOfUnfilledServers = 0;
                foreach (ServerInformation server in PhotonNetworkManager.UserServers)
                {
                    if (!server.HasMaxConnections)
                    {
                        CountOfUnfilledServers++; 
                    }
                    listOfServers.Add(server);
                }
                Sort();
                return listOfServers;
            }
        }

        /// <summary>
        /// Clicking the active column flips its direction; clicking another column switches to it
        /// with that column's default direction. For example, with Players active, clicking Players
        /// toggles ascending, while clicking Map selects Map ascending.
        /// </summary>
        public static void SelectSortType(object[] objects)
        {
            var newsortType = (SortType) objects[0];

            if (newsortType == sortType)
            {
                ascending = !ascending;
            }
            else
            {
                sortType = newsortType;
                SetDefaultSortDirection();
            }

            ResetListOfServers();
        }


        public static void ResetListOfServers()
        {
            listOfServers = null;
            CountOfUnfilledServers = 0;
        }

        static void SetDefaultSortDirection()
        {
            // Name and map default to ascending. Cost, time and players default to descending.
            if (sortType == SortType.ServerName || sortType == SortType.Map)
            {
                ascending = true;
            }
            else
            {
                ascending = false;
            }
        }


        /// <summary>
        /// The start state is Players with ascending true, unlike the descending direction
        /// SetDefaultSortDirection gives Players when its caption is clicked.
        /// </summary>
        public static void Awake()
        {
            sortType = SortType.Players;
            ascending = true;
            ResetListOfServers();
                    
        }

        /// <summary>
        /// Dispatches on sortType. List&lt;T&gt;.Sort is not stable, so servers that compare equal
        /// can change places between rebuilds.
        /// </summary>
        static void Sort()
        {
            switch (sortType)
            {
                case SortType.Map:
                    SortByMap();
                    break;
                case SortType.Time:
                    SortByTime();
                    break;
                case SortType.Cost:
                    SortByCost();
                    break;
                case SortType.Players:
                    SortByPlayers();
                    break;
                case SortType.ServerName:
                    SortByServerName();
                    break;
            }
        }

        private static void SortByMap()
        {
            listOfServers.Sort((ServerInformation s1, ServerInformation s2) =>
                {
                    // The leading -1 reverses Map.CompareTo, so with ascending true the greatest
                    // Map value comes first, and with ascending false the least comes first.
                    return -1*s1.Map.CompareTo(s2.Map)*(ascending ? 1 : -1);
                });
        }

        /// <summary>
        /// Time, and cost below, compare the raw values directly, and the result is multiplied by
        /// -1 when sorting descending.
        /// </summary>
        private static void SortByTime()
        {
            listOfServers.Sort((s1, s2) =>
                {
                    return (s1.GameTime.CompareTo(s2.GameTime))*(ascending ? 1 : -1);
                });
        }

        private static void SortByCost()
        {
            listOfServers.Sort((s1, s2) =>
                {
                    return (s1.GameCost.Value.CompareTo(s2.GameCost.Value))*(ascending ? 1 : -1);
                });
        }

        /// <summary>
        /// Orders by connected players and breaks ties by MaxConnections, both in the chosen
        /// direction. For example, ascending gives (2 players, max 3), then (2, max 7), then (5,
        /// max 3).
        /// </summary>
        private static void SortByPlayers()
        {
            listOfServers.Sort((ServerInformation s1, ServerInformation s2) =>
                {
                    var result = s1.ConnectedPlayers.CompareTo(s2.ConnectedPlayers);
                    if (result != 0)
                    {
                        return result*(ascending ? 1 : -1);
                    }
                    return s1.MaxConnections.CompareTo(s2.MaxConnections)*(ascending ? 1 : -1);
                });
        }

        private static void SortByServerName()
        {
            listOfServers.Sort((ServerInformation s1, ServerInformation s2) =>
                {
                    // Upper-casing both names makes the comparison ignore letter case; string
                    // CompareTo uses the current culture.
                    return (s1.Name.ToUpper().CompareTo(s2.Name.ToUpper()))*(ascending ? 1 : -1);
                });
        }
    }
}
