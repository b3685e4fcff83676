/*
 * Extension methods for stepping around the six hex directions and for converting between
 * directions, Y-axis angles and unit vectors. They treat the directions as consecutive values from
 * NE to NW that wrap around.
 */
using UnityEngine;
using System;

namespace TerraScape.Configs
{

public static class HexDirectionExtensions
{

	public static HexDirection Opposite(this HexDirection direction)
	{
		// Adding or subtracting 3 moves three steps around the six-direction ring, which gives the
		// direction on the opposite side.
		return (int)direction < 3 ? (direction + 3) : (direction - 3);
	}

	public static HexDirection Previous(this HexDirection direction)
	{
		return direction == HexDirection.NE ? HexDirection.NW : (direction - 1);
	}

	public static HexDirection Next(this HexDirection direction)
	{
		return direction == HexDirection.NW ? HexDirection.NE : (direction + 1);
	}

	public static HexDirection Previous2(this HexDirection direction)
	{
		direction -= 2;
		// For the first two directions, subtracting 2 falls below NE, so adding 6 wraps the result
		// back to the end of the ring.
		return direction >= HexDirection.NE ? direction : (direction + 6);
	}

	public static HexDirection Next2(this HexDirection direction)
	{
		direction += 2;
		return direction <= HexDirection.NW ? direction : (direction - 6);
	}

	public static HexDirection GetDirectionFromRotation(this float rotation)
	{
		// For example, 150 degrees gives 2.5, which truncates to 2, and 400 degrees gives 6.67 % 6
		// = 0.67, which truncates to 0, so full turns wrap around.
		return (HexDirection)(int)((rotation / 60f) % 6f);
	}

	public static Vector3 ToVector(this HexDirection direction)
	{
		// Each case rotates +Z about the Y axis by 30 degrees plus a multiple of 60: E gives (1,
		// 0, 0), and NE gives about (0.5, 0, 0.87).
		Vector3 forward = new Vector3(0f, 0f, 1f);
		switch (direction)
		{
			case HexDirection.NE:
				return Quaternion.Euler(0, 30, 0) * forward;
			case HexDirection.E:
				return Quaternion.Euler(0, 90, 0) * forward;
			case HexDirection.SE:
				return Quaternion.Euler(0, 150, 0) * forward;
			case HexDirection.SW:
				return Quaternion.Euler(0, 210, 0) * forward;
			case HexDirection.W:
				return Quaternion.Euler(0, 270, 0) * forward;
			case HexDirection.NW:
				return Quaternion.Euler(0, 330, 0) * forward;
		}
		throw new ArgumentOutOfRangeException("direction", "Invalid hex direction");
	}
}
}
