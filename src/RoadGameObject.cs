using UnityEngine;

public class RoadGameObject : MonoBehaviour
{
    private PlayerController mController;

	// Use this for initialization
	void Start ()
	{
	    mController = GameObject.Find("Player").GetComponent<PlayerController>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter2D(Collider2D coll)
    {
        // The tag is compared in lower case. The controller must come from an object named
        // "Player".
        if (coll.gameObject.tag=="player")
        {
            mController.ResetPos();
        }
    }

}
