/*
 * Dresses a character in seven armour pieces by copying their skinned meshes onto the character's
 * own skeleton. createarmor marks the Hero as armoured, then for each slot loads
 * Armor/<slot>_<index> from Resources, instantiates it as a template, queues it for destruction
 * and passes it to that slot's Add method. Each Add method walks the template's
 * SkinnedMeshRenderers. For each one, the slot's ProcessBonedObject method builds a child of this
 * object with a fresh renderer whose bones FindChildByName looks up by name in this hierarchy. The
 * seven slots follow identical steps apart from their fields and updateWhenOffscreen flag.
 */
using UnityEngine;

public class myArmor : MonoBehaviour {

	/// <summary>
	/// Each slot has a resource name, an index chosen per object, and an Inst field that first
	/// holds the loaded template and afterwards the last piece built for that slot.
	/// </summary>
	private string HelmName;
	/// <summary>
	/// Helm 2 loads Armor/helm_2; the other slots use capitalised prefixes such as Chest_ or
	/// Boots_.
	/// </summary>
	public int Helm=0;
	private GameObject HelmInst;
	private string ChestName;
	public int Chest=0;
	private GameObject ChestInst;
	private string ShouldName;
	public int Should=0;
	private GameObject ShouldInst;
	private string GlovesName;
	public int Gloves=0;
	private GameObject GlovesInst;
	private string PantsName;
	public int Pants=0;
	private GameObject PantsInst;
	private string BeltName;
	public int Belt=0;
	private GameObject BeltInst;
	private string BootsName;
	public int Boots=0;
	private GameObject BootsInst;


	/// <summary>
	/// Needs a Hero component on this object and prefabs under Resources/Armor whose bone names
	/// match this object's hierarchy.
	/// </summary>
	public void createarmor(){
		
		Hero h = gameObject.GetComponent<Hero>();
		
		// The flag is set before any piece is built.
		h.armorcreated = true;
		
		// Only an object named exactly hero keeps its chest and pants skinning updated while
		// off-screen; every other slot always passes true.
		bool updOff = false;
		if(gameObject.name == "hero"){
			updOff = true;
		}		

		// Convert.ToString formats the index in decimal, so Helm 0 names helm_0.
		HelmName = "helm_"+ System.Convert.ToString(Helm);
		HelmInst = Instantiate(Resources.Load("Armor/" + HelmName)) as GameObject;
		// Destroy is deferred to the end of the frame, so AddHelm can still read the template's
		// renderers right after this call.
		Destroy(HelmInst);
		AddHelm(true);
		
		ChestName = "Chest_"+ System.Convert.ToString(Chest);
		ChestInst = Instantiate(Resources.Load("Armor/" + ChestName)) as GameObject;
		Destroy(ChestInst);
		// Chest and pants take updOff instead of a fixed true.
		AddChest(updOff);
		
		ShouldName = "Shoulder_"+ System.Convert.ToString(Should);
		ShouldInst = Instantiate(Resources.Load("Armor/" + ShouldName)) as GameObject;
		Destroy(ShouldInst);
		AddShould(true);
		
		GlovesName = "Gloves_"+ System.Convert.ToString(Gloves);
		GlovesInst = Instantiate(Resources.Load("Armor/" + GlovesName)) as GameObject;
		Destroy(GlovesInst);
		AddGloves(true);
		
		PantsName = "Pants_"+ System.Convert.ToString(Pants);
		PantsInst = Instantiate(Resources.Load("Armor/" + PantsName)) as GameObject;
		Destroy(PantsInst);
		AddPants(updOff);
		
		BeltName = "Belt_"+ System.Convert.ToString(Belt);
		BeltInst = Instantiate(Resources.Load("Armor/" + BeltName)) as GameObject;
		Destroy(BeltInst);
		AddBelt(true);
		
		BootsName = "Boots_"+ System.Convert.ToString(Boots);
		BootsInst = Instantiate(Resources.Load("Armor/" + BootsName)) as GameObject;
		Destroy(BootsInst);
		AddBoots(true);
		
	}

	void Awake () {


	}

	void Start () {
	
	}
	
	void Update () {
	
	}
		/// <summary>
		/// The renderer array is fetched before the loop, so reassigning HelmInst inside
		/// ProcessBonedObjectHelm does not disturb the iteration; a template with several renderers
		/// yields several children, and HelmInst ends on the last.
		/// </summary>
		private void AddHelm(bool UpdOff)
	{
		SkinnedMeshRenderer[] meshRenderers;
		meshRenderers = HelmInst.GetComponentsInChildren<SkinnedMeshRenderer>();
		foreach (SkinnedMeshRenderer meshRenderer in meshRenderers)
		{
			ProcessBonedObjectHelm(meshRenderer, UpdOff);  
		}
	}
	
