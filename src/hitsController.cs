using UnityEngine;
using UnityEngine.UI;

public class hitsController : MonoBehaviour {

    public GameObject panelfail;
    int hitsTaken = 3;
    public Text hits;

	// Use this for initialization
	void Start () {
        hits.text = hitsTaken.ToString();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnCollisionEnter(Collision ball)
    {
        // Contacts with the Destination tag or the object named exactly Ground cost no hit.
        if (ball.gameObject.tag != "Destination" && ball.gameObject.name != "Ground")
        {
            hitsTaken--;
            hits.text = hitsTaken.ToString();
        }
        // Equality check, so the fail panel and car freeze fire once, when the count reaches zero.
        if (hitsTaken == 0)
        {
            panelfail.SetActive(true);
            GameObject.FindGameObjectWithTag("car").GetComponent<Rigidbody>().isKinematic = true;
        }
    }

}
