using UnityEngine;

/// <summary>
/// A circle moving along a direction, as Joystick's bounce preview casts a kicker, and the tag of
/// what it met.
/// </summary>
public class Circle {
	public Vector2 Origin { get; set; }
	public float Radius { get; set; }
	public Vector2 Direction { get; set; }
	public string Tag { get; set; }

	public Circle(Vector2 origin, float radius, Vector2 direction, string tag){
		Origin = origin;
		Radius = radius;
		Direction = direction;
		Tag = tag;
	}
}
