/*
 * Draws and updates a heads-up display of pilot rating bars, target markers over enemy helicopters
 * and a corner radar, all built from elements created through GuiManager.Instance.InitGuiElement.
 * A caller runs Init once to fix the scale, then feeds rating lists to UpdateRatingTable, which
 * recreates the slider and name label arrays through InitSliders when their counts no longer match
 * and lays the rows out by list order, or by team when IsShowTeams is set. The
 * UpdateEnemyIndicators* and UpdateRadar* methods rebuild their marker arrays only when the set of
 * tracked ids changes, while the matching *Position methods move the existing markers on each
 * call. The radar update methods also replay the cached rating list, so the table keeps refreshing
 * as long as they are called. playersColors, filled in InitSliders, supplies the tournament color
 * override to every marker builder, and Visible switches the created elements on or off together.
 */
namespace Irrelevant.Assets.Scripts.GUI
{
    using System.Collections.Generic;
    using System.Linq;

    using global::Assets.Scripts.World.Players.PilotData.UpgradeBonus;

    using Irrelevant.Assets.Scripts.GUI.Elements;
    using Irrelevant.Assets.Scripts.World.Players;

    using TournamentUtils.Models;

    using UnityEngine;

    /// <summary>
    /// Owns no Unity component itself; each element it shows is created through GuiManager and
    /// destroyed with Object.Destroy or Object.DestroyObject when its array is rebuilt.
    /// </summary>
    public class GuiPlayersRating
    {
        /// <summary>
        /// Backing field for Visible; it starts true, so elements are shown by default until the
        /// property is set to false.
        /// </summary>
        private bool enabled = true;

        /// <summary>
        /// Rows in slots 0 to 9 are shown; the own player's row, when ranked lower, is pinned to
        /// slot 10, so with 14 players ahead of it it is drawn at slot 10 instead of 14.
        /// </summary>
        private const int CountPlayersInRating = 10;
        /// <summary>
        /// When true, UpdateRatingTable switches to the team layout and InitSliders also creates
        /// the two team bars, so it has to be set before InitSliders runs or the team bars will not
        /// exist.
        /// </summary>
        public bool IsShowTeams;

        /// <summary>
		/// Список хелликтопетов для которых отображаются треугольники на хелответы.
        /// </summary>
        private List<Helicopter> enemyIndicators;

        /// <summary>
        /// Parallel to enemyIndicators by index; entry i is the marker drawn over
        /// enemyIndicators[i].
        /// </summary>
        private GuiImage[] indicatorsArrow;

        /// <summary>
        /// Parallel to sliders: names[i] is the label for the row whose slider is sliders[i], and
        /// both indexes come from playersSliders.
        /// </summary>
        private GuiLabel[] names;

        /// <summary>
        /// Словарь, хранит соответсвие "Id пилота - Индекс слайдера" для до изменения положений слайдеров.
		/// Положения слайдером зависят от порядка пилотов в рейтинге 
		/// так что этот словать требуется перестрановаить при каждом изменении положения слайдера.
        /// </summary>
        private Dictionary<int, int> playersSliders;

        /// <summary>
        /// Created once, by the first radar rebuild that reaches its null check, and shared by
        /// helicopter and actor dots; its Visible flag also gates both radar position updates.
        /// </summary>
        private GuiImage radarBackround;

        /// <summary>
        /// Parallel to radarPoints; the list is replaced on every radar update, even when the dots
        /// are not rebuilt.
        /// </summary>
        private List<Helicopter> radarHelicopters;
		/// <summary>
		/// Parallel to radarActorsPoints and compared by game object reference rather than by id.
		/// </summary>
		private List<global::Assets.Scripts.MManager.MActor> radarActors;

        private GuiImage[] radarPoints;

		private GuiImage[] radarActorsPoints;

        /// <summary>
        /// Set in Init and passed to every SetElementPosition, SetLabelPosition and
        /// SetAbsolutePosition call.
        /// </summary>
        private float scale;

        private GuiSlider[] sliders;

        /// <summary>
        /// Two bars: index 0 for Team.Team1 and index 1 for Team.Team2, as UpdateTeamRatingTable
        /// reads them.
        /// </summary>
        private GuiSlider[] teamSliders;

        /// <summary>
        /// Created in Init; in this class it is only shown or hidden by ShowOrHideGuiElements.
        /// </summary>
        private GuiImage victimIndicator;

        /// <summary>
        /// Player id to base color, rebuilt in InitSliders from GuiColorManager.GetColorById;
        /// marker builders use it as an override only while a tournament game is current.
        /// </summary>
        private Dictionary<int, Color> playersColors;

        /// <summary>
        /// Last list handed to UpdateRatingTable on the non-team path; the radar update methods
        /// pass it back to UpdateRatingTable so rows keep moving.
        /// </summary>
        private List<KeyValuePair<int, RatingRecord>> playersRatingCache;

        public GuiPlayersRating()
        {
        }

        /// <summary>
        /// Setting the same value again does nothing; a change is pushed to every created element
        /// through ShowOrHideGuiElements, which does not touch the enemy indicator arrows.
        /// </summary>
        public bool Visible
        {
            get
            {
                return this.enabled;
            }

            set
            {
                if (this.enabled != value)
                {
                    this.enabled = value;
                    this.ShowOrHideGuiElements(this.enabled);
                }
            }
        }

        /// <summary>
        /// Fetched from PlayerFactory on every access and can be null, for example for a viewer
        /// without a helicopter, so callers check it each time.
        /// </summary>
        private Helicopter MineHelicopter
        {
            get { return PlayerFactory.GetMineHelicopter(); }
        }

        /// <summary>
        /// Must run before any placement call, because scale starts at 0 and every element is sized
        /// with it.
        /// </summary>
        public void Init(float guiScale)
        {
            this.scale = guiScale;

            // The victim indicator is anchored to the top-left corner (Position and Align both
            // (0,1)) with a grey tint whose alpha is 0.
            var guiParameters = new GuiElementInitParameters
                                    {
                                        TexturePath = "Textures/ggui team 1",
                                        TextuteColor = new Color(0.5f, 0.5f, 0.5f, 0.0f),
                                        Position = new Vector2(0, 1),
                                        Align = new Vector2(0, 1)
                                    };

            GuiManager.Instance.InitGuiElement(out this.victimIndicator, guiParameters);
        }

