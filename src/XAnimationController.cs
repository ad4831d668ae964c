/*
 * Registers itself with GameManager on Start; each ShowAnimation call then writes a praise word
 * and energy bonus to label i and plays one of that label's animations.
 */
using System.Collections.Generic;
using UnityEngine;

public class XAnimationController : MonoBehaviour, IXAnimation
{
    List<string> words;
    public List<TextMesh> xLabels;
    public List<Animator> mAnimators;
    Animator mAnimator1;

	// Use this for initialization
	void Start ()
    {
        words = new List<string>();
        words.Add("GOOD");
        words.Add("EXCELLENT");
        words.Add("VERY COOL");
        words.Add("GREAT");
        words.Add("MAGNIFICENTLY");

        GameManager.GetInstance().iXanim = this;
    }
    public void ShowAnimation(int type, int energy, int i)
    {
        gameObject.SetActive(true);
        // Type 1 with energy 5 shows "EXCELLENT +5".
        xLabels[i].text = words[type] + " +" + energy.ToString();
        // Integer Random.Range excludes its upper bound, so variant is 0 to 3.
        int variant = Random.Range(0, 4);
        mAnimators[i].Play("xLabelAnimation" + variant);
    }
}
