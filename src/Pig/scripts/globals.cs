using UnityEngine;

public struct heroCtrl{
	public float speed;
	public float rotate;
	public float headrotate;
	public bool crouch;
	public int WeaponPrepare;
	public int oldWeaponPrepare;
	public int curweapon;
	public float wLeft;
	public float wUp;
	public int impact;
	public bool fire;
	public bool manevr1;
}