	/// <summary>
	/// Same walk as AddHelm over the chest template, leaving ChestInst on the last piece built.
	/// </summary>
	private void AddChest(bool UpdOff)
	{
		SkinnedMeshRenderer[] meshRenderers;
		meshRenderers = ChestInst.GetComponentsInChildren<SkinnedMeshRenderer>();
		foreach (SkinnedMeshRenderer meshRenderer in meshRenderers)
		{
			ProcessBonedObjectChest(meshRenderer, UpdOff);  
		}
	}
	
	private void AddShould(bool UpdOff)
	{
		SkinnedMeshRenderer[] meshRenderers;
		meshRenderers = ShouldInst.GetComponentsInChildren<SkinnedMeshRenderer>();
		foreach (SkinnedMeshRenderer meshRenderer in meshRenderers)
		{
			ProcessBonedObjectShould(meshRenderer, UpdOff);  
		}
	}
	
	private void AddGloves(bool UpdOff)
	{
		SkinnedMeshRenderer[] meshRenderers;
		meshRenderers = GlovesInst.GetComponentsInChildren<SkinnedMeshRenderer>();
		foreach (SkinnedMeshRenderer meshRenderer in meshRenderers)
		{
			ProcessBonedObjectGloves(meshRenderer, UpdOff);  
		}
	}
	
	private void AddPants(bool UpdOff)
	{
		SkinnedMeshRenderer[] meshRenderers;
		meshRenderers = PantsInst.GetComponentsInChildren<SkinnedMeshRenderer>();
		foreach (SkinnedMeshRenderer meshRenderer in meshRenderers)
		{
			ProcessBonedObjectPants(meshRenderer, UpdOff);  
		}
	}
	
	private void AddBelt(bool UpdOff)
	{
		SkinnedMeshRenderer[] meshRenderers;
		meshRenderers = BeltInst.GetComponentsInChildren<SkinnedMeshRenderer>();
		foreach (SkinnedMeshRenderer meshRenderer in meshRenderers)
		{
			ProcessBonedObjectBelt(meshRenderer, UpdOff);  
		}
	}
	
	private void AddBoots(bool UpdOff)
	{
		SkinnedMeshRenderer[] meshRenderers;
		meshRenderers = BootsInst.GetComponentsInChildren<SkinnedMeshRenderer>();
		foreach (SkinnedMeshRenderer meshRenderer in meshRenderers)
		{
			ProcessBonedObjectBoots(meshRenderer, UpdOff);  
		}
	}

	/// <summary>
	/// Builds one skinned child of this object that reuses the template's mesh and materials but
	/// deforms with this object's bones.
	/// </summary>
	private void ProcessBonedObjectHelm(SkinnedMeshRenderer ThisRenderer, bool UpdOff)
	{
		HelmInst = new GameObject(ThisRenderer.gameObject.name);
		HelmInst.transform.parent = transform;
		SkinnedMeshRenderer NewRenderer = HelmInst.AddComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer;
		// Bones are matched by name, index for index, so the mesh's bone weights still line up; a
		// name with no match leaves null in that slot.
		Transform[] boneTransforms = new Transform[ThisRenderer.bones.Length];
		for (int i = 0; i < ThisRenderer.bones.Length; i++)
		{
			boneTransforms[i] = FindChildByName(ThisRenderer.bones[i].name, transform);
		}
		NewRenderer.bones = boneTransforms;
		// Assigning sharedMesh and sharedMaterials reuses the template's assets instead of making
		// per-renderer copies.
		NewRenderer.sharedMesh = ThisRenderer.sharedMesh;
		NewRenderer.sharedMaterials = ThisRenderer.sharedMaterials;
		
		// The piece casts and receives no shadows, ignores light probes and uses simple reflection
		// probes.
		NewRenderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
		NewRenderer.receiveShadows = false;
		NewRenderer.reflectionProbeUsage = UnityEngine.Rendering.ReflectionProbeUsage.Simple;
		NewRenderer.useLightProbes = false;
		// Bone1 limits skinning to one bone per vertex.
		NewRenderer.quality = SkinQuality.Bone1;
		// UpdOff decides whether skinning keeps running while the piece is off-screen.
		NewRenderer.updateWhenOffscreen = UpdOff;
		// Pieces go on layer 8 regardless of the template's layer.
		HelmInst.layer = 8;
	}
	
