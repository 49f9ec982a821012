using UnityEngine;

public class StartBlocks : MonoBehaviour {
    private float speed = -10.0f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Removed once past x = -20.
        if (gameObject.transform.position.x < -20.0f)
        {
            Destroy(gameObject);
        }

        // Horizontal speed is forced to -10 every frame, so nothing keeps it slowed beyond one
        // frame.
        Vector2 v = rigidbody2D.velocity;
        v.x = speed;
        rigidbody2D.velocity = v;
	}
}
