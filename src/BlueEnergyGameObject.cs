/*
 * Blue energy pickup that resets itself each time it is enabled. When the player's collider
 * touches it, it plays its sound, sets the GameManager's BlueEnergy to 1, starts the collection
 * animation and marks itself collected. A touch by the magnet collider only sets isMagneet. On
 * disable, an uncollected pickup lowers blueEnergyFactor by one.
 */
using UnityEngine;

public class BlueEnergyGameObject : EnergyGameObject
{

    void OnDisable()
    {
        mAnimator.Play("default");
        mRenderer.sprite = mNormalSprite;

        // isMissed is set on enable and cleared only by player contact; the zero check keeps the
        // factor from going negative.
        if (isMissed && GameManager.GetInstance().blueEnergyFactor > 0)
        {
            GameManager.GetInstance().blueEnergyFactor--;
        }
    }

    void OnEnable()
    {
        isMissed = true;

        #region Unity BUG
        // Unity runs OnEnable before Start on first activation, so the components are fetched here
        // while the fields are still null.
        if (mAnimator == null || mRenderer == null)
        {
            mRenderer = this.GetComponent<SpriteRenderer>();
            mAnimator = this.GetComponent<Animator>();
            mNormalSprite = this.mRenderer.sprite;
            player = GameObject.Find("Player");
        }
        #endregion


        mRenderer.enabled = true;
        ResetPos();
    }

	// Use this for initialization
	void Start () {
	    SavePos();
        this.mRenderer = this.GetComponent<SpriteRenderer>();
        this.mAnimator = this.GetComponent<Animator>();
        this.mNormalSprite = this.mRenderer.sprite;
        this.player = GameObject.Find("Player");
	}



    #region Moving object
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "player")
        {
            MenuSoundButton.PlayEffect(this.gameObject);
            GameManager.GetInstance().BlueEnergy = 1;
            if (PlayerController.isX2)
            {
                GameManager.GetInstance().BlueEnergy = 1;
            }
            mAnimator.Play("BlueEnergyAnimation");
            isMissed = false;
        }

        if (collision.gameObject.tag=="player_magneet")
        {
            isMagneet = true;
        }
    }

    /// <summary>
    /// Hides the sprite without deactivating the object, so the next OnEnable shows it again.
    /// </summary>
    public void AnimationEnd()
    {
        mRenderer.enabled = false;
    }
    #endregion
}
