// Stand-in for NGUI (not available here): lays its children out in a grid of cells.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public enum Arrangement
	{
		Horizontal,
		Vertical
	}

	public Arrangement arrangement = Arrangement.Horizontal;
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;

	/// <summary>
	/// Places the children cell by cell from the grid's origin, right and down (x grows, y falls), in child
	/// order; a line holds maxPerLine cells (0: one line). Horizontal fills rows, Vertical fills columns.
	/// Inactive children are skipped; each keeps its z.
	/// </summary>
	public void Reposition()
	{
		var children = new List<Transform>();
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform child = transform.GetChild(i);
			if (child.gameObject.activeSelf)
			{
				children.Add(child);
			}
		}
		for (int i = 0; i < children.Count; i++)
		{
			int along = maxPerLine > 0 ? i % maxPerLine : i;
			int across = maxPerLine > 0 ? i / maxPerLine : 0;
			int column = arrangement == Arrangement.Horizontal ? along : across;
			int row = arrangement == Arrangement.Horizontal ? across : along;
			float z = children[i].localPosition.z;
			children[i].localPosition = new Vector3(cellWidth * column, cellHeight * -row, z);
		}
	}
}
