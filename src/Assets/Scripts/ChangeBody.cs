/*
 * Drives the Body tab of a character customizer through immediate-mode GUI: it picks which body
 * mesh set is visible, tints it, swaps head and eye textures, and attaches hair and facial hair.
 * OnGUI draws only while the CharacterCost on this same GameObject has Body selected, and a left
 * column of buttons sets submenuSelected, which picks the panel drawn next. A hair choice loads a
 * prefab from Resources, and AddHair or AddFacialHair rebuild its skinned renderers under this
 * object, binding each one to the same-named bone of this character through FindChildByName. Hair
 * color buttons then find their target by name.
 */
using UnityEngine;

public class ChangeBody : MonoBehaviour 
{
    /// <summary>
    /// Read on every OnGUI call to decide whether this panel is drawn. It is fetched from this same
    /// GameObject in Start, so OnGUI needs a CharacterCost component there.
    /// </summary>
    private CharacterCost cost;

    /// <summary>
    /// Selects which right-hand panel OnGUI draws. The three buttons in the left column set it.
    /// </summary>
    private enum submenu
    {
        Gender,
        Face,
        Hair
    }

    //Model Refrences
    public GameObject Mesh_male_head;
    public GameObject Mesh_male_torso;
    public GameObject Mesh_male_arms;
    public GameObject Mesh_male_hands;
    public GameObject Mesh_male_legs;

    public GameObject Mesh_female_head;
    public GameObject Mesh_female_neck;
    public GameObject Mesh_female_torso;
    public GameObject Mesh_female_arms;
    public GameObject Mesh_female_hands;
    public GameObject Mesh_female_legs;

    public GameObject Mesh_skeleton_head;
    public GameObject Mesh_skeleton_torso;
    public GameObject Mesh_skeleton_arms;
    public GameObject Mesh_skeleton_hands;
    public GameObject Mesh_skeleton_legs;

    /// <summary>
    /// Palette shown as numbered buttons in the Gender panel. A button's number is its index into
    /// this array.
    /// </summary>
    public Color[] bodyColors;

    //Textures
    public Texture2D[] MaleHeadTexture;
    /// <summary>
    /// Head textures offered in the Face panel. The male and female arrays share button numbers,
    /// and a number past the end of one array leaves that head unchanged.
    /// </summary>
    public Texture2D[] FemaleHeadTexture;
    public GameObject Eyes;
    private submenu submenuSelected;
    public Texture2D[] EyeTextures;

    /// <summary>
    /// Entries are used only for their names. The prefab actually spawned is loaded from
    /// Resources/Hair under the same name, so each entry needs a matching asset there.
    /// </summary>
    public GameObject[] Hair;
    /// <summary>
    /// Name of the last chosen hair. It also names the holder object that AddHair creates and forms
    /// the lookup name used for hair color.
    /// </summary>
    private string HairName;
    /// <summary>
    /// First holds the temporary prefab instance. AddHair then replaces it with the holder of the
    /// rebuilt renderers, which the next hair choice destroys.
    /// </summary>
    private GameObject HairInst;
    private GameObject NewHairRenderer;

    /// <summary>
    /// Same roles as the hair fields above, for facial hair. Its buttons appear only while the male
    /// head is active.
    /// </summary>
    public GameObject[] FacialHair;
    private string FacialHairName;
    private GameObject FacialHairInst;
    private GameObject NewFacialHairRenderer;

	/// <summary>
	/// Hair and facial hair palettes. As with bodyColors, a button's number indexes the array.
	/// </summary>
	public Color[] HairColor;
    public Color[] FacialHairColor;

    /// <summary>
    /// mySkin styles the panel boxes and everything inside them. mySkin2 styles only the Gender,
    /// Face and Hair menu buttons.
    /// </summary>
    public GUISkin mySkin;
    public GUISkin mySkin2;

