/*
 * Turns touches on an on-screen control layout into hero movement, aiming, attacks, blocking and
 * swipe turning, and also runs the energy bar and context hints. Each frame Update passes the same
 * touch array to the movement joystick, the fire joystick, the block button and the swipe area, in
 * that order. Each control keeps its own tracked finger id in shared vars fields and writes its
 * result into the hero script. Numbered timers recheck the screen aspect (1), refill and draw the
 * energy bar (2), and show or dismiss hints (7 and 8). selectAspect must run before anything else
 * uses the UI fields, because it activates a layout and then getobjects finds every element by
 * name.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// cur_template, aspect_16_9, aspect_16_10, mycan and title are never looked up here, so they must
/// already be assigned when Start runs; the other element references are filled in by getobjects.
/// </summary>
public class UI : myMonoBehaviour
{
    RectTransform joystic;
    RectTransform firebut;
    RectTransform swipewnd;
    RectTransform blockbut;
    RectTransform joy_center;
    /// <summary>
    /// Knob that processFire moves; getobjects points it at the sword entry of center_weapons.
    /// </summary>
    public RectTransform firejoy_center;
    /// <summary>
    /// Two weapon icons; getobjects shows index 0 and hides index 1.
    /// </summary>
    public GameObject[] firebut_center;    
    /// <summary>
    /// The layout currently shown; selectAspect hides it before activating the chosen one.
    /// </summary>
    public GameObject cur_template;
    public GameObject aspect_16_9;
    public GameObject aspect_16_10;    
    public Canvas mycan;
    Animator pulemet_anim;
    public Text title;
    Animator firebut_anim;
    Animator blockbut_anim;
    Animator hint_anim;
    Text hint_text;
    Transform startpoint;
    public CamMotor cammotor_script;
    /// <summary>
    /// Energy bar whose bottom anchor ontimer2 sets to half/100.
    /// </summary>
    RectTransform halfbegun;
    public Image lowenergyfog;    
    /// <summary>
    /// finishrotate does nothing while this component's animator is enabled.
    /// </summary>
    disableAnimator disanim;
    public RectTransform[] center_weapons;

    public void Awake()
    {       

    }

   
    /// <summary>
    /// Polls for aspect changes and rearms itself; selectAspect only rebuilds the layout when the
    /// ratio has actually changed.
    /// </summary>
    public void ontimer1()
    {
        gettimer(1).enabled_ = false;
        selectAspect();
        gettimer(1).interval = 300;
        gettimer(1).enabled_ = true;
    }

    /// <summary>
    /// Each tick refills the hero's half value by 0.4 while blocking or 0.07 otherwise, clamps it
    /// to 0..100 and moves the bar's bottom anchor to match, so half 50 puts the bottom at 0.5.
    /// </summary>
    public void ontimer2()
    {
        gettimer(2).enabled_ = false;
        // While the hero is dead there is no refill and the bar is anchored at zero, but the timer
        // keeps running.
        if (vars.mainhero_script.dead)
        {
            halfbegun.anchorMin = Vector2.zero;
            halfbegun.anchoredPosition = Vector2.zero;
            gettimer(2).enabled_ = true;
            return;
        }

        if (vars.mainhero_script.block)
        {
            vars.mainhero_script.half += 0.4f;
        }
        else
        {
            vars.mainhero_script.half += 0.07f;
        }
        vars.mainhero_script.half = Mathf.Clamp(vars.mainhero_script.half, 0f, 100f);
        float bottom = vars.mainhero_script.half/100f;
        halfbegun.anchorMin = new Vector2(0f, bottom);
        halfbegun.anchoredPosition = Vector2.zero;
        // Below 20 the red overlay's alpha rises as half falls, to at most 0.3: half 10 gives (1 -
        // 10/20) * 0.3 = 0.15, and half 0 gives 0.3.
        float step = 20;
        if (vars.mainhero_script.half <step)
        {
            float al = 1 - vars.mainhero_script.half/step;
            al *= 0.3f;
            lowenergyfog.color = new Color(255,0,0, al);
        }
        gettimer(2).enabled_ = true;
    }


    /// <summary>
    /// Fires after a delay set by showhint, then shows the hint number that showhint stored in
    /// tagint.
    /// </summary>
    public void ontimer7()
    {
        gettimer(7).enabled_ = false;
        showhint(gettimer(7).tagint);
    }

    /// <summary>
    /// Polls whether the current hint should close, and rearms only while a hint is still showing;
    /// hidehint sets curhint to -1, which stops the polling.
    /// </summary>
    public void ontimer8()
    {
        gettimer(8).enabled_ = false;
        autohidehint();
        if (vars.curhint >0)
        {
            gettimer(8).enabled_ = true;
        }
    }

    /// <summary>
    /// Dismissal rules: hint 1 closes once the hero is more than 3 units from StartPoint, and hint
    /// 3 closes when curweapon becomes 2. Hints 2 and 4 have no condition here, so only hidehint
    /// closes them.
    /// </summary>
    public void autohidehint()
    {
        if (vars.curhint < 0) return;

        if (vars.curhint == 1)
        {            
            if ((vars.mainhero_script.hero_trans.position - startpoint.position).magnitude > 3)
            {
                hidehint();
            }
        }
        if (vars.curhint == 2)
        {           
        }
        if (vars.curhint == 3 && vars.mainhero_script.hero.curweapon == 2)
        {
            hidehint();
        }
    }   

    /// <summary>
    /// With a delay, the hint is only scheduled on timer 7 and curhint is left unchanged until the
    /// timer fires. Without a delay, the hint is shown at once and polling starts on timer 8.
    /// </summary>
    public void showhint(int num, int delay = 0)
    {
        if (delay > 0)
        {
            gettimer(7).enabled_ = false;
            gettimer(7).interval = delay;
            gettimer(7).tagint = num;
            gettimer(7).enabled_ = true;
            return;
        }

        vars.curhint = num;
        // A number with no case keeps the previous text, but the show animation still plays and
        // curhint still takes the number.
        switch (num)
        {
            case 1:
                hint_text.text = "Для перемещения используйте джойстик слева";
                break;

            case 2:
                hint_text.text = "Сейчас Вы безоружны, нажимайте на джойстик справа для ударов руками и ногами";
                break;

            case 3:
                hint_text.text = "Чтобы взять пулемет подойдите к нему";
                break;
            case 4:
                hint_text.text = "Для точного прицеливания используйте джойстик справа";
                break;

        }
        hint_anim.PlayInFixedTime("show_contexthint");
        gettimer(8).interval = 300;
        gettimer(8).enabled_ = true;
    }

    /// <summary>
    /// Both timers are stopped so that a scheduled delayed hint cannot appear after the hint is
    /// closed.
    /// </summary>
    public void hidehint()
    {
        vars.curhint = -1;
        gettimer(7).enabled_ = false;
        gettimer(8).enabled_ = false;
        hint_anim.PlayInFixedTime("hide_contexthint");
    }

    /// <summary>
    /// GameObject.Find returns only active objects, so this must run after selectAspect has
    /// activated a layout. If a name is not found, the following GetComponent call throws a
    /// NullReferenceException. Each call rebuilds both weapon arrays, resets the fire knob to the
    /// sword entry and finds the hero again.
    /// </summary>
    void getobjects()
    {
        GameObject g1 = GameObject.Find("joystic");
        joystic = g1.GetComponent<RectTransform>();

        g1 = GameObject.Find("joy_center");
        joy_center = g1.GetComponent<RectTransform>();

        g1 = GameObject.Find("fire");
        firebut = g1.GetComponent<RectTransform>();
        firebut_anim = g1.GetComponent<Animator>();

        center_weapons = new RectTransform[2];

        center_weapons[0] = GameObject.Find("center_wep_sword").GetComponent<RectTransform>();
        center_weapons[1] = GameObject.Find("center_wep_pulemet").GetComponent<RectTransform>();
        firejoy_center = center_weapons[0];



        g1 = GameObject.Find("swipewnd");
        swipewnd = g1.GetComponent<RectTransform>();

        g1 = GameObject.Find("block");
        blockbut = g1.GetComponent<RectTransform>();
        blockbut_anim = g1.GetComponent<Animator>();
        
        g1 = GameObject.Find("begun");
        halfbegun = g1.GetComponent<RectTransform>();

        g1 = GameObject.Find("lowenergyfog");
        lowenergyfog = g1.GetComponent<Image>();
        // The overlay starts with zero alpha, so it is invisible until ontimer2 raises it.
        lowenergyfog.color=new Color(255,0,0,0);
                
        g1 = GameObject.Find("hero");
        vars.mainhero = g1;
        vars.mainhero_script = vars.mainhero.GetComponent<Hero>();        
        
        g1 = GameObject.Find("context");
        hint_anim = g1.GetComponent<Animator>();
        hint_text = g1.GetComponent<Text>();

        g1 = GameObject.Find("StartPoint");
        startpoint = g1.GetComponent<Transform>();

        firebut_center = new GameObject[2];
        firebut_center[0] = GameObject.Find("weapon_sword");
        firebut_center[1] = GameObject.Find("weapon_pulemet");
        firebut_center[0].SetActive(true);
        firebut_center[1].SetActive(false);

        disanim = GameObject.Find("View_Cam").GetComponent<disableAnimator>();
    }

    /// <summary>
    /// For example, 1920x1080 gives 1.778, which is within 0.01 of 16/9 and picks that layout;
    /// 1280x800 gives exactly 1.6 and picks 16:10. Any other ratio, such as 1.333 for 4:3, falls
    /// back to the 16:10 layout.
    /// </summary>
    void selectAspect()
    {
        float aspect = (float)Screen.width / Screen.height;

        if (vars.screenaspect != aspect)
        {
            vars.loaded = false;
            vars.screenaspect = aspect;
            
            bool matched = false;

            // Both templates are hidden first, so only the chosen one stays active even if
            // cur_template is some other object.
            aspect_16_9.SetActive(false);
            aspect_16_10.SetActive(false);

            if (Mathf.Abs(aspect - 16f / 9f) < 0.01f)
            {
                cur_template.SetActive(false);
                aspect_16_9.SetActive(true);
                cur_template = aspect_16_9;
                matched = true;
            }

            if (Mathf.Abs(aspect - 1.6f) < 0.01f)
            {
                cur_template.SetActive(false);
                aspect_16_10.SetActive(true);
                cur_template = aspect_16_10;
                matched = true;
            }

            if (!matched)
            {
                cur_template.SetActive(false);
                aspect_16_10.SetActive(true);
                cur_template = aspect_16_10;
            }
            // Runs only after the new layout is active, so Find can reach its elements.
            getobjects();
        }
    }

    void Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // Must come before the hero setup below, because getobjects, which runs inside it on an
        // aspect change, is what fills vars.mainhero_script.
        selectAspect();
        vars.mainhero_script.hero.WeaponPrepare = -1;
        vars.mainhero_script.hero.oldWeaponPrepare = -2;
       
        vars.mainhero_script.hero.curweapon = 1;
        vars.mainhero_script.hero.fire = false;
        vars.ui = mycan.GetComponent<UI>();
        cammotor_script = GameObject.Find("View_Cam_null").GetComponent<CamMotor>();
        // Starts the energy tick. Timers 1, 7 and 8 are not started here.
        gettimer(2).interval = 100;
        gettimer(2).enabled_ = true;
        title.text = "Проверка";
    }

    /// <summary>
    /// Used when a tracked finger has moved outside its control. The method returns where the knob
    /// should sit, in the control's 0..1 space, on the circle of radius 0.5 around the centre in
    /// the finger's direction. A finger straight to the right gives direction (1,0), which maps to
    /// (1, 0.5). If the finger is no longer among the touches, the result is the centre (0.5, 0.5).
    /// </summary>
    Vector2 getJoysticPosByOutFinger(int id, Touch[] th, RectTransform joystic)
    {
        bool found = false;
        int i = 0;
        for (i = 0; i < th.Length; i++)
        {
            if (th[i].fingerId == id)
            {
                found = true;
                break;
            }
        }
        if (!found) return new Vector2(0.5f, 0.5f);

        float h1 = joystic.anchorMax.x - joystic.anchorMin.x;
        float h2 = joystic.anchorMax.y - joystic.anchorMin.y;

        // The control's centre in pixels comes from its anchors times the screen size, so this
        // assumes the element is sized purely by anchors.
        float x = h1 / 2 + joystic.anchorMin.x;
        x *= Screen.width;
        float y = h2 / 2 + joystic.anchorMin.y;
        y *= Screen.height;
        Vector2 f1 = new Vector2(x, y);   //позиция центра в пикселях

        Vector2 f2 = new Vector2(th[i].position.x, th[i].position.y);

        Vector2 dir = f2 - f1;
        dir = dir / dir.magnitude;  //направление             
        dir = new Vector2((dir.x + 1) * 0.5f, (dir.y + 1) * 0.5f);


        return dir;
    }

    /// <summary>
    /// Ends a swipe turn: restores normal time, drops the swipe finger, refreshes the hero's enemy
    /// and hides the rotate hint.
    /// </summary>
    public void finishrotate()
    {
        if (disanim.anim.enabled) return;
        Time.timeScale = 1;
        vars.swipefingerid = -1;
        if (vars.mainhero_script != null)
        {
            vars.mainhero_script.updateEnemy();
            vars.mainhero_script.rotatehint.SetActive(false);
        }
    }

    void processSwipe(Touch[] th)
    {

        // Holding any joystick or the block button ends a swipe at once, because this runs after
        // the other three controls have updated their finger ids this frame.
        if (vars.firejoysticfingerid != -1 || vars.joysticfingerid != -1 || vars.blockjoysticfingerid != -1)
        {
            finishrotate();
            return;
        }

        bool iscontact = false;
        Vector2 f1, contact = Vector2.zero;

        int i;        

        // The tracked finger is dropped if it ended, was cancelled or is no longer among the
        // touches.
        for (i = 0; i < th.Length; i++)
        {
            if (th[i].fingerId == vars.swipefingerid) break;
        }

        if (i < th.Length)
        {
            if (th[i].fingerId == vars.swipefingerid)
            {
                if (th[i].phase == TouchPhase.Ended || th[i].phase == TouchPhase.Canceled)
                {
                    vars.swipefingerid = -1;
                }
            }
            if (th[i].fingerId != vars.swipefingerid)
            {
                vars.swipefingerid = -1;
            }
        }
        else
        {
            vars.swipefingerid = -1;
        }

        // The first touch inside the swipe area claims it. A new swipe records the contact point
        // and the hero's rotation as its starting point.
        for (i = 0; i < th.Length; i++)
        {
            f1 = new Vector2(th[i].position.x / Screen.width, th[i].position.y / Screen.height);
            if (ISfingerOnElement(swipewnd, f1, out contact, false))
            {
                iscontact = true;

                if (vars.swipefingerid == -1)
                {
                    disanim.disableAnim();
                    vars.swipestart = contact;
                    vars.rotstart = vars.mainhero_script.hero_trans.rotation;
                    vars.mainhero_script.back_to_qt = false;
                    vars.mainhero_script.rotatehint.SetActive(true);
                }
                vars.swipefingerid = th[i].fingerId;
                break;
            }
        }        

        if (iscontact)
        {
            // The horizontal offset from the swipe start times 10 is the yaw passed to
            // EulerAngles, which takes radians, so a drag of 0.1 turns the hero by 1 radian. A
            // Lerp of 0.7 per frame smooths the turn, and time slows to 0.1 while the swipe lasts.
            float len = (contact.x - vars.swipestart.x) * 10;
            Quaternion q1 = vars.rotstart * Quaternion.EulerAngles(0, len, 0);
            vars.mainhero_script.hero_trans.rotation = Quaternion.Lerp(vars.mainhero_script.hero_trans.rotation, q1, 0.7f);
            Time.timeScale = 0.1f;
            cammotor_script.moveCamNull();
        }
        if (!iscontact && vars.swipefingerid != -1)
        {
            finishrotate();
        }
        // With no finger tracked, finishrotate runs every frame; it does nothing while disanim's
        // animator is enabled, so slow motion continues until that animator is off.
        if (vars.swipefingerid == -1)
        {
            finishrotate();
            return;
        }
    }

    void processJoystic(Touch[] th)
    {
        if (Input.touchSupported && !Input.multiTouchEnabled)
        {
        }
        bool iscontact = false;
        Vector2 f1, contact = Vector2.zero;

        int i;

        // The same finger tracking as the swipe: drop the finger id on Ended or Canceled, or when
        // it is missing.
        for (i = 0; i < th.Length; i++)
        {
            if (th[i].fingerId == vars.joysticfingerid) break;
        }

        if (i < th.Length)
        {
            if (th[i].fingerId == vars.joysticfingerid)
            {
                if (th[i].phase == TouchPhase.Ended || th[i].phase == TouchPhase.Canceled)
                {
                    vars.joysticfingerid = -1;
                }
            }
            if (th[i].fingerId != vars.joysticfingerid)
            {
                vars.joysticfingerid = -1;
            }
        }
        else
        {
            vars.joysticfingerid = -1;
        }

        for (i = 0; i < th.Length; i++)
        {
            f1 = new Vector2(th[i].position.x / Screen.width, th[i].position.y / Screen.height);
            if (ISfingerOnElement(joystic, f1, out contact, true))
            {
                iscontact = true;
                vars.joysticfingerid = th[i].fingerId;
                break;
            }
        }
             

        // The knob's size is taken from its anchors; def is the anchorMin that centres a knob of
        // that size.
        float h1 = joy_center.anchorMax.x - joy_center.anchorMin.x;
        float h2 = joy_center.anchorMax.y - joy_center.anchorMin.y;
        Vector2 def = new Vector2(0.5f - h1 / 2, 0.5f - h2 / 2);

        // A touch inside the control eases the knob toward the finger at a rate of 35 * deltaTime
        // and keeps its size.
        if (iscontact)
        {
            f1 = new Vector2(contact.x - h1 / 2, contact.y - h2 / 2);
            joy_center.anchorMin = Vector2.Lerp(joy_center.anchorMin, f1, 35 * Time.deltaTime);
            joy_center.anchorMax = new Vector2(joy_center.anchorMin.x + h1, joy_center.anchorMin.y + h2);
            joy_center.anchoredPosition = Vector2.zero;
        }


        // A tracked finger held outside the control puts the knob straight at the rim, without
        // easing.
        if (!iscontact && vars.joysticfingerid != -1)
        {
            contact = getJoysticPosByOutFinger(vars.joysticfingerid, th, joystic);
            f1 = new Vector2(contact.x - h1 / 2, contact.y - h2 / 2);
            joy_center.anchorMin = f1;
            joy_center.anchorMax = new Vector2(joy_center.anchorMin.x + h1, joy_center.anchorMin.y + h2);
            joy_center.anchoredPosition = Vector2.zero;
        }


        // On release the knob eases back until its squared distance from centre is at most 0.0001,
        // that is 0.01 units, and the hero's speed and turn are set to zero.
        if (vars.joysticfingerid == -1)
        {

            f1 = Vector2.Lerp(joy_center.anchorMin, def, 25 * Time.deltaTime);
            Vector2 vr = joy_center.anchorMin - def;
            if (vr.SqrMagnitude() > 0.0001f)
            {
				joy_center.anchorMin = f1;
				joy_center.anchorMax = new Vector2(joy_center.anchorMin.x + h1, joy_center.anchorMin.y + h2);
				joy_center.anchoredPosition = Vector2.zero;
			}            

            vars.mainhero_script.hero.speed = 0;
            vars.mainhero_script.hero.rotate = 0;
            vars.mainhero_script.setParamHeroToAnimator();
            return;
        }

        // The knob centre's offset from the middle is in roughly -0.5..0.5, so sw = 2 * length is
        // 1 at the rim. The turn value is 0.5 - y: 0 at the top, 0.5 at mid height and 1 at the
        // bottom, made negative when x < 0.05. For example, the right rim (0.5, 0) gives a turn of
        // 0.5 and the left rim gives -0.5.
        f1 = new Vector2(joy_center.anchorMin.x + h1 / 2, joy_center.anchorMin.y + h2 / 2) - new Vector2(0.5f, 0.5f);

        float sw = f1.magnitude;
        sw *= 2;
        float angle = f1.y;
        angle += 0.5f;
        angle = 1 - angle; 
        if (f1.x < 0.05f)
        {
            angle = -angle;
        }

        // Dead zone: below 0.1 deflection the hero does not turn.
        if (sw < 10 * 0.01f)
        {
            angle = 0;
        }

        // In the upper half, a knob within 0.1 of the vertical axis means straight ahead.
        if(f1.y > 0)
        {
            if(Mathf.Abs(f1.x) < 0.1f) 
              angle = 0;
        }

        // Sharp turns cut speed by 20%; straight down, (0, -0.5), gives a turn of -1 and a speed
        // of 0.8.
        if (Mathf.Abs(angle) > 0.6f)
        {
            sw *= 0.8f;
        }

        vars.mainhero_script.hero.speed = Mathf.Lerp(vars.mainhero_script.hero.speed, sw, 25 * Time.deltaTime); 
        vars.mainhero_script.hero.rotate = angle;
        vars.mainhero_script.setParamHeroToAnimator();
    }

    /// <summary>
    /// The block is active for as long as a finger is tracked on the button, even after the finger
    /// slides off it.
    /// </summary>
    void processBlock(Touch[] th)
    {
        bool iscontact = false;
        Vector2 f1, contact = Vector2.zero;
        int i;
        bool is_ok = false;

        for (i = 0; i < th.Length; i++)
        {
            if (th[i].fingerId == vars.blockjoysticfingerid) break;
        }
        if (i < th.Length)
        {
            if (th[i].fingerId == vars.blockjoysticfingerid)
            {
                if (th[i].phase == TouchPhase.Ended || th[i].phase == TouchPhase.Canceled)
                {
                    vars.blockjoysticfingerid = -1;
                }
            }
            if (th[i].fingerId != vars.blockjoysticfingerid)
            {
                vars.blockjoysticfingerid = -1;
            }
        }
        else
        {
            vars.blockjoysticfingerid = -1;
        }
        for (i = 0; i < th.Length; i++)
        {
            f1 = new Vector2(th[i].position.x / Screen.width, th[i].position.y / Screen.height);
            if (ISfingerOnElement(blockbut, f1, out contact, true))
            {
                iscontact = true;
                vars.blockjoysticfingerid = th[i].fingerId;
                break;
            }
        }

        if (iscontact)
        {
            is_ok = true;
        }

        if (!iscontact && vars.blockjoysticfingerid != -1)
        {
            is_ok = true;
        }

        // The release animation and setblock(false) run only on the change from blocking to not
        // blocking.
        if (vars.blockjoysticfingerid == -1)
        {
            if (vars.mainhero_script.block)
            {
                blockbut_anim.PlayInFixedTime("blockbut_disable");
                vars.mainhero_script.setblock(false);
            }
            return;
        }

        if (is_ok)
        {
            // Blocking clears the fire finger id, so a fire drag outside its button is no longer
            // followed; processFire does the same to the block finger.
            vars.firejoysticfingerid = -1;                       
            if (!vars.mainhero_script.block)
            {
                blockbut_anim.PlayInFixedTime("blockbut_enable");
                vars.mainhero_script.setblock(true);
            }            
        }
    }

    void processFire(Touch[] th)
    {
        bool iscontact = false;
        Vector2 f1, contact = Vector2.zero;
        int i;
        bool is_ok = false;

        for (i = 0; i < th.Length; i++)
        {
            if (th[i].fingerId == vars.firejoysticfingerid) break;
        }
        if (i < th.Length)
        {
            if (th[i].fingerId == vars.firejoysticfingerid)
            {
                if(th[i].phase==TouchPhase.Ended || th[i].phase== TouchPhase.Canceled)
                {
                    vars.firejoysticfingerid = -1;
                }
            }
            if(th[i].fingerId != vars.firejoysticfingerid)
            {
                vars.firejoysticfingerid = -1;
            }
        }
        else
        {
            vars.firejoysticfingerid = -1;
        }


        // Same claim rule as the other controls: the first touch inside the fire button takes it.
        for (i = 0; i < th.Length; i++)
        {
            f1 = new Vector2(th[i].position.x / Screen.width, th[i].position.y / Screen.height);
            if (ISfingerOnElement(firebut, f1, out contact, true))
            {
                iscontact = true;
                vars.firejoysticfingerid = th[i].fingerId;
                break;
            }
        }

        float h1 = firejoy_center.anchorMax.x - firejoy_center.anchorMin.x;
        float h2 = firejoy_center.anchorMax.y - firejoy_center.anchorMin.y;
        Vector2 def = new Vector2(0.5f - h1 / 2, 0.5f - h2 / 2);     

        // Unlike the movement knob, this knob snaps straight to the finger with no easing.
        if (iscontact)
        {
            f1 = new Vector2(contact.x - h1 / 2, contact.y - h2 / 2);
            is_ok = true;            
            firejoy_center.anchorMin = f1;
            firejoy_center.anchorMax = new Vector2(f1.x + h1, f1.y + h2);
        }

        if (!iscontact && vars.firejoysticfingerid!=-1)
        {
            contact = getJoysticPosByOutFinger(vars.firejoysticfingerid, th, firebut);
            f1 = new Vector2(contact.x - h1 / 2, contact.y - h2 / 2);
            is_ok = true;
            firejoy_center.anchorMin = f1;
            firejoy_center.anchorMax = new Vector2(f1.x + h1, f1.y + h2);
        }


        // On release the knob eases back, aim returns to the neutral 0.5/0.5, the hero's timer 4
        // stops and fire is cleared.
        if (vars.firejoysticfingerid == -1)
        {

            f1 = Vector2.Lerp(firejoy_center.anchorMin, def, 25 * Time.deltaTime);
            Vector2 vr = firejoy_center.anchorMin - def;
            if (vr.SqrMagnitude() > 0.0001f)
            {
				firejoy_center.anchorMin = f1;
				firejoy_center.anchorMax = new Vector2(firejoy_center.anchorMin.x + h1, firejoy_center.anchorMin.y + h2);				
				firejoy_center.anchoredPosition = Vector2.zero;
			}

            vars.mainhero_script.hero.wLeft = 0.5f;
            vars.mainhero_script.hero.wUp = 0.5f;
            vars.mainhero_script.gettimer(4).enabled_ = false;
            vars.mainhero_script.setParamHeroToAnimator();
            if (vars.mainhero_script.hero.fire)
            {
                vars.mainhero_script.hero.fire = false;
            }
            return;
        }
        Vector2 vec = new Vector2(firejoy_center.anchorMin.x + h1 / 2, firejoy_center.anchorMin.y + h2 / 2) - new Vector2(0.5f, 0.5f);

        // xx and yy are the knob centre in the button's 0..1 space, and they become the hero's aim
        // values.
        float xx = vec.x;
        xx += 0.5f;
        float yy = vec.y;
        yy += 0.5f;

        vars.mainhero_script.hero.wLeft = xx;
        vars.mainhero_script.hero.wUp = yy;
        vars.mainhero_script.setParamHeroToAnimator();

        if (is_ok)
        {
            vars.blockjoysticfingerid = -1;
            // Quadrant to attack: 1 up-left, 2 up-right, 3 down-left, 4 down-right. For example,
            // xx 0.3 and yy 0.8 gives 1. A value of exactly 0.5 on either axis leaves -1.
            vars.mainhero_script.hero.impact = -1;
            if(xx < 0.5f && yy >0.5f)
            {
                vars.mainhero_script.hero.impact = 1;
            }
            if(xx > 0.5f && yy > 0.5f)
            {
                vars.mainhero_script.hero.impact = 2;
            }
            if (xx < 0.5f && yy < 0.5f)
            {
                vars.mainhero_script.hero.impact = 3;
            }
            if (xx > 0.5f && yy < 0.5f)
            {
                vars.mainhero_script.hero.impact = 4;
            }


            if (!firebut_anim.enabled)
            {
                firebut_anim.enabled = true;
            }
            AnimatorStateInfo a_state = firebut_anim.GetCurrentAnimatorStateInfo(0);
            // The fire animation restarts only after its previous play has reached the end, so
            // holding the button does not restart it every frame.
            if (a_state.normalizedTime >= 1)
            {
                firebut_anim.PlayInFixedTime("firebut_fire");
            }

			// These run on every frame the fire finger is tracked.
			vars.mainhero_script.weaponUp(true);
            vars.mainhero_script.oneAtack();

        }
    }

    /// <summary>
    /// The order matters: fire and block each clear the other's finger, and the swipe runs last so
    /// it sees the finger ids the other controls set this frame.
    /// </summary>
    void Update()
    {             
        Touch[] th = Input.touches;
    
        processJoystic(th);        
        processFire(th);
        processBlock(th);
        processSwipe(th);       
    }

  


        
    void LateUpdate()
	{  

	}


}
