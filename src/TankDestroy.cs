/*
 * When something tagged "rocketBullet" hits this object, it logs both names, shows the explosion
 * and destroys Tank one second later.
 */
using System.Collections;
using UnityEngine;

public class TankDestroy : MonoBehaviour {
    public GameObject explosion;
    public GameObject Tank;
    // Use this for initialization
    void Start ()
    {
        // The explosion starts hidden and is only shown by Wait.
        explosion.SetActive(false);
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnCollisionEnter(Collision col)
    {
        if(col.gameObject.tag == "rocketBullet")
        {
            print(gameObject.name);
            print(col.gameObject.name);
            // Every qualifying hit starts its own coroutine, so hits within the same second each
            // schedule a Destroy.
            StartCoroutine(Wait());
        }
    }

    IEnumerator Wait()
    {
        print("abc");
        explosion.SetActive(true);
        yield return new WaitForSeconds(1);
        // Tank is a separate reference and can be an object other than this collider.
        Destroy(Tank);
    }
}