        /// <summary>
        /// Destroys any previous sliders and labels, rebuilds playersColors, then creates one
        /// slider and one label for each player that has a resolvable name, provided an own id is
        /// known. The arrays are sized to playersRating.Count but filled only up to the running
        /// counter i, so skipped players leave null slots at the end, which the null checks here
        /// and in ShowOrHideGuiElements depend on.
        /// </summary>
        public void InitSliders(List<KeyValuePair<int, RatingRecord>> playersRating)
        {
            // Удалить старые слайдеры
            if (this.sliders != null)
            {
                foreach (var existSlider in this.sliders)
                {
                    if (existSlider != null)
                    {
                        // The null check is needed because earlier calls may have left trailing
                        // null slots for players that got no row.
                        Object.Destroy(existSlider.gameObject);
                    }
                }
            }

            if (this.names != null)
            {
                foreach (var existName in this.names)
                {
                    if (existName != null)
                    {
                        Object.Destroy(existName.gameObject);
                    }
                }
            }

            // Every player in the list gets a color, including those that end up without a row;
            // Dictionary.Add throws ArgumentException if the same id appears twice in the list.
            this.playersColors = new Dictionary<int, Color>();
            foreach (var player in playersRating)
            {
                this.playersColors.Add(player.Key, GuiColorManager.GetColorById(player.Key));
            }

            // Установить количество слайдиров
            this.sliders = new GuiSlider[playersRating.Count];
            this.names = new GuiLabel[playersRating.Count];

            this.playersSliders = new Dictionary<int, int>();

            // The own id comes from the own helicopter's UserOrderNamber, or else from the
            // tournament roster entry whose UserId equals Profile.UserId; if both fail it stays 0
            // and the check further down creates no rows at all.
            var mineHelicopterUserId = 0;
            if (MineHelicopter != null)
            {
                mineHelicopterUserId = MineHelicopter.UserOrderNamber;
            }
            else if (NetworkManager.CurrentTournamentGame != null)
            {
                var p = NetworkManager.CurrentTournamentGame.Players.FirstOrDefault(player => player.UserId == Profile.UserId);
                if (p != null)
                {
                    mineHelicopterUserId = p.UserId;
                }
            }

            // Keyed by the same ids as the rating list, as the TryGetValue on player.Key below
            // relies on.
            var dict = PlayerFactory.GetHelicoptersDictionary();

            // Counts only created rows, so slider indexes stay contiguous from 0 even when players
            // are skipped.
            int i = 0;
            foreach (var player in playersRating)
            {
                // Id пилота
                int playerId = player.Key;

                string playerName = null;
                bool isVip = false;

                Logger.Log("player.Key=" + player.Key);
                Helicopter playerHeli;
                // The name comes from the helicopter first, together with its VIP flag; a player
                // found only in the tournament roster gets the pilot name with the VIP flag left
                // false.
                if (dict.TryGetValue(player.Key, out playerHeli))
                {
                    playerName = playerHeli.UserName;
                    isVip = playerHeli.HasVipStatus;
                    Logger.Log("1");
                }
                else if (NetworkManager.CurrentTournamentGame != null)
                {
                    var p = NetworkManager.CurrentTournamentGame.Players.FirstOrDefault(pl => pl.UserId == playerId);
                    if (p != null)
                    {
                       playerName  = p.PilotName;
                        Logger.Log("22");
                    }
                    Logger.Log("23");
                }
                
                Logger.Log("helicopterName=" + playerName);
                Logger.Log("mineHelicopterUserId=" + mineHelicopterUserId);
               
                // Players without a name get no slider, no label and no playersSliders entry,
                // which UpdateRatingTable later treats as a count mismatch.
                if (!string.IsNullOrEmpty(playerName) && mineHelicopterUserId > 0)
                {
                    var color = GuiColorManager.GetColorById(playerId);
                    if (NetworkManager.CurrentTournamentGame != null && this.playersColors.ContainsKey(playerId))
                    {
                        color = this.playersColors[playerId];
                    }

                    // Rating bars are drawn at 0.35 alpha regardless of where the color came from.
                    color.a = 0.35f;

                    var guiSliderParamerts = new GuiElementInitParameters
                    {
                        TexturePath = "Textures/ggui rating slider",
                        Width = 156,
                        Height = 7,
                        TextuteColor = color
                    };

                    GuiSlider guiSlider;
                    GuiManager.Instance.InitGuiElement(out guiSlider, guiSliderParamerts);

                    // The same variable is reused for the label parameters; the TexturePath set
                    // here is overwritten just below.
                    guiSliderParamerts = new GuiElementInitParameters
                                             {
                                                 TexturePath = "Textures/ggui player name 1",
                                                 TextuteColor = new Color(0.5f, 0.5f, 0.5f, 1.0f),
                                                 Position = new Vector2(0, 0),
                                                 Align = new Vector2(0, 1),
                                                 FontPath = Font.Gost24,
                                                 TextAnchor = TextAnchor.MiddleLeft,
                                                 TextPosition = new Vector2(0, 0),
                                                 TextColor = new Color(0, 0, 0, 0.5f)
                                             };

                    // The own row gets the "on" texture so it stands out from the other names.
                    guiSliderParamerts.TexturePath = (playerId == mineHelicopterUserId) ? "Textures/ggui player name on" : "Textures/ggui player name";

                    GuiLabel playerNameLabel;
                    GuiManager.Instance.InitGuiElement(out playerNameLabel, guiSliderParamerts);

                    this.sliders[i] = guiSlider;
                    this.names[i] = playerNameLabel;
                    this.playersSliders.Add(playerId, i);

                    // A VIP pilot named Ace is shown as "(VIP) Ace"; any other pilot is shown by
                    // name only.
                    playerNameLabel.Text = string.Format("{0}{1}", isVip ? "(VIP) " : string.Empty, playerName);
                    Logger.Log("add slider " + i);
                    Logger.Log("add slider for " + playerId);
                    i++;
                }
            }

            // Team bars are created only in team mode, and UpdateTeamRatingTable expects both of
            // them to exist.
            if (this.IsShowTeams)
            {
                this.InitTeamSpliders(playersRating);
            }

            // Обновить видимость элементов GUIs
            this.ShowOrHideGuiElements(this.Visible);
        }

