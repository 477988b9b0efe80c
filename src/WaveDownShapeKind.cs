/// <summary>
/// How the wave's head comes down: 0 scales the height off the water level, 1 is a function of
/// the distance from the head.
/// </summary>
public enum WaveDownShapeKind {
	beishujianfa = 0,
	yiyuanerciFunction = 1,
}
