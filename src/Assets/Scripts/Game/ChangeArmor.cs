/*
 * Builds an immediate-mode armor picker for a character and dresses the character's skeleton in
 * the chosen pieces. While CharacterCost reports the Armor selection, OnGUI draws a column of slot
 * buttons, male or female depending on whether ChangeBody's female head mesh is active, and a grid
 * of numbered buttons for the current slot's prefab array. A pick loads a prefab of the same name
 * from Resources/Armor, clones it, and queues the clone for destruction. The slot's Add method
 * then copies the clone's skinned renderers into a fresh holder under this object, with bones
 * rebound by name to this character's skeleton. Each slot keeps one holder, shared by the male and
 * female lists, and that holder is replaced on the next pick.
 */
using UnityEngine;

public class ChangeArmor : MonoBehaviour
{
	/// <summary>
	/// Read every OnGUI call to decide whether the armor menu is shown at all, so it must exist on
	/// the same GameObject before the first GUI pass.
	/// </summary>
	private CharacterCost cost;
	/// <summary>
	/// Supplies the body meshes that are switched on or off so bare skin does not show through, or
	/// clip with, the chosen armor.
	/// </summary>
	private ChangeBody body;

		// Armor ////////////////////////////////////////////////////////////////////////////////////////////

	private enum submenu{Helm,Chest,ChestFull, Should,Gloves,Pants,Belt,Boots,Helm_f,Chest_f,Should_f,Chest_f_Full,Gloves_f,Pants_f,Belt_f,Boots_f};
	/// <summary>
	/// Which slot's item grid is drawn; it persists across frames and across the male/female
	/// switch, starting at the male Helm list.
	/// </summary>
	private submenu submenuSelected;

	/// <summary>
	/// Per slot, the Name field holds the prefab name last picked, the public array lists the
	/// choices set in the Inspector, and the Inst field holds first the temporary clone, then the
	/// holder that carries the rebound renderers.
	/// </summary>
	private string HelmName;
	public GameObject[] Helm;
	private GameObject HelmInst;
	/// <summary>
	/// ChestFull picks also write ChestName and ChestInst, so a chest and a full chest replace each
	/// other; ChestFullName and ChestFullInst are never assigned here.
	/// </summary>
	private string ChestName;
	public GameObject[] Chest;
	private GameObject ChestInst;
	private string ChestFullName;
	public GameObject[] ChestFull;
	private GameObject ChestFullInst;
	private string ShouldName;
	public GameObject[] Should;
	private GameObject ShouldInst;
	private string GlovesName;
	public GameObject[] Gloves; 
	private GameObject GlovesInst;
	private string PantsName;
	public GameObject[] Pants;
	private GameObject PantsInst;
	private string BeltName;
	public GameObject[] Belt;
	private GameObject BeltInst;
	private string BootsName; 
	public GameObject[] Boots;
	private GameObject BootsInst;

	/// <summary>
	/// Female choice lists have no name or holder fields of their own: they reuse the male slot's
	/// fields, so switching body type and picking in the same slot replaces the previous piece.
	/// </summary>
	public GameObject[] Helm_f; 
	public GameObject[] Chest_f; 
	public GameObject[] Chest_f_Full;
	public GameObject[] Should_f;
	public GameObject[] Gloves_f;
	public GameObject[] Pants_f; 
	public GameObject[] Belt_f;
	public GameObject[] Boots_f;

	public GUISkin mySkin;
	public GUISkin mySkin2;

	/// <summary>
	/// Components are fetched once here, and OnGUI dereferences both, so CharacterCost and
	/// ChangeBody must sit on this same GameObject.
	/// </summary>
	void Start() {
				cost = gameObject.GetComponent<CharacterCost>();
				body = gameObject.GetComponent<ChangeBody>();
		submenuSelected = submenu.Helm;
	}

	void Update () {
	}

