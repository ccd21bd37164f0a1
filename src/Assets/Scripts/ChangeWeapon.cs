/*
 * Draws the Weapon tab of the customizer and spawns the chosen weapon or shield at a hand or
 * shield mount. OnGUI draws only while the CharacterCost on this GameObject has Weapon selected;
 * four menu buttons set submenuSelected, and each panel lists one array as a grid of numbered
 * buttons. A click destroys the instance held for that slot, loads the same-named prefab from
 * Resources/Weapons, places it at the mount's position and rotation, and parents it to the mount.
 * One-handed and two-handed choices share the right-hand slot.
 */
using UnityEngine;

public class ChangeWeapon : MonoBehaviour 
{
    private CharacterCost cost;

    public GUISkin mySkin;
    public GUISkin mySkin2;

    private enum submenu
    {
        Weapons,
        WeaponsOff,
        LargeWeapons,
        Shields
    }

    /// <summary>
    /// Selects the panel drawn to the right of the menu. Start sets it to Weapons.
    /// </summary>
    private submenu submenuSelected;

    /// <summary>
    /// Each slot keeps the last chosen name and the spawned instance. The instance is what the next
    /// choice in that slot destroys.
    /// </summary>
    private string RhandName;
    public GameObject[] RhandWeapons;
    /// <summary>
    /// Two-handed weapons. They are spawned into the right-hand slot, replacing RhInst.
    /// </summary>
    public GameObject[] LargeWeapons;
    private GameObject RhInst;
    /// <summary>
    /// Mount that the right-hand weapon is placed at and, once parented, follows.
    /// </summary>
    public GameObject RhandParent;

    private string LhandName;
    public GameObject[] LhandWeapons;
    private GameObject LhInst;
    public GameObject LhandParent;

    private string ShieldName;
    public GameObject[] ShieldWeapons;
    private GameObject ShieldInst;
    public GameObject ShieldParent;

	// Use this for initialization
	void Start () 
    {
        cost = gameObject.GetComponent<CharacterCost>();
        submenuSelected = submenu.Weapons;
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    void OnGUI()
    {
        if (cost.selected == CharacterCost.selections.Weapon)
        {
            GUI.skin = mySkin;
            GUI.Box(new Rect(5,15,80,150),"Weapons");

            if(GUI.Button(new Rect(10,40,70,25),"Weapons"))
            {
                submenuSelected = submenu.Weapons;
            }
            if(GUI.Button(new Rect(10,70,70,25),"Off Hand"))
            {
                submenuSelected = submenu.WeaponsOff;
            }
            if(GUI.Button(new Rect(10,100,70,25),"2h"))
            {
                submenuSelected = submenu.LargeWeapons;
            }
            if(GUI.Button(new Rect(10,130,70,25),"Shields"))
            {
                submenuSelected = submenu.Shields;
            }

            GUI.skin = mySkin;
            switch(submenuSelected)
            {
                case submenu.Weapons:
                    GUI.Box(new Rect(90,15,95,205),"Weapons");
                    for (int i=0; i < RhandWeapons.Length; i++)
                    {
                        // Three buttons per row: button i sits at x = 95 + (i % 3) * 30, y = 40 +
                        // (i / 3) * 30, so i = 5 is at (155, 70).
                        int x = i % 3;
                        x = x * 30;
                        x = x + 95;
                        
                        int y = (Mathf.Abs((i/3)))*30;
                        y = y + 40;
                        
                        if(GUI.Button(new Rect(x,y,25,25),i.ToString()))
                        {
                            if(RhandName == RhandName)
                            {
                                // Removes the previous right-hand weapon before the new one takes
                                // its place in RhInst.
                                Destroy(RhInst);
                            }

                            RhandName = RhandWeapons[i].name;
                            // Spawned at the mount's world position and rotation, then parented,
                            // so it starts aligned with the hand and moves with it afterwards.
                            RhInst = (GameObject)Instantiate(Resources.Load("Weapons/"+RhandName),RhandParent.transform.position,RhandParent.transform.rotation);
                            RhInst.transform.parent = RhandParent.transform;
                        }
                    }
                break;
                case submenu.WeaponsOff:
                    GUI.Box(new Rect(90,15,95,205),"Off Hand");
                    for (int i=0; i < LhandWeapons.Length; i++)
                    {
                        int x = i % 3;
                        x = x * 30;
                        x = x + 95;
                        
                        int y = (Mathf.Abs((i/3)))*30;
                        y = y + 40;
                        
                        if(GUI.Button(new Rect(x,y,25,25),i.ToString()))
                        {
                            if(LhandName == LhandName)
                            {
                                Destroy(LhInst);
                            }
                            
                            LhandName = LhandWeapons[i].name;
                            LhInst = (GameObject)Instantiate(Resources.Load("Weapons/"+LhandName),LhandParent.transform.position,LhandParent.transform.rotation);
                            LhInst.transform.parent = LhandParent.transform;
                        }
                    }
                    break;
                case submenu.LargeWeapons:
                    GUI.Box(new Rect(90,15,95,205),"2h");
                    for (int i=0; i < LargeWeapons.Length; i++)
                    {
                        int x = i % 3;
                        x = x * 30;
                        x = x + 95;
                        
                        int y = (Mathf.Abs((i/3)))*30;
                        y = y + 40;
                        
                        if(GUI.Button(new Rect(x,y,25,25),i.ToString()))
                        {
                            // A two-handed weapon also removes the off-hand instance. LhandName is
                            // left unchanged.
                            Destroy(LhInst);
                            if(RhandName == RhandName)
                            {
                                Destroy(RhInst);
                            }
                            
                            RhandName = LargeWeapons[i].name;
                            RhInst = (GameObject)Instantiate(Resources.Load("Weapons/"+RhandName),RhandParent.transform.position,RhandParent.transform.rotation);
                            RhInst.transform.parent = RhandParent.transform;
                        }
                    }
                    break;
                case submenu.Shields:
                    GUI.Box(new Rect(90,15,95,205),"Shields");
                    for (int i=0; i < ShieldWeapons.Length; i++)
                    {
                        int x = i % 3;
                        x = x * 30;
                        x = x + 95;
                        
                        int y = (Mathf.Abs((i/3)))*30;
                        y = y + 40;
                        
                        if(GUI.Button(new Rect(x,y,25,25),i.ToString()))
                        {
                            if(ShieldName == ShieldName)
                            {
                                Destroy(ShieldInst);
                            }
                            
                            // Shields have their own slot and mount, and no weapon choice clears
                            // them.
                            ShieldName = ShieldWeapons[i].name;
                            ShieldInst = (GameObject)Instantiate(Resources.Load("Weapons/"+ShieldName),ShieldParent.transform.position,ShieldParent.transform.rotation);
                            ShieldInst.transform.parent = ShieldParent.transform;
                        }
                    }
                break;
            }
        }
    }
}
