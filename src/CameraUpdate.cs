/*
 * Runs a battle scene. Start builds the hero team from saved data, adds each hero's equipped rune
 * bonuses and loads the stage's enemy list, and Update drives the fight frame by frame. Each frame
 * it plays the screen shake while isShock is set and dims the background while the skill timer
 * runs. It also spawns the next enemy wave when none are left and turns touches into hero
 * commands. A touch that begins on a hero renames that hero after the finger id, so the later
 * phases of the same touch can find it. Dragging draws a line to the target, and releasing sets
 * the hero's move point or target object.
 */
using UnityEngine;
using System.Collections.Generic;

public class CameraUpdate : MonoBehaviour
{
    /// <summary>
    /// Arms a drag command. It is cleared when a touch begins and set once a moving touch's ray
    /// hits something other than the touched hero, so releasing on that hero issues nothing.
    /// </summary>
    private bool enable;
    /// <summary>
    /// Frames left with the background dimmed. It starts at 10 and SkillEffect sets it to 30. Being
    /// static, it is one counter for every instance, and Start does not reset it.
    /// </summary>
    private static int skillEffectTime = 10;
    /// <summary>
    /// When true, Update still runs the shake and the dimming countdown but skips enemy spawning
    /// and touch input.
    /// </summary>
    public static bool pause;
    private GameObject touchHero;
    private tk2dSprite bg;
    /// <summary>
    /// Enemy ids for the stage in spawn order, where -1 ends a wave. EnemyList_i is the next index
    /// addEnemy reads.
    /// </summary>
    private int[] EnemyList;
    private int EnemyList_i;
    /// <summary>
    /// Once true, Update does nothing but the shake. Start sets it back to false because static
    /// values outlive the scene.
    /// </summary>
    public static bool isOver;
    public static bool isShock;
    /// <summary>
    /// Frame counter for the shake. It runs from 0 to 16 and is reset to 0 when the shake ends.
    /// </summary>
    private int ShockTime;
    /// <summary>
    /// The child named Panel of this object, which the shake moves. Heroes are parented to the
    /// object GameObject.Find("Panel") returns.
    /// </summary>
    private Transform Panel;
    /// <summary>
    /// Resource names indexed by the values in a hero's skillType. The trailing comments give the
    /// last index of each row, 35 entries in all.
    /// </summary>
    string[] skillPrefeb = { "BuffGong","Bong",  "DefenseEffect", "DeathBong", "HPplusBig", "GongUp", "WuDiEffect",  "WuDiEffect", "ice", "IceDefense",//9
                           "Lightning", "JinkBuff", "BloodEffect", "TriIceEffect", "iceArrow", "BlackHole", "", "ExGalibang", "CrowEffect", "ComboEffect",//19
                           "LightningBall", "EarthBoom", "LightningBoom", "FlashBoom", "FireBoom","CrowEffect", "ComboEffect",  //26
                           "LightningBall", "EarthBoom", "LightningBoom", "FlashBoom", "FireBoom", "JZZEffect", "ShunUp", "BoolEffect" //34
    };
    private void Start()
    {
        Panel = this.transform.FindChild("Panel");
        Transform panel = GameObject.Find("Panel").transform;
        bg = panel.FindChild("Bg").GetComponent<tk2dSprite>();
        //动态添加背景
        int stageId = StageManager.getInstance().getStageId();
        // Stages above 10 switch to the bg2 sprite; other stages keep the sprite already on Bg.
        if (stageId > 10)
        {
            bg.SetSprite("bg2");
        }

        SoundManager.getInstange().PlayFightBGM();
        PlayerManager.LoadPlayerSave();

        CameraUpdate.isOver = false;
        this.EnemyList_i = 0;
        this.EnemyList = StageManager.getInstance().getStageData();
        RoleManager.initRoleList();
        EnemyManager.initEnemyList();

        pause = false;

        int j = 0;

        // The returned objects are discarded; only the loading happens here.
        Resources.Load("BuffGong");
        Resources.Load("SkillEffect");
        // Team slots holding -1 are empty, and heroes whose exp is -1 are skipped. j counts only
        // the heroes actually placed.
        foreach (int i in PlayerManager.getTeamList())
        {
            if (i != -1)
            {
                Hero mHero = PlayerManager.getHero(i);
                if (mHero.exp != -1)
                {
                    GameObject PreHeroBtn = Instantiate(Resources.Load("Hero")) as GameObject;

                    // Each hero has three rune slots, stored under hero<i>fuwen1 to fuwen3. A
                    // missing key reads as -1 and that slot is skipped.
                    int FuwenId1 = PlayerPrefs.GetInt("hero" + i + "fuwen1", -1);
                    int FuwenId2 = PlayerPrefs.GetInt("hero" + i + "fuwen2", -1);
                    int FuwenId3 = PlayerPrefs.GetInt("hero" + i + "fuwen3", -1);
                    List<int> FuwenIdList = new List<int>();
                    FuwenIdList.Add(FuwenId1);
                    FuwenIdList.Add(FuwenId2);
                    FuwenIdList.Add(FuwenId3);
                    foreach (int id in FuwenIdList)
                    {
                        if (id != -1)
                        {
                            Fuwen fuwen = new Fuwen(id);
                            // The rune type picks the field that gets Value added: 0 FattackValue,
                            // 1 Fdefense, 2 FHp, 3 FSpeed, 4 FGold, 5 FExp. Any other type adds
                            // nothing. The bonuses go on before init, so RoleUpdate gets the
                            // boosted hero.
                            switch (fuwen.Type)
                            {
                                case 0:
                                    mHero.FattackValue = mHero.FattackValue + fuwen.Value;
                                    break;
                                case 1:
                                    mHero.Fdefense = mHero.Fdefense + fuwen.Value;
                                    break;
                                case 2:
                                    mHero.FHp = mHero.FHp + fuwen.Value;
                                    break;
                                case 3:
                                    mHero.FSpeed = mHero.FSpeed + fuwen.Value;
                                    break;
                                case 4:
                                    mHero.FGold = mHero.FGold + fuwen.Value;
                                    break;
                                case 5:
                                    mHero.FExp = mHero.FExp + fuwen.Value;
                                    break;
                            }
                        }
                    }
                    PreHeroBtn.GetComponent<RoleUpdate>().init(mHero);

                    // Each skillType value indexes skillPrefeb, so a value outside 0 to 34 throws.
                    for (int it = 0; it < mHero.skillType.Length; it++)
                    {
                        Debug.Log(skillPrefeb[mHero.skillType[it]]);
                        Resources.Load(skillPrefeb[mHero.skillType[it]]);
                    }

                    PreHeroBtn.transform.parent = panel;
                    // Heroes line up from x = -1.2, 0.3 apart. For example, the third placed hero
                    // (j = 2) sits at -0.6.
                    PreHeroBtn.transform.localPosition = new Vector3(-1.2f + j * 0.3f, 0.04f, 1f);
                    // Colliders stay off until a touch begins, so rays hit heroes only while a
                    // touch is choosing one.
                    PreHeroBtn.collider.enabled = false;


                    j++;
                }

            }

        }
        // Progress 0 shows the help view and pauses the battle. pause stays true until other code
        // clears it.
        if (PlayerManager.getProcess() == 0)
        {
            pause = true;
            Instantiate(Resources.Load("HelpView"), new Vector3(-0.01853108f, 1.056435f, -9.58f), Quaternion.identity);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // The shake lasts 16 frames in 8 steps of two frames. Each step moves by offset 2 times
        // the frame time, in the order (-x,-y), (-x,+y), (+x,-y), (+x,+y), done twice. Then the
        // panel is put back at local (0, 0, 10).
        if(isShock){
            int offset = 2;
            if(ShockTime < 2){
                Panel.transform.Translate(new Vector3(-1 * offset , -1 * offset, 0) * UnityEngine.Time.deltaTime);
                ShockTime++;
            }
            else if(ShockTime < 4){
                Panel.transform.Translate(new Vector3(-1 * offset,  1 * offset, 0) * UnityEngine.Time.deltaTime);
                ShockTime++;
            }
            else if(ShockTime < 6){
                Panel.transform.Translate(new Vector3( 1 * offset, -1 * offset, 0) * UnityEngine.Time.deltaTime);
                ShockTime++;
            }
            else if(ShockTime < 8){
                Panel.transform.Translate(new Vector3( 1 * offset,  1 * offset, 0) * UnityEngine.Time.deltaTime);
                ShockTime++;
            }
            else if(ShockTime < 10){
                Panel.transform.Translate(new Vector3(-1 * offset , -1 * offset, 0) * UnityEngine.Time.deltaTime);
                ShockTime++;
            }
            else if(ShockTime < 12){
                Panel.transform.Translate(new Vector3(-1 * offset,  1 * offset, 0) * UnityEngine.Time.deltaTime);
                ShockTime++;
            }
            else if(ShockTime < 14){
                Panel.transform.Translate(new Vector3( 1 * offset, -1 * offset, 0) * UnityEngine.Time.deltaTime);
                ShockTime++;
            }
            else if(ShockTime < 16){
                Panel.transform.Translate(new Vector3( 1 * offset,  1 * offset, 0) * UnityEngine.Time.deltaTime);
                ShockTime++;
            }
            else{
                isShock = false;
                ShockTime = 0;
                // Snapping to a fixed spot removes the drift, since steps scaled by uneven frame
                // times do not cancel out exactly.
                Panel.transform.localPosition = new Vector3(0, 0, 10);

            }

        }
        // The shake is handled above this return, so it still finishes after the battle is over.
        if (isOver)
        {
            return;
        }

        // This counts down even while paused, because the pause check comes later. After
        // SkillEffect, the background stays at half brightness for 30 frames.
        if (skillEffectTime > 0)
        {
            bg.color = new Color(0.5f, 0.5f, 0.5f, 1);
            skillEffectTime--;
        }
        else
        {
            bg.color = new Color(1, 1, 1, 1);
        }

        if (pause)
        {
            return;
        }

        //添加怪物
        if (EnemyManager.EnemyList.Count < 1)
        {
            // Runs every unpaused frame while no enemies are alive. Each call spawns one wave or,
            // past the end of the list, declares the win.
            addEnemy();
        }

        // Each finger is tracked by its fingerId, so two fingers can drag two heroes at once.
        foreach (Touch touch in Input.touches)
        {
            if (touch.phase == TouchPhase.Began)
            {
                enable = false;
                touchHero = null;

                // All hero colliders are switched on so the ray can hit any hero.
                foreach (GameObject go in RoleManager.getRoleList())
                {
                    go.collider.enabled = true;
                }

                Ray ray = Camera.mainCamera.ScreenPointToRay(touch.position);
                RaycastHit hit;

                
                if (Physics.Raycast(ray, out hit, 100))
                {
                    if (hit.collider.transform.tag == "Hero")
                    {
                        hit.collider.transform.GetComponent<RoleUpdate>().isSelect = true;
                        // Renaming the hit hero to hero<fingerId> is how the Moved and Ended
                        // phases find it again through GameObject.Find.
                        hit.collider.name = "hero" + touch.fingerId;

                        GameObject role = hit.collider.gameObject;
                        RoleUpdate roleUpdate = role.GetComponent<RoleUpdate>();

                        touchHero = hit.collider.gameObject;

                        // Heroes whose roleType is not 0 aim at enemies, so only enemy colliders
                        // stay on. roleType 0 heroes aim at heroes, so hero colliders stay on and
                        // enemy colliders go off.
                        if (roleUpdate.roleType != 0)
                        {
                            foreach (GameObject go in EnemyManager.EnemyList)
                            {
                                go.collider.enabled = true;
                            }
                            foreach (GameObject go in RoleManager.getRoleList())
                            {
                                go.collider.enabled = false;
                            }

                        }
                        else
                        {
                            foreach (GameObject go in RoleManager.getRoleList())
                            {
                                go.collider.enabled = true;
                            }
                            foreach (GameObject go in EnemyManager.EnemyList)
                            {
                                go.collider.enabled = false;
                            }
                        }

                    }
                    else if (hit.collider.transform.tag == "SkillBtn")
                    {
                        hit.collider.transform.GetComponent<SkillBtnUpdate>().skill();
                    }
                
                }

            }
            // While dragging, the hero's line end and tpoint marker follow the target under the
            // finger.
            if (touch.phase == TouchPhase.Moved)
            {
                Ray ray = Camera.mainCamera.ScreenPointToRay(touch.position);
                RaycastHit hit;


                if (Physics.Raycast(ray, out hit, 100))
                {
                    GameObject go = GameObject.Find("hero" + touch.fingerId);
                    // Once the ray leaves the touched hero, enable stays true for the rest of that
                    // touch.
                    if (hit.collider.gameObject != touchHero)
                    {
                        enable = true;
                    }

                    if (go != null)
                    {


                        // A roleType 0 hero snaps to a hovered hero, any hero snaps to a hovered
                        // enemy, and otherwise the line goes to the ground point.
                        if (go.GetComponent<RoleUpdate>().roleType == 0 && hit.collider.tag == "Hero" && enable)
                        {
                            go.GetComponent<LineRenderer>().SetPosition(1, hit.collider.transform.position);
                            go.transform.FindChild("tpoint").position = hit.collider.transform.position + new Vector3(0, 0, 1);
                            go.transform.FindChild("tpoint").GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 1);
                        }
                        else if (hit.collider.tag == "Enemy")
                        {
                            go.GetComponent<LineRenderer>().SetPosition(1, hit.collider.transform.position);
                            go.transform.FindChild("tpoint").position = hit.collider.transform.position + new Vector3(0, 0, 1);
                            go.transform.FindChild("tpoint").GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 1);
                        }
                        else
                        {
                            //检测地图边界
                            Vector3 p = hit.point;
                            // The ground point is held inside UIManager's MapLeft/MapRight and
                            // MapDown/MapUp bounds.
                            if (hit.point.x > UIManager.MapRight)
                            {
                                p = new Vector3(UIManager.MapRight, hit.point.y, hit.point.z);
                            }
                            if (hit.point.x < UIManager.MapLeft)
                            {
                                p = new Vector3(UIManager.MapLeft, hit.point.y, hit.point.z);
                            }
                            if (hit.point.y > UIManager.MapUp)
                            {
                                p = new Vector3(hit.point.x, UIManager.MapUp, hit.point.z);
                            }
                            if (hit.point.y < UIManager.MapDown)
                            {
                                p = new Vector3(hit.point.x, UIManager.MapDown, hit.point.z);
                            }
                            // Z is set equal to y, the same depth rule used for TPoint on release.
                            // The marker sits at y + 1.
                            go.GetComponent<LineRenderer>().SetPosition(1, new Vector3(p.x, p.y, p.y));
                            go.transform.FindChild("tpoint").position = new Vector3(p.x, p.y, p.y + 1);
                            go.transform.FindChild("tpoint").GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 1);
                        }

                    }

                }
            }
            // A release gives a command only when the named hero is still selected. Every release
            // then turns all colliders off again.
            if (touch.phase == TouchPhase.Ended)
            {

                GameObject go = GameObject.Find("hero" + touch.fingerId);
                if (go != null && go.GetComponent<RoleUpdate>().isSelect == true)
                {

                    GameObject hero = GameObject.Find("hero" + touch.fingerId);
                    if (hero == null) { return; }
                    RoleUpdate roler = hero.GetComponent<RoleUpdate>();
                    if (roler == null) { return; }

                    Ray ray = Camera.mainCamera.ScreenPointToRay(touch.position);
                    RaycastHit hit;


                    if (Physics.Raycast(ray, out hit, 100))
                    {
                        // Releasing on the panel after a drag sets a clamped move point with z = y
                        // and clears any target object.
                        if (hit.collider.tag == "Panel" && enable)
                        {
                            
                            Vector3 p = hit.point;

                            if (hit.point.x > UIManager.MapRight)
                            {
                                p = new Vector3(UIManager.MapRight, hit.point.y, hit.point.z);
                            }
                            if (hit.point.x < UIManager.MapLeft)
                            {
                                p = new Vector3(UIManager.MapLeft, hit.point.y, hit.point.z);
                            }
                            if (hit.point.y > UIManager.MapUp)
                            {
                                p = new Vector3(hit.point.x, UIManager.MapUp, hit.point.z);
                            }
                            if (hit.point.y < UIManager.MapDown)
                            {
                                p = new Vector3(hit.point.x, UIManager.MapDown, hit.point.z);
                            }
 
                            roler.TPoint = new Vector3(p.x, p.y, p.y);
                            roler.TObj = null;
                        }
                        else if (hit.collider.tag == "Enemy" && enable)
                        {
                            // Releasing on an enemy sets it as the target only for heroes whose
                            // roleType is not 0. Releasing on a hero sets it only for roleType 0
                            // heroes.
                            if (roler.roleType != 0)
                            {
                                roler.TObj = hit.collider.gameObject;
                            }
                        }
                        else if (hit.collider.tag == "Hero" && enable && roler.roleType == 0)
                        {
                            roler.TObj = hit.collider.gameObject;
                        }

                    }

                    roler.isSelect = false;



                    // Restoring the plain name means a later touch with the same fingerId will not
                    // find this hero.
                    hero.transform.name = "hero";
                }
                // Colliders go off on every release, whether or not a hero was selected, which
                // matches their state after Start.
                foreach (GameObject enemyObj in EnemyManager.EnemyList)
                {
                    enemyObj.collider.enabled = false;
                }
                foreach (GameObject roleObj in RoleManager.getRoleList())
                {
                    roleObj.collider.enabled = false;
                }
            }
        }
    }

    /// <summary>
    /// Restarts the background dimming for 30 frames. Because it is static, any class can call it.
    /// </summary>
    public static void SkillEffect()
    {
        skillEffectTime = 30;
    }
    /// <summary>
    /// Spawns the next wave, starting at EnemyList_i. With [3, 5, -1, 7], the first call spawns 3
    /// and 5 and stops on -1 with the index at 3. The next call spawns 7, leaving the index at 4,
    /// and the call after that triggers win.
    /// </summary>
    public void addEnemy()
    {
        if (EnemyList_i >= EnemyList.Length)
        {
            StageManager.getInstance().win();
            return;
        }

        Transform panel = GameObject.Find("Panel").transform;
        for (int i = EnemyList_i; i < EnemyList.Length; i++)
        {
            // The index moves forward before the -1 check, so the separator is used up and the
            // next call starts on the following wave.
            EnemyList_i++;
            if (EnemyList[i] == -1)
            {
                return;
            }
            GameObject temp = Instantiate(Resources.Load("Enemy")) as GameObject;
            temp.transform.parent = panel;


            // Each enemy is placed at random in the panel-local box x -1.4 to 1.5, y -0.94 to
            // 0.039, z 1.
            float x = Random.Range(-1.4f, 1.5f);
            float y = Random.Range(-0.94f, 0.039f);

            var pos = new Vector3(x, y, 1f);

            temp.transform.localPosition = pos;

            // Enemy stats come from the id and the stage's enemy strength. The spawn effect plays
            // at the enemy's world position.
            Enemy enemy = new Enemy(EnemyList[i], StageManager.getInstance().getEnemyStrength());

            Instantiate(Resources.Load("EnemyShowEffect"), temp.transform.position, Quaternion.identity);
            temp.GetComponent<EnemyUpdate>().init(enemy);



        }
    }





}