	/// <summary>
	/// Same steps as ProcessBonedObjectHelm, storing the new piece in ChestInst;
	/// updateWhenOffscreen follows the caller's updOff.
	/// </summary>
	private void ProcessBonedObjectChest(SkinnedMeshRenderer ThisRenderer, bool UpdOff)
	{
		ChestInst = new GameObject(ThisRenderer.gameObject.name);
		ChestInst.transform.parent = transform;
		SkinnedMeshRenderer NewRenderer = ChestInst.AddComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer;
		Transform[] boneTransforms = new Transform[ThisRenderer.bones.Length];
		for (int i = 0; i < ThisRenderer.bones.Length; i++)
		{
			boneTransforms[i] = FindChildByName(ThisRenderer.bones[i].name, transform);
		}
		NewRenderer.bones = boneTransforms;
		NewRenderer.sharedMesh = ThisRenderer.sharedMesh;
		NewRenderer.sharedMaterials = ThisRenderer.sharedMaterials;
		
		NewRenderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
		NewRenderer.receiveShadows = false;
		NewRenderer.reflectionProbeUsage = UnityEngine.Rendering.ReflectionProbeUsage.Simple;
		NewRenderer.useLightProbes = false;
		NewRenderer.quality = SkinQuality.Bone1;
		NewRenderer.updateWhenOffscreen = UpdOff;
		ChestInst.layer = 8;
	}
	
	/// <summary>
	/// Same steps as ProcessBonedObjectHelm, storing into ShouldInst.
	/// </summary>
	private void ProcessBonedObjectShould(SkinnedMeshRenderer ThisRenderer, bool UpdOff)
	{
		ShouldInst = new GameObject(ThisRenderer.gameObject.name);
		ShouldInst.transform.parent = transform;
		SkinnedMeshRenderer NewRenderer = ShouldInst.AddComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer;
		Transform[] boneTransforms = new Transform[ThisRenderer.bones.Length];
		for (int i = 0; i < ThisRenderer.bones.Length; i++)
		{
			boneTransforms[i] = FindChildByName(ThisRenderer.bones[i].name, transform);
		}
		NewRenderer.bones = boneTransforms;
		NewRenderer.sharedMesh = ThisRenderer.sharedMesh;
		NewRenderer.sharedMaterials = ThisRenderer.sharedMaterials;
		
		NewRenderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
		NewRenderer.receiveShadows = false;
		NewRenderer.reflectionProbeUsage = UnityEngine.Rendering.ReflectionProbeUsage.Simple;
		NewRenderer.useLightProbes = false;
		NewRenderer.quality = SkinQuality.Bone1;
		NewRenderer.updateWhenOffscreen = UpdOff;
		ShouldInst.layer = 8;
	}
	
	/// <summary>
	/// Same steps as ProcessBonedObjectHelm, storing into GlovesInst.
	/// </summary>
	private void ProcessBonedObjectGloves(SkinnedMeshRenderer ThisRenderer, bool UpdOff)
	{
		GlovesInst = new GameObject(ThisRenderer.gameObject.name);
		GlovesInst.transform.parent = transform;
		SkinnedMeshRenderer NewRenderer = GlovesInst.AddComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer;
		Transform[] boneTransforms = new Transform[ThisRenderer.bones.Length];
		for (int i = 0; i < ThisRenderer.bones.Length; i++)
		{
			boneTransforms[i] = FindChildByName(ThisRenderer.bones[i].name, transform);
		}
		NewRenderer.bones = boneTransforms;
		NewRenderer.sharedMesh = ThisRenderer.sharedMesh;
		NewRenderer.sharedMaterials = ThisRenderer.sharedMaterials;
		
		NewRenderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
		NewRenderer.receiveShadows = false;
		NewRenderer.reflectionProbeUsage = UnityEngine.Rendering.ReflectionProbeUsage.Simple;
		NewRenderer.useLightProbes = false;
		NewRenderer.quality = SkinQuality.Bone1;
		NewRenderer.updateWhenOffscreen = UpdOff;
		GlovesInst.layer = 8;
	}

