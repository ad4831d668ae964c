/*
 * On each enable, the collider acts as solid for 0.2 seconds and then becomes a trigger again.
 */
using UnityEngine;
using System.Collections;

public class BonusGameObject : MonoBehaviour {

    void OnEnable()
    {
        StartCoroutine(MoveAction());
    }

    IEnumerator MoveAction()
    {
        collider2D.isTrigger = false;
        yield return new WaitForSeconds(0.2f);
        collider2D.isTrigger = true;
    }
}
