using UnityEngine;

public class FollowEffect : MonoBehaviour {
    public GameObject target;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Copies position only, not rotation. Does nothing while there is no target.
        if (target != null)
        {
            gameObject.transform.position = target.transform.position;
        }
	}
}
