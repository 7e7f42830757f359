/// <summary>
/// The paint of a helicopter. The number is sent over the network and kept in the profile, so the
/// order is fixed. Default is the stock paint; DefaultStore the paint of helicopters bought in the
/// store; Ka85Ghost the Ka-85's own ghost paint.
/// </summary>
public enum Skin
{
	Default = 0,
	DefaultStore = 1,
	Ghost = 2,
	Chaos = 3,
	Individuality = 4,
	Camouflage = 5,
	Ka85Ghost = 6
}
