/*
 * Red energy pickup, matching the green one: touching the player plays a sound, sets RedEnergy on
 * GameManager and plays its animation, and a player_magneet hit arms the pull. Being disabled
 * without a pickup lowers redEnergyFactor, read by GetPercent in DecorationGenerator.
 */
using UnityEngine;

public class RedEnergyGameObject : EnergyGameObject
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
		// Needed because OnEnable runs before Start the first time the object is activated.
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

	private void OnDisable()
	{
		// Resets the animation state and sprite so a reused object starts fresh.
		mAnimator.Play("default");
		mRenderer.sprite = mNormalSprite;
		if (isMissed && GameManager.GetInstance().redEnergyFactor > 0)
		{
			GameManager.GetInstance().redEnergyFactor--;
		}
	}

	private void OnTriggerEnter2D(Collider2D collision)
	{
		if (collision.gameObject.tag == "player")
		{
			MenuSoundButton.PlayEffect(gameObject);
			GameManager.GetInstance().RedEnergy = 1;
			if (PlayerController.isX2)
			{
				// The setter is called a second time when isX2 is set.
				GameManager.GetInstance().RedEnergy = 1;
			}
			mAnimator.Play("RedEnergyAnimation");
			isMissed = false;
		}

		if (collision.gameObject.tag == "player_magneet")
		{
			isMagneet = true;
		}
	}

    public void AnimationEnd()
    {
        // Hides only the sprite; OnEnable turns it back on.
        mRenderer.enabled = false;
    }
}
