/*
 * Caches an actor model's child mesh renderers so their sorting order and textures can be set
 * together. InitRenderer, also on the inspector context menu, must run first: it gathers inactive
 * children too and puts each on the Object2D sorting layer at order 0.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Actor model.
/// </summary>
public class ActorModel : MonoBehaviour
{
	public List<Renderer> renderers;

	// Use this for initialization
	void Start ()
	{
		
	}

	[ContextMenu("InitRenderer")]
	public void InitRenderer ()
	{
		MeshRenderer[] _mRenderes = transform.GetComponentsInChildren<MeshRenderer>(true);
		renderers = new List<Renderer>();
		for (int i = 0; i < _mRenderes.Length; i++) {
			_mRenderes[i].sortingLayerName = GameLayer.GetString(GameLayer.SortingLayers.Object2D);
			_mRenderes[i].sortingOrder = 0;
			renderers.Add(_mRenderes[i]);
		}
	}

	/// <summary>
	/// Sets every cached renderer to the Object2D layer with the given order; renderers not cached
	/// by InitRenderer are left alone.
	/// </summary>
	public void SetOrderLayer (int _value)
	{
		for (int i = 0; i < renderers.Count; i++) {
			renderers[i].sortingLayerName = GameLayer.GetString(GameLayer.SortingLayers.Object2D);
			renderers[i].sortingOrder = _value;
		}
	}

	/// <summary>
	/// Sets both _MainTex and _AlphaTex on each cached renderer's material.
	/// </summary>
	public void SetMeshRendererTexture (Texture _mainTexture, Texture _alphaTexture)
	{
		for (int i = 0; i < renderers.Count; i++) {
			renderers[i].material.SetTexture("_MainTex", _mainTexture);
			renderers[i].material.SetTexture("_AlphaTex", _alphaTexture);
		}
	}

}
