using UnityEngine;
using UnityEngine.UI;

public class enemiescount : MonoBehaviour
{ 
	public GameObject[] enemies;
	public GameObject[] helies;
	public Text enemy;
	public Text heli;

    // Start is called before the first frame update
	void Start () {
		
	}
	
	// Update is called once per frame.
	void Update () {
		// Counts are redone every frame, so the labels follow spawns and removals with no event
		// wiring.
		enemies = GameObject.FindGameObjectsWithTag ("Enemy");
        helies = GameObject.FindGameObjectsWithTag("Heli");
        enemy.text = "Enemies are: "+enemies.Length;
        heli.text = "Helies are: " + helies.Length;
	}
}
