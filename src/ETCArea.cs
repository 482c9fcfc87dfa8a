/*
 * Marks a UI area under a parent RectTransform and can snap it into one quadrant of that parent.
 * Awake shows or hides the attached Image according to show, and ApplyPreset resizes the area to
 * half the parent's width and height and pins it to the chosen corner.
 */
using UnityEngine;

[System.Serializable]
public class ETCArea : MonoBehaviour {
	
	public enum AreaPreset
	{
		Choose,
		TopLeft,
		TopRight,
		BottomLeft,
		BottomRight
	}
	
	public bool show = true;

	/// <summary>
	/// Needs an Image on the same object; only the Image is hidden, so the area's RectTransform
	/// keeps its size and position.
	/// </summary>
	public void Awake()
	{
		GetComponent<UnityEngine.UI.Image>().enabled = show;
	}
	
	public void ApplyPreset(AreaPreset preset)
	{
		// Needs a parent with a RectTransform, and sizes come from that parent's current rect.
		RectTransform parentRT = transform.parent.GetComponent<RectTransform>();

		// Choose matches no case and leaves the area untouched.
		switch (preset)
		{
		case AreaPreset.TopRight:
			
			// Each case first shifts the area by a quarter of the parent's size toward its
			// quadrant and sizes it under the old anchors, then switches to a point anchor at the
			// corner and overwrites the position with half of sizeDelta inward, e.g. a parent of
			// 800×600 gives size 400×300 and TopRight position (−200, −150).
			this.rectTransform().anchoredPosition = new Vector2(parentRT.rect.width / 4.0f, parentRT.rect.height / 4.0f);
			this.rectTransform().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, parentRT.rect.width / 2.0f);
			this.rectTransform().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, parentRT.rect.height / 2.0f);
			this.rectTransform().anchorMin = new Vector2(1, 1);
			this.rectTransform().anchorMax = new Vector2(1, 1);
			this.rectTransform().anchoredPosition = new Vector2(-this.rectTransform().sizeDelta.x/2, -this.rectTransform().sizeDelta.y/2);
			break;
			
		case AreaPreset.TopLeft:

			this.rectTransform().anchoredPosition = new Vector2(-parentRT.rect.width / 4.0f, parentRT.rect.height / 4.0f);
			this.rectTransform().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, parentRT.rect.width / 2.0f);
			this.rectTransform().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, parentRT.rect.height / 2.0f);
			this.rectTransform().anchorMin = new Vector2(0, 1);
			this.rectTransform().anchorMax = new Vector2(0, 1);
			this.rectTransform().anchoredPosition = new Vector2(this.rectTransform().sizeDelta.x/2, -this.rectTransform().sizeDelta.y/2);
			break;
			
		case AreaPreset.BottomRight:

			this.rectTransform().anchoredPosition = new Vector2(parentRT.rect.width / 4.0f, -parentRT.rect.height / 4.0f);
			this.rectTransform().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, parentRT.rect.width / 2.0f);
			this.rectTransform().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, parentRT.rect.height / 2.0f);
			this.rectTransform().anchorMin = new Vector2(1, 0);
			this.rectTransform().anchorMax = new Vector2(1, 0);
			this.rectTransform().anchoredPosition = new Vector2(-this.rectTransform().sizeDelta.x/2, this.rectTransform().sizeDelta.y/2);
			break;
			
		case AreaPreset.BottomLeft:

			this.rectTransform().anchoredPosition = new Vector2(-parentRT.rect.width / 4.0f, -parentRT.rect.height / 4.0f);
			this.rectTransform().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, parentRT.rect.width / 2.0f);
			this.rectTransform().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, parentRT.rect.height / 2.0f);
			this.rectTransform().anchorMin = new Vector2(0, 0);
			this.rectTransform().anchorMax = new Vector2(0, 0);
			this.rectTransform().anchoredPosition = new Vector2(this.rectTransform().sizeDelta.x/2, this.rectTransform().sizeDelta.y/2);
			break;
		}
	}

    /// <summary>
    /// Sets show to the same value as its field initializer.
    /// </summary>
    public ETCArea()
    {
        show = true;
    }
}