	/// <summary>
	/// Runs for every GUI event, so a button returns true only on the event where it is clicked,
	/// and all state changes happen inside those branches.
	/// </summary>
	void OnGUI () {
		if (cost.selected == CharacterCost.selections.Armor) {
			GUI.skin = mySkin;
			GUI.Box (new Rect(5,15,80,180),"Armor");
			GUI.skin = mySkin;
			// The female buttons appear only while the female head mesh is active. submenuSelected
			// is not reset here, so a grid opened in the other mode stays shown until a new slot
			// button is pressed.
			if(body.Mesh_female_head.active==true)
			{
			if(GUI.Button(new Rect(10,40,70,25),"Helm_F")) {
					submenuSelected = submenu.Helm_f;
						}

			if(GUI.Button(new Rect(10,70,70,25),"Chest_F")) {
				submenuSelected = submenu.Chest_f;
			}

				if(GUI.Button(new Rect(10,100,70,25),"ChestFull_F")) {
					submenuSelected = submenu.Chest_f_Full;
				}

			if(GUI.Button(new Rect(10,130,70,25),"Shoulders_F")) {
				submenuSelected = submenu.Should_f;
			}

			if(GUI.Button(new Rect(10,160,70,25),"Gloves_F")) {
				submenuSelected = submenu.Gloves_f;
			}

			if(GUI.Button(new Rect(10,190,70,25),"Pants_F")) {
				submenuSelected = submenu.Pants_f;
			}

			if(GUI.Button(new Rect(10,220,70,25),"Belt_F")) {
				submenuSelected = submenu.Belt_f;
			}

			if(GUI.Button(new Rect(10,250,70,25),"Boots_F")) {
				submenuSelected = submenu.Boots_f;
			}
			}else{
				// The male buttons use the same rectangles as the female ones, so only one set is
				// ever drawn in a given pass.
				if(GUI.Button(new Rect(10,40,70,25),"Helm")) {
					submenuSelected = submenu.Helm;
						}



			if(GUI.Button(new Rect(10,70,70,25),"Chest")) {
				submenuSelected = submenu.Chest;
			}

			if(GUI.Button(new Rect(10,100,70,25),"ChestFull")) {
				submenuSelected = submenu.ChestFull;
			}

			if(GUI.Button(new Rect(10,130,70,25),"Shoulders")) {
				submenuSelected = submenu.Should;
			}

			if(GUI.Button(new Rect(10,160,70,25),"Gloves")) {
				submenuSelected = submenu.Gloves;
			}

			if(GUI.Button(new Rect(10,190,70,25),"Pants")) {
				submenuSelected = submenu.Pants;
			}

			if(GUI.Button(new Rect(10,220,70,25),"Belt")) {
				submenuSelected = submenu.Belt;
			}

			if(GUI.Button(new Rect(10,250,70,25),"Boots")) {
				submenuSelected = submenu.Boots;
			}
			}
			GUI.skin = mySkin;
			// Each case draws a titled box and lays out one 25x25 button per array entry in three
			// columns spaced 30 apart.
			switch(submenuSelected) {
			case submenu.Helm:
				GUI.Box (new Rect(90,15,95,205),"Helm");
				for(var i = 0; i < Helm.Length; i++) {
					// Column is i modulo 3 and row is i / 3 in integer division. For i = 4 this
					// gives x = 1*30+95 = 125 and y = 1*30+40 = 70, which is the middle of the
					// second row.
					var x = i % 3 * 30 + 95 ;
					// With the box spanning y 15 to 220, rows 0 to 5 (y 40 to 190) fit inside it,
					// so up to 18 entries stay within the box.
					var y = Mathf.Abs(i / 3) * 30 + 40;
					if(GUI.Button(new Rect(x,y,25,25),i.ToString())) {
						if(HelmName == HelmName){
							// Removes the holder built for this slot's previous pick, with all its
							// child renderers, before a new one is made.
							Destroy(HelmInst);
						}
						
							
						// The Inspector entry supplies only the name. The asset actually used is
						// whatever lives at Resources/Armor/<name>, so the two must match.
						HelmName = Helm[i].name;
						HelmInst = Instantiate(Resources.Load("Armor/"+HelmName)) as GameObject;
						// Object.Destroy is deferred to the end of the frame, so the clone still
						// exists for AddHelm to read its renderers on the next line and is cleaned
						// up afterwards.
						Destroy (HelmInst);
					
						// Replaces HelmInst, which still points at the clone, with the new holder.
						// It must run after HelmInst is set, because it reads the clone through
						// that field.
						AddHelm();
					}
			}
				break;
			case submenu.Chest:
				GUI.Box (new Rect(90,15,95,205),"Chest");
				for(var i = 0; i < Chest.Length; i++) {
					var x = i % 3 * 30 + 95 ;
					var y = Mathf.Abs(i / 3) * 30 + 40;
					if(GUI.Button(new Rect(x,y,25,25),i.ToString())) {
						if(ChestName == ChestName){
							Destroy(ChestInst);
						}

						
						// Index 0 restores the bare torso. Any other chest hides the torso and
						// shows the bare arms, since a plain chest piece leaves the arms
						// uncovered. The two tests together cover every index the loop produces.
						if(i >= 1){
							body.Mesh_male_torso.active = false;
							body.Mesh_male_arms.active = true;
						}
						if(i <= 0){
							body.Mesh_male_torso.active = true;
							body.Mesh_male_arms.active = false;
						}
							
						ChestName = Chest[i].name;
						ChestInst = Instantiate(Resources.Load("Armor/"+ChestName)) as GameObject;
						Destroy (ChestInst);
					
						AddChest();
					}
				}
				break;
			case submenu.ChestFull:
				GUI.Box (new Rect(90,15,95,205),"ChestFull");
				for(var i = 0; i < ChestFull.Length; i++) {
					var x = i % 3 * 30 + 95 ;
					var y = Mathf.Abs(i / 3) * 30 + 40;
					if(GUI.Button(new Rect(x,y,25,25),i.ToString())) {
						// Shares the chest slot, so picking a full chest removes the current chest
						// piece.
						if(ChestName == ChestName){
							Destroy(ChestInst);
						}
						
						
						// A full chest at index 1 or higher hides both torso and arms, while index
						// 0 brings back only the torso.
						if(i >= 1){
							body.Mesh_male_torso.active = false;
							body.Mesh_male_arms.active = false;
						}
						if(i <= 0){
							body.Mesh_male_torso.active = true;
							body.Mesh_male_arms.active = false;
						}
						
						ChestName = ChestFull[i].name;
						ChestInst = Instantiate(Resources.Load("Armor/"+ChestName)) as GameObject;
						Destroy (ChestInst);
						
						AddChest();
					}
				}
			break;
			case submenu.Should:
				GUI.Box (new Rect(90,15,95,205),"Shoulder");
				for(var i = 0; i < Should.Length; i++) {
					var x = i % 3 * 30 + 95 ;
					var y = Mathf.Abs(i / 3) * 30 + 40;
					if(GUI.Button(new Rect(x,y,25,25),i.ToString())) {
						if(ShouldName == ShouldName){
							Destroy(ShouldInst);
						}
							
						ShouldName = Should[i].name;
						ShouldInst = Instantiate(Resources.Load("Armor/"+ShouldName)) as GameObject;
						Destroy (ShouldInst);
					
						AddShould();
					}
				}
				break;
			case submenu.Gloves:
				GUI.Box (new Rect(90,15,95,205),"Gloves");
				for(var i = 0; i < Gloves.Length; i++) {
					var x = i % 3 * 30 + 95 ;
					var y = Mathf.Abs(i / 3) * 30 + 40;
					if(GUI.Button(new Rect(x,y,25,25),i.ToString())) {
						if(GlovesName == GlovesName){
							Destroy(GlovesInst);
						}
						
						// Index 0 shows the bare hands, and any other glove hides them.
						if(i >= 1){
							body.Mesh_male_hands.active = false;
						}
						if(i <= 0){
							body.Mesh_male_hands.active = true;
						}
							
						GlovesName = Gloves[i].name;
						GlovesInst = Instantiate(Resources.Load("Armor/"+GlovesName)) as GameObject;
						Destroy (GlovesInst);
					
						AddGloves();
					}
				}
				break;
			case submenu.Pants:
				GUI.Box (new Rect(90,15,95,205),"Pants");
				for(var i = 0; i < Pants.Length; i++) {
					var x = i % 3 * 30 + 95 ;
					var y = Mathf.Abs(i / 3) * 30 + 40;
					if(GUI.Button(new Rect(x,y,25,25),i.ToString())) {
						if(PantsName == PantsName){
							Destroy(PantsInst);
						}
						
						// Same rule for legs: index 0 shows them, and higher indices hide them
						// under the pants.
						if(i >= 1){
							body.Mesh_male_legs.active = false;
						}
						if(i <= 0){
							body.Mesh_male_legs.active = true;
						}
							
						PantsName = Pants[i].name;
						PantsInst = Instantiate(Resources.Load("Armor/"+PantsName)) as GameObject;
						Destroy (PantsInst);
					
						AddPants();
					}
				}
				break;
			case submenu.Belt:
				GUI.Box (new Rect(90,15,95,205),"Belt");
				for(var i = 0; i < Belt.Length; i++) {
					var x = i % 3 * 30 + 95 ;
					var y = Mathf.Abs(i / 3) * 30 + 40;
					if(GUI.Button(new Rect(x,y,25,25),i.ToString())) {
						if(BeltName == BeltName){
							Destroy(BeltInst);
						}
							
						BeltName = Belt[i].name;
						BeltInst = Instantiate(Resources.Load("Armor/"+BeltName)) as GameObject;
						Destroy (BeltInst);
					
						AddBelt();
					}
				}
				break;
			case submenu.Boots:
				GUI.Box (new Rect(90,15,95,205),"Boots");
				for(var i = 0; i < Boots.Length; i++) {
					var x = i % 3 * 30 + 95 ;
					var y = Mathf.Abs(i / 3) * 30 + 40;
					if(GUI.Button(new Rect(x,y,25,25),i.ToString())) {
						if(BootsName == BootsName){
							Destroy(BootsInst);
						}
							
						BootsName = Boots[i].name;
						BootsInst = Instantiate(Resources.Load("Armor/"+BootsName)) as GameObject;
						Destroy (BootsInst);
					
						AddBoots();
					}
				}
				break;
			// Female helms write the shared Helm fields, so AddHelm serves both body types
			// unchanged.
			case submenu.Helm_f:
				GUI.Box (new Rect(90,15,95,205),"Helm_f");
				for(var i = 0; i < Helm_f.Length; i++) {
					var x = i % 3 * 30 + 95 ;
					var y = Mathf.Abs(i / 3) * 30 + 40;
					if(GUI.Button(new Rect(x,y,25,25),i.ToString())) {
						if(HelmName == HelmName){
							Destroy(HelmInst);
						}
						
						HelmName = Helm_f[i].name;
						HelmInst = Instantiate(Resources.Load("Armor/"+HelmName)) as GameObject;
						Destroy (HelmInst);
						
						AddHelm();
					}
				}
				break;
			case submenu.Chest_f:
				GUI.Box (new Rect(90,15,95,205),"Chest_f");
				for(var i = 0; i < Chest_f.Length; i++) {
					var x = i % 3 * 30 + 95 ;
					var y = Mathf.Abs(i / 3) * 30 + 40;
					if(GUI.Button(new Rect(x,y,25,25),i.ToString())) {
						if(ChestName == ChestName){
							Destroy(ChestInst);
						}
						// A female chest piece also turns on the neck mesh along with the arms;
						// index 0 reverses all three.
						if(i >= 1){
							body.Mesh_female_torso.active = false;
							body.Mesh_female_arms.active = true;
							body.Mesh_female_neck.active = true;
						}
						if(i <= 0){
							body.Mesh_female_torso.active = true;
							body.Mesh_female_arms.active = false;
							body.Mesh_female_neck.active = false;
						}
						
						ChestName = Chest_f[i].name;
						ChestInst = Instantiate(Resources.Load("Armor/"+ChestName)) as GameObject;
						Destroy (ChestInst);
						
						AddChest();
					}
				}
				break;
			
			case submenu.Chest_f_Full:
				GUI.Box (new Rect(90,15,95,205),"Chest_f_Full");
				for(var i = 0; i < Chest_f_Full.Length; i++) {
					var x = i % 3 * 30 + 95 ;
					var y = Mathf.Abs(i / 3) * 30 + 40;
					if(GUI.Button(new Rect(x,y,25,25),i.ToString())) {
						if(ChestName == ChestName){
							Destroy(ChestInst);
						}
						
						
						// Full female chest keeps the neck visible but hides the arms along with
						// the torso.
						if(i >= 1){
							body.Mesh_female_torso.active = false;
							body.Mesh_female_arms.active = false;
							body.Mesh_female_neck.active = true;
						}
						if(i <= 0){
							body.Mesh_female_torso.active = true;
							body.Mesh_female_arms.active = false;
							body.Mesh_female_neck.active = false;
						}
						
						ChestName = Chest_f_Full[i].name;
						ChestInst = Instantiate(Resources.Load("Armor/"+ChestName)) as GameObject;
						Destroy (ChestInst);
						
						AddChest();
					}
				}
				break;

			case submenu.Should_f:
				GUI.Box (new Rect(90,15,95,205),"Shoulder_f");
				for(var i = 0; i < Should_f.Length; i++) {
					var x = i % 3 * 30 + 95 ;
					var y = Mathf.Abs(i / 3) * 30 + 40;
					if(GUI.Button(new Rect(x,y,25,25),i.ToString())) {
						if(ShouldName == ShouldName){
							Destroy(ShouldInst);
						}
						
						ShouldName = Should_f[i].name;
						ShouldInst = Instantiate(Resources.Load("Armor/"+ShouldName)) as GameObject;
						Destroy (ShouldInst);
						
						AddShould();
					}
				}
				break;
			case submenu.Gloves_f:
				GUI.Box (new Rect(90,15,95,205),"Gloves_f");
				for(var i = 0; i < Gloves_f.Length; i++) {
					var x = i % 3 * 30 + 95 ;
					var y = Mathf.Abs(i / 3) * 30 + 40;
					if(GUI.Button(new Rect(x,y,25,25),i.ToString())) {
						if(GlovesName == GlovesName){
							Destroy(GlovesInst);
						}
						
						// The female hand mesh follows the same index 0 versus higher rule as the
						// male one.
						if(i >= 1){
							body.Mesh_female_hands.active = false;
						}
						if(i <= 0){
							body.Mesh_female_hands.active = true;
						}
						GlovesName = Gloves_f[i].name;
						GlovesInst = Instantiate(Resources.Load("Armor/"+GlovesName)) as GameObject;
						Destroy (GlovesInst);
						
						AddGloves();
					}
				}
				break;
			case submenu.Pants_f:
				GUI.Box (new Rect(90,15,95,205),"Pants_f");
				for(var i = 0; i < Pants_f.Length; i++) {
					var x = i % 3 * 30 + 95 ;
					var y = Mathf.Abs(i / 3) * 30 + 40;
					if(GUI.Button(new Rect(x,y,25,25),i.ToString())) {
						if(PantsName == PantsName){
							Destroy(PantsInst);
						}
						// Female legs follow the same index rule as the male pants.
						if(i >= 1){
							body.Mesh_female_legs.active = false;
						}
						if(i <= 0){
							body.Mesh_female_legs.active = true;
						}
						PantsName = Pants_f[i].name;
						PantsInst = Instantiate(Resources.Load("Armor/"+PantsName)) as GameObject;
						Destroy (PantsInst);
						
						AddPants();
					}
				}
				break;
			// Belts and boots switch no body meshes, so only their holders change.
			case submenu.Belt_f:
				GUI.Box (new Rect(90,15,95,205),"Belt_f");
				for(var i = 0; i < Belt_f.Length; i++) {
					var x = i % 3 * 30 + 95 ;
					var y = Mathf.Abs(i / 3) * 30 + 40;
					if(GUI.Button(new Rect(x,y,25,25),i.ToString())) {
						if(BeltName == BeltName){
							Destroy(BeltInst);
						}
						
						BeltName = Belt_f[i].name;
						BeltInst = Instantiate(Resources.Load("Armor/"+BeltName)) as GameObject;
						Destroy (BeltInst);
						
						AddBelt();
					}
				}
				break;
			case submenu.Boots_f:
				GUI.Box (new Rect(90,15,95,205),"Boots_f");
				for(var i = 0; i < Boots_f.Length; i++) {
					var x = i % 3 * 30 + 95 ;
					var y = Mathf.Abs(i / 3) * 30 + 40;
					if(GUI.Button(new Rect(x,y,25,25),i.ToString())) {
						if(BootsName == BootsName){
							Destroy(BootsInst);
						}
						
						BootsName = Boots_f[i].name;
						BootsInst = Instantiate(Resources.Load("Armor/"+BootsName)) as GameObject;
						Destroy (BootsInst);
						
						AddBoots();
					}
				}
				break;
			}
		}
	}

