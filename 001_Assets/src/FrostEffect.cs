using UnityEngine;

/// <summary>
/// The frost on the screen after a hit by a frost missile (on the camera): StartEfect covers the
/// screen with frost of the given strength (0 to 1), which then melts away.
/// </summary>
public class FrostEffect : UnityBehaviour
{
	/// <summary>
	/// Seconds full frost takes to melt.
	/// </summary>
	private const float MeltSeconds = 3f;

	private Texture frostTexture;
	private float strength;

	public void StartEfect(float newStrength)
	{
		strength = Mathf.Clamp01(Mathf.Max(strength, newStrength));
	}

	protected override void Update()
	{
		strength = Mathf.Max(0f, strength - Time.unscaledDeltaTime / MeltSeconds);
	}

	protected void OnGUI()
	{
		if (strength <= 0f)
		{
			return;
		}
		if (frostTexture == null)
		{
			frostTexture = (Texture)Resources.Load("Textures/frost", typeof(Texture2D));
		}
		var color = GUI.color;
		GUI.color = new Color(1f, 1f, 1f, strength);
		GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), frostTexture);
		GUI.color = color;
	}
}