        /// <summary>
        /// Rebuilds the markers when there was no previous list, when the count changed, or when
        /// any previous id is missing from the new list; with the same count and every old id
        /// found, the existing markers are kept. Colors come from the player id, with the
        /// tournament override from playersColors.
        /// </summary>
        public void UpdateEnemyIndicators(List<Helicopter> enemies)
        {
            bool needToRebuild = false;
            if (this.enemyIndicators != null && this.enemyIndicators.Count == enemies.Count)
            {
                foreach (var hPrev in this.enemyIndicators)
                {
                    bool founded = false;
                    foreach (var hCurr in enemies)
                    {
                        if (hPrev.UserOrderNamber == hCurr.UserOrderNamber)
                        {
                            founded = true;
                            break;
                        }
                    }

                    if (!founded)
                    {
                        needToRebuild = true;
                        break;
                    }
                }
            }
            else
            {
                needToRebuild = true;
            }

            // Stored before the early return so that position updates always walk the newest list,
            // even when no markers were rebuilt.
            this.enemyIndicators = enemies;

            if (!needToRebuild)
            {
                return;
            }

            if (this.indicatorsArrow != null)
            {
                foreach (var point in this.indicatorsArrow)
                {
                    // Each old marker is destroyed before the array is replaced, so no orphaned
                    // markers stay on screen.
                    Object.DestroyObject(point.gameObject);
                }
            }

            this.indicatorsArrow = new GuiImage[this.enemyIndicators.Count];

            for (int i = 0; i < this.enemyIndicators.Count; i++)
            {
                GuiImage point;

                // Color follows the player id here; the mission variant below uses the team color
                // instead.
                var colorE = GuiColorManager.GetColorById(this.enemyIndicators[i].UserOrderNamber);
                if (NetworkManager.CurrentTournamentGame != null && this.playersColors.ContainsKey(this.enemyIndicators[i].UserOrderNamber))
                {
                    colorE = this.playersColors[this.enemyIndicators[i].UserOrderNamber];
                }

                // Markers share the 0.35 alpha used by the rating bars and radar dots.
                colorE.a = 0.35f;

                var guiPointParameters = new GuiElementInitParameters { TexturePath = "Textures/ggui target", TextuteColor = colorE };

                GuiManager.Instance.InitGuiElement(out point, guiPointParameters);

                this.indicatorsArrow[i] = point;
            }

            // New markers are positioned at once instead of waiting for the next position update.
            this.UpdateEnemyIndicatorsPosition();
        }

        /// <summary>
        /// Same rebuild rule as UpdateEnemyIndicators, but the base color comes from
        /// GuiColorManager.GetColorByTeam on the helicopter's PlayerTeam; the tournament override
        /// from playersColors still takes precedence.
        /// </summary>
        public void UpdateEnemyIndicatorsInMission(List<Helicopter> enemies)
        {
            bool needToRebuild = false;
            if (this.enemyIndicators != null && this.enemyIndicators.Count == enemies.Count)
            {
                foreach (var hPrev in this.enemyIndicators)
                {
                    bool founded = false;
                    foreach (var hCurr in enemies)
                    {
                        if (hPrev.UserOrderNamber == hCurr.UserOrderNamber)
                        {
                            founded = true;
                            break;
                        }
                    }

                    if (!founded)
                    {
                        needToRebuild = true;
                        break;
                    }
                }
            }
            else
            {
                needToRebuild = true;
            }

            this.enemyIndicators = enemies;

            if (!needToRebuild)
            {
                return;
            }

            if (this.indicatorsArrow != null)
            {
                foreach (var point in this.indicatorsArrow)
                {
                    Object.DestroyObject(point.gameObject);
                }
            }

            this.indicatorsArrow = new GuiImage[this.enemyIndicators.Count];

            for (int i = 0; i < this.enemyIndicators.Count; i++)
            {
                GuiImage point;

                var colorE = GuiColorManager.GetColorByTeam(this.enemyIndicators[i].PlayerTeam);
                if (NetworkManager.CurrentTournamentGame != null && this.playersColors.ContainsKey(this.enemyIndicators[i].UserOrderNamber))
                {
                    colorE = this.playersColors[this.enemyIndicators[i].UserOrderNamber];
                }

                colorE.a = 0.35f;

                var guiPointParameters = new GuiElementInitParameters { TexturePath = "Textures/ggui target", TextuteColor = colorE };

                GuiManager.Instance.InitGuiElement(out point, guiPointParameters);

                this.indicatorsArrow[i] = point;
            }

            this.UpdateEnemyIndicatorsPosition();
        }


        /// <summary>
        /// Moves each existing marker over its helicopter and fades it with distance from
        /// Helicopter.MinePosition. The same index i is used for both lists, and their counts agree
        /// because any count change forces a rebuild; markers whose helicopter has no model body
        /// keep their last position and visibility.
        /// </summary>
        public void UpdateEnemyIndicatorsPosition()
        {
            if (this.enemyIndicators != null && this.indicatorsArrow != null)
            {
                for (int i = 0; i < this.enemyIndicators.Count; i++)
                {
                    var helic = this.enemyIndicators[i];
                    // Проверяем здесь, потому что вертолет может выйти из игры в процессе
                    if (helic.Model != null && helic.Model.Body != null)
                    {
                        var bodyPos = helic.Model.Body.position;
                        var distance = Vector3.Distance(Helicopter.MinePosition, helic.Model.Body.position);
                        // Fades linearly to nothing at 3000 units: at 1500 units alfa is 1 - 0.5 =
                        // 0.5, and at 3000 units or more it clamps to 0.
                        var alfa = Mathf.Clamp01(1 - (distance / 3000));

                        this.indicatorsArrow[i].Visible = true;
                        // The anchor is the screen point of a spot 10 units above the body, lifted
                        // a further 10 * alfa pixels and scaled by scale * alfa, so at 1500 units
                        // the marker is raised 5 pixels and drawn at half size.
                        this.indicatorsArrow[i].SetAbsolutePosition(
                            Camera.main.WorldToScreenPoint(bodyPos + (Vector3.up * 10)) + (Vector3.up * 10 * alfa), 
                            this.scale * alfa);
                    }
                }
            }
        }

        public void UpdateEnemyIndicatorsVictim(List<Helicopter> enemies)
        {
        }