	/// <summary>
	/// Reads the renderers from the temporary clone before overwriting HelmInst. After this, the
	/// field names the holder and the clone is reachable only through its queued Destroy.
	/// </summary>
	void AddHelm() {
		SkinnedMeshRenderer[] ThisRenderers = HelmInst.GetComponentsInChildren<SkinnedMeshRenderer>();
		// one holder for all its parts, so that the next choice destroys them all
		HelmInst = new GameObject(HelmName);
		// Parenting to this object is what lets the holder move with the character, and lets the
		// next pick destroy it along with its children.
		HelmInst.transform.parent=transform;
		foreach(SkinnedMeshRenderer ThisRenderer in ThisRenderers) {
			ProcessBonedObjectHelm(ThisRenderer);
		}
	}
	/// <summary>
	/// Rebuilds one of the clone's skinned renderers on a new child of the helm holder, keeping its
	/// mesh and materials but driving it from this character's bones, so it follows this
	/// character's animation rather than the soon-destroyed clone's skeleton.
	/// </summary>
	void ProcessBonedObjectHelm(SkinnedMeshRenderer ThisRenderer) {
		
		// make a new gameobject to assign the renderer and mesh to
		GameObject NewObj = new GameObject(ThisRenderer.gameObject.name);
		//make it a child of the holder
		NewObj.transform.parent=HelmInst.transform;
		
		// add the skinned mesh renderer
		SkinnedMeshRenderer NewRend = NewObj.AddComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer;
		
		// will need to reference this players bones
		Transform[] RendBones = new Transform[ThisRenderer.bones.Length];
		// Bone order is kept index for index, because the mesh's bone weights refer to positions
		// in this array. Each name is looked up in this object's hierarchy, and a name that is not
		// found leaves a null entry.
		for(int c = 0; c < ThisRenderer.bones.Length; c++) {
			RendBones[c] = FindChildByName(ThisRenderer.bones[c].name,transform);
		}
		NewRend.bones = RendBones;
		// sharedMesh and sharedMaterials assign the asset references, so every holder built from
		// the same prefab uses the same mesh and materials.
		NewRend.sharedMesh = ThisRenderer.sharedMesh;
		NewRend.sharedMaterials = ThisRenderer.sharedMaterials; // set the correct materials
	}	

