/// <summary>
/// The own helicopter's ammunition, actives and hit points, kept while flying (Helicopter.Update)
/// so that a player who reconnects to the same tournament game gets them back (PlayersRating).
/// </summary>
public class HelicopterGameState
{
	public HelicopterGameState()
	{
	}

	/// <summary>
	/// The tournament game the values belong to; 0 for none.
	/// </summary>
	public int TournamentGameId { get; set; }

	public int AutoAimingRockets { get; set; }

	public int Rockets { get; set; }

	public int Bullets { get; set; }

	public int Actives { get; set; }

	public float HitPoints { get; set; }

	public float ShieldHitPoints { get; set; }
}
