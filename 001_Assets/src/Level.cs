/// <summary>
/// The game's levels: the maps and the three screens that are levels of their own. The name is the
/// level's name (Application.LoadLevel(level.ToString())). The maps keep the numbers of the
/// tournament server's TournamentUtils.Models.Map, and the number is sent to the other players of
/// a room ((int)Options.SelectedLevel), so the values are fixed.
/// </summary>
public enum Level
{
	Menu = 0,
	GreatIndustry = 1,
	MexicanGulf = 2,
	AirField = 3,
	Hoover = 4,
	HongKong = 5,
	LaunchPad = 6,
	LaunchPadNight = 7,
	IceCanyon = 8,
	GrandCanyon = 9,
	Islands = 12,
	Loading = 20,
	NotSupportedDevice = 21
}
