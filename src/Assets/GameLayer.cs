/*
 * Enums for physics layers and sorting layers, with GetString making the layer name by replacing
 * underscores with spaces, e.g. Ignore_Raycast becomes "Ignore Raycast".
 */
using UnityEngine;

/// <summary>
/// Game layer.
/// </summary>
public class GameLayer
{
	#region Struct & Enum

	public enum Layers
	{
		Default = 0, 
		TransparendFX = 1, 
		Ignore_Raycast = 2, 
		Water = 4, 
		UI = 5, 
		Object2D = 8
	}

	public enum SortingLayers
	{
		BG = 0, 
		Object2D = 1, 
		Default = 2, 
		Object2D_UI = 3, 
		UI = 4
	}

	#endregion

	public static string GetString (Layers _layer)
	{
		return _layer.ToString().Replace('_', ' ');
	}

	public static string GetString (SortingLayers _layer)
	{
		return _layer.ToString().Replace('_', ' ');
	}
}
