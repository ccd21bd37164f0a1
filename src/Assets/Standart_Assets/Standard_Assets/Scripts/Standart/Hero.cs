/*
 * Controls one humanoid character: the main hero (when gameObject equals vars.mainhero) or another
 * character that steers toward the main hero and attacks it. Most behaviour runs from numbered
 * timer callbacks that initTimers configures. Each callback disables its timer, does its work and
 * usually re-enables it, so a callback that returns early without re-enabling ends its own loop.
 * ontimer6 picks a target point into move_x/move_z, ontimer5 turns it into speed and rotate values
 * through movexz, and setParamHeroToAnimator eases those into Animator parameters. Animator layer
 * weights are faded by coroutines started by name: layer 3 for sword attacks, 5 for hit reactions,
 * 6 for blocking, and the weapon id layers.
 */
using UnityEngine;
using System.Collections;

public class Hero : myMonoBehaviour
{
	public GameObject atackplace;
	public float half;
    /// <summary>
    /// Index into the main hero's enemyplaces. -1 means no slot is chosen yet, and ontimer6 then
    /// draws a random one.
    /// </summary>
    public int enemy_pos;
    /// <summary>
    /// Only limits the hit distance accepted in updateEnemy. Ray directions are normalized, so it
    /// does not change how far the rays travel.
    /// </summary>
    public int alarmRadius= 2;
    public GameObject[] enemyplaces;
	/// <summary>
	/// Target point on the XZ plane, written by ontimer6 and read by movexz and ontimer7. A target
	/// of (0,0) makes movexz do nothing.
	/// </summary>
	public float move_x;
	public float move_z;
	public heroCtrl hero;
	public Animator hero_anim;
	public Transform hero_trans;
	public Rigidbody hero_body;
	/// <summary>
	/// Start sets this to this object's own Hero component. oneAtack reads curweapon_go through it.
	/// </summary>
	public Hero heroscript;
	private Animator pulemet_anim;
	public GoogleAnalyticsV3 googleAnalytics;
	public AudioClip[] Clips;
	private AudioSource src;
    /// <summary>
    /// Nearest other Hero found by updateEnemy. It is cleared whenever the main hero moves.
    /// </summary>
    public GameObject curenemy;
    public float getradius;
    public Transform LefthandWeaponTarget;
	public Transform RighthandWeaponTarget;
	public Transform WeaponIKnull;
	public GameObject unreal_gun;
	public GameObject curweapon_go;
	public Transform curweapon_trans;
	public GameObject decal;
	/// <summary>
	/// Guards oneAtack against starting a second attack while one is being set up.
	/// </summary>
	private bool atackwork=false;
	/// <summary>
	/// Sword combo index sent to the Animator as "atacknum". Starting from 0, it runs 1, 2, 5, 6,
	/// then back to 1.
	/// </summary>
	public int repeatatack;
	public int atackID;
	public bool selectweaponwork=false;
    /// <summary>
    /// Rotation captured when a sword attack starts. LateUpdate pulls the hero back toward it while
    /// back_to_qt is set.
    /// </summary>
    public Quaternion qt;
    public bool back_to_qt;
    public GameObject rotatehint;
    public GameObject energy;
    public GameObject enenmy_null;
    /// <summary>
    /// oldsquare starts at (-1,-1), so the first ontimer14 tick always raises the leave and enter
    /// events.
    /// </summary>
    public Vector2 cursquare;
    public Vector2 oldsquare;
    public UnityEngine.NavMeshAgent hero_agent;
    public AudioSource hero_source;
    public AudioClip[] clips;
    public delegate void onEnterSquareMethod(Vector2 sq);
    public delegate void onLeaveSquareMethod(Vector2 sq);
    public event onEnterSquareMethod onEnterSquare;
    public event onLeaveSquareMethod onLeaveSquare;
    public bool dead;
    public Material face_mat;
    public bool block;
    public bool armorcreated;
    public bool MagicShield;
    private GameObject repareeffect;
    public int MagicShieldEnergy = 3;
    /// <summary>
    /// Blends the right hand toward a point 1.1 units above the target: the main hero aims at
    /// curenemy, and others aim at the main hero. Weight = layer 3 weight × closeness / 4. For
    /// example, a hand 0.8 units away gives 1 - 0.8/1.6 = 0.5, and with layer 3 at 1 the weight is
    /// 0.125. At 1.6 units or more the weight is 0. The rotation weight is 0, so only position is
    /// blended.
    /// </summary>
    void OnAnimatorIK()
    {
        if (gameObject == vars.mainhero)
        {
            if (curenemy != null)
            {
                Vector3 pos = curenemy.transform.position + Vector3.up * 1.1f; 
                float distance = Vector3.Distance(hero_anim.GetBoneTransform(HumanBodyBones.RightHand).position, pos);
                float maxdist = 1.6f;
                distance = Mathf.Clamp(distance, 0, maxdist);
                distance= distance / maxdist;
                distance = 1 - distance;
                float weight = hero_anim.GetLayerWeight(3)* distance;
                weight /= 4;
                hero_anim.SetIKPositionWeight(AvatarIKGoal.RightHand, weight);
                hero_anim.SetIKRotationWeight(AvatarIKGoal.RightHand, 0);
                hero_anim.SetIKPosition(AvatarIKGoal.RightHand, pos);
                hero_anim.SetIKRotation(AvatarIKGoal.RightHand, vars.mainhero_script.hero_trans.rotation);
            }
        }
        else
        {
            Vector3 pos = vars.mainhero_script.hero_trans.position + Vector3.up * 1.1f;
            float distance = Vector3.Distance(hero_anim.GetBoneTransform(HumanBodyBones.RightHand).position, pos);
            float maxdist = 1.6f;
            distance = Mathf.Clamp(distance, 0, maxdist);
            distance = distance / maxdist;
            distance = 1 - distance;
            float weight = hero_anim.GetLayerWeight(3) * distance;
            weight /= 4;
            hero_anim.SetIKPositionWeight(AvatarIKGoal.RightHand, weight);
            hero_anim.SetIKRotationWeight(AvatarIKGoal.RightHand, 0);
            hero_anim.SetIKPosition(AvatarIKGoal.RightHand, pos);
            hero_anim.SetIKRotation(AvatarIKGoal.RightHand, vars.mainhero_script.hero_trans.rotation);
        }
    }
    IEnumerator cor_blockenable()
    {
        // Raises block layer 6 by 5 per second, so a full fade from 0 takes about 0.2 s.
        float weight = hero_anim.GetLayerWeight(6);
        while (weight < 1f)
        {
            weight += 5 * Time.deltaTime;
            if (weight > 1) weight = 1f;
            hero_anim.SetLayerWeight(6, weight);
            yield return null;
        }
    }
    IEnumerator cor_blockdisable()
    {
        // Mirror of cor_blockenable: lowers layer 6 to 0 at the same rate.
        float weight = hero_anim.GetLayerWeight(6);
        while (weight > 0f)
        {
            weight -= 5 * Time.deltaTime;
            if (weight < 0) weight = 0;
            hero_anim.SetLayerWeight(6, weight);
            yield return null;
        }
    }
    
