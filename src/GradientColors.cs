/*
 * Pairs a top and a bottom color, serialized so both can be set in the Inspector.
 */
using UnityEngine;

[System.Serializable]
public struct GradientColors
{
	[SerializeField]
	public Color Top;

	[SerializeField]
	public Color Bottom;
}
