/// <summary>
/// A bot's helicopter controller of the older weapon system (see PlayerGameObject).
/// </summary>
public class HelicopterControlBot : PlayerGameObject
{
}