    /// <summary>
    /// Stops the opposite fade before starting the new one, otherwise both coroutines would write
    /// layer 6 each frame. The effect object only exists for the object named "hero".
    /// </summary>
    public void setblock(bool enable)
    {
        block = enable;
        if (enable)
        {
            if (repareeffect != null) repareeffect.SetActive(true);
            StopCoroutine("cor_blockdisable");
            StartCoroutine("cor_blockenable");
        }
        else
        {
            if (repareeffect != null) repareeffect.SetActive(false);
            StopCoroutine("cor_blockenable");
            StartCoroutine("cor_blockdisable");
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        // While timer 10 runs, further contacts are ignored.
        if (gettimer(10).enabled_) return;
        GameObject enemy = other.gameObject;
        // Only contact between two characters that are not the main hero sets manevr1. movexz
        // consumes it to make ontimer6 pick a new enemyplaces slot. Timer 10 then runs for 2000
        // ms, and ontimer6 reads it too.
        if ((gameObject!=vars.mainhero)&&(enemy!= vars.mainhero))
        { 
        hero.manevr1 = true;
			gettimer (10).enabled_ = false;
			gettimer (10).interval = 2000;
			gettimer (10).enabled_ = true;
        }
    }
    public void resetatacknum()
	{
        hero_anim.SetInteger("atacknum", 0);
    }
	public void releaseatack()
	{
			// Fades the sword layer 3 out; cor_StartSwordAtack fades it in.
			StartCoroutine ("cor_releaseSwordAtack");
	}
	public void ontimer10()
	{
			gettimer (10).enabled_ = false;
	}

	/// <summary>
	/// Snaps the character onto a "platform": the ray starts 1 unit above the feet, hits only layer
	/// 0 and reaches 20 units. The snap needs a hit within 10.
	/// </summary>
	public void tognd()
	{
		int layerMask = 1;
		RaycastHit hit;
			Vector3 orig= new Vector3(hero_trans.position.x,hero_trans.position.y+1, hero_trans.position.z);
			Ray ray = new Ray(orig, Vector3.down);
		if (Physics.Raycast(ray, out hit, 20, layerMask))
        {
           string str= hit.collider.gameObject.name;


		if ((str == "platform")&&(hit.distance<10))
            {
            // Y is unfrozen before the position is set to 0.5, then frozen again along with
            // rotation.
            hero_body.constraints = RigidbodyConstraints.FreezeRotation;
            hero_trans.position = new Vector3(hero_trans.position.x,0.5f, hero_trans.position.z);
            hero_body.constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotation;
            }
            }
	}
	public void ontimer12()
	{
			gettimer (12).enabled_ = false;
        // Repeats about every 5 s, so a character that drifted off height is re-grounded.
        tognd();
			gettimer (12).enabled_ = true;
    }
	public void ontimer14()
	{
		gettimer (14).enabled_ = false;
       // Only the main hero tracks squares. Others return without re-enabling, so their timer 14
       // loop ends after one tick.
       if (gameObject != vars.mainhero)
        {
            return;
        }
        cursquare = getmysquare();
        if (cursquare != oldsquare)
        {
            // Listeners get the leave event for the old square before the enter event for the new
            // one.
            if (onLeaveSquare != null) onLeaveSquare(oldsquare);
            if (onEnterSquare != null) onEnterSquare(cursquare);
        }
        oldsquare = cursquare;
        gettimer(14).enabled_ = true;
    }
    public void ontimer15()
    {
        // One-shot, 3000 ms after initTimers. movexz keeps the NavMeshAgent unused until this
        // timer has gone off.
        gettimer(15).enabled_ = false;
        if (gameObject == vars.mainhero)
        {
            return;
        }
        SwitchColliders sc_script = gameObject.GetComponent<SwitchColliders>();
        sc_script.setactiveColliders(true);
    }
    public void ontimer16()
	{
			gettimer (16).enabled_ = false;
        // Every 400 ms: a slow character (speed under 0.5) raises its weapon. A moving main hero
        // lowers it. A moving non-main character lowers it only when more than 4 units from the
        // main hero; comparing sqrMagnitude with 16 avoids a square root.
        if (hero.speed < 0.5f)
        {
            weaponUp(true);
        }
        else
        {
            if (gameObject != vars.mainhero)
            {
               Vector3 v= (vars.mainhero_script.hero_trans.position - hero_trans.position);
                if (v.sqrMagnitude > 4 * 4)
                {
                    weaponUp(false);
                }
                   
            }
            else
            {
                weaponUp(false);
            }
        }

        gettimer (16).enabled_ = true;
    }
    public void ontimer17()
    {
        gettimer(17).enabled_ = false;
        // Start disables the Animator, and this one-shot turns it back on 100 ms later.
        hero_anim.enabled = true;
    }
    public void ontimer18()
    {
        // Armed by disableBlockDelay; it ends the block once.
        gettimer(18).enabled_ = false;
        setblock(false);
    }
    public void ontimer19()
    {
        gettimer(19).enabled_ = false;
        // One-shot for the object named "hero", 20 ms after Start; it resets facing to identity.
        hero_trans.rotation = Quaternion.identity;
    }
    public void ontimer4()
	{
			// Retry hook for oneAtack. initTimers leaves it off, and oneAtack arms it with 1 or
			// 100 ms when it cannot attack yet.
			gettimer (4).enabled_ = false;
        if (gameObject == vars.mainhero)
        {
            oneAtack();
        }
    }
    public void ontimer5()
	{
		gettimer (5).enabled_ = false;
        // Only non-main characters steer through movexz. The main hero's timer 5 stops after its
        // first tick.
        if (gameObject == vars.mainhero)
        {
            return;
        }
        movexz();
        gettimer (5).enabled_ = true;
    }
    
    
    
    /// <summary>
    /// Chooses the next move target. A non-main character aims at the main hero's position. The
    /// main hero aims at curenemy when it is within 2 units, at its own position when it is
    /// farther, and at (0,0) when there is none.
    /// </summary>
    public  void ontimer6()
	{
			gettimer (6).enabled_ = false;
		Vector2 target = Vector2.zero;
        Vector2 me= new Vector2(hero_trans.position.x, hero_trans.position.z);
            if (gameObject == vars.mainhero)  //закрепление за врагом
            {
            if (curenemy != null)
                {
                Vector2 enemypos = new Vector2(curenemy.transform.position.x, curenemy.transform.position.z);
                float enemydist = Vector2.Distance(me, enemypos);
                if (enemydist < 2)
                {
                    target = enemypos;
                }
                else target = me;
            }
        }
            else
            {
                target = new Vector2(vars.mainhero_script.hero_trans.position.x, vars.mainhero_script.hero_trans.position.z);
            }
        float dist = Vector2.Distance(me, target);

        // Random.Range with ints excludes the upper bound, so the index is always within
        // enemyplaces.
        if (enemy_pos == -1) enemy_pos = Random.Range(0, vars.mainhero_script.enemyplaces.Length);


        // When farther than 4.5 units, the character heads for its assigned slot around the main
        // hero. Once closer, the slot is dropped, so the next call draws a fresh one.
        if ((dist > 4.5f)&&(enemy_pos>=0))
            {
                target = new Vector2(vars.mainhero_script.enemyplaces[enemy_pos].transform.position.x, vars.mainhero_script.enemyplaces[enemy_pos].transform.position.z);
            }
        else enemy_pos = -1;


        Vector2 dest;
        // Moves 90% of the way to the target, or 80% while timer 10 runs and the character is
        // within 4 units. For example, me (0,0) and target (10,0) give dest (9,0).
        if (gettimer(10).enabled_ && dist < 4)
            {
            dest = Vector2.Lerp(me, target, 0.8f);
        }
            else
            {
            dest = Vector2.Lerp(me, target, 0.9f );
        }

    move_x=dest.x;
        move_z=dest.y;
        gettimer (6).enabled_ = true;
    }
    /// <summary>
    /// Attack check for non-main characters about every 70–99 ms. Dead characters return without
    /// re-enabling, which ends the loop.
    /// </summary>
    public void ontimer7()
{
    gettimer(7).enabled_ = false;
    if (gameObject == vars.mainhero)
    {
        return;
    }
    if (dead) return;
        // While blocking, the loop keeps running but skips movement and attacks.
        if (block)
        {
            gettimer(7).enabled_ = true;
            return;
        }
            Vector2 me = new Vector2(hero_trans.position.x, hero_trans.position.z);
            Vector2 target = new Vector2(move_x, move_z);
            float dist = Vector2.Distance(me, target);
        Vector3 hand_position = vars.mainhero_script.hero_trans.position + Vector3.up * 1.1f;
        float distance = Vector3.Distance(hero_anim.GetBoneTransform(HumanBodyBones.RightHand).position, hand_position);
        // Within 0.3 of the target, speed decays by 30% per tick and is pushed to the Animator.
        if (dist < 0.3f)
        {
            hero.speed = hero.speed * 0.7f;
            setParamHeroToAnimator();
        }

        bool cond3 = distance < 1.2f;
        bool cond2 = dist < 1.6f;
        bool cond4 = dist > 0.1f;
        bool cond1 = Mathf.Abs( hero.rotate) < 0.5f;

        // Attacks only when nearly facing ahead (|rotate| < 0.5), between 0.1 and 1.6 units from
        // the target point, and with the right hand within 1.2 of the main hero's chest point.
        if (cond1 && cond2 && cond4 && cond3 && gameObject != vars.mainhero)
        {
            // Mask 1 << 9 hits only layer 9. A hit must be an object named "atackplace" closer
            // than 1.4.
            int layerMask = 1 << 9;
            RaycastHit hit;
            Ray ray = new Ray(new Vector3(hero_trans.position.x, hero_trans.position.y + 1, hero_trans.position.z), hero_trans.forward);
            if (Physics.Raycast(ray, out hit, 100, layerMask))
            {
                string str = hit.collider.gameObject.name;
                if ((str== "atackplace")&&(hit.distance<1.4f))
                {
                    weaponUp(true);
                    oneAtack();
                }
            }
        }
        gettimer(7).enabled_ = true;
    }
    public void ontimer8()
	{
			gettimer (8).enabled_ = false;
	}

	/// <summary>
	/// Schedules setblock(false) after ms milliseconds through timer 18.
	/// </summary>
	public void disableBlockDelay(int ms)
    {
        gettimer(18).interval = ms;
        gettimer(18).enabled_=true;
    }
    public void updateEnemy()
    {
        // Timer 8 acts as a 100 ms cooldown, so repeated calls within that window do nothing.
        // ontimer8 only switches it off.
        if (gettimer(8).enabled_)
        {
            return;
        }
        gettimer(8).interval = 100;
        gettimer(8).enabled_ = true;
        bool enemyfinded = false;
        // Nine ray angles fanning out from 90 degrees, alternating to each side: 115, 75, 130, 60
        // and so on.
        int[] deg = { 90, 90+25, 90-15,90+40,90-30,90+55,90-45,90+70,90-60 };
        int i = 0;
        RaycastHit hit;
        Hero hh = null;
        while (i < deg.Length)
        {
                Ray ray = new Ray();
                // Rays start 1 unit up and 0.7 ahead of the character. Directions come from the
                // angles alone (cos, 0, sin), so 90 degrees is world +Z.
                ray.origin = new Vector3(hero_trans.position.x, hero_trans.position.y + 1, hero_trans.position.z);
                ray.origin = ray.origin + hero_trans.forward * 0.7f;
                ray.direction = new Vector3(alarmRadius* Mathf.Cos(deg[i] * Mathf.PI / 180), 0, alarmRadius* Mathf.Sin(deg[i] * Mathf.PI / 180));
                i++;
                if (Physics.Raycast(ray, out hit, 100))
                {
                     hh = hit.collider.gameObject.GetComponentInParent<Hero>();
                    // The first hit that belongs to another Hero within alarmRadius wins. If no
                    // ray qualifies, curenemy becomes null.
                    if ((hh!=null)&&(hit.distance < alarmRadius) && (hh.gameObject != gameObject))
                    {
                        enemyfinded = true;
                        break;
                    }

                }


        }
        if (enemyfinded)
        {
            curenemy = hh.gameObject;
        }
        else
        {
            curenemy = null;
        }
    }
    public void ontimer2()
	{
        gettimer(2).enabled_ = false;
        if (gameObject != vars.mainhero)
        {
            return;
        }
        // A moving main hero drops its target instead of scanning; a standing one scans.
        if (Mathf.Abs(hero.speed) > 0.1f)
        {
            curenemy = null;
            gettimer(2).enabled_ = true;
            return;
        }
        updateEnemy();
        gettimer(2).enabled_ = true;
    }
	/// <summary>
	/// Switches the weapon pose layers. It waits until vars.loaded, lowers the previous weapon
	/// layer, then raises the new one, at 3 per second each. selectweaponwork stays true for the
	/// whole run, and oneAtack defers while it is set.
	/// </summary>
	IEnumerator cor_selectweapon()
	{
        selectweaponwork = true;
		while (!vars.loaded) 
		{
				yield return new WaitForSeconds(0.2f);
		}

        float w= 0;
        float down = 0;
        // When lowering, the old layer fades to 0.05 for weapon 1. For weapon 2, the limit of 1.0
        // means its layer is not lowered at all.
        if (hero.WeaponPrepare==-1)
        {
            if (hero.curweapon==1)
            {
                down = 0.05f;
            }
            if (hero.curweapon == 2)
            {
                down = 1.0f;
            }
        }
			int id = hero.oldWeaponPrepare;
			if (id>0) {
        if (hero.WeaponPrepare!=hero.oldWeaponPrepare)
                {
				w = hero_anim.GetLayerWeight (id);
				while (w > down) {
						w -= 3 * Time.deltaTime;
						if (w < 0)
								w = 0;
						hero_anim.SetLayerWeight (id, w);
						yield return null;
				}
                }
			}
			id = hero.WeaponPrepare;
			if (id>0)
			{
				w = hero_anim.GetLayerWeight(id);
            if (w < 1)
            {
                // Resets the combo before a fresh raise, so the first attack after drawing starts
                // the sequence from the beginning.
                hero_anim.SetInteger("atacknum", 0);
            }
            
            while (w<1)
				{
				w += 3 * Time.deltaTime;
				if (w>1) w = 1;
				hero_anim.SetLayerWeight(id, w);
				yield return null;
				}

			}
        hero.oldWeaponPrepare = hero.WeaponPrepare;
        // Shows only the fire button of the current weapon (index curweapon - 1) and points the
        // fire joystick centre at it.
        for (int i=0;i<vars.ui.firebut_center.Length;i++)
        {
            if (i!=hero.curweapon-1)
            {
                vars.ui.firebut_center[i].SetActive(false);
            }
            else vars.ui.firebut_center[i].SetActive(true);
        }

        vars.ui.firejoy_center = vars.ui.center_weapons[hero.curweapon - 1];
        selectweaponwork = false;
    }
	
    public void react_left()
    {
        // The reaction clip on layer 5 restarts only after the previous one has finished
        // (normalizedTime >= 1). Speed is nudged 10% toward 1 and rotate 10% toward +1.
        AnimatorStateInfo state = hero_anim.GetCurrentAnimatorStateInfo(5);
        if (state.normalizedTime>=1)
        {
            hero_anim.PlayInFixedTime("react_left", 5);
        }
        float mx = hero_anim.GetFloat("speed");
        float mz = hero_anim.GetFloat("rotate");
        mx= Mathf.Lerp(mx, 1, 0.1f);
        mz = Mathf.Lerp(mz, 1, 0.1f);
        hero_anim.SetFloat("speed", mx);
        hero_anim.SetFloat("rotate", mz);
        StartCoroutine("cor_reaction");
    }
    public void react_right()
    {
        // Same as react_left, but rotate is nudged toward -1.
        AnimatorStateInfo state = hero_anim.GetCurrentAnimatorStateInfo(5);
        if (state.normalizedTime >= 1)
        {
            hero_anim.PlayInFixedTime("react_right", 5);
        }
        float mx = hero_anim.GetFloat("speed");
        float mz = hero_anim.GetFloat("rotate");
        mx = Mathf.Lerp(mx, 1, 0.1f);
        mz = Mathf.Lerp(mz, -1, 0.1f);
        hero_anim.SetFloat("speed", mx);
        hero_anim.SetFloat("rotate", mz);
        StartCoroutine("cor_reaction");
    }
    /// <summary>
    /// Only weapons 1 and 2 map to a prepare id; other curweapon values leave WeaponPrepare
    /// unchanged when raising. The coroutine restarts only on a real change.
    /// </summary>
    public void weaponUp(bool enable)
	{
        if (enable)
        {
            if (hero.curweapon == 1)
            {
                hero.WeaponPrepare = 1;
            }
            if (hero.curweapon == 2)
            {
                hero.WeaponPrepare = 2;
            }
        }
        else
        {
            hero.WeaponPrepare = -1;
        }
        if (hero.WeaponPrepare!=hero.oldWeaponPrepare)
        {
            StopCoroutine("cor_selectweapon");
            StartCoroutine("cor_selectweapon");
        }
    }
    IEnumerator cor_reaction()
    {
        // Raises layer 5 by 0.01 per frame to 0.4 (about 40 frames from 0), holds it for 2 s, then
        // lowers it per frame. The final set to 0 clears any small negative remainder.
        float max = 0.4f;
            float w = hero_anim.GetLayerWeight(5);
            while (w < max)
            {
                    w += 0.01f;
                    hero_anim.SetLayerWeight(5, w);
                    yield return null;
            }
        yield return new WaitForSeconds(2.0f);
        while (w > 0)
        {
            w -= 0.01f;
            hero_anim.SetLayerWeight(5, w);
            yield return null;
        }
        hero_anim.SetLayerWeight(5, 0);
    }
    /// <summary>
    /// Stops any fade-in first, then lowers layer 3 at 3 per second, so a full fade takes about
    /// 0.33 s.
    /// </summary>
    IEnumerator cor_releaseSwordAtack()
	{
        StopCoroutine("cor_StartSwordAtack");
        float w = hero_anim.GetLayerWeight(3);
        while (w > 0)
        {
            w -= 3 * Time.deltaTime;
            if (w < 0) w = 0;
            hero_anim.SetLayerWeight(3, w);
            yield return null;
        }
        hero_anim.SetLayerWeight(3, 0);
    }
    IEnumerator cor_StartSwordAtack()
    {
        StopCoroutine("cor_releaseSwordAtack");
        // Records the facing at attack start for LateUpdate to hold against.
        qt = hero_trans.rotation;
        back_to_qt = true;
        float w = hero_anim.GetLayerWeight(3);
        while (w < 1)
        {
            w += 3 * Time.deltaTime;
            if (w > 1) w = 1;
            hero_anim.SetLayerWeight(3, w);
            yield return null;
        }
        hero_anim.SetLayerWeight(3, 1);
    }
    public void oneAtack()
    {
        if (dead) return;
        // While the weapon is still switching, it retries after 1 ms through timer 4.
        if (selectweaponwork)
        {
            gettimer(4).enabled_ = false;
            gettimer(4).interval = 1;
            gettimer(4).enabled_ = true;
            return;
        }
        if (hero.WeaponPrepare==-1) return;
        // If the previous attack is still being set up, it retries in 100 ms.
        if (atackwork)
        {
            gettimer(4).enabled_ = false;
            gettimer(4).interval = 100;
            gettimer(4).enabled_ = true;
            return;
        }

        
        atackwork = true;
        if (hero.curweapon == 1)
        {
            AnimatorStateInfo state = hero_anim.GetCurrentAnimatorStateInfo(3);
            
            // A sword swing starts only from the "noatack" state with layer 3 fully faded out;
            // otherwise it retries in 100 ms.
            if (!state.IsName("noatack"))
            {
                gettimer(4).enabled_ = false;
                gettimer(4).interval = 100;
                gettimer(4).enabled_ = true;
                atackwork = false;
                return;
            }
            float w = hero_anim.GetLayerWeight(3);
            if (w > 0)
            {
                gettimer(4).enabled_ = false;
                gettimer(4).interval = 100;
                gettimer(4).enabled_ = true;
                atackwork = false;
                return;
            }
            hero_source.volume = 0.03f;
            hero_source.clip = clips[0];
            if (!hero_source.isPlaying) hero_source.Play();


            atackID++;
            // Trace from 0: 1, 2, 3 becomes 5, then 6, then back to 1. States 3 and 4 are never
            // sent.
            if (repeatatack < 6)
            {
                repeatatack++;
            }
            else
            {
                repeatatack = 1;
            }
            repeatatack = Mathf.Clamp(repeatatack, 1, 6);
            if (repeatatack == 3) repeatatack = 5;
            
            setParamHeroToAnimator();
            hero_anim.SetInteger("atacknum", repeatatack);
            StartCoroutine("cor_StartSwordAtack");
        }
        if (hero.curweapon == 2)
        {
            // The weapon's Fire animation is switched on only once, on the first shot, via
            // hero.fire.
            if (!hero.fire)
            {
                hero.fire = true;
                pulemet_anim = heroscript.curweapon_go.GetComponent<Animator>();
                pulemet_anim.SetBool("Fire", true);
            }
            Vector3 point = curweapon_trans.position+curweapon_trans.forward*0.7f;
            RaycastHit hit;
            Ray ray = new Ray(point, curweapon_trans.forward);
            if (Physics.Raycast(ray, out hit, 100000f))
            {
                Quaternion hitRot = Quaternion.FromToRotation(Vector3.up, hit.normal);
              // The decal sits 0.001 off the surface along the normal, so it does not overlap the
              // surface. It is parented to the hit collider so it moves with it.
              GameObject hitDecal = Instantiate(decal, hit.point + hit.normal * 0.001f, hitRot) as GameObject;
                hitDecal.transform.parent = hit.collider.transform;
                if (hit.rigidbody)
                {
                    // A struck rigidbody is pushed along the shot direction with a force of 800 at
                    // the hit point.
                    hit.rigidbody.AddForceAtPosition(ray.direction * 800f, hit.point);
                }
            }
           
        }
   
        atackwork = false;
    }

    /// <summary>
    /// Eases the speed, rotate and headrotate Animator parameters toward the hero values. Moving
    /// with gentle turns (|rotate| &lt; 0.6) uses fast rates and direct sets. Sharp turns and
    /// standing still use slower rates and also let the Animator damp over 0.1 s.
    /// </summary>
    public void setParamHeroToAnimator()
    {
        float mhx = hero_anim.GetFloat("speed");
        float mhz= hero_anim.GetFloat("rotate");
        float mhy= hero_anim.GetFloat("headrotate");
        if ((hero.speed != 0) || (hero.rotate != 0))
        {
            if ((Mathf.Abs(hero.rotate) < 0.6f))
            {
					mhx = Mathf.Lerp(mhx, hero.speed, 5*Time.deltaTime);
					mhz = Mathf.Lerp(mhz, hero.rotate, 40*Time.deltaTime);
					mhy = Mathf.Lerp(mhy, hero.headrotate, 130*Time.deltaTime);
					hero_anim.SetFloat("speed", mhx);
					hero_anim.SetFloat("rotate", mhz);
					hero_anim.SetFloat("headrotate", mhy);
			
            }
            else
            {
                mhx = Mathf.Lerp(mhx, hero.speed, 5 * Time.deltaTime);
                mhz = Mathf.Lerp(mhz, hero.rotate, 10 * Time.deltaTime);
                mhy = Mathf.Lerp(mhy, hero.headrotate, 10 * Time.deltaTime);
                hero_anim.SetFloat("speed", mhx, 0.1f, Time.deltaTime);
                hero_anim.SetFloat("rotate", mhz, 0.1f, Time.deltaTime);
                hero_anim.SetFloat("headrotate", mhy, 0.1f, Time.deltaTime);

            }
        }
        else
        {
            mhx = Mathf.Lerp(mhx, hero.speed, 5 * Time.deltaTime);
            mhz = Mathf.Lerp(mhz, hero.rotate, 10 * Time.deltaTime);
            mhy = Mathf.Lerp(mhy, hero.headrotate, 10 * Time.deltaTime);
            hero_anim.SetFloat("speed", mhx, 0.1f, Time.deltaTime);
            hero_anim.SetFloat("rotate", mhz, 0.1f, Time.deltaTime);
            hero_anim.SetFloat("headrotate", mhy, 0.1f, Time.deltaTime);
        }

        // Only weapon 2 drives the aiming parameters wLeft and wUp.
        if (hero.curweapon==2)
        {
            float mwx = hero_anim.GetFloat("wLeft");
            float mwy = hero_anim.GetFloat("wUp");
            mwx = Mathf.Lerp(mwx, hero.wLeft, 10 * Time.deltaTime);
            mwy = Mathf.Lerp(mwy, hero.wUp, 10 * Time.deltaTime);
            hero_anim.SetFloat("wLeft", mwx);
            hero_anim.SetFloat("wUp", mwy);
        }
        float rotate = hero.rotate;
        // Quaternion.EulerAngles takes radians, so rotate 0.5 means about 28.6 degrees. Each call
        // then turns 6% of that, about 1.7 degrees.
        Quaternion q = hero_trans.rotation * Quaternion.EulerAngles(0, rotate, 0);
        hero_trans.rotation = Quaternion.Lerp(hero_trans.rotation, q, 0.06f);
    }
   
	public void soundImpact()
	{
			// Plays Clips[0] once and does not interrupt a clip already playing.
			if (!src.isPlaying) {
					src.clip = Clips [0];
					src.loop = false;
					src.Play ();
			}
	}

    
    /// <summary>
    /// Builds 50 characters, one per frame, from random part indices. Integer Random.Range excludes
    /// the upper bound, so helm is 1–22. Afterwards it sets vars.loaded, which unblocks movexz and
    /// weapon switching, and hides the loading screen.
    /// </summary>
    IEnumerator cor_createheroes()
    {
        Stock st = GameObject.Find("Stock").GetComponent<Stock>();
        int i = 0;
        while (i < 50)
        {
            int Helm = Random.Range(1, 23);
            int Chest = Random.Range(1, 18);
            int Should = Random.Range(1, 17);
            int Gloves = Random.Range(1, 16);
            int Pants = Random.Range(1, 4);
            int Belt = Random.Range(1, 17);
            int Boots = Random.Range(1, 13);
            st.createHero(Helm, Chest, Should, Gloves, Pants, Belt, Boots);
            yield return null;
            i++;

        }
        vars.loaded = true;
        GameObject myobject = GameObject.Find("loadingscreen");
        if (myobject != null)
        {
            myobject.SetActive(false);
        }
    }

	public void initTimers()
	{
		// Each interval gets 0–29 ms of random extra, so characters spawned together do not tick
		// in the same frame. Timers 15 and 17 are one-shots, and timer 4 is left off.
		gettimer (2).interval = 300 +Random.Range(0,30);
		gettimer (2).enabled_ = true;
			gettimer (4).interval = 100+Random.Range(0,30);
			gettimer (4).enabled_ = false;

        gettimer(5).interval = 200+ Random.Range(0,30);
		gettimer (5).enabled_ = true;

			gettimer (6).interval = 500+Random.Range(0,30);
			gettimer (6).enabled_ = true;
        gettimer(7).interval = 70 + Random.Range(0, 30);
        gettimer(7).enabled_ = true;
        gettimer(12).interval = 5000 + Random.Range(0, 30);
        gettimer(12).enabled_ = true;
        gettimer(14).interval = 2000 + Random.Range(0, 30);
        gettimer(14).enabled_ = true;
        gettimer(15).interval = 3000;
        gettimer(15).enabled_ = true;
        gettimer(16).interval = 400;
		gettimer (16).enabled_ = true;
        gettimer(17).interval = 100;
        gettimer(17).enabled_ = true;


		
	}
    
	void Start()
	{
        // The Animator starts disabled, and ontimer17 enables it 100 ms later.
        hero_anim = gameObject.GetComponent<Animator>();
        hero_anim.enabled = false;
		hero_trans = gameObject.GetComponent <Transform>();
		src = gameObject.GetComponent <AudioSource>();
		hero_body = gameObject.GetComponent <Rigidbody>();
		heroscript = gameObject.GetComponent <Hero>();
        hero_agent = gameObject.GetComponent<UnityEngine.NavMeshAgent>();
        hero_source= gameObject.GetComponent<AudioSource>();

        // -2 never equals a prepare value (1, 2 or -1), so the first weaponUp always starts
        // cor_selectweapon.
        hero.oldWeaponPrepare = -2;
		hero.curweapon = 1;
		hero.fire = false;
		hero.manevr1 = false;
        enemy_pos = -1;
        half = 100;
        // The object named "hero" keeps enenmy_null; every other character destroys it and gets a
        // random face from Face_M_0 to Face_M_8.
        if (gameObject.name != "hero") Destroy(enenmy_null);
		initTimers ();
        oldsquare = new Vector2(-1, -1);
        cursquare = Vector2.zero;
        move_x = 0;
        move_z = 0;
        tognd();
        if (gameObject.name != "hero")
        {
            face_mat.mainTexture = (Texture2D)Resources.Load("Face_M/Face_M_"+System.Convert.ToString(Random.Range(0,9)));
        }
        if (!armorcreated) gameObject.GetComponent<myArmor>().createarmor();

        MagicShield mshield = gameObject.GetComponentInChildren<MagicShield>();
        GameObject mh = null;
        if (mshield != null) mh = mshield.gameObject;
        // A MagicShield child survives only when the MagicShield flag is set.
        if ((mh!=null)&&(!this.MagicShield))
        {
            Destroy(mh);
        }
        // The energyrepare child is kept, hidden, as the block effect for "hero", and destroyed on
        // every other character.
        energyrepare er = gameObject.GetComponentInChildren<energyrepare>();
        if (gameObject.name != "hero")
        {
            if (er!=null)
            {
                Destroy(er.gameObject);
            }
        }
        else
        {
            if (er!=null)
            {
                repareeffect = er.gameObject;
                repareeffect.SetActive(false);
            }
        }
        // Setup for the main character only: it clears the input finger ids, spawns characters if
        // the stock holds fewer than 5, creates the global events object once, and reports
        // HeroLoaded.
        if (gameObject.name == "hero")
        {
            gettimer(19).interval = 20;
            gettimer(19).enabled_ = true;
            vars.rotstart = Quaternion.identity;
            vars.joysticfingerid = -1;
            vars.firejoysticfingerid = -1;
            vars.swipefingerid = -1;
            vars.blockjoysticfingerid=-1;
            vars.swipestart = Vector2.zero;
            Stock st = GameObject.Find("Stock").GetComponent<Stock>();
            if (st.herocnt < 5)
            {
                StartCoroutine("cor_createheroes");
            }
            if (vars.mainEv == null)
            {
                vars.mainEv = new GlobalEvents();
            }
            vars.mainEv.HeroLoaded(gameObject);
        }
    }
    
    /// <summary>
    /// Turns the target point into hero.speed and hero.rotate. It does nothing before loading or
    /// when the target is (0,0).
    /// </summary>
    void movexz()
    {
        if (!vars.loaded)
        {
            return;
        }
        Vector2 pos = new Vector2(hero_trans.position.x, hero_trans.position.z);
        Vector2 tar = new Vector2(move_x, move_z);
        if (tar == Vector2.zero)
        {
            return;
        }
        float dist = Vector2.Distance(pos, tar);
        // A character more than 30 units from its target is removed, and the enemy count is
        // decremented.
        if (dist>30)
        {
            vars.enemycount--;
            Destroy(gameObject);
            return;
        }
        Vector2 way = tar - pos;
		Vector2 dir = way / way.magnitude;
		Vector2 forw = new Vector2(hero_trans.forward.x,hero_trans.forward.z);

		float angle = Vector2.Angle(forw,dir);
		// The Vector2s convert to Vector3 with z = 0, so the sign of res.z tells which side the
		// target is on. A positive value makes the angle negative.
		Vector3 res = Vector3.Cross(forw,dir);
		if (res.z>0)
				angle = -angle;
		
		float vx = 0;
		// Speed tiers by distance: 0 up to 0.8, 0.1 up to 1, 0.7 up to 2, 0.8 up to 5, 0.9 up to
		// 7, then 1. For example, 3 units gives 0.8.
		if (dist>0.8f)
		{
			vx = 0.1f;
		}
		if (dist>1)
		{
			vx = 0.7f;
		}
		if (dist > 2)
		{
			vx = 0.8f;
		}
		if (dist > 5)
		{
			vx = 0.9f;
		}
		if (dist > 7)
		{
			vx = 1f;
		}

        // Non-main characters use the NavMeshAgent once timer 15 has gone off. Within 4 units, or
        // when off the navmesh after a re-ground try, the agent is disabled and root motion moves
        // the body.
        if ((gameObject!=vars.mainhero)&&(!gettimer(15).enabled_))
            {
            hero_agent.enabled = true;
            if (!hero_agent.isOnNavMesh)
            {
                tognd();
            }
            if (hero_agent.isOnNavMesh)
            {
                hero_agent.destination = new Vector3(move_x,0, move_z);
                hero_agent.speed = 3 * vx;
                hero_agent.stoppingDistance = 1;
                hero_anim.applyRootMotion = false;
                if (dist < 4)
                {
                    hero_agent.enabled = false;
                    hero_anim.applyRootMotion = true;
                }
            }
            else
            {
                hero_agent.enabled = false;
                hero_anim.applyRootMotion = true;
            }
        }
		
		hero.speed = vx;
		// An angle of -180 to 180 becomes rotate in -1 to 1. headrotate eases 10% per call toward
		// rotate + 0.5.
		hero.rotate = angle / 180.0f;
        hero.headrotate= Mathf.Lerp(hero.headrotate, angle / 180.0f + 0.5f,0.1f);
        
        if (hero.manevr1)
        {
            hero.manevr1 = false;
            enemy_pos=-1;
        }
        setParamHeroToAnimator();
    }
    void Update()
    {
    }
    void LateUpdate()
    {
        
        // Runs after animation has been applied. While the sword layer is above 0.1, each frame
        // pulls the main hero 10% back toward the facing stored at attack start, but only at
        // normal time scale.
        if ((gameObject == vars.mainhero) && (Time.timeScale == 1) && back_to_qt)
        {
            float w = hero_anim.GetLayerWeight(3);
            if (w > 0.1f)
            {
                
                hero_trans.rotation = Quaternion.Lerp(qt, hero_trans.rotation, 0.9f);
            }
        }
    }

}
