/// <summary>
/// Tolerance for float comparisons in the UI scripts.
/// </summary>
public class ValvoVex {
	public const float Eps = 0.0001f;
}
