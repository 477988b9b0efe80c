/// <summary>
/// The player's settings and progress, as statics.
/// </summary>
public class Settings {

	public static int curUsingBoardIndex;
	public static int curUsingPlayerIndex;
}
