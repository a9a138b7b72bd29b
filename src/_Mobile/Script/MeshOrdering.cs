/*
 * Sets the renderer's sortingOrder to order once at Start, preferring a SkinnedMeshRenderer over a
 * MeshRenderer; with neither, nothing changes.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	public class MeshOrdering : MonoBehaviour 
	{
		public int order = 99;

		// Use this for initialization
		void Start () 
		{

			if(GetComponent<SkinnedMeshRenderer>() != null)
			{
				GetComponent<SkinnedMeshRenderer>().sortingOrder = order;
			}
			else if (GetComponent<MeshRenderer>() != null)
			{
				GetComponent<MeshRenderer>().sortingOrder = order;
			}
		}

	}
}