        /// <summary>
        /// Refreshes the rating table from the cache first, then leaves unless the radar upgrade is
        /// installed or a training is loaded. Helicopters with active stealth are removed from the
        /// caller's own list, so the caller sees it shortened. Dots are then rebuilt under the same
        /// rule as the enemy indicators and colored by player id.
        /// </summary>
        public void UpdateRadar(List<Helicopter> enemies)
        {
            bool needToRebuild = false;

            // The rating refresh runs even when the radar itself is unavailable, so this call also
            // drives the table.
            if (this.playersRatingCache != null && this.Visible)
            {
                this.UpdateRatingTable(this.playersRatingCache);
            }

            if (!UpgradeBonusHelper.IsUpgradeBonusInstalled(UpgradeBonus.Radar) && !PlayerFactory.IsTrainingLoaded)
            {
                return;
            }

            // Remove ActiveStealth helicopters from list before render
            var hasStealth = enemies.Where(h => (h.IsActivateActiveArmory && h.ArmoryActive == ArmoryItem.ActiveStealth)).ToList();
            // The stealth entries are first copied with ToList, because removing items from
            // enemies while enumerating it would throw.
            foreach (var hasStealthItem in hasStealth)
            {
                enemies.Remove(hasStealthItem);
            }

            if (this.radarHelicopters != null && this.radarHelicopters.Count == enemies.Count)
            {
                foreach (var hPrev in this.radarHelicopters)
                {
                    // Skip helicopters with activated stealth
                    if (!hPrev.IsActivateActiveArmory || hPrev.ArmoryActive != ArmoryItem.ActiveStealth)
                    {
                        bool founded = false;
                        foreach (var hCurr in enemies)
                        {
                            if (hPrev.UserOrderNamber == hCurr.UserOrderNamber)
                            {
                                founded = true;
                                break;
                            }
                        }

                        if (!founded)
                        {
                            needToRebuild = true;
                            break;
                        }
                    }
                }
            }
            else
            {
                needToRebuild = true;
            }

            // Replaced even when nothing is rebuilt, so positions follow the order of the newest
            // list.
            this.radarHelicopters = enemies;

            if (!needToRebuild)
            {
                return;
            }

            if (this.radarPoints != null)
            {
                foreach (var point in this.radarPoints)
                {
                    Object.DestroyObject(point.gameObject);
                }
            }

            this.radarPoints = new GuiImage[this.radarHelicopters.Count];

            for (int i = 0; i < this.radarHelicopters.Count; i++)
            {
                GuiImage point;

                var colorE = GuiColorManager.GetColorById(this.radarHelicopters[i].UserOrderNamber);
                if (NetworkManager.CurrentTournamentGame != null && this.playersColors.ContainsKey(this.radarHelicopters[i].UserOrderNamber))
                {
                    colorE = this.playersColors[this.radarHelicopters[i].UserOrderNamber];
                }

                colorE.a = 0.35f;

                // Radar dots use the same texture as the victim indicator, tinted with the player
                // color at 0.35 alpha.
                var guiPointParameters = new GuiElementInitParameters { TexturePath = "Textures/ggui team 1", TextuteColor = colorE };

                GuiManager.Instance.InitGuiElement(out point, guiPointParameters);

                this.radarPoints[i] = point;
            }

            // The background is created only once; its position works out to (-90, -165) from the
            // top-right anchor, the same center that UpdateRadarPosition uses for the dots.
            if (this.radarBackround == null)
            {
                var guiPointParameters = new GuiElementInitParameters
                                             {
                                                 TexturePath = "Textures/ggui radar",
                                                 Align = new Vector2(1.0f, 1.0f),
                                                 Position = new Vector2(-90, -90 - 40 - 35f)
                                             };

                GuiManager.Instance.InitGuiElement(out this.radarBackround, guiPointParameters);
            }
        }

        /// <summary>
        /// Same flow as UpdateRadar without stealth filtering, and with dots colored by team
        /// through GetColorByTeam, still overridden by playersColors during a tournament game.
        /// </summary>
        public void UpdateRadarMission(List<Helicopter> enemies)
        {
            bool needToRebuild = false;

            if (this.playersRatingCache != null && this.Visible)
            {
                this.UpdateRatingTable(this.playersRatingCache);
            }

            if (!UpgradeBonusHelper.IsUpgradeBonusInstalled(UpgradeBonus.Radar) && !PlayerFactory.IsTrainingLoaded)
            {
                return;
            }

            if (this.radarHelicopters != null && this.radarHelicopters.Count == enemies.Count)
            {
                foreach (var hPrev in this.radarHelicopters)
                {
                    bool founded = false;
                    foreach (var hCurr in enemies)
                    {
                        if (hPrev.UserOrderNamber == hCurr.UserOrderNamber)
                        {
                            founded = true;
                            break;
                        }
                    }

                    if (!founded)
                    {
                        needToRebuild = true;
                        break;
                    }
                }
            }
            else
            {
                needToRebuild = true;
            }

            this.radarHelicopters = enemies;

            if (!needToRebuild)
            {
                return;
            }

            if (this.radarPoints != null)
            {
                foreach (var point in this.radarPoints)
                {
                    Object.DestroyObject(point.gameObject);
                }
            }

            this.radarPoints = new GuiImage[this.radarHelicopters.Count];

            for (int i = 0; i < this.radarHelicopters.Count; i++)
            {
                GuiImage point;

                var colorE = GuiColorManager.GetColorByTeam(this.radarHelicopters[i].PlayerTeam);
                if (NetworkManager.CurrentTournamentGame != null && this.playersColors.ContainsKey(this.radarHelicopters[i].UserOrderNamber))
                {
                    colorE = this.playersColors[this.radarHelicopters[i].UserOrderNamber];
                }
                
                colorE.a = 0.35f;

                var guiPointParameters = new GuiElementInitParameters { TexturePath = "Textures/ggui team 1", TextuteColor = colorE };

                GuiManager.Instance.InitGuiElement(out point, guiPointParameters);

                this.radarPoints[i] = point;
            }

            if (this.radarBackround == null)
            {
                var guiPointParameters = new GuiElementInitParameters
                                             {
                                                 TexturePath = "Textures/ggui radar",
                                                 Align = new Vector2(1.0f, 1.0f),
                                                 Position = new Vector2(-90, -90 - 40 - 35f)
                                             };

                GuiManager.Instance.InitGuiElement(out this.radarBackround, guiPointParameters);
            }
        }

