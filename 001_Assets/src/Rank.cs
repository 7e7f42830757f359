/// <summary>
/// The pilot's military rank, reached by experience (see RankHelper). The number is sent over the
/// network and used in analytics labels ("lvl3"), so the order is fixed.
/// </summary>
public enum Rank
{
	Private = 0,
	Corporal = 1,
	Sergeant = 2,
	StaffSergeant = 3,
	SergeantMajor = 4,
	Lieutenant = 5,
	FirstLieutenant = 6,
	Captain = 7,
	Major = 8,
	LieutenantColonel = 9,
	Colonel = 10,
	BrigadierGeneral = 11,
	MajorGeneral = 12,
	LieutenantGeneral = 13,
	General = 14
}
