/*
 * Toggle button for music. Its sprite shows AudioHandler's music state, with sprites[0] for on and
 * sprites[1] for off. A click on this button's own collider flips that state, and its own audio
 * clip plays when music is switched on.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuMusicButton : MonoBehaviour {

    public List<Sprite> sprites;
    public static readonly string IS_MUSIC_KEY = "music_key";

    private SpriteRenderer mRenderer;
    private bool isMusic;

    void Start()
    {
        mRenderer = this.renderer as SpriteRenderer;
        if (AudioHandler.Instance.music)
        {
            mRenderer.sprite = sprites[0];
        }
        else
        {
            mRenderer.sprite = sprites[1];
        }
    }

    // Update is called once per frame
    void Update()
    {
        // A click counts only if the collider found at the mouse's world position is this button's
        // collider.
        if (Input.GetMouseButtonDown(0) &&
            collider2D == Physics2D.OverlapPoint(
            Camera.main.ScreenToWorldPoint(Input.mousePosition)))
        {
            if (AudioHandler.Instance.music)
            {
                mRenderer.sprite = sprites[1];
                AudioHandler.Instance.DisableMusic();
            }
            else
            {
                audio.Play();
                mRenderer.sprite = sprites[0];
                AudioHandler.Instance.EnableMusic();
            }

        }
    }

}
