namespace Irrelevant.Assets.Scripts.Utils
{
	/// <summary>Marks a component that draws its own screen in OnGUI.</summary>
	public interface IGui
	{
	}
}