	// Use this for initialization
	void Start () 
    {
        cost = gameObject.GetComponent<CharacterCost>();
        // The initial mesh state below matches what the male button sets, so the character starts
        // as male with the Gender panel open.
        submenuSelected = submenu.Gender;

        //set male base active
        Mesh_male_head.active = true;
        Mesh_male_torso.active = true;
        Mesh_male_arms.active = false;
        Mesh_male_hands.active = true;
        Mesh_male_legs.active = true;

        //set female base false
        Mesh_female_head.active = false;
        Mesh_female_neck.active = false;
        Mesh_female_torso.active = false;
        Mesh_female_arms.active = false;
        Mesh_female_hands.active = false;
        Mesh_female_legs.active = false;

        //set skeleton base false
        Mesh_skeleton_head.active = false;
        Mesh_skeleton_torso.active = false;
        Mesh_skeleton_arms.active = false;
        Mesh_skeleton_hands.active = false;
        Mesh_skeleton_legs.active = false;

        // Every FacialHair entry is switched on here, and nothing else in this class turns them
        // off.
        foreach ( GameObject h in FacialHair)
        {
            h.active = true;
        }
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    /// <summary>
    /// Runs for each GUI event, so every button is redrawn and tested each time. A button returns
    /// true only on the event where it is clicked, and that is when the matching change is made.
    /// </summary>
    void OnGUI()
    {
        if (cost.selected == CharacterCost.selections.Body)
        {
            GUI.skin = mySkin;
            // Rectangles are fixed pixel positions from the top-left of the screen: the menu
            // column at x 10, the open panel at x 90, and a second column at x 190 for colors.
            GUI.Box(new Rect(5,15,80,250),"BODY");

            GUI.skin = mySkin2;
            if(GUI.Button(new Rect(10,40,70,70),"Gender"))
            {
                submenuSelected = submenu.Gender;
            }
            if (GUI.Button(new Rect(10, 115, 70, 70), "Face"))
            {
                submenuSelected = submenu.Face;
            }
            if (GUI.Button(new Rect(10, 190, 70, 70), "Hair"))
            {
                submenuSelected = submenu.Hair;
            }

            // Draws the panel for the current submenu inside the box at x 90.
            GUI.skin = mySkin;
            switch(submenuSelected)
            {
                case submenu.Gender:

                    GUI.Box(new Rect(90, 15, 95, 230), "Gender");

                    // Each gender button enables its own set and disables the other two, so only
                    // one set is visible. Male and female leave their arms off, and female also
                    // leaves the neck off, while skeletal turns on all five of its parts.
                    if(GUI.Button(new Rect(95,40,85,25),"male"))
                    {
                        //set male base active
                        Mesh_male_head.active = true;
                        Mesh_male_torso.active = true;
                        Mesh_male_arms.active = false;
                        Mesh_male_hands.active = true;
                        Mesh_male_legs.active = true;

                        //set female base false
                        Mesh_female_head.active = false;
                        Mesh_female_neck.active = false;
                        Mesh_female_torso.active = false;
                        Mesh_female_arms.active = false;
                        Mesh_female_hands.active = false;
                        Mesh_female_legs.active = false;

                        //set skeleton base false
                        Mesh_skeleton_head.active = false;
                        Mesh_skeleton_torso.active = false;
                        Mesh_skeleton_arms.active = false;
                        Mesh_skeleton_hands.active = false;
                        Mesh_skeleton_legs.active = false;
                    }
                    if(GUI.Button(new Rect(95,70,85,25),"female"))
                    {
                        //set male base false
                        Mesh_male_head.active = false;
                        Mesh_male_torso.active = false;
                        Mesh_male_arms.active = false;
                        Mesh_male_hands.active = false;
                        Mesh_male_legs.active = false;

                        //set female base active
                        Mesh_female_head.active = true;
                        Mesh_female_neck.active = false;
                        Mesh_female_torso.active = true;
                        Mesh_female_arms.active = false;
                        Mesh_female_hands.active = true;
                        Mesh_female_legs.active = true;

                        //set skeleton base false
                        Mesh_skeleton_head.active = false;
                        Mesh_skeleton_torso.active = false;
                        Mesh_skeleton_arms.active = false;
                        Mesh_skeleton_hands.active = false;
                        Mesh_skeleton_legs.active = false;
                    }
                    if(GUI.Button(new Rect(95,100,85,25),"skeletal"))
                    {
                        //set male base false
                        Mesh_male_head.active = false;
                        Mesh_male_torso.active = false;
                        Mesh_male_arms.active = false;
                        Mesh_male_hands.active = false;
                        Mesh_male_legs.active = false;

                        //set female base false
                        Mesh_female_head.active = false;
                        Mesh_female_neck.active = false;
                        Mesh_female_torso.active = false;
                        Mesh_female_arms.active = false;
                        Mesh_female_hands.active = false;
                        Mesh_female_legs.active = false;

                        //set skeleton base active
                        Mesh_skeleton_head.active = true;
                        Mesh_skeleton_torso.active = true;
                        Mesh_skeleton_arms.active = true;
                        Mesh_skeleton_hands.active = true;
                        Mesh_skeleton_legs.active = true;
                    }

                    GUI.Label(new Rect(95,130,160,20),"Body color: ");

                    // Swatches are laid out three per row at x = 95 + (i % 3) * 30 and y = 155 +
                    // (i / 3) * 30, so i = 4 lands at (125, 185), the second item of the second
                    // row. Every grid in this class uses this pattern with different base offsets.
                    for(int i=0;i<bodyColors.Length;i++)
                    {
                        int x = i % 3;
                        x = x * 30;
                        x = x + 95;

                        int y = (Mathf.Abs((i/3)))*30;
                        y = y + 155;

                        if(GUI.Button(new Rect(x,y,25,25),i.ToString()))
                        {
                            // An active male head selects the male set. In any other state, both
                            // the female and the skeleton sets are tinted, whichever of them is
                            // visible.
                            if (Mesh_male_head.active)
                            {
                                Mesh_male_head.GetComponent<Renderer>().materials[0].SetColor("_Color", bodyColors[i]);
                                Mesh_male_torso.GetComponent<Renderer>().materials[0].SetColor("_Color", bodyColors[i]);
                                Mesh_male_arms.GetComponent<Renderer>().materials[0].SetColor("_Color", bodyColors[i]);
                                Mesh_male_hands.GetComponent<Renderer>().materials[0].SetColor("_Color", bodyColors[i]);
                                Mesh_male_legs.GetComponent<Renderer>().materials[0].SetColor("_Color", bodyColors[i]);
                            }
                            else
                            {
                                Mesh_female_head.GetComponent<Renderer>().materials[0].SetColor("_Color", bodyColors[i]);
                                Mesh_female_torso.GetComponent<Renderer>().materials[0].SetColor("_Color", bodyColors[i]);
                                Mesh_female_neck.GetComponent<Renderer>().materials[0].SetColor("_Color", bodyColors[i]);
                                Mesh_female_arms.GetComponent<Renderer>().materials[0].SetColor("_Color", bodyColors[i]);
                                Mesh_female_hands.GetComponent<Renderer>().materials[0].SetColor("_Color", bodyColors[i]);
                                // The female legs take the color on their second material rather
                                // than the first.
                                Mesh_female_legs.GetComponent<Renderer>().materials[1].SetColor("_Color", bodyColors[i]);

                                Mesh_skeleton_head.GetComponent<Renderer>().materials[0].SetColor("_Color", bodyColors[i]);
                                Mesh_skeleton_torso.GetComponent<Renderer>().materials[0].SetColor("_Color", bodyColors[i]);
                                Mesh_skeleton_arms.GetComponent<Renderer>().materials[0].SetColor("_Color", bodyColors[i]);
                                Mesh_skeleton_hands.GetComponent<Renderer>().materials[0].SetColor("_Color", bodyColors[i]);
                                Mesh_skeleton_legs.GetComponent<Renderer>().materials[0].SetColor("_Color", bodyColors[i]);
                            }
                        }
                    }
                break;

                case submenu.Face:

                    GUI.Box(new Rect(90, 15, 95, 230), "Face");

                    GUI.Label(new Rect(95,160,160,20),"Eyes: ");

                    // The number of head buttons follows the active head: the male array length
                    // while the male head shows, otherwise the female length, including in
                    // skeletal mode.
                    for(int i=0;Mesh_male_head.active ? i < MaleHeadTexture.Length : i < FemaleHeadTexture.Length;i++)
                 {
                     int x = i % 3;
                     x = x * 30;
                     x = x + 95;
     
                     int y = (Mathf.Abs((i/3)))*30;
                     y = y + 40;
                    
                    if(GUI.Button(new Rect(x,y,25,25),i.ToString()))
                    {
                            // A click updates both heads wherever the index is in range for their
                            // array, so the hidden head also gets the texture with that number
                            // when it has one.
                            if (i < MaleHeadTexture.Length) Mesh_male_head.GetComponent<Renderer>().materials[0].mainTexture = MaleHeadTexture[i];
                            if (i < FemaleHeadTexture.Length) Mesh_female_head.GetComponent<Renderer>().materials[0].mainTexture = FemaleHeadTexture[i];
                    }
                }


                    // Eye buttons start at y 185, below the head buttons. They set the texture on
                    // the single Eyes object regardless of gender.
                    for(int i=0;i<EyeTextures.Length;i++)
                    {
                        int x = i % 3;
                        x = x * 30;
                        x = x + 95;

                        int y = (Mathf.Abs((i/3)))*30;
                        y = y + 185;

                        if(GUI.Button(new Rect(x,y,25,25),i.ToString()))
                        {
                            Eyes.GetComponent<Renderer>().material.mainTexture = EyeTextures[i];

                        }
                    }

                break;

                case submenu.Hair:

                    GUI.Box(new Rect(90, 15, 95, 240), "Hair");
                    GUI.Box(new Rect(190, 15, 95, 150), "Hair color");

                    // The facial hair boxes and both facial hair grids are drawn only while the
                    // male head is active.
                    if(Mesh_male_head.active)
                    {
                    GUI.Box(new Rect(90, 260, 95, 180), "Facial Hair");
                    GUI.Box(new Rect(190, 260, 95, 150), "Facial Hair color");
                    }

                    for (int i=0; i < Hair.Length; i++)
                    {
                        int x = i % 3;
                        x = x * 30;
                        x = x + 95;

                        int y = (Mathf.Abs((i/3)))*30;
                        y = y + 40;
                
                        if(GUI.Button(new Rect(x,y,25,25),i.ToString()))
                        {

						//Instantiate Hair NO EDITING DOWN HERE PLZ
                        if(HairName == HairName)
                        {
                            // Removes the holder built for the previous choice, together with all
                            // its rebuilt parts.
                            Destroy(HairInst);
                        }

                        // The prefab is found by name under Resources/Hair, so the array entry's
                        // name must match an asset there.
                        HairName = Hair[i].name;
                        HairInst = (GameObject)Instantiate(Resources.Load("Hair/"+HairName));
                        // Unity defers Destroy until the end of the frame. AddHair can therefore
                        // still read this instance's renderers before it disappears, and only
                        // copies of them are kept.
                        Destroy(HairInst);

                        // AddHair reads HairInst before reassigning it, so it must run right after
                        // the instantiate above.
                        AddHair();
                  
                        }
                    }

                    if(Mesh_male_head.active)
                    {

                        for (int i=0; i < FacialHair.Length; i++)
                        {
                            int x = i % 3;
                            x = x * 30;
                            x = x + 95;

                            int y = (Mathf.Abs((i/3)))*30;
                            y = y + 285;
                    
                            if(GUI.Button(new Rect(x,y,25,25),i.ToString()))
                            {

                            //Instantiate Hair NO EDITING DOWN HERE PLZ
                            if(FacialHairName == FacialHairName)
                            {
                                Destroy(FacialHairInst);
                            }

                            FacialHairName = FacialHair[i].name;
                            FacialHairInst = (GameObject)Instantiate(Resources.Load("Hair/"+FacialHairName));
                            // Follows the same deferred-destroy pattern as hair: AddFacialHair
                            // copies the renderers out of this instance within the same frame.
                            Destroy(FacialHairInst);

                            AddFacialHair();
                  
                            }
                        }
                        
                     }

				// The hair color grid sits in the second column, starting at x 195.
				for(int i=0;i<HairColor.Length;i++)
				{
					int x = i % 3;
					x = x * 30;
					x = x + 195;

					int y = (Mathf.Abs((i/3)))*30;
				y = y + 40;

					if(GUI.Button(new Rect(x,y,25,25),i.ToString()))
					{
                    // The target is searched for across the whole scene by the name "New" plus the
                    // chosen hair name. If no object has that name, the click changes nothing.
                    NewHairRenderer = GameObject.Find("New"+ HairName);

                    if (NewHairRenderer) NewHairRenderer.GetComponent<Renderer>().material.SetColor("_Color",HairColor[i]);
					}
				}

                if(Mesh_male_head.active)
                {

                    for(int i=0;i<FacialHairColor.Length;i++)
                    {
                        int x = i % 3;
                        x = x * 30;
                        x = x + 195;

                        int y = (Mathf.Abs((i/3)))*30;
                    y = y + 285;

                        if(GUI.Button(new Rect(x,y,25,25),i.ToString()))
                        {
                        // Same lookup for facial hair, using "New" plus FacialHairName.
                        NewFacialHairRenderer = GameObject.Find("New"+ FacialHairName);

                        if (NewFacialHairRenderer) NewFacialHairRenderer.GetComponent<Renderer>().material.SetColor("_Color",FacialHairColor[i]);
                        }
                    }
                    
                 }

                break;

            }
        }
    }

	/// <summary>
	/// Collects every SkinnedMeshRenderer under the temporary prefab instance, then points HairInst
	/// at a new empty holder parented to this character and fills it with one rebuilt copy per
	/// renderer. The array must be read first, because the reassignment loses the only reference to
	/// the prefab instance.
	/// </summary>
	void AddHair()
	{
		SkinnedMeshRenderer[] AllRenderers = HairInst.GetComponentsInChildren<SkinnedMeshRenderer>();
		// one holder for all its parts, so that the next choice destroys them all
		HairInst = new GameObject (HairName);
		HairInst.transform.parent = transform;
		
		foreach(SkinnedMeshRenderer ThisRenderer in AllRenderers)
		{
			ProcessBonedObjectHair(ThisRenderer);
		}
	}

    /// <summary>
    /// Facial hair counterpart of AddHair, with FacialHairInst serving first as the source instance
    /// and afterwards as the holder.
    /// </summary>
    void AddFacialHair()
    {
        SkinnedMeshRenderer[] AllRenderers = FacialHairInst.GetComponentsInChildren<SkinnedMeshRenderer>();
        // one holder for all its parts, so that the next choice destroys them all
        FacialHairInst = new GameObject (FacialHairName);
        FacialHairInst.transform.parent = transform;
        
        foreach(SkinnedMeshRenderer ThisRenderer in AllRenderers)
        {
            ProcessBonedObjectFacialHair(ThisRenderer);
        }
    }


	/// <summary>
	/// Makes a child of HairInst with a fresh SkinnedMeshRenderer that reuses the source mesh and
	/// materials. Its bones are this character's transforms of the same names, so the hair deforms
	/// with this skeleton rather than the prefab's. A bone name with no match here leaves a null
	/// slot.
	/// </summary>
	void ProcessBonedObjectHair( SkinnedMeshRenderer ThisRenderer )
	{
		// Set the local game object
		GameObject NewObj = new GameObject (ThisRenderer.gameObject.name);
		NewObj.transform.parent = HairInst.transform;
		
		// Add the renderer.
		SkinnedMeshRenderer NewRenderer = (NewObj.AddComponent (typeof(SkinnedMeshRenderer))) as SkinnedMeshRenderer;
		
		// Now get the bones list.
		Transform[] NewBones = new Transform[ThisRenderer.bones.Length];
		// Index i keeps the source bone order, which is the order the mesh's bone weights refer
		// to.
		for (int i = 0; i < ThisRenderer.bones.Length; ++i) 
		{
			// This assumes that you simply want to grab the transform of each bone
			// and put it in your list as well. This does not include checking for missing
			// bones in your list.
			NewBones[i] = FindChildByName(ThisRenderer.bones[i].name,transform);
		}
		NewRenderer.bones = NewBones;
		
		// Now assign the mesh and material.
		NewRenderer.sharedMesh = ThisRenderer.sharedMesh;
		NewRenderer.materials = ThisRenderer.materials;
	}

    /// <summary>
    /// Same rebuild as ProcessBonedObjectHair, but the copy is parented under FacialHairInst.
    /// </summary>
    void ProcessBonedObjectFacialHair( SkinnedMeshRenderer ThisRenderer )
    {
        // Set the local game object
        GameObject NewObj = new GameObject (ThisRenderer.gameObject.name);
        NewObj.transform.parent = FacialHairInst.transform;
        
        // Add the renderer.
        SkinnedMeshRenderer NewRenderer = (NewObj.AddComponent (typeof(SkinnedMeshRenderer))) as SkinnedMeshRenderer;
        
        // Now get the bones list.
        Transform[] NewBones = new Transform[ThisRenderer.bones.Length];
        for (int i = 0; i < ThisRenderer.bones.Length; ++i) 
        {
            // This assumes that you simply want to grab the transform of each bone
            // and put it in your list as well. This does not include checking for missing
            // bones in your list.
            NewBones[i] = FindChildByName(ThisRenderer.bones[i].name,transform);
        }
        NewRenderer.bones = NewBones;
        
        // Now assign the mesh and material.
        NewRenderer.sharedMesh = ThisRenderer.sharedMesh;
        NewRenderer.materials = ThisRenderer.materials;
    }

	/// <summary>
	/// Depth-first search by exact name, starting at ThisGObj itself. It returns the first match in
	/// child order, or null when none exists, so if two branches hold the same name, the earlier
	/// branch wins.
	/// </summary>
	Transform FindChildByName(string ThisName,Transform ThisGObj)
	{
		if(ThisGObj.name == ThisName)
		{
			return ThisGObj.transform;
		}
		else
		foreach(Transform child in ThisGObj)
		{
			Transform ThisChild = FindChildByName(ThisName,child);
			
			if(ThisChild != null)
				return ThisChild;
		}
		return null;
	}
}
