/// <summary>
/// The player's helicopter controller of the older weapon system (see PlayerGameObject).
/// </summary>
public class HelicopterControl : PlayerGameObject
{
}
