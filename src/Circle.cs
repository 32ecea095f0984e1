using UnityEngine;

/// <summary>
/// A circle moving along a direction, as Joystick's bounce preview casts a kicker, and the tag of
/// what it met.
/// </summary>
public class Circle {
	public Vector2 Origin;
	public float Radius;
	public Vector2 Direction;
	public string Tag;

	public Circle(Vector2 origin, float radius, Vector2 direction, string tag){
		Origin = origin;
		Radius = radius;
		Direction = direction;
		Tag = tag;
	}
}
