/*
 * Tints the attached GUIText material translucent dark grey and stores that GUIText.
 */
using UnityEngine;

public class GUIHealth : MonoBehaviour
{
    public GUIText text;
    private void Start()
    {
        this.guiText.material.color = new Color(0.2f, 0.2f, 0.2f, 0.8f);
        this.text = this.GetComponent<GUIText>();
    }
}