		/// <summary>
		/// Radar for mission actors: entries are matched by _gameobject reference, colored by
		/// _fraction cast to Team, and drawn with the vehicle texture into their own
		/// radarActorsPoints array, sharing the background with the helicopter dots.
		/// </summary>
		public void UpdateRadarActorsMission(List<global::Assets.Scripts.MManager.MActor> enemies)
		{
			bool needToRebuild = false;
			
			if (this.playersRatingCache != null && this.Visible)
			{
				this.UpdateRatingTable(this.playersRatingCache);
			}
			
			if (!UpgradeBonusHelper.IsUpgradeBonusInstalled(UpgradeBonus.Radar) && !PlayerFactory.IsTrainingLoaded)
			{
				return;
			}
			
			// The rebuild test is the same count-and-lookup check as for helicopters, only with
			// game object identity in place of UserOrderNamber.
			if (this.radarActors != null && this.radarActors.Count == enemies.Count)
			{
				foreach (var hPrev in this.radarActors)
				{
					bool founded = false;
					foreach (var hCurr in enemies)
					{
						if (hPrev._gameobject == hCurr._gameobject)
						{
							founded = true;
							break;
						}
					}
					
					if (!founded)
					{
						needToRebuild = true;
						break;
					}
				}
			}
			else
			{
				needToRebuild = true;
			}
			
			this.radarActors = enemies;
			
			if (!needToRebuild)
			{
				return;
			}
			
			if (this.radarActorsPoints != null)
			{
				foreach (var point in this.radarActorsPoints)
				{
					Object.DestroyObject(point.gameObject);
				}
			}
			
			this.radarActorsPoints = new GuiImage[this.radarActors.Count];
			
			for (int i = 0; i < this.radarActors.Count; i++)
			{
				GuiImage point;
				
				Color colorE = GuiColorManager.GetColorByTeam((Team)radarActors[i]._fraction);
				// In a tournament game the override key is the UserId of the MissionObject
				// component on the actor's game object.
				if(NetworkManager.CurrentTournamentGame != null && playersColors.ContainsKey(radarActors[i]._gameobject.GetComponent<MissionObject>().UserId))
				{
					colorE = playersColors[radarActors[i]._gameobject.GetComponent<MissionObject>().UserId];
				}
				
				colorE.a = 0.35f;
				
				var guiPointParameters = new GuiElementInitParameters { TexturePath = "Textures/ggui vehicle", TextuteColor = colorE };
				
				GuiManager.Instance.InitGuiElement(out point, guiPointParameters);
				
				this.radarActorsPoints[i] = point;
			}
			
			if (this.radarBackround == null)
			{
				var guiPointParameters = new GuiElementInitParameters
				{
					TexturePath = "Textures/ggui radar",
					Align = new Vector2(1.0f, 1.0f),
					Position = new Vector2(-90, -90 - 40 - 35f)
				};
				
				GuiManager.Instance.InitGuiElement(out this.radarBackround, guiPointParameters);
			}
		}
		
        /// <summary>
        /// Places each radar dot around the shared center by the horizontal bearing and distance of
        /// its helicopter from Helicopter.MinePosition, relative to the own helicopter's heading.
        /// It does nothing unless the helicopter list, the dots, the own model body and a visible
        /// background are all present, so hiding the background also freezes the dots.
        /// </summary>
        public void UpdateRadarPosition()
        {
            if (this.radarHelicopters != null && this.radarPoints != null && MineHelicopter != null && MineHelicopter.Model != null && MineHelicopter.Model.BodyObject != null && this.radarBackround != null && this.radarBackround.Visible)
            {
                Vector3 mineVector = MineHelicopter.Model.BodyObject.forward;
                Vector3 mineNormal = MineHelicopter.Model.BodyObject.right;

                // Heights are dropped so that only the horizontal heading and offset affect the
                // bearing.
                mineVector.y = 0;
                mineNormal.y = 0;

                var center = new Vector2(-90, -90 - 40 - 35f);
                for (int i = 0; i < this.radarHelicopters.Count; i++)
                {
                    var helic = this.radarHelicopters[i];
                    // Проверяем здесь, потому что вертолет может выйти из игры в процессе
                    if (helic.Model != null && helic.Model.Body != null)
                    {
                        Vector3 diff = helic.Model.Body.position - Helicopter.MinePosition;
                        diff.y = 0;

                        // Vector3.Angle is unsigned, from 0 to 180; the sign is taken from the
                        // right vector below.
                        float angle = Vector3.Angle(mineVector, diff);

                        // Angle Between puts its between 0-180
                        if (Vector3.Angle(mineNormal, diff) < 90.0f)
                        {
                            angle = -angle;
                        }
                        
                        Quaternion rotation = Quaternion.Euler(0, 0, angle);
                        var localPoint = Vector2.up;
                        // Radius grows linearly to 60 pixels at 2000 units: a target 1000 units
                        // away sits 30 pixels from the center, and anything beyond 2000 sits on
                        // the 60 pixel edge.
                        localPoint *= Mathf.Clamp01(diff.magnitude / 2000) * 60f;
                        localPoint = rotation * localPoint;
                        
                        // The dot's visibility follows the helicopter model's Visible flag and is
                        // only written when the two differ.
                        if (helic.Model.Visible && !this.radarPoints[i].Visible) 
                        { 
                            this.radarPoints[i].Visible = true;
                        }
                        else if (!helic.Model.Visible && this.radarPoints[i].Visible)
                        {
                            this.radarPoints[i].Visible = false;
                        }

                        // с центром
                        this.radarPoints[i].SetElementPosition(center + localPoint, new Vector2(1, 1), this.scale);
                    }
                }
            }
        }

