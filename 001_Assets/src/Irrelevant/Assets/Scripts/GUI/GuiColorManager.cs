using UnityEngine;

namespace Irrelevant.Assets.Scripts.GUI
{
	/// <summary>
	/// Colours of players on the HUD, the radar and the result tables: one colour per player
	/// number, taken in turn from a palette, and one per team in team modes.
	/// </summary>
	public static class GuiColorManager
	{
		private static readonly Color[] PlayerColors =
		{
			new Color(0.95f, 0.25f, 0.2f, 1f),
			new Color(0.25f, 0.55f, 1f, 1f),
			new Color(0.3f, 0.85f, 0.3f, 1f),
			new Color(1f, 0.85f, 0.2f, 1f),
			new Color(0.75f, 0.4f, 0.95f, 1f),
			new Color(0.2f, 0.9f, 0.9f, 1f),
			new Color(1f, 0.55f, 0.15f, 1f),
			new Color(1f, 0.45f, 0.75f, 1f)
		};

		private static readonly Color FirstTeamColor = new Color(0.3f, 0.85f, 0.3f, 1f);
		private static readonly Color SecondTeamColor = new Color(0.95f, 0.25f, 0.2f, 1f);
		private static readonly Color NoTeamColor = new Color(0.72f, 0.74f, 0.76f, 1f);

		public static Color GetColorById(int id)
		{
			int index = id % PlayerColors.Length;
			if (index < 0)
			{
				index += PlayerColors.Length;
			}
			return PlayerColors[index];
		}

		/// <summary>The first team (the pilot's side in missions) green, the second red, no team grey.</summary>
		public static Color GetColorByTeam(Team team)
		{
			if (team == Team.Team1)
			{
				return FirstTeamColor;
			}
			if (team == Team.Team2)
			{
				return SecondTeamColor;
			}
			return NoTeamColor;
		}
	}
}
