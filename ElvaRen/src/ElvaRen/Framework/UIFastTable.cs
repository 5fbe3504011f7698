using UnityEngine;

/// <summary>
/// A one-column UITable that can also be laid out quickly: FastReposition measures only the first
/// active row and gives every row that height, for long lists of rows of one size.
/// </summary>
public class UIFastTable : UITable
{
	public void FastReposition()
	{
		float rowHeight = -1f;
		float y = 0f;
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform child = transform.GetChild(i);
			if (!child.gameObject.activeSelf)
			{
				continue;
			}
			if (rowHeight < 0f)
			{
				rowHeight = 0f;
				foreach (UIWidget widget in child.GetComponentsInChildren<UIWidget>())
				{
					rowHeight = Mathf.Max(rowHeight, widget.height);
				}
			}
			child.localPosition = new Vector3(padding.x, -y, child.localPosition.z);
			y += rowHeight + padding.y;
		}
	}
}
