/*
 * When an object tagged Player enters this trigger, child 1 plays its talk animation and turns to
 * face the player, child 0 and the objective appear, and every listed enemy activates.
 */
using UnityEngine;

public class MonkProvideObjective : MonoBehaviour {
	
	public GameObject missionObjective;
	public GameObject weaponpickup;
	public GameObject[] Enemies;
	void OnTriggerEnter(Collider other) 
	{
		if(other.gameObject.tag == "Player")
		{
			gameObject.transform.GetChild(1).gameObject.GetComponent<Animator>().SetBool("talk",true);
			gameObject.transform.GetChild(1).LookAt(GameObject.FindGameObjectWithTag("Player").transform);
			gameObject.transform.GetChild(0).gameObject.SetActive(true);
			missionObjective.SetActive(true);
			for(int i=0;i<Enemies.Length;i++)
			{
				Enemies[i].SetActive(true);
			}
		}
	}
}
