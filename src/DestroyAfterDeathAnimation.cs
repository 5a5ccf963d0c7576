/*
 * kill() uses the Animator cached in Awake and delays destruction by the assigned clip's length,
 * so that clip should be the one the "dead" trigger plays.
 */
using UnityEngine;

public class DestroyAfterDeathAnimation : MonoBehaviour
{

	private Animator mAnimator;
	public AnimationClip deathAnimation;

	// Use this for initialization
	void Start ()
	{
	
	}

	void Awake ()
	{
		mAnimator = GetComponent<Animator>();
	}

	public void kill()
	{
		if(gameObject.collider)
		{
			gameObject.collider.enabled = false;
		}
		var scripts = GetComponents<Behaviour>();
		foreach(Behaviour script in scripts)
		{
			// Animator is itself a Behaviour, so it is skipped to keep the death animation
			// running.
			if(script != this && script.GetType() != typeof(Animator))
			{
				script.enabled = false;
			}
		}
		Destroy(gameObject.rigidbody2D);
		mAnimator.SetTrigger("dead");
		Destroy(gameObject, deathAnimation.length);
	}

	// Update is called once per frame
	void Update ()
	{
	
	}
}
