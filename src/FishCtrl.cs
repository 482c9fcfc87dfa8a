/*
 * Drives a fish between a running state and two jump states through a single timer that is reset
 * on every state change. While running, it counts up to a random wait or a mouse click, then picks
 * a jump, sets the Animator's "trigger" integer and removes the follow effect. During a jump it
 * spawns the up and down sprays once each at their times. After 0.8 seconds it returns to running
 * with a new wait, a new jump choice and a new follow effect.
 */
using UnityEngine;

public class FishCtrl : MonoBehaviour {
    /// <summary>
    /// Values written to the Animator's "trigger" integer, in the same order as FishState.
    /// </summary>
    const int RUNNING = 0;
    const int JUMP1 = 1;
    const int JUMP2 = 2;
    GameObject fish;
    float timer;
    Animator anim;
    public enum FishState
    {
        running,jump1,jump2
    }
    public float speed = 1.0f;
    public GameObject effectFollow;
    GameObject cloneFollow;
    public float timeUp; // 喷出的时间
    public GameObject sprayUp; // 喷出特效
    GameObject cloneUp;
    /// <summary>
    /// Cleared after the spray is spawned so each jump makes at most one; set again when a jump
    /// starts.
    /// </summary>
    bool sprayUpCan;// 是否能够喷出特效
    public float timeDown; // 落下的时间
    public GameObject sprayDown; // 落下特效
    GameObject cloneDown;
    bool sprayDownCan;// 是否能够落下特效
	public FishState fishState;
    float waitTime;
    int randomState;

    void Start()
    {
        fish = gameObject;
        timer = 0;
        anim = GetComponent<Animator>();
        // With speed 1 the wait is 3 to 6 seconds, and with speed 2 it is 6 to 12, so a larger
        // speed gives longer running phases.
        waitTime = Random.Range(3.0f*speed, 6.0f * speed);
        // The integer form of Random.Range leaves out the upper bound, so this gives 1 or 2 with
        // equal chance.
        randomState = Random.Range(1, 3);
        sprayUpCan = true;
        sprayDownCan = true;
        cloneFollow = GameObject.Instantiate(effectFollow, transform.position, transform.rotation) as GameObject;
        // Parenting keeps the follow effect moving with the fish.
        cloneFollow.transform.SetParent(transform);
    }
	
	// Update is called once per frame
	void Update () {
        Debug.Log(timer);
        switch (fishState)
        {
            case FishState.running:
                // A left click ends the wait early, and the timer does not advance on the frame
                // that switches state.
                if (timer>=waitTime || Input.GetMouseButtonDown(0))
                {
                    if (randomState == 1)
                    {
                        fishState = FishState.jump1;
                        anim.SetInteger("trigger", JUMP1);
                        timer = 0;
                        sprayUpCan = true;
                        sprayDownCan = true;
                        // The old follow effect stays for half a second into the jump, and a new
                        // one is created when running resumes.
                        Destroy(cloneFollow,0.5f);
                    }
                    else
                    {
                        fishState = FishState.jump2;
                        anim.SetInteger("trigger", JUMP2);
                        timer = 0;
                        sprayUpCan = true;
                        sprayDownCan = true;
                        Destroy(cloneFollow,0.5f);
                    }
                }
                else
                {
                    timer += Time.deltaTime;
                }

                break;
            case FishState.jump1:
                // On this frame the timer is reset before the spray checks, so a spray time above
                // the last value reached here never fires.
                if (timer >= 0.8f)
                {
                    anim.SetInteger("trigger",RUNNING);
                    fishState = FishState.running;
                    timer = 0;
                    waitTime = Random.Range(3.0f * speed, 6.0f * speed);
                    randomState = Random.Range(1, 3);
                    cloneFollow = GameObject.Instantiate(effectFollow, transform.position, transform.rotation) as GameObject;
                    cloneFollow.transform.SetParent(transform);
                }
                else
                {
                    timer += Time.deltaTime;
                }
                // These checks run after the timer update, so a spray fires on the first frame the
                // timer reaches its time.
                if (timer>=timeUp && sprayUpCan)
                {

                    cloneUp = GameObject.Instantiate(sprayUp, transform.position, transform.rotation) as GameObject;
                    cloneUp.transform.SetParent(transform);
                    sprayUpCan = false;
                    // Each spray removes itself after one second, even if that is after the jump
                    // ends.
                    Destroy(cloneUp, 1f);
                }
                if (timer >= timeDown && sprayDownCan)
                {
                    cloneDown = GameObject.Instantiate(sprayDown, transform.position, transform.rotation) as GameObject;
                    cloneDown.transform.SetParent(transform);
                    sprayDownCan = false;
                    Destroy(cloneDown, 1f);
                }
                break;
            // Same steps as jump1; only the Animator value differs.
            case FishState.jump2:
                if (timer >= 0.8f)
                {
                    anim.SetInteger("trigger", RUNNING);
                    fishState = FishState.running;
                    timer = 0;
                    waitTime = Random.Range(3.0f * speed, 6.0f * speed);
                    randomState = Random.Range(1, 3);
                    cloneFollow = GameObject.Instantiate(effectFollow, transform.position, transform.rotation) as GameObject;
                    cloneFollow.transform.SetParent(transform);
                }
                else
                {
                    timer += Time.deltaTime;
                }
                if (timer >= timeUp && sprayUpCan)
                {
                    cloneUp = GameObject.Instantiate(sprayUp, transform.position, transform.rotation) as GameObject;
                    cloneUp.transform.SetParent(transform);
                    sprayUpCan = false;
                    Destroy(cloneUp, 1f);
                }
                if (timer >= timeDown && sprayDownCan)
                {
                    cloneDown = GameObject.Instantiate(sprayDown, transform.position, transform.rotation) as GameObject;
                    cloneDown.transform.SetParent(transform);
                    sprayDownCan = false;
                    Destroy(cloneDown, 1f);
                }
                break;
        }
	}
}
