using UnityEngine;

/// <summary>
/// Cubic Bezier curve through four points, as MoveObject uses it for its arcs: the curve starts at
/// p0, is pulled toward p1 and p2, and ends at p3.
/// </summary>
public class Bezier
{
	private Vector3 p0;
	private Vector3 p1;
	private Vector3 p2;
	private Vector3 p3;

	public Bezier(Vector3 v0, Vector3 v1, Vector3 v2, Vector3 v3)
	{
		p0 = v0;
		p1 = v1;
		p2 = v2;
		p3 = v3;
	}

	/// <summary>
	/// The point at time t, clamped to 0..1: t 0 gives the start, t 1 the end.
	/// B(t) = (1-t)^3 p0 + 3(1-t)^2 t p1 + 3(1-t) t^2 p2 + t^3 p3.
	/// </summary>
	public Vector3 GetPointAtTime(float t)
	{
		t = Mathf.Clamp01(t);
		float u = 1f - t;
		float b0 = u * u * u;
		float b1 = 3f * u * u * t;
		float b2 = 3f * u * t * t;
		float b3 = t * t * t;
		return p0 * b0 + p1 * b1 + p2 * b2 + p3 * b3;
	}
}
