/*
 * Green energy pickup: touching the player plays a sound, sets GreenEnergy on GameManager and
 * plays the pickup animation, while a player_magneet hit arms the pull in EnergyGameObject. If the
 * object is disabled without being picked up, it lowers greenEnergyFactor, which widens
 * DecorationGenerator's bonus gaps through GetPercent.
 */
using UnityEngine;

public class GreenEnergyGameObject : EnergyGameObject
{
	private void Start()
	{
		SavePos();
		mRenderer = GetComponent<SpriteRenderer>();
		mAnimator = GetComponent<Animator>();
		mNormalSprite = mRenderer.sprite;
		player = GameObject.Find("Player");
	}

	private void OnEnable()
	{
		isMissed = true;
		// OnEnable runs before Start on first activation, so the components are fetched here as
		// well.
		if (mAnimator == null || mRenderer == null)
		{
			mRenderer = GetComponent<SpriteRenderer>();
			mAnimator = GetComponent<Animator>();
			mNormalSprite = mRenderer.sprite;
			player = GameObject.Find("Player");
		}
		mRenderer.enabled = true;
		ResetPos();
	}

	private void OnTriggerEnter2D(Collider2D collision)
	{
		if (collision.gameObject.tag == "player")
		{
			MenuSoundButton.PlayEffect(gameObject);
			GameManager.GetInstance().GreenEnergy = 1;
			if (PlayerController.isX2)
			{
				// The setter is called a second time when isX2 is set.
				GameManager.GetInstance().GreenEnergy = 1;
			}
			mAnimator.Play("GreenEnergyAnimation");
			isMissed = false;
		}

		if (collision.gameObject.tag == "player_magneet")
		{
			isMagneet = true;
		}
	}

	private void OnDisable()
	{
		mAnimator.Play("default");
		mRenderer.sprite = mNormalSprite;
		// isMissed is reset on every enable, so each pool cycle is counted on its own; the factor
		// never goes below zero.
		if (isMissed && GameManager.GetInstance().greenEnergyFactor > 0)
		{
			GameManager.GetInstance().greenEnergyFactor--;
		}
	}

    public void AnimationEnd()
    {
        // Hides only the sprite; the object stays active until pooled, and OnEnable shows it
        // again.
        mRenderer.enabled = false;
    }
}
