/*
 * Toggle button for sound effects, saved as a boolean preference under IS_SOUND_KEY that defaults
 * to true. The sprite mirrors the setting, and a click on the button's collider flips and saves
 * it. The static PlayEffect lets other objects play their audio only while the setting is on.
 */
using UnityEngine;
using System.Collections.Generic;


public class MenuSoundButton : MonoBehaviour {

    public List<Sprite> sprites;
    public static readonly string IS_SOUND_KEY = "sound_key";

    private SpriteRenderer mRenderer;
    private bool isSound;

    void Start()
    {
        mRenderer = this.renderer as SpriteRenderer;
        isSound = PlayerPrefsX.GetBool(IS_SOUND_KEY,true);
        if (isSound)
        {
            mRenderer.sprite = sprites[0];
        }
        else
        {
            mRenderer.sprite = sprites[1];
        }
    }

	// Update is called once per frame
	void Update ()
    {
        if (Input.GetMouseButtonDown(0)&&
            collider2D == Physics2D.OverlapPoint(
            Camera.main.ScreenToWorldPoint(Input.mousePosition)))
	    {
	        if (isSound)
	        {
	            isSound = false;
	            mRenderer.sprite = sprites[1];
	        }
	        else
	        {
                audio.Play();
                mRenderer.sprite = sprites[0];
                isSound = true;
	        }
            // Saved on every click, so PlayEffect sees the change on its next call.
            PlayerPrefsX.SetBool(IS_SOUND_KEY, isSound);
	    }
	}


    /// <summary>
    /// Reads the stored preference rather than isSound, so it works without a button in the scene.
    /// </summary>
    public static void PlayEffect(GameObject item)
    {
        if (PlayerPrefsX.GetBool(IS_SOUND_KEY, true))
        {
            item.audio.Play();
        }
    }
}