		/// <summary>
		/// Same bearing and radius math as UpdateRadarPosition, applied to each actor's transform
		/// position; it does not need the helicopter list and does not change the dots' visibility.
		/// </summary>
		public void UpdateActorsRadarPosition()
		{
			if (this.radarActors != null && this.radarActorsPoints != null && MineHelicopter != null && MineHelicopter.Model != null && MineHelicopter.Model.BodyObject != null && this.radarBackround != null && this.radarBackround.Visible)
			{
				Vector3 mineVector = MineHelicopter.Model.BodyObject.forward;
				Vector3 mineNormal = MineHelicopter.Model.BodyObject.right;
				
				mineVector.y = 0;
				mineNormal.y = 0;
				
				var center = new Vector2(-90, -90 - 40 - 35f);
				for (int i = 0; i < this.radarActors.Count; i++)
				{
					var actor = this.radarActors[i];
					// Проверяем здесь, потому что вертолет может выйти из игры в процессе
					if (actor._gameobject != null)
					{
						Vector3 diff = actor._gameobject.transform.position - Helicopter.MinePosition;
						diff.y = 0;
						
						float angle = Vector3.Angle(mineVector, diff);
						
						// Angle Between puts its between 0-180
						if (Vector3.Angle(mineNormal, diff) < 90.0f)
						{
							angle = -angle;
						}
						
						Quaternion rotation = Quaternion.Euler(0, 0, angle);
						var localPoint = Vector2.up;
						localPoint *= Mathf.Clamp01(diff.magnitude / 2000) * 60f;
						localPoint = rotation * localPoint;
						
						// с центром
						this.radarActorsPoints[i].SetElementPosition(center + localPoint, new Vector2(1, 1), this.scale);
					}
				}
			}
		}
		
        /// <summary>
        /// In team mode the work is handed to UpdateRatingTableWithTeam and the cache is not
        /// updated. Otherwise the rows are recreated when the slider count differs from the list
        /// count or from the number of mapped players, the list is cached, and the own id is
        /// resolved as in InitSliders; with no own id nothing is moved. Each player with a row is
        /// placed in a vertical slot given by its position among players that have rows, in list
        /// order.
        /// </summary>
        public void UpdateRatingTable(List<KeyValuePair<int, RatingRecord>> playersRating)
        {
            if (this.IsShowTeams)
            {
                this.UpdateRatingTableWithTeam(playersRating);
                return;
            }

            // When some players got no row, the slider count and the map count differ, so
            // InitSliders runs again on each call until every player in the list gets a row.
            if (this.sliders == null || this.sliders.Length != playersRating.Count || this.sliders.Length != this.playersSliders.Count)
            {
                // Пересоздать слайдеры
                this.InitSliders(playersRating);
            }

            this.playersRatingCache = playersRating;

            var i = 0;
            var mineHelicopterOrderNumber = 0;

            if (MineHelicopter != null)
            {
                mineHelicopterOrderNumber = MineHelicopter.UserOrderNamber;
            }
            else if (NetworkManager.CurrentTournamentGame != null)
            {
                var p = NetworkManager.CurrentTournamentGame.Players.FirstOrDefault(player => player.UserId == Profile.UserId);
                if (p != null)
                {
                    mineHelicopterOrderNumber = p.UserId;
                }
            }

            // An own id of 0 means neither a helicopter nor a tournament entry was found, and the
            // rows are left where they are.
            if (mineHelicopterOrderNumber == 0)
            {
                return;
            }

            // передвинуть слайдеры
            foreach (var player in playersRating)
            {
                if (this.playersSliders.ContainsKey(player.Key))
                {
                    var sliderId = this.playersSliders[player.Key];
                    var slider = this.sliders[sliderId];
                    var name = this.names[sliderId];


                    // Exclude flashing on color change
                    if (NetworkManager.IsConnectedToTournamentServer && this.Visible)
                    {
                        // During a tournament, while visible, the own row and the rows of players
                        // currently on the radar keep their color; every other row is drawn grey.
                        if (player.Key == mineHelicopterOrderNumber || (radarHelicopters != null && radarHelicopters.Exists(h => h.UserOrderNamber == player.Key) && this.playersColors.ContainsKey(player.Key)))
                        {
                            slider.SetTextureColor(this.playersColors[player.Key]);
                        }
                        else
                        {
                            slider.SetTextureColor(Color.grey);
                        }
                    }

                    // The own row is shifted 2 pixels right and its text offset reduced by 2, from
                    // 12 to 10.
                    var fixPos = 0f;
                    var textPosition = Vector2.zero;
                    textPosition.y = 12f;
                    if (player.Key == mineHelicopterOrderNumber)
                    {
                        fixPos = 2f;
                        textPosition.y += -2f;
                    }

                    textPosition.x = -25f;

                    var fixRange = i;
                    // Only the own row is clamped, to slot 10; the other rows past slot 9 keep
                    // their real slot and are hidden below.
                    if (player.Key == mineHelicopterOrderNumber && fixRange >= CountPlayersInRating)
                    {
                        fixRange = CountPlayersInRating;
                    }

                    // Rows are 38 pixels apart: a row at slot 2 that is not the own row puts its
                    // slider at (15, -197), its name at (103, -187) and its label at (13, -190).
                    slider.SetElementPosition(player.Key == mineHelicopterOrderNumber ? new Vector2(fixPos + 13, -122 - (38 * fixRange)) : new Vector2(fixPos + 15, -121 - (38 * fixRange)), new Vector2(0, 1), this.scale);
                    name.SetElementPosition(new Vector2(fixPos + 103, -111 - (38 * fixRange)), new Vector2(0, 1), this.scale);

                    name.SetLabelPosition(new Vector2(fixPos + textPosition.x + 38, -126 + textPosition.y - (38 * fixRange)), new Vector2(0, 1), this.scale);

                    // Maps any rating into 0 to 1 with 0.5 at zero: rating 3 gives (2 - 1.2^-3) *
                    // 0.5, about 0.711, and rating -3 gives 1.2^-3 * 0.5, about 0.289.
                    if (player.Value.Rating > 0)
                    {
                        slider.Slider = ((2 - Mathf.Pow(1.2f, -player.Value.Rating)) * 0.5f);
                    }
                    else
                    {
                        slider.Slider = Mathf.Pow(1.2f, player.Value.Rating) * 0.5f;
                    }

                    // Rows past slot 9 are hidden unless they are the own row; these flags are set
                    // here directly, without reading Visible.
                    slider.Visible = (fixRange < CountPlayersInRating) || player.Key == mineHelicopterOrderNumber;
                    name.Visible = (fixRange < CountPlayersInRating) || player.Key == mineHelicopterOrderNumber;

                    i++;
                }
                else
                {
                    // Players without a row do not advance i, so later rows move up into the free
                    // slot.
                    Logger.Log("NOT CONTAINS:" + this.playersSliders.Count);
                }
            }
        }

