/*
 * Zooms the main orthographic camera one unit per frame of scroll input: scrolling down enlarges
 * toward maxSize, scrolling up shrinks toward minSize.
 */
using UnityEngine;

public class ViewManger : MonoBehaviour {
    public float maxSize = 50;
    public float minSize = 1;
    private Camera mainCamera;
	// Use this for initialization
	void Start () {
        mainCamera = Camera.main;
	}
	
	// Update is called once per frame
	void Update ()
    {
        // The limit is checked before stepping, so with a non-integer maxSize such as 50.5 the
        // size can reach 51.
        if (Input.GetAxis("Mouse ScrollWheel") < 0 && mainCamera.orthographicSize < maxSize)
        {
            mainCamera.orthographicSize += 1;
        }
        if (Input.GetAxis("Mouse ScrollWheel") > 0 && mainCamera.orthographicSize > minSize)
        {
            mainCamera.orthographicSize -= 1;
        }
	}
}
