/*
 * Draws three tab buttons along the bottom of the screen and stores the chosen tab in selected.
 * ChangeBody and ChangeWeapon read that value in their own OnGUI to decide whether to draw.
 */
using UnityEngine;

public class CharacterCost : MonoBehaviour 
{
    public GUISkin mySkin;
    public GUISkin mySkin2;

    public enum selections
    {
        Body,
        Armor,
        Weapon
    }

    public selections selected;

	// Use this for initialization
	void Start () 
    {
        selected = selections.Body;
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    void OnGUI()
    {
        GUI.skin = mySkin;
        GUI.skin = mySkin2;

        // Each button is 80 pixels square and sits 5 pixels above the bottom edge, at x 5, 100 and
        // 195.
        if(GUI.Button(new Rect(5,Screen.height-85,80,80),"Body"))
        {
            selected = selections.Body;
        }

        if(GUI.Button(new Rect(100,Screen.height-85,80,80),"Armor"))
        {
            selected = selections.Armor;
        }

        if(GUI.Button(new Rect(195,Screen.height-85,80,80),"Weapons"))
        {
            selected = selections.Weapon;
        }

    }
}
