// Stand-in for NGUI (not available here): the camera that turns touches into NGUI events. Nothing is drawn or
// touched here; the host lists the elements (Widgets) and delivers a tap on one by its path (Click).
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	/// <summary>
	/// Stand-in hook: clicks the object as NGUI does, sending OnClick to its components. An inactive object,
	/// or one whose UIButton is disabled, takes no click. Returns whether the click was delivered.
	/// </summary>
	public static bool Click(GameObject target)
	{
		if (target == null || !target.activeInHierarchy)
		{
			return false;
		}
		UIButton button = target.GetComponent<UIButton>();
		if (button != null && !button.isEnabled)
		{
			return false;
		}
		target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		return true;
	}

	/// <summary>
	/// Stand-in hook: what the NGUI elements of the active objects show, one line each, each root's tree
	/// in order: "ngui button PATH" (with " (disabled)" when it takes no click), "ngui label PATH: text",
	/// "ngui sprite PATH: sprite name", "ngui texture PATH: texture name". PATH is the object's path of
	/// names from its root, as GameObject.Find takes it. Empty labels and pictures are left out.
	/// </summary>
	public static List<string> Widgets()
	{
		List<string> lines = new List<string>();
		foreach (Transform root in FindObjectsOfType<Transform>())
		{
			if (root.parent == null)
			{
				AddWidgets(root, root.name, lines);
			}
		}
		return lines;
	}

	private static void AddWidgets(Transform node, string path, List<string> lines)
	{
		UIButton button = node.GetComponent<UIButton>();
		if (button != null)
		{
			lines.Add("ngui button " + path + (button.isEnabled ? string.Empty : " (disabled)"));
		}
		UILabel label = node.GetComponent<UILabel>();
		if (label != null && label.enabled && label.text.Length > 0)
		{
			lines.Add("ngui label " + path + ": " + label.text.Replace("\n", "\\n"));
		}
		UISprite sprite = node.GetComponent<UISprite>();
		if (sprite != null && sprite.enabled && !string.IsNullOrEmpty(sprite.spriteName))
		{
			lines.Add("ngui sprite " + path + ": " + sprite.spriteName);
		}
		UITexture texture = node.GetComponent<UITexture>();
		if (texture != null && texture.enabled && texture.mainTexture != null)
		{
			lines.Add("ngui texture " + path + ": " + texture.mainTexture.name);
		}
		for (int i = 0; i < node.childCount; i++)
		{
			Transform child = node.GetChild(i);
			if (child.gameObject.activeSelf)
			{
				AddWidgets(child, path + "/" + child.name, lines);
			}
		}
	}
}
