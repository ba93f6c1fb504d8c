/*
 * Puts a Renderer on a chosen sorting layer and order, and can restore the order it had at Start.
 * SortingLayer and SortingOrderInLayer reach the renderer only through the SetLayer methods.
 * ExecuteInEditMode makes this run in the editor too.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(Renderer))]
public class RendererSorting : MonoBehaviour {
	public Renderer Renderer;

	public string SortingLayer;

	public int SortingOrderInLayer;

	private int DefaultSortingOrder;

	void Start () {

		if (Renderer == null) {
			Init();
		}

		// If SetLayer ran before Start, the order it set becomes the stored default.
		DefaultSortingOrder = Renderer.sortingOrder;
	}

	void Init () {
		Renderer = GetComponent<Renderer>();
		DefaultSortingOrder = Renderer.sortingOrder;
	}

	public void SetLayer(int sortOrder, string layerName) {
		SortingOrderInLayer = sortOrder;
		SortingLayer = layerName;
		UpdateSortingLayer();
	}

	/// <summary>
	/// Keeps the current SortingLayer string and changes only the order.
	/// </summary>
	public void SetLayer(int sortOrder) {
		SortingOrderInLayer = sortOrder;
		UpdateSortingLayer();
	}

	public void SetLayerToDefault() {
		SortingOrderInLayer = DefaultSortingOrder;
		UpdateSortingLayer();
	}

	void UpdateSortingLayer () {
		if (Renderer == null) {
			Init();
		}

		Renderer.sortingLayerName = SortingLayer;
		Renderer.sortingOrder = SortingOrderInLayer;
	}

	
	// Update is called once per frame
	void Update () {
	}
}
