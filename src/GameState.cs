/*
 * One shared instance records open screens in the order added; a removal drops only the first
 * match.
 */
using System.Collections.Generic;

public enum ScreenKind {
	ShopScreen,
}

/// <summary>
/// Keeps which screens are open.
/// </summary>
public class GameState {

	public static GameState Instance = new GameState ();

	public List<ScreenKind> screenKinds = new List<ScreenKind> ();

	public void addScreenKind(ScreenKind kind){
		screenKinds.Add (kind);
	}

	public void removeScreenKind(ScreenKind kind){
		screenKinds.Remove (kind);
	}
}