	/// <summary>
	/// Same steps as AddHelm for the chest slot, which both the chest and full-chest lists feed.
	/// </summary>
	void AddChest() {
		SkinnedMeshRenderer[] ThisRenderers = ChestInst.GetComponentsInChildren<SkinnedMeshRenderer>();
		// one holder for all its parts, so that the next choice destroys them all
		ChestInst = new GameObject(ChestName);
		ChestInst.transform.parent=transform;
		foreach(SkinnedMeshRenderer ThisRenderer in ThisRenderers) {
			ProcessBonedObjectChest(ThisRenderer);
		}
	}
	/// <summary>
	/// Chest counterpart of ProcessBonedObjectHelm. It parents to ChestInst, so it must run only
	/// after AddChest has replaced that field with the holder.
	/// </summary>
	void ProcessBonedObjectChest(SkinnedMeshRenderer ThisRenderer) {

		
		// make a new gameobject to assign the renderer and mesh to
		GameObject NewObj = new GameObject(ThisRenderer.gameObject.name);
		//make it a child of the holder
		NewObj.transform.parent=ChestInst.transform;
		
		// add the skinned mesh renderer
		SkinnedMeshRenderer NewRend = NewObj.AddComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer;
		
		// will need to reference this players bones
		Transform[] RendBones = new Transform[ThisRenderer.bones.Length];
		// Bones are searched from this object's root transform down, including any armor holders
		// already attached under it.
		for(int c = 0; c < ThisRenderer.bones.Length; c++) {
			RendBones[c] = FindChildByName(ThisRenderer.bones[c].name,transform);
		}
		NewRend.bones = RendBones;
		NewRend.sharedMesh = ThisRenderer.sharedMesh;
		NewRend.sharedMaterials = ThisRenderer.sharedMaterials; // set the correct materials
	}
	/// <summary>
	/// Shoulder slot version, fed by both Should and Should_f picks.
	/// </summary>
	void AddShould() {
		SkinnedMeshRenderer[] ThisRenderers = ShouldInst.GetComponentsInChildren<SkinnedMeshRenderer>();
		// one holder for all its parts, so that the next choice destroys them all
		ShouldInst = new GameObject(ShouldName);
		ShouldInst.transform.parent=transform;
		foreach(SkinnedMeshRenderer ThisRenderer in ThisRenderers) {
			ProcessBonedObjectShould(ThisRenderer);
		}
	}
	/// <summary>
	/// Parents the rebuilt renderer under ShouldInst, the holder that AddShould has just created.
	/// </summary>
	void ProcessBonedObjectShould(SkinnedMeshRenderer ThisRenderer) {
		
		
		// make a new gameobject to assign the renderer and mesh to
		GameObject NewObj = new GameObject(ThisRenderer.gameObject.name);
		//make it a child of the holder
		NewObj.transform.parent=ShouldInst.transform;
		
		// add the skinned mesh renderer
		SkinnedMeshRenderer NewRend = NewObj.AddComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer;
		
		// will need to reference this players bones
		Transform[] RendBones = new Transform[ThisRenderer.bones.Length];
		for(int c = 0; c < ThisRenderer.bones.Length; c++) {
			RendBones[c] = FindChildByName(ThisRenderer.bones[c].name,transform);
		}
		NewRend.bones = RendBones;
		NewRend.sharedMesh = ThisRenderer.sharedMesh;
		NewRend.sharedMaterials = ThisRenderer.sharedMaterials; // set the correct materials
	}
	/// <summary>
	/// Gloves slot version; the hand meshes have already been toggled in OnGUI before this runs.
	/// </summary>
	void AddGloves() {
		SkinnedMeshRenderer[] ThisRenderers = GlovesInst.GetComponentsInChildren<SkinnedMeshRenderer>();
		// one holder for all its parts, so that the next choice destroys them all
		GlovesInst = new GameObject(GlovesName);
		GlovesInst.transform.parent=transform;
		foreach(SkinnedMeshRenderer ThisRenderer in ThisRenderers) {
			ProcessBonedObjectGloves(ThisRenderer);
		}
	}
	/// <summary>
	/// Same rebinding as the helm, under the gloves holder.
	/// </summary>
	void ProcessBonedObjectGloves(SkinnedMeshRenderer ThisRenderer) {
		
		
		// make a new gameobject to assign the renderer and mesh to
		GameObject NewObj = new GameObject(ThisRenderer.gameObject.name);
		//make it a child of the holder
		NewObj.transform.parent=GlovesInst.transform;
		
		// add the skinned mesh renderer
		SkinnedMeshRenderer NewRend = NewObj.AddComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer;
		
		// will need to reference this players bones
		Transform[] RendBones = new Transform[ThisRenderer.bones.Length];
		for(int c = 0; c < ThisRenderer.bones.Length; c++) {
			RendBones[c] = FindChildByName(ThisRenderer.bones[c].name,transform);
		}
		NewRend.bones = RendBones;
		NewRend.sharedMesh = ThisRenderer.sharedMesh;
		NewRend.sharedMaterials = ThisRenderer.sharedMaterials; // set the correct materials
	}
	/// <summary>
	/// Pants slot version; leg visibility was switched before the prefab was loaded.
	/// </summary>
	void AddPants() {
		SkinnedMeshRenderer[] ThisRenderers = PantsInst.GetComponentsInChildren<SkinnedMeshRenderer>();
		// one holder for all its parts, so that the next choice destroys them all
		PantsInst = new GameObject(PantsName);
		PantsInst.transform.parent=transform;
		foreach(SkinnedMeshRenderer ThisRenderer in ThisRenderers) {
			ProcessBonedObjectPants(ThisRenderer);
		}
	}
	/// <summary>
	/// Same rebinding as the helm, under the pants holder.
	/// </summary>
	void ProcessBonedObjectPants(SkinnedMeshRenderer ThisRenderer) {
		
		
		// make a new gameobject to assign the renderer and mesh to
		GameObject NewObj = new GameObject(ThisRenderer.gameObject.name);
		//make it a child of the holder
		NewObj.transform.parent=PantsInst.transform;
		
		// add the skinned mesh renderer
		SkinnedMeshRenderer NewRend = NewObj.AddComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer;
		
		// will need to reference this players bones
		Transform[] RendBones = new Transform[ThisRenderer.bones.Length];
		for(int c = 0; c < ThisRenderer.bones.Length; c++) {
			RendBones[c] = FindChildByName(ThisRenderer.bones[c].name,transform);
		}
		NewRend.bones = RendBones;
		NewRend.sharedMesh = ThisRenderer.sharedMesh;
		NewRend.sharedMaterials = ThisRenderer.sharedMaterials; // set the correct materials
	}
	/// <summary>
	/// Belt slot version, which is paired with no body mesh change.
	/// </summary>
	void AddBelt() {
		SkinnedMeshRenderer[] ThisRenderers = BeltInst.GetComponentsInChildren<SkinnedMeshRenderer>();
		// one holder for all its parts, so that the next choice destroys them all
		BeltInst = new GameObject(BeltName);
		BeltInst.transform.parent=transform;
		foreach(SkinnedMeshRenderer ThisRenderer in ThisRenderers) {
			ProcessBonedObjectBelt(ThisRenderer);
		}
	}
	/// <summary>
	/// Same rebinding as the helm, under the belt holder.
	/// </summary>
	void ProcessBonedObjectBelt(SkinnedMeshRenderer ThisRenderer) {
		
		
		// make a new gameobject to assign the renderer and mesh to
		GameObject NewObj = new GameObject(ThisRenderer.gameObject.name);
		//make it a child of the holder
		NewObj.transform.parent=BeltInst.transform;
		
		// add the skinned mesh renderer
		SkinnedMeshRenderer NewRend = NewObj.AddComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer;
		
		// will need to reference this players bones
		Transform[] RendBones = new Transform[ThisRenderer.bones.Length];
		for(int c = 0; c < ThisRenderer.bones.Length; c++) {
			RendBones[c] = FindChildByName(ThisRenderer.bones[c].name,transform);
		}
		NewRend.bones = RendBones;
		NewRend.sharedMesh = ThisRenderer.sharedMesh;
		NewRend.sharedMaterials = ThisRenderer.sharedMaterials; // set the correct materials
	}
	/// <summary>
	/// Boots slot version; like the belt, it changes no body meshes.
	/// </summary>
	void AddBoots() {
		SkinnedMeshRenderer[] ThisRenderers = BootsInst.GetComponentsInChildren<SkinnedMeshRenderer>();
		// one holder for all its parts, so that the next choice destroys them all
		BootsInst = new GameObject(BootsName);
		BootsInst.transform.parent=transform;
		foreach(SkinnedMeshRenderer ThisRenderer in ThisRenderers) {
			ProcessBonedObjectBoots(ThisRenderer);
		}
	}
	/// <summary>
	/// Same rebinding as the helm, under the boots holder.
	/// </summary>
	void ProcessBonedObjectBoots(SkinnedMeshRenderer ThisRenderer) {
		
		
		// make a new gameobject to assign the renderer and mesh to
		GameObject NewObj = new GameObject(ThisRenderer.gameObject.name);
		//make it a child of the holder
		NewObj.transform.parent=BootsInst.transform;
		
		// add the skinned mesh renderer
		SkinnedMeshRenderer NewRend = NewObj.AddComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer;
		
		// will need to reference this players bones
		Transform[] RendBones = new Transform[ThisRenderer.bones.Length];
		for(int c = 0; c < ThisRenderer.bones.Length; c++) {
			RendBones[c] = FindChildByName(ThisRenderer.bones[c].name,transform);
		}
		NewRend.bones = RendBones;
		NewRend.sharedMesh = ThisRenderer.sharedMesh;
		NewRend.sharedMaterials = ThisRenderer.sharedMaterials; // set the correct materials
	}

	/// <summary>
	/// Depth-first search that checks the given transform itself first, then each child subtree in
	/// child order, and returns the first transform whose name matches. With duplicate names, the
	/// one met earliest in that order wins.
	/// </summary>
	Transform FindChildByName(string ThisName,Transform ThisGObj) {
		if(ThisGObj.name == ThisName)
			return ThisGObj.transform;
		// Iterating a Transform yields its direct children; the recursion covers the deeper
		// levels.
		foreach(Transform child in ThisGObj)
		{
			Transform ret = FindChildByName(ThisName,child);
			if(ret != null)
				return ret;
		}
		// Null means no transform in this subtree has that name. At the top level this leaves the
		// bone slot empty in the rebuilt renderer.
		return null;
	}
}
