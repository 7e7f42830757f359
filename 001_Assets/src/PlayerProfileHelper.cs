/*
 * Stores the whole profile in PlayerPrefs under one key as a single XML text and rebuilds it from
 * there. LoadProfile parses the text through Deserialize, ReadPilot and ReadHelicopter, which
 * build new objects and pass them to Profile.SetProfile. When nothing usable is stored,
 * CreateNewProfile makes a starting pilot, which is written at once. Writing goes the other way,
 * through Serialize, WritePilot and WriteHelicopter, reading every value back from Profile. Both
 * reading paths run between Profile.BeginLoading and EndLoading, so the setters they call neither
 * write to PlayerPrefs nor add stored totals to the owner's daily counters, and lastStoredText
 * lets StoreProfile skip writes that would change nothing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using Assets.Resources.Objects.Helicopters.Scripts;
using Assets.Scripts.Device;
using Assets.Scripts.Localization;
using Assets.Scripts.Utils.StoreKit;
using Assets.Scripts.World.Players.PilotData.VipStatus;
using UnityEngine;

/// <summary>
/// Keeps the profile in PlayerPrefs as one XML text, so it survives a restart: reads it (or makes a
/// new one when none is stored) and writes it back.
/// </summary>
public static class PlayerProfileHelper
{
	private const string ProfileKey = "Profile";
	private const string NewPilotName = "Pilot";
	private const HelicopterModelType FirstHelicopter = HelicopterModelType.Md500;
	private const int StartingMoney = 30000;
	private const int StartingGold = 20;

	/// <summary>
	/// The XML text last written to or read from PlayerPrefs; null until either happens, so the
	/// first comparing write always goes through.
	/// </summary>
	private static string lastStoredText;

	/// <summary>
	/// Writes the profile to PlayerPrefs and saves them to disk. With onlyIfChanged, nothing is
	/// written when the profile is the same as when last written.
	/// </summary>
	public static void StoreProfile(bool onlyIfChanged)
	{
		// The whole profile is serialized even when nothing ends up written, because comparing the
		// texts is the only change test.
		string text = Serialize();
		if (onlyIfChanged && text == lastStoredText)
		{
			return;
		}

		PlayerPrefs.SetString(ProfileKey, text);
		PlayerPrefs.Save();
		// Recorded only after Save, so a later call with onlyIfChanged compares against what was
		// last handed to PlayerPrefs.
		lastStoredText = text;
	}

	/// <summary>
	/// The handler form: parameters[0] is onlyIfChanged (false when missing).
	/// </summary>
	public static void StoreProfile(object[] parameters)
	{
		// Anything but a boolean true in the first slot gives false, including a null or empty
		// array, and false means the profile is written unconditionally.
		bool onlyIfChanged = parameters != null && parameters.Length > 0 && parameters[0] is bool && (bool)parameters[0];
		StoreProfile(onlyIfChanged);
	}

	/// <summary>
	/// Reads the profile from PlayerPrefs into Profile. With none stored (or an unreadable one), a
	/// new pilot is made with the first helicopter and starting money, and stored.
	/// </summary>
	public static void LoadProfile()
	{
		// A missing key and an empty stored string both lead to a new profile below.
		string text = PlayerPrefs.HasKey(ProfileKey) ? PlayerPrefs.GetString(ProfileKey) : null;
		if (!string.IsNullOrEmpty(text))
		{
			try
			{
				// Deserialize throws XmlException both for malformed text and for a root that is
				// not named profile, so either case falls through to a fresh profile; only that
				// exception type is caught here.
				Deserialize(text);
				// Recording the text just read means a StoreProfile(true) made before anything
				// changes writes nothing.
				lastStoredText = text;
				return;
			}
			catch (XmlException e)
			{
				Debug.LogError("The stored profile cannot be read, a new one is made: " + e.Message);
			}
		}

		CreateNewProfile();
		// Written unconditionally, so the new pilot is in PlayerPrefs and lastStoredText matches
		// it, including when it replaces an unreadable stored text.
		StoreProfile(false);
	}

	private static void CreateNewProfile()
	{
		// Loading mode stops Profile.OnDataChanged from writing while the profile is half built;
		// finally ends it even if building throws.
		Profile.BeginLoading();
		try
		{
			var pilot = new Pilot(NewPilotName);
			pilot.Money = StartingMoney;
			pilot.Gold = StartingGold;
			pilot.AddHelicopter(new PilotHelicopter(FirstHelicopter));
			pilot.SelectHelicopter(0);
			Profile.SetProfile(0, string.Empty, false, false, new ProfileData(), pilot);
		}
		finally
		{
			Profile.EndLoading();
		}
	}

	#region Writing

	private static string Serialize()
	{
		var document = new XmlDocument();
		XmlElement root = document.CreateElement("profile");
		document.AppendChild(root);
		// Set writes ints in invariant culture and bools as 1 or 0, so the text reads back the
		// same under any device locale.
		Set(root, "userId", Profile.UserId);
		root.SetAttribute("fbUserId", Profile.FBUserId);
		Set(root, "askedGooglePlay", Profile.AskedToUseGooglePlay);
		Set(root, "useGooglePlay", Profile.IsUseGooglePlay);

		ProfileData data = Profile.ProfileData;
		XmlElement dataElement = Add(root, "data");
		dataElement.SetAttribute("gameCenterName", data.GameCenterName);
		dataElement.SetAttribute("rateLastTime", data.RateSuggestionShowedLastTime);
		dataElement.SetAttribute("rateVersion", data.RateSuggestionShowedVersion);
		Set(dataElement, "region", (int)data.RegionalServerType);
		Set(dataElement, "versionType", (int)data.EffectiveVersionType);
		Set(dataElement, "hdEffects", data.HdEffects);
		Set(dataElement, "hideChat", data.HideChat);
		Set(dataElement, "facebookBonusTaken", data.IsFacebookBonusTaken);
		Set(dataElement, "language", (int)data.Language);
		Set(dataElement, "useFlares", data.UseFlares);
		Set(dataElement, "useVibration", data.UseVibration);
		Set(dataElement, "waterReflection", data.WaterReflectionLevel);
		dataElement.SetAttribute("prices", data.PricesString);

		// With no pilot, the element is left out, and reading it back gives a null pilot, which
		// Profile.NoPilots reports.
		Pilot pilot = Profile.Pilot;
		if (pilot != null)
		{
			WritePilot(Add(root, "pilot"), pilot);
		}

		return document.OuterXml;
	}

	private static void WritePilot(XmlElement element, Pilot pilot)
	{
		element.SetAttribute("name", pilot.Name);
		Set(element, "gold", pilot.Gold);
		Set(element, "money", pilot.Money);
		Set(element, "experience", pilot.Experience);
		Set(element, "avatar", pilot.Avatar);
		Set(element, "fuel", pilot.FuelLevelInBarrel);
		Set(element, "lastTournamentCost", pilot.LastTournamentCost);
		Set(element, "current", pilot.CurrentHelicopterIndex);
		// Dates are kept as raw tick counts in invariant digits; ReadPilot rebuilds them with new
		// DateTime(ticks).
		element.SetAttribute("bonusNextDate", pilot.BonusNextDate.Ticks.ToString(CultureInfo.InvariantCulture));
		Set(element, "bonusesCount", pilot.BonusesCount);
		element.SetAttribute("freeBonusesState", pilot.FreeBonusesState);
		Set(element, "todayFlightSeconds", pilot.TodayFlightSeconds);
		Set(element, "todayFragsOnline", pilot.TodayFragsOnline);
		Set(element, "crashes", pilot.Crashes);
		Set(element, "deaths", pilot.Deaths);
		Set(element, "dmJoined", pilot.DeathMatchJoined);
		Set(element, "dmLeft", pilot.DeathMatchLeft);
		Set(element, "dmLost", pilot.DeathMatchLost);
		Set(element, "dmWon", pilot.DeathMatchWonNotOnlyBot);
		Set(element, "teamWon", pilot.TeamWonNotOnlyBot);
		Set(element, "victimWon", pilot.VictimWonNotOnlyBot);
		Set(element, "bulletShots", pilot.BulletShotCount);
		Set(element, "rocketShots", pilot.RocketShotCount);
		Set(element, "autoRocketShots", pilot.AutoRocketShotCount);
		Set(element, "bulletHits", pilot.BulletHitCount);
		Set(element, "rocketHits", pilot.RocketHitCount);
		Set(element, "autoRocketHits", pilot.AutoRocketHitCount);
		element.SetAttribute("stickers", Join(pilot.StickersId));
		// Without VIP status neither attribute is written, and ReadPilot then does not set the
		// pilot's VipStatus.
		if (pilot.VipStatus != null)
		{
			Set(element, "vipProduct", (int)pilot.VipStatus.Product);
			element.SetAttribute("vipUntil", pilot.VipStatus.ExpiryTime.Ticks.ToString(CultureInfo.InvariantCulture));
		}

		foreach (string mission in pilot.CompletedMissions)
		{
			Add(element, "mission").InnerText = mission;
		}

		foreach (PilotHelicopter helicopter in pilot.BoughtHelicopters)
		{
			WriteHelicopter(Add(element, "helicopter"), helicopter);
		}
	}

	private static void WriteHelicopter(XmlElement element, PilotHelicopter helicopter)
	{
		Set(element, "type", (int)helicopter.HelicopterModelType);
		// The "R" round-trip format keeps the float exact, so the wear read back equals the wear
		// written rather than a shortened value.
		element.SetAttribute("wear", helicopter.Wear.ToString("R", CultureInfo.InvariantCulture));
		Set(element, "skin", (int)helicopter.SelectedSkin);
		Set(element, "sticker", helicopter.StickerId);
		Set(element, "store", helicopter.IsBoughtInStore);
		Set(element, "flight", helicopter.FlightSeconds);
		Set(element, "fragsSingle", helicopter.FragsInSingleplayer);
		Set(element, "fragsMulti", helicopter.FragsInMultiplayer);
		Set(element, "fragsTournament", helicopter.FragsInTournament);

		// One level per upgrade type, in Enum.GetValues order (sorted by value); ReadHelicopter
		// assigns them back by position to slots 0 to 4.
		var levels = new List<int>();
		foreach (HelicopterUpgradeType type in Enum.GetValues(typeof(HelicopterUpgradeType)))
		{
			levels.Add((int)helicopter.GetUpgradeLevel(type));
		}

		element.SetAttribute("upgrades", Join(levels));

		// The default paint is not in BoughtSkins, so a helicopter with no bought paints gets an
		// empty attribute.
		var skins = new List<int>();
		foreach (Skin skin in helicopter.BoughtSkins)
		{
			skins.Add((int)skin);
		}

		element.SetAttribute("skins", Join(skins));

		// The armory is written as ArmoryManager writes it, inside the helicopter's element,
		// where ArmoryManager.Deserialize looks for it.
		element.InnerXml = ArmoryManager.Serialize(helicopter.ArmoryData);
	}

	#endregion

	#region Reading

	private static void Deserialize(string text)
	{
		var document = new XmlDocument();
		// LoadXml throws XmlException on malformed text, which LoadProfile catches.
		document.LoadXml(text);
		XmlElement root = document.DocumentElement;
		if (root == null || root.Name != "profile")
		{
			throw new XmlException("The root element is not a profile.");
		}

		Profile.BeginLoading();
		try
		{
			// Settings start from a fresh ProfileData, so when an attribute is missing or
			// unparsable, each Read call falls back to that object's own value.
			var data = new ProfileData();
			var dataElement = root["data"];
			if (dataElement != null)
			{
				data.GameCenterName = dataElement.GetAttribute("gameCenterName");
				data.RateSuggestionShowedLastTime = dataElement.GetAttribute("rateLastTime");
				data.RateSuggestionShowedVersion = dataElement.GetAttribute("rateVersion");
				data.RegionalServerType = (CloudServerRegion)ReadInt(dataElement, "region", (int)data.RegionalServerType);
				data.EffectiveVersionType = (VersionType)ReadInt(dataElement, "versionType", (int)data.EffectiveVersionType);
				data.HdEffects = ReadBool(dataElement, "hdEffects", data.HdEffects);
				data.HideChat = ReadBool(dataElement, "hideChat", data.HideChat);
				data.IsFacebookBonusTaken = ReadBool(dataElement, "facebookBonusTaken", data.IsFacebookBonusTaken);
				data.Language = (Language)ReadInt(dataElement, "language", (int)data.Language);
				data.UseFlares = ReadBool(dataElement, "useFlares", data.UseFlares);
				data.UseVibration = ReadBool(dataElement, "useVibration", data.UseVibration);
				data.WaterReflectionLevel = ReadInt(dataElement, "waterReflection", data.WaterReflectionLevel);
				data.PricesString = dataElement.GetAttribute("prices");
			}

			var pilotElement = root["pilot"];
			Pilot pilot = pilotElement != null ? ReadPilot(pilotElement) : null;
			// userId falls back to 0 and the Google Play flags to false when their attributes are
			// absent.
			Profile.SetProfile(ReadInt(root, "userId", 0), root.GetAttribute("fbUserId"), ReadBool(root, "askedGooglePlay", false),
				ReadBool(root, "useGooglePlay", false), data, pilot);
		}
		finally
		{
			Profile.EndLoading();
		}
	}

	/// <summary>
	/// Missing numbers fall back to 0, except fuel and bonusesCount, which keep the value the new
	/// Pilot starts with.
	/// </summary>
	private static Pilot ReadPilot(XmlElement element)
	{
		var pilot = new Pilot(element.GetAttribute("name"));
		pilot.Gold = ReadInt(element, "gold", 0);
		pilot.Money = ReadInt(element, "money", 0);
		pilot.Experience = ReadInt(element, "experience", 0);
		pilot.Avatar = ReadInt(element, "avatar", 0);
		pilot.FuelLevelInBarrel = ReadInt(element, "fuel", pilot.FuelLevelInBarrel);
		pilot.LastTournamentCost = ReadInt(element, "lastTournamentCost", 0);
		// A missing date reads as DateTime.MinValue.
		pilot.BonusNextDate = new DateTime(ReadLong(element, "bonusNextDate", DateTime.MinValue.Ticks));
		pilot.BonusesCount = ReadInt(element, "bonusesCount", pilot.BonusesCount);
		pilot.FreeBonusesState = element.GetAttribute("freeBonusesState");
		pilot.TodayFlightSeconds = ReadInt(element, "todayFlightSeconds", 0);
		pilot.TodayFragsOnline = ReadInt(element, "todayFragsOnline", 0);
		pilot.Crashes = ReadInt(element, "crashes", 0);
		pilot.Deaths = ReadInt(element, "deaths", 0);
		pilot.DeathMatchJoined = ReadInt(element, "dmJoined", 0);
		pilot.DeathMatchLeft = ReadInt(element, "dmLeft", 0);
		pilot.DeathMatchLost = ReadInt(element, "dmLost", 0);
		pilot.DeathMatchWonNotOnlyBot = ReadInt(element, "dmWon", 0);
		pilot.TeamWonNotOnlyBot = ReadInt(element, "teamWon", 0);
		pilot.VictimWonNotOnlyBot = ReadInt(element, "victimWon", 0);
		pilot.BulletShotCount = ReadInt(element, "bulletShots", 0);
		pilot.RocketShotCount = ReadInt(element, "rocketShots", 0);
		pilot.AutoRocketShotCount = ReadInt(element, "autoRocketShots", 0);
		pilot.BulletHitCount = ReadInt(element, "bulletHits", 0);
		pilot.RocketHitCount = ReadInt(element, "rocketHits", 0);
		pilot.AutoRocketHitCount = ReadInt(element, "autoRocketHits", 0);
		pilot.StickersId.AddRange(SplitInts(element.GetAttribute("stickers")));

		if (element.HasAttribute("vipProduct"))
		{
			// When GetInstance returns null for the stored product, the pilot stays without VIP
			// status.
			VipStatusBase vipStatus = VipStatusBase.GetInstance((Product)ReadInt(element, "vipProduct", 0));
			if (vipStatus != null)
			{
				// Ticks are taken as UTC; a missing vipUntil gives tick 0, the earliest date.
				vipStatus.ExpiryTime = new DateTime(ReadLong(element, "vipUntil", 0), DateTimeKind.Utc);
				pilot.VipStatus = vipStatus;
			}
		}

		foreach (XmlElement mission in element.GetElementsByTagName("mission"))
		{
			pilot.CompletedMissions.Add(mission.InnerText);
		}

		// Only direct children named helicopter are read, in stored order, so the index saved as
		// current points at the same helicopter.
		foreach (XmlNode node in element.ChildNodes)
		{
			var helicopterElement = node as XmlElement;
			if (helicopterElement != null && helicopterElement.Name == "helicopter")
			{
				pilot.AddHelicopter(ReadHelicopter(helicopterElement));
			}
		}

		// The claimed counts of the free bonuses are taken back from the stored text.
		string[] counts = pilot.FreeBonusesState.Split(';');
		// The last piece after splitting is skipped: "2;0;1;" splits into four pieces and gives
		// counts 2, 0 and 1 to the first three free bonuses. Counts beyond FreeBonuses and pieces
		// that are not numbers are ignored.
		for (int i = 0; i < pilot.FreeBonuses.Count && i < counts.Length - 1; i++)
		{
			int count;
			if (int.TryParse(counts[i], NumberStyles.Integer, CultureInfo.InvariantCulture, out count))
			{
				pilot.FreeBonuses[i].SetCompletedStateCount(count, false);
			}
		}

		// Selection needs the helicopters added above; a stored index outside the list, e.g. 3
		// with two helicopters, selects index 0.
		if (pilot.HelicoptersCount > 0)
		{
			int current = ReadInt(element, "current", 0);
			pilot.SelectHelicopter(current >= 0 && current < pilot.HelicoptersCount ? current : 0);
		}

		return pilot;
	}

	private static PilotHelicopter ReadHelicopter(XmlElement element)
	{
		var helicopter = new PilotHelicopter((HelicopterModelType)ReadInt(element, "type", 0));
		// The Wear setter clamps what is read into the range MinWear to 1, so a stored 0.1 comes
		// back as 0.25.
		helicopter.Wear = ReadFloat(element, "wear", 1f);
		helicopter.SelectedSkin = (Skin)ReadInt(element, "skin", (int)Skin.Default);
		helicopter.StickerId = ReadInt(element, "sticker", 0);
		helicopter.IsBoughtInStore = ReadBool(element, "store", false);
		// Because loading is on, these setters do not add the stored totals to the owner's today
		// counters.
		helicopter.FlightSeconds = ReadInt(element, "flight", 0);
		helicopter.FragsInSingleplayer = ReadInt(element, "fragsSingle", 0);
		helicopter.FragsInMultiplayer = ReadInt(element, "fragsMulti", 0);
		helicopter.FragsInTournament = ReadInt(element, "fragsTournament", 0);

		List<int> levels = SplitInts(element.GetAttribute("upgrades"));
		// At most five levels are taken, matching PilotHelicopter's five slots; extra values are
		// ignored, and missing ones keep the slot's default level.
		for (int i = 0; i < levels.Count && i < 5; i++)
		{
			helicopter.SetUpgradeLevel((HelicopterUpgradeType)i, (HelicopterUpgradeLevel)levels[i]);
		}

		foreach (int skin in SplitInts(element.GetAttribute("skins")))
		{
			helicopter.AddBoughtSkin((Skin)skin);
		}

		// The armory is read from the helicopter's own element, where WriteHelicopter put
		// ArmoryManager's XML.
		helicopter.ArmoryData = ArmoryManager.Deserialize(element);
		return helicopter;
	}

	#endregion

	#region Values

	private static XmlElement Add(XmlElement parent, string name)
	{
		// The element is created by the parent's own document, because XmlDocument refuses to
		// append a node that belongs to another document.
		XmlElement element = parent.OwnerDocument.CreateElement(name);
		parent.AppendChild(element);
		return element;
	}

	private static void Set(XmlElement element, string name, int value)
	{
		element.SetAttribute(name, value.ToString(CultureInfo.InvariantCulture));
	}

	private static void Set(XmlElement element, string name, bool value)
	{
		element.SetAttribute(name, value ? "1" : "0");
	}

	private static int ReadInt(XmlElement element, string name, int defaultValue)
	{
		int value;
		// A missing attribute comes back from GetAttribute as an empty string, which fails to
		// parse and yields the default; an out-of-range number does the same.
		return int.TryParse(element.GetAttribute(name), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
	}

	private static long ReadLong(XmlElement element, string name, long defaultValue)
	{
		long value;
		return long.TryParse(element.GetAttribute(name), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
	}

	private static float ReadFloat(XmlElement element, string name, float defaultValue)
	{
		float value;
		// NumberStyles.Float with the invariant culture accepts the decimal point and exponent
		// forms that the "R" format writes.
		return float.TryParse(element.GetAttribute(name), NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
	}

	private static bool ReadBool(XmlElement element, string name, bool defaultValue)
	{
		string text = element.GetAttribute(name);
		// An empty value means the attribute is absent and gives the default; any text other than
		// "1" reads as false.
		return text.Length == 0 ? defaultValue : text == "1";
	}

	private static string Join(IEnumerable<int> values)
	{
		var texts = new List<string>();
		foreach (int value in values)
		{
			texts.Add(value.ToString(CultureInfo.InvariantCulture));
		}

		// No values give an empty string; the values 1, 0 and 2 give "1,0,2".
		return string.Join(",", texts.ToArray());
	}

	private static List<int> SplitInts(string text)
	{
		var values = new List<int>();
		// Empty pieces are dropped and non-numbers skipped, so "3,x,,5" gives 3 and 5, and an
		// empty attribute gives an empty list.
		foreach (string part in text.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
		{
			int value;
			if (int.TryParse(part, NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
			{
				values.Add(value);
			}
		}

		return values;
	}

	#endregion
}
