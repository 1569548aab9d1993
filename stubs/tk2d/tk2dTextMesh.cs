// Stand-in for tk2d's tk2dTextMesh: holds the text and its look; Commit draws nothing.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
	public TextAnchor anchor = TextAnchor.MiddleCenter;
	public bool formatting;
	public int wordWrapWidth;
	public int SortingOrder;
	public int SortingLayer;
	public float LineSpacing;
	public Color color = new Color(1, 1, 1, 1);

	public void Commit()
	{
	}
}
