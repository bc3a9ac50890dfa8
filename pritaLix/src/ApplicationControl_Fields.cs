/// <summary>
/// Holds only static constants; it has no instance fields.
/// </summary>
public struct ApplicationControl_Fields
{
	/// <summary>
	/// Flow processor ID for the game processor.
	/// </summary>
	public static readonly int FLOW_PROCESSOR_ID_GAME = 1;
}
