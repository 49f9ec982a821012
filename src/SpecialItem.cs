/*
 * A pickup that, when it touches an object on the Player layer, removes itself, lowers
 * WeightText's weight by 5 and spawns the addWeightText prefab.
 */
using UnityEngine;

public class SpecialItem : MonoBehaviour {
    private float weight = -5.0f;
    public GameObject addWeightText;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter2D(Collider2D c)
    {
		string layerName = LayerMask.LayerToName (c.gameObject.layer);

		switch(layerName)
		{
		case "Player":
			Destroy (gameObject);
			WeightText w = FindObjectOfType<WeightText>();
			w.changeWeight(weight);
			Instantiate(addWeightText);
			break;
		default:
			break;
		}
    }
}
