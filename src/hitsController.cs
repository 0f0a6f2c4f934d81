/*
 * Starts with three hits, shown in the hits text. Each collision with something not tagged
 * "Destination" and not named "Ground" costs one. At zero it shows the fail panel and makes the
 * "car"-tagged Rigidbody kinematic so physics stops moving it.
 */
using UnityEngine;
using UnityEngine.UI;

public class hitsController : MonoBehaviour {

    public GameObject panelfail;
    int hitsLeft = 3;
    public Text hits;

	// Use this for initialization
	void Start () {
        hits.text = hitsLeft.ToString();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag != "Destination" && col.gameObject.name != "Ground")
        {
            hitsLeft--;
            hits.text = hitsLeft.ToString();
        }
        // This test runs on every collision, so a Destination or Ground contact while at 0 repeats
        // it. Further hits take the count below zero and skip it.
        if (hitsLeft == 0)
        {
            panelfail.SetActive(true);
            GameObject.FindGameObjectWithTag("car").GetComponent<Rigidbody>().isKinematic = true;
        }
    }

}
