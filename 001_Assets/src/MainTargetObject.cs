/// <summary>
/// The main target of a mission (the base to defend, say): a mission object the mission watches
/// for its destruction.
/// </summary>
public class MainTargetObject : MissionObject
{
}
