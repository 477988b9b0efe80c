using System;

/// <summary>
/// Math for the wave scripts.
/// </summary>
public class ZMyth {

	public const float Eps = ValvoVex.Eps;

	public static float Sin(float x){
		return (float)Math.Sin (x);
	}

	public static float Cos(float x){
		return (float)Math.Cos (x);
	}
}