        /// <summary>
        /// Adds up the ratings of the players whose helicopter is in the dictionary and on the
        /// given team; players without a helicopter add nothing, and an empty selection gives 0.
        /// </summary>
        static float Sum(IEnumerable<KeyValuePair<int, RatingRecord>> playersRating, Dictionary<int, Helicopter> helicopters, Team team)
        {
            return playersRating
                .Where(kvp => helicopters.ContainsKey(kvp.Key) && helicopters[kvp.Key].PlayerTeam == team)
                .Sum(kvp => kvp.Value.Rating);
        }

        /// <summary>
        /// Destroys any earlier team bars, then creates two bars from the GuiSlider2Prefab prefab,
        /// 190 by 20 and fully opaque white, index 0 with the first team texture and index 1 with
        /// the second.
        /// </summary>
        private void InitTeamSpliders(List<KeyValuePair<int, RatingRecord>> playersRating)
        {
            // Удалить старые слайдеры
            if (this.teamSliders != null)
            {
                foreach (var existSlider in this.teamSliders)
                {
                    Object.Destroy(existSlider.gameObject);
                }
            }

            teamSliders = new GuiSlider[2];

            GuiSlider slider;
            var guiSliderParamerts = new GuiElementInitParameters
                                         {
                                             TexturePath = "Textures/ggui team line 1",
                                             Width = 190,
                                             Height = 20,
                                             TextuteColor = new Color(1, 1, 1, 1)
                                         };

            GuiManager.Instance.InitGuiElement(out slider, guiSliderParamerts, "GUI/Prefabs/GuiSlider2Prefab");
            this.teamSliders[0] = slider;


            guiSliderParamerts = new GuiElementInitParameters
                                     {
                                         TexturePath = "Textures/ggui team line 2",
                                         Width = 190,
                                         Height = 20,
                                         TextuteColor = new Color(1, 1, 1, 1)
                                     };
            GuiManager.Instance.InitGuiElement(out slider, guiSliderParamerts, "GUI/Prefabs/GuiSlider2Prefab");
            this.teamSliders[1] = slider;
        }

        /// <summary>
        /// Null checks are needed because the arrays can hold empty trailing slots; the elements
        /// covered are the rating sliders, team bars, name labels, victim indicator, both kinds of
        /// radar dots and the radar background.
        /// </summary>
        private void ShowOrHideGuiElements(bool isShow)
        {
            if (this.sliders != null)
            {
                foreach (var guiSlider in this.sliders)
                {
                    if (guiSlider != null)
                    {
                        guiSlider.Visible = isShow;
                    }
                }
            }

            if (this.teamSliders != null)
            {
                foreach (var guiSlider in this.teamSliders)
                {
                    if (guiSlider != null)
                    {
                        guiSlider.Visible = isShow;
                    }
                }
            }

            if (this.names != null)
            {
                foreach (var name in this.names)
                {
                    if (name != null)
                    {
                        name.Visible = isShow;
                    }
                }
            }

            if (this.victimIndicator != null)
            {
                this.victimIndicator.Visible = isShow;
            }

            // hide radar components
            if (this.radarPoints != null)
            {
                foreach (var radarPoint in this.radarPoints)
                {
                    if (radarPoint != null)
                    {
                        radarPoint.Visible = isShow;
                    }
                }
            }

			if (this.radarActorsPoints != null)
			{
				foreach (var radarActorPoint in this.radarActorsPoints)
				{
					if (radarActorPoint != null)
					{
						radarActorPoint.Visible = isShow;
					}
				}
			}

            if (this.radarBackround != null)
            {
                this.radarBackround.Visible = isShow;
            }
        }

        /// <summary>
        /// Places the winning team's rows first and the losing team's rows below them; Team1 wins
        /// ties. The own id here comes only from the own helicopter, and players without a
        /// helicopter in the dictionary are skipped. The slot counter i runs on across both loops,
        /// and winCount records how many rows the winning block used so the second team bar can sit
        /// between the blocks.
        /// </summary>
        private void UpdateRatingTableWithTeam(List<KeyValuePair<int, RatingRecord>> playersRating)
        {
            // Unlike the non-team path, the rows are recreated only when the slider count differs
            // from the list count.
            if (this.sliders == null || this.sliders.Length != playersRating.Count)
            {
                // Пересоздать слайдеры
                this.InitSliders(playersRating);
            }

            var helicopters = PlayerFactory.GetHelicoptersDictionary();

            // Index 0 holds the Team1 total and index 1 the Team2 total, matching the order of
            // teamSliders.
            var teamRating = new[]
                                 {
                                     Sum(playersRating, helicopters, Team.Team1),
                                     Sum(playersRating, helicopters, Team.Team2)
                                 };

            // сдвигаем выигравшую команду вправо
            var i = 0;
            // Own helicopter's id for highlighting rows in team mode; 0 (no row) for a viewer with no
            // helicopter of his own.
            var mineHelicopter = PlayerFactory.GetMineHelicopter();
            var mineHelicopterOrderNumber = mineHelicopter != null ? mineHelicopter.UserOrderNamber : 0;
            var winCount = 0;
            foreach (var player in playersRating)
            {
                Helicopter helicopter;
                helicopters.TryGetValue(player.Key, out helicopter);
                if (helicopter != null && this.playersSliders.ContainsKey(player.Key))
                {
                    // On equal totals, Team1 is treated as the winner and its rows go on top.
                    if ((teamRating[0] >= teamRating[1] && helicopter.PlayerTeam == Team.Team1)
                        || (teamRating[0] < teamRating[1] && helicopter.PlayerTeam == Team.Team2))
                    {
                        var sliderId = this.playersSliders[player.Key];
                        var slider = this.sliders[sliderId];

                        var name = this.names[sliderId];

                        var fixPos = 0f;

                        var textPosition = Vector2.zero;
                        if (player.Key == mineHelicopterOrderNumber)
                        {
                            fixPos = 2f;
                            textPosition.y = -2;
                        }

                        textPosition.x = -25f;

                        // Rows start one slot lower than in the plain table to leave room for the
                        // team bar at -121: the first row that is not the own row puts its slider
                        // at (62, -159).
                        slider.SetElementPosition(player.Key == mineHelicopterOrderNumber ? new Vector2(fixPos + 60, -122 - (38 * i + 38)) : new Vector2(fixPos + 62, -121 - (38 * i + 38)), new Vector2(0, 1), this.scale);
                        name.SetElementPosition(new Vector2(fixPos + 103, -111 - (38 * i + 38)), new Vector2(0, 1), this.scale);

                        name.SetLabelPosition(new Vector2(fixPos + textPosition.x + 38, -126 + textPosition.y - (38 * i + 38)), new Vector2(0, 1), this.scale);

                        if (player.Value.Rating > 0)
                        {
                            slider.Slider = ((2 - Mathf.Pow(1.2f, -player.Value.Rating)) * 0.5f);
                        }
                        else
                        {
                            slider.Slider = Mathf.Pow(1.2f, player.Value.Rating) * 0.5f;
                        }

                        i++;
                        winCount++;
                    }
                }
            }

            // сдвигаем проигравшую команду влево
            foreach (var player in playersRating)
            {
                Helicopter helicopter;
                helicopters.TryGetValue(player.Key, out helicopter);
                if (helicopter != null && this.playersSliders.ContainsKey(player.Key))
                {
                    if ((teamRating[0] < teamRating[1] && helicopter.PlayerTeam == Team.Team1)
                                || (teamRating[0] >= teamRating[1] && helicopter.PlayerTeam == Team.Team2))
                    {
                        var sliderId = this.playersSliders[player.Key];
                        var slider = this.sliders[sliderId];

                        var name = this.names[sliderId];
                        var fixPos = 0f;

                        var textPosition = Vector2.zero;
                        if (player.Key == mineHelicopterOrderNumber)
                        {
                            fixPos = 2f;
                            textPosition.y = -2;
                        }

                        textPosition.x = -25f;

                        // The losing block adds another 46 pixels (26 + 20) for the second team
                        // bar: with 3 winning rows, the first losing row puts its slider at y =
                        // -121 - (114 + 38 + 46) = -319.
                        slider.SetElementPosition(player.Key == mineHelicopterOrderNumber ? new Vector2(fixPos + 60, -122 - (38 * i + 38 + 26 + 20)) : new Vector2(fixPos + 62, -121 - (38 * i + 38 + 26 + 20)), new Vector2(0, 1), this.scale);
                        name.SetElementPosition(new Vector2(fixPos + 103, -111 - (38 * i + 38 + 26 + 20)), new Vector2(0, 1), this.scale);

                        name.SetLabelPosition(new Vector2(fixPos + textPosition.x + 38, -126 + textPosition.y - (38 * i + 38 + 26 + 20)), new Vector2(0, 1), this.scale);

                        if (player.Value.Rating > 0)
                        {
                            slider.Slider = ((2 - Mathf.Pow(1.2f, -player.Value.Rating)) * 0.5f);
                        }
                        else
                        {
                            slider.Slider = Mathf.Pow(1.2f, player.Value.Rating) * 0.5f;
                        }

                        i++;
                    }
                }
            }

            // проверить сумму рейтинга по командам
            if (playersRating.Count > 1)
            {
                this.UpdateTeamRatingTable(playersRating, winCount);
            }
        }

