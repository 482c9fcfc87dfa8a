/*
 * Opens and closes three panels through Animator triggers. Start hides all of them; each open
 * handler activates its panel, resets the animator and fires "Open"; each close handler fires
 * "Close" and starts a coroutine that deactivates the panel after closeDelayTime seconds.
 * tempAnimator only holds whichever animator was used last.
 */
using UnityEngine;
using System.Collections;

public class TestButtonEvents : MonoBehaviour
{

    public GameObject ui_SearchFriendView;
    public GameObject ui_RelationView;
    public GameObject ui_GoalView;
    /// <summary>
    /// Seconds to wait before hiding a closed panel; should be at least the length of its Close
    /// animation.
    /// </summary>
    public float closeDelayTime = 1;

    private Animator tempAnimator;

	void Start ()
    {
        ui_SearchFriendView.SetActive(false);
        ui_RelationView.SetActive(false);
        ui_GoalView.SetActive(false);
	}

    public void OnSearchFriendBtnClick()
    {
        ui_SearchFriendView.SetActive(true);
        tempAnimator = ui_SearchFriendView.GetComponent<Animator>();
        // Rebind returns the Animator to its default state, so the Open trigger starts cleanly
        // even if the panel was mid-animation.
        tempAnimator.Rebind();
        tempAnimator.SetTrigger("Open");
    }

    public void OnCloseSearchFriendBtnClick()
    {
        tempAnimator = ui_SearchFriendView.GetComponent<Animator>();
        tempAnimator.Rebind();
        tempAnimator.SetTrigger("Close");
        // Started by name, so the string must match the coroutine method name exactly.
        StartCoroutine("DelayCloseView", ui_SearchFriendView);
    }

    public void OnRelationBtnClick()
    {
        ui_RelationView.SetActive(true);
        tempAnimator = ui_RelationView.GetComponent<Animator>();
        tempAnimator.Rebind();
        tempAnimator.SetTrigger("Open");
    }

    public void OnCloseRelationBtnClick()
    {
        tempAnimator = ui_RelationView.GetComponent<Animator>();
        tempAnimator.Rebind();
        tempAnimator.SetTrigger("Close");
        StartCoroutine("DelayCloseView", ui_RelationView);
    }

    public void OnGoalbtnClick()
    {
        ui_GoalView.SetActive(true);
        tempAnimator = ui_GoalView.GetComponent<Animator>();
        tempAnimator.Rebind();
        tempAnimator.SetTrigger("Open");
    }

    public void OnCloseGoalbtnClick()
    {
        tempAnimator = ui_GoalView.GetComponent<Animator>();
        tempAnimator.Rebind();
        tempAnimator.SetTrigger("Close");
        StartCoroutine("DelayCloseView", ui_GoalView);
    }

    

    IEnumerator DelayCloseView(GameObject go)
    {
        // WaitForSeconds uses scaled time, so a timeScale of 0 keeps the panel visible.
        yield return new WaitForSeconds(closeDelayTime);
        go.SetActive(false);

    }
}