	/// <summary>
	/// Same steps as ProcessBonedObjectHelm, storing into PantsInst.
	/// </summary>
	private void ProcessBonedObjectPants(SkinnedMeshRenderer ThisRenderer, bool UpdOff)
	{
		PantsInst = new GameObject(ThisRenderer.gameObject.name);
		PantsInst.transform.parent = transform;
		SkinnedMeshRenderer NewRenderer = PantsInst.AddComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer;
		Transform[] boneTransforms = new Transform[ThisRenderer.bones.Length];
		for (int i = 0; i < ThisRenderer.bones.Length; i++)
		{
			boneTransforms[i] = FindChildByName(ThisRenderer.bones[i].name, transform);
		}
		NewRenderer.bones = boneTransforms;
		NewRenderer.sharedMesh = ThisRenderer.sharedMesh;
		NewRenderer.sharedMaterials = ThisRenderer.sharedMaterials;
		
		NewRenderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
		NewRenderer.receiveShadows = false;
		NewRenderer.reflectionProbeUsage = UnityEngine.Rendering.ReflectionProbeUsage.Simple;
		NewRenderer.useLightProbes = false;
		NewRenderer.quality = SkinQuality.Bone1;
		NewRenderer.updateWhenOffscreen = UpdOff;
		PantsInst.layer = 8;
	}
	
	/// <summary>
	/// Same steps as ProcessBonedObjectHelm, storing into BeltInst.
	/// </summary>
	private void ProcessBonedObjectBelt(SkinnedMeshRenderer ThisRenderer, bool UpdOff)
	{
		BeltInst = new GameObject(ThisRenderer.gameObject.name);
		BeltInst.transform.parent = transform;
		SkinnedMeshRenderer NewRenderer = BeltInst.AddComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer;
		Transform[] boneTransforms = new Transform[ThisRenderer.bones.Length];
		for (int i = 0; i < ThisRenderer.bones.Length; i++)
		{
			boneTransforms[i] = FindChildByName(ThisRenderer.bones[i].name, transform);
		}
		NewRenderer.bones = boneTransforms;
		NewRenderer.sharedMesh = ThisRenderer.sharedMesh;
		NewRenderer.sharedMaterials = ThisRenderer.sharedMaterials;
		
		NewRenderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
		NewRenderer.receiveShadows = false;
		NewRenderer.reflectionProbeUsage = UnityEngine.Rendering.ReflectionProbeUsage.Simple;
		NewRenderer.useLightProbes = false;
		NewRenderer.quality = SkinQuality.Bone1;
		NewRenderer.updateWhenOffscreen = UpdOff;
		BeltInst.layer = 8;
	}
	
	/// <summary>
	/// Same steps as ProcessBonedObjectHelm, storing into BootsInst.
	/// </summary>
	private void ProcessBonedObjectBoots(SkinnedMeshRenderer ThisRenderer, bool UpdOff)
	{
		BootsInst = new GameObject(ThisRenderer.gameObject.name);
		BootsInst.transform.parent = transform;
		SkinnedMeshRenderer NewRenderer = BootsInst.AddComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer;
		Transform[] boneTransforms = new Transform[ThisRenderer.bones.Length];
		for (int i = 0; i < ThisRenderer.bones.Length; i++)
		{
			boneTransforms[i] = FindChildByName(ThisRenderer.bones[i].name, transform);
		}
		NewRenderer.bones = boneTransforms;
		NewRenderer.sharedMesh = ThisRenderer.sharedMesh;
		NewRenderer.sharedMaterials = ThisRenderer.sharedMaterials;
		
		NewRenderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
		NewRenderer.receiveShadows = false;
		NewRenderer.reflectionProbeUsage = UnityEngine.Rendering.ReflectionProbeUsage.Simple;
		NewRenderer.useLightProbes = false;
		NewRenderer.quality = SkinQuality.Bone1;
		NewRenderer.updateWhenOffscreen = UpdOff;
		BootsInst.layer = 8;
	}
	
	/// <summary>
	/// Depth-first search that tests each node before its children, in child order, and returns the
	/// first transform whose name matches exactly; duplicate names resolve to the one met first.
	/// </summary>
	private Transform FindChildByName(string ThisName, Transform ThisGObj)
	{
		// Starting the search at this transform means the root itself can match.
		if (ThisGObj.name == ThisName)
			return ThisGObj.transform;
		Transform Child;
		// Iterating a Transform yields its direct children.
		foreach (Transform childTransform in ThisGObj)
		{
			Child = FindChildByName(ThisName, childTransform);
			if (Child != null)
				return Child;
		}
		// Reached only when neither this node nor any descendant matches.
		return null;
	}
}
