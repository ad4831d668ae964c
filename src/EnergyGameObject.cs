/*
 * Base for collectible energy: keeps the starting local position so a reused object can go back to
 * it. When a subclass flags a magnet hit while PlayerController.isMagneetWork is set, a coroutine
 * pulls the object onto the player over about 0.1 seconds.
 */
using System.Collections;
using UnityEngine;

public class EnergyGameObject : MonoBehaviour
{
	protected Animator mAnimator;
	protected SpriteRenderer mRenderer;
	protected Sprite mNormalSprite;
	protected bool isMagneet;
	protected GameObject player;
	protected bool isMissed = true;

	protected Vector3 oldPosition = Vector3.zero;

	protected void SavePos()
	{
		oldPosition = transform.localPosition;
	}

	protected void ResetPos()
	{
		// Zero also means never saved, so a start position of exactly zero is not restored.
		if (oldPosition != Vector3.zero)
		{
			transform.localPosition = oldPosition;
		}
	}

	private void Update()
	{
		if (isMagneet && PlayerController.isMagneetWork && player != null)
		{
			StartCoroutine(MoveObject(transform.position, .1f));	
			// Cleared so the pull coroutine starts only once per magnet hit.
			isMagneet = false;
		}
	}

	private IEnumerator MoveObject(Vector3 startPos, float time)
	{
		var i = 0.0f;
		// rate 10 makes i reach 1 after about 0.1 s; the Lerp target is read each frame, so it
		// follows a moving player.
		float rate = 1.0f / time;
		while (i < 1.0)
		{
			i += Time.deltaTime * rate;
			transform.position = Vector3.Lerp(startPos, player.transform.position, i);
			yield return rate;
		}
	}
}
