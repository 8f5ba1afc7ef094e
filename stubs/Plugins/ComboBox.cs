// Stand-in for the drop-down list control: a button that opens a list of choices below it.
using UnityEngine;

public class ComboBox
{
	Rect rect;
	GUIContent buttonContent;
	GUIContent[] list;
	GUIStyle buttonStyle, boxStyle, listStyle;
	bool shown;
	int selected;

	public ComboBox (Rect rect, GUIContent buttonContent, GUIContent[] list, GUIStyle buttonStyle, GUIStyle boxStyle, GUIStyle listStyle)
	{
		this.rect = rect; this.buttonContent = buttonContent; this.list = list;
		this.buttonStyle = buttonStyle; this.boxStyle = boxStyle; this.listStyle = listStyle;
	}

	public bool isDropDownShown () { return shown; }

	public int Show ()
	{
		if (GUI.Button(rect, buttonContent.text, buttonStyle))
			shown = !shown;
		if (shown) {
			GUI.Box(new Rect(rect.x, rect.y + rect.height, rect.width, rect.height * list.Length), "", boxStyle);
			for (int i = 0; i < list.Length; i++)
				if (GUI.Button(new Rect(rect.x, rect.y + rect.height * (i + 1), rect.width, rect.height), list[i].text, listStyle)) {
					selected = i;
					buttonContent = list[i];
					shown = false;
				}
		}
		return selected;
	}
}
