/// <summary>
/// The role's actions. Each kind's clip name stands at its index in ABCtrlUtil.ActionNames.
/// </summary>
public enum ActionKind {
	Idle,
	Jump,
	Spin,
	Flip,
}

public class ABCtrlUtil {

	public static string[] ActionNames = { "idle", "jump", "spin", "flip" };
}