        /// <summary>
        /// Recomputes both team totals, scales each by half the player count, and runs it through
        /// the same curve as the player rows plus a 0.3 lift. The leading team's bar goes to the
        /// top at -121 and the other one below the winning block at -121 - (46 + 38 * winCount);
        /// with 3 winning rows that is -281, between the last winning row at -235 and the first
        /// losing row at -319.
        /// </summary>
        private void UpdateTeamRatingTable(List<KeyValuePair<int, RatingRecord>> playersRating, int winCount)
        {
            var helicopters = PlayerFactory.GetHelicoptersDictionary();

            // постоить суммы команд
            var teamRating = new[]
                                 {
                                     Sum(playersRating, helicopters, Team.Team1),
                                     Sum(playersRating, helicopters, Team.Team2)
                                 };

            // вывести в слайдики
            float avrageRating = playersRating.Count * 0.5f;

            // Example with 4 players: the divisor is 2, so a total of 4 becomes 2, then (2 -
            // 1.2^-2) * 0.5 is about 0.653, and the 0.3 lift makes it about 0.953.
            if (teamRating[0] >= teamRating[1])
            {
                this.teamSliders[0].SetElementPosition(new Vector2(0 + 58, -121), new Vector2(0, 1), this.scale);
                if (teamRating[0] > 0)
                {
                    this.teamSliders[0].Slider = ((2 - Mathf.Pow(1.2f, -teamRating[0] / avrageRating)) * 0.5f);
                }
                else
                {
                    this.teamSliders[0].Slider = Mathf.Pow(1.2f, teamRating[0] / avrageRating) * 0.5f;
                }

                // The lift is added after the curve, so a total of 0 shows 0.8 rather than 0.5.
                this.teamSliders[0].Slider += 0.3f;

                this.teamSliders[1].SetElementPosition(new Vector2(0 + 58, -121 - (20 + 26 + (38 * winCount))), new Vector2(0, 1), this.scale);
                if (teamRating[1] > 0)
                {
                    this.teamSliders[1].Slider = ((2 - Mathf.Pow(1.2f, -teamRating[1] / avrageRating)) * 0.5f);
                }
                else
                {
                    this.teamSliders[1].Slider = Mathf.Pow(1.2f, teamRating[1] / avrageRating) * 0.5f;
                }

                this.teamSliders[1].Slider += 0.3f;
            }
            else
            {
                // Mirror of the branch above for the case where Team2 leads: its bar takes the top
                // position and Team1's bar moves below the winning block.
                this.teamSliders[1].SetElementPosition(new Vector2(0 + 58, -121), new Vector2(0, 1), this.scale);
                if (teamRating[1] > 0)
                {
                    this.teamSliders[1].Slider = ((2 - Mathf.Pow(1.2f, -teamRating[1] / avrageRating)) * 0.5f);
                }
                else
                {
                    this.teamSliders[1].Slider = Mathf.Pow(1.2f, teamRating[1] / avrageRating) * 0.5f;
                }

                this.teamSliders[1].Slider += 0.3f;

                this.teamSliders[0].SetElementPosition(new Vector2(0 + 58, -121 - (20 + 26 + (38 * winCount))), new Vector2(0, 1), this.scale);
                if (teamRating[0] > 0)
                {
                    this.teamSliders[0].Slider = ((2 - Mathf.Pow(1.2f, -teamRating[0] / avrageRating)) * 0.5f);
                }
                else
                {
                    this.teamSliders[0].Slider = Mathf.Pow(1.2f, teamRating[0] / avrageRating) * 0.5f;
                }

                this.teamSliders[0].Slider += 0.3f;
            }
        }
    }
}
