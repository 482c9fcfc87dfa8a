/*
 * Pulses the tint of this object's material. While the ratio set through SetValue is above zero,
 * each frame picks a colour between startColor and targetColor by that ratio and fades its alpha
 * between zero and the ratio.
 */
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class TweenColor : MonoBehaviour {

    Material _material;

    public Color startColor;
    public Color targetColor;

	// Use this for initialization
	void Start () {
        // Reading material gives this renderer its own instance, so only this object's tint
        // changes.
        _material = gameObject.transform.GetComponent<MeshRenderer>().material;

    }

    /// <summary>
    /// Starts at 1, so the pulse runs on targetColor until SetValue. Zero or below halts updates
    /// and leaves the last colour in place.
    /// </summary>
    float _colorRatio = 1;
    public void SetValue(float value)
    {
        _colorRatio = value;
    }

    // Update is called once per frame
    void Update()
    { 
        if (_colorRatio > 0)
        {
            Color c = Color.Lerp(startColor, targetColor, _colorRatio);
            Color a = new Color(c.r, c.g, c.b, 0);
            Color b = new Color(c.r, c.g, c.b, _colorRatio);
            // PingPong(Time.time*2,1) rises from 0 to 1 over 0.5 s and falls back, a 1 s cycle. A
            // ratio of 0.5 gives a colour halfway between the two and an alpha swinging from 0 to
            // 0.5.
            Color lerpColor = Color.Lerp(a, b, Mathf.PingPong(Time.time * 2, 1));                      
            _material.SetColor("_TintColor", lerpColor);
        }
	}
}
