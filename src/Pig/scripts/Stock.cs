/*
 * Keeps a queue of inactive enemy copies: createHero instantiates the enemy prefab, sets its seven
 * armor numbers on myArmor and builds the armor before hiding it, and getHero takes the oldest,
 * places it and activates it.
 */
using UnityEngine;
using System.Collections.Generic;

// The stock of enemies, dressed and waiting, inactive, for a door to bring them in.
public class Stock : MonoBehaviour {
	public GameObject enemy;
	private List<GameObject> heroes = new List<GameObject>();

	public int herocnt {
		get { return heroes.Count; }
	}

	public void createHero(int Helm, int Chest, int Should, int Gloves, int Pants, int Belt, int Boots){
		GameObject h = Instantiate(enemy) as GameObject;
		myArmor a = h.GetComponent<myArmor>();
		a.Helm = Helm;
		a.Chest = Chest;
		a.Should = Should;
		a.Gloves = Gloves;
		a.Pants = Pants;
		a.Belt = Belt;
		a.Boots = Boots;
		a.createarmor();
		h.SetActive(false);
		heroes.Add(h);
	}

	public void getHero(Vector3 pos, Quaternion rot){
		// An empty stock places nothing.
		if(heroes.Count == 0) return;
		GameObject h = heroes[0];
		heroes.RemoveAt(0);
		h.transform.position = pos;
		h.transform.rotation = rot;
		h.SetActive(true);
	}
}
