/*
 * Drives one player-side fighter each frame. It registers the fighter with RoleManager, and Update
 * then runs a fixed chain of frame counters: cooldowns, hurt tint, knockdown, death fade, health
 * bar and selection. After that, the fighter either walks to TPoint or fights TObj, depending on
 * roleType. Incoming effects arrive through getHurt, getCure, getKnock and getKnockFly, which only
 * set counters and flags that Update later counts down. A skill chosen through setSkill fires
 * about 30 frames later in skill, and multi-frame skills hand over to ActionSkill, which steps
 * through numbered stages one call per frame. Timings are counted in frames, while movement uses
 * Time.deltaTime.
 */
using UnityEngine;

public class RoleUpdate : MonoBehaviour {
	
	/// <summary>
	/// Set by init; Start only gives default health when this is still null.
	/// </summary>
	public Hero hero;
	/// <summary>
	/// Frames an archer waits between arrows; Update resets arrowCDTime to this after each shot and
	/// counts it down by one per frame.
	/// </summary>
	public int arrowCDTimeMax = 30;
	public int arrowCDTime;
	public int sort = 0;
	public int level = 0;
	public int roleType = 1;// 0 is haler ,1 is attacker ,2 is arrower,3 is bat
	/// <summary>
	/// Point the fighter walks to when it has no target. It is reset to the current position by the
	/// map clamp, while a target is held and after an action skill, so the fighter does not walk
	/// back to an older goal.
	/// </summary>
	public Vector3 TPoint;
	private bool isMoving = false;
	public int anima_id = 1;
	private tk2dAnimatedSprite animation;
	/// <summary>
	/// Melee reach in world units. Roles other than 0 and 2 stop chasing inside it, AoeBlood and
	/// skill 16 hit enemies within it, and skill 17 hits within twice it.
	/// </summary>
	public float attackDistance =0.2f;
	public float speed = 1f;
	/// <summary>
	/// Copied into the sprite's ClipFps every frame, so it sets the animation speed, which in turn
	/// paces attacks that wait for a marked animation frame.
	/// </summary>
	public float attack_speed = 10f;
	public bool isSelect = false;
	/// <summary>
	/// Current target. For most roles it is an enemy, but for roleType 0 it must carry a
	/// RoleUpdate, because Update heals it through getCure.
	/// </summary>
	public GameObject TObj = null;
	/// <summary>
	/// Spot the fighter walks toward to reach TObj. Update refreshes it from TObj only for roles
	/// other than 0 and 2, and those two roles never chase.
	/// </summary>
	public Vector3 TObj_Point;
	private LineRenderer line;
	public tk2dSprite ring;
	private tk2dSprite tpoint;
	private Transform hp_value;
	private Transform hp_frame;
	private float hp;
	private int hp_max;
	public float attackValue = 1f;
	public float defense = 0f;
	/// <summary>
	/// Percent chance per incoming hit to cut the damage to a third; the default 0.1 is one hit in
	/// a thousand.
	/// </summary>
	public float parryPro = 0.1f;
	/// <summary>
	/// Percent chance per landed melee hit to knock the target down for 40 frames; the default 2 is
	/// about one hit in fifty.
	/// </summary>
	public float knockPro = 2f;
	/// <summary>
	/// When set, this fighter's melee hits deal four times attackValue; skill 5 sets it on the
	/// targeted ally.
	/// </summary>
	public bool BuffGong = false;
	/// <summary>
	/// While set, getHurt returns before any damage, retaliation choice or death check.
	/// </summary>
	public bool Wudi = false;
	/// <summary>
	/// Clip-name prefixes indexed by anima_id; every clip is played as a prefix plus a suffix such
	/// as _walk, _attack or _dead.
	/// </summary>
	static string[] name ={"mushi","freeze","arrower","bat","davis","deep","dennis","devilj","jack","john","monk","woody"};
	/// <summary>
	/// Suffixes of the three melee combo attacks, indexed by nextAttackAnimaId.
	/// </summary>
	string[] AttackAnima ={"_attack","_attack2","_attack3"};
	private bool isKnock;
	private bool isKnockFly;
	private int KnockTime;
	private int KnockFlyTime;
	/// <summary>
	/// Frames of immunity after a damaging hit: getHurt sets it to 30 and ignores every hit while
	/// it is above zero.
	/// </summary>
	private int hurtTime = 0;
	/// <summary>
	/// Counts up by one per frame to attackCDTimeMax. An attack may start only once it reaches the
	/// maximum, and starting one resets it to 0.
	/// </summary>
	private int attackCDTime;
	private int attackCDTimeMax = 50;
	private int nextAttackAnimaId=0;
	/// <summary>
	/// Frames a dead fighter lies still before its sprite starts fading out.
	/// </summary>
	private int dead_time = 400;
	/// <summary>
	/// Makes moveTo use 99 units per second instead of speed, far above the default of 1.
	/// </summary>
	public bool isShun = false;
	/// <summary>
	/// While set, Update skips all movement, combat and later countdowns after the hurt-tint step;
	/// stopAnima and startAnima toggle it together with the sprite.
	/// </summary>
	public bool stop = false;
	/// <summary>
	/// Gives each incoming hit a 1 in 100 chance to freeze the attacker.
	/// </summary>
	public bool iceDefense = false;
	/// <summary>
	/// Frames the red hurt tint stays before Update restores mColor.
	/// </summary>
	private int hurt_color_time=3;
	public Color mColor = new Color(1f,1f,1f,1f);
	private Color hurt_color = new Color(1f,0.6f,0.6f,1f);
	public bool isDead = false;
	private tk2dSprite hpFrameSprite;
	private tk2dSprite hpValueSprite;
	private bool showHp = false;
	/// <summary>
	/// Frames the health bar stays visible after the last hit, heal or deselection.
	/// </summary>
	private int show_hp_time = 200;
	/// <summary>
	/// Skill delay counter: 0 means idle, setSkill starts it at 1, and Update counts it up to 31
	/// and then calls skill. ActionSkill keeps pinning it at 31 so it runs again on the next frame.
	/// </summary>
	private int showSkillTime = 0;
	public int skillId = 0;
	private bool isActionSkill = false;
	private int ActionSkillId  = 0;
	/// <summary>
	/// Frames left of skill 2's guard, during which getHurt cuts damage to a third.
	/// </summary>
	private int DefenseTime;
	private bool isFlyRight = false;
	/// <summary>
	/// Skill id for each of the four slots passed to UIManager.ResetSkillBtn; init fills the slots
	/// by level.
	/// </summary>
	public int[] skilltype={1,0,0,0};
	/// <summary>
	/// Per-slot cooldowns counted down once per frame in Update.
	/// </summary>
	public int[] SkillCDTime = new int[4];
	public int[] SkillCDTimeMax = {100,30,0,0};
	Object skillobj;
	/// <summary>
	/// Step index of the running action skill; skill 17 uses it as a frame counter up to 80.
	/// </summary>
	private int actionSkillStage;
	/// <summary>
	/// Frames spent in the looping middle stage of skills 12, 19 and 27.
	/// </summary>
	private int actionSkillTime;
	// Use this for initialization
	void Start () {
		skillId = 0;
		// Registering puts the fighter in the list that selection, group skills and the defeat
		// check walk through.
		RoleManager.add (gameObject);
		gameObject.name = "hero";
		isDead  = false;
		TPoint = transform.position;
		isMoving = false;
		animation = this.transform.GetComponent<tk2dAnimatedSprite>();
		line = this.transform.GetComponent<LineRenderer>();
		tpoint = transform.FindChild("tpoint").GetComponent<tk2dSprite>();
		ring = transform.FindChild("Ring").GetComponent<tk2dSprite>();
		TObj = null;
		// A fighter made from a hero took its hp in init, which runs before Start; others start at 100.
		if (hero == null) {
			hp = 100;
			hp_max = 100;
		}
		hp_frame = transform.FindChild ("hp");
		hpFrameSprite =hp_frame.GetComponent<tk2dSprite>();
		hp_value = hp_frame.FindChild ("value");
		hpValueSprite =hp_value.GetComponent<tk2dSprite>();
		// Every skill slot starts on its full cooldown.
		for(int i=0; i<4 ;i++){
			SkillCDTime [i] = SkillCDTimeMax [i];
		}
	}
	

	/// <summary>
	/// Per-frame driver, where the order of steps matters. Cooldowns, skill timing and the map
	/// clamp run even during action skills. The hurt tint runs unless an action skill is active.
	/// Everything after the stop check is skipped while the fighter is stopped, knocked, in a skill
	/// clip or dead.
	/// </summary>
	void Update () {
		// A paused game freezes every counter, because all of them sit below this check.
		if (CameraUpdate.pause) {
			return;
		}
		animation.ClipFps = attack_speed;
		// While selected only the line's first point is set here; when not selected, both ends
		// collapse onto the fighter and the target marker is hidden.
		if (isSelect) {
			line.SetPosition (0, transform.position + new Vector3 (0, 0, 3.58f));
		} else {
			
			line.SetPosition (0, transform.position + new Vector3 (0, 0, 3.58f));
			line.SetPosition (1, transform.position);
			tpoint.color = new Color (1, 1, 1, 0);
		}
		
		if (DefenseTime > 0) {
			DefenseTime--;
		}
		for (int i=0;i<4;i++) {
			if (SkillCDTime [i] > 0) {
				SkillCDTime [i]--;
			}
		}
		// setSkill sets showSkillTime to 1 and it climbs one per frame, so skill fires on the 31st
		// frame after the request.
		if (showSkillTime > 0) {
			if (showSkillTime > 30) {
				// skill normally resets skillId and showSkillTime to 0. An action skill then runs
				// ActionSkill in the same frame, which sets showSkillTime back to 31, so this
				// block keeps calling skill(0), which returns at once, and ActionSkill every
				// frame. A skill that returns early leaves both fields set and is tried again next
				// frame.
				skill (skillId);
				if (isActionSkill) {
					ActionSkill ();			
				}
			} else {
				showSkillTime++;		
			}
		}
		// Clamps the fighter inside the map edges and drops the walk goal so it does not keep
		// pushing against the edge.
		if (transform.localPosition.x > UIManager.MapRight) {
			transform.localPosition = new Vector3 (UIManager.MapRight, transform.localPosition.y, transform.localPosition.z);
			TPoint = transform.position;
			
		} else if (transform.localPosition.x < UIManager.MapLeft) {			
			transform.localPosition = new Vector3 (UIManager.MapLeft, transform.localPosition.y, transform.localPosition.z);
			TPoint = transform.position;			
		}
		// Action skills move the fighter themselves, so normal behaviour stops here.
		if (isActionSkill)
			return;
		if (hurt_color_time > 0) {
			hurt_color_time--;
		} else {
			if (!isDead) {
				animation.color = mColor;
			}
		}
		
		//    受击
		if (stop) {
			return;
		}
		if (hurtTime > 0) {
			hurtTime--;		
		}
		
		// Knockdown from getKnock: the fighter lies for KnockTime frames, then plays the stand-up
		// clip, and nothing else runs meanwhile.
		if (isKnock) {
			if (KnockTime > 0) {
				KnockTime--;
			
			} else {
				animation.Play (name[anima_id] + "_standup");
				isKnock = false;
			}
			return;
		}   
		// Knock-fly slides the fighter at 3 units per second in the fly direction until the
		// counter runs out.
		if (isKnockFly) {
			if (KnockFlyTime > 0) {
				KnockFlyTime--;	
				if (isFlyRight) {
					transform.Translate(new Vector3(1,0,0)*Time.deltaTime*3);
				} else {
					transform.Translate(new Vector3(-1,0,0)*Time.deltaTime*3);
				}
			} else {
				animation.Play (name[anima_id] + "_standup");
				isKnockFly = false;
			}
			return;
		}   
		
		// isMoving comes from the walk clip; getHurt only picks a retaliation target while it is
		// false.
		if (animation.IsPlaying(name[anima_id] +"_walk")) {
			isMoving = true;
		} else {
			isMoving = false;
		}
		
		// A playing skill clip holds the fighter in place until it finishes.
		if (animation.IsPlaying(name[anima_id] + "_skill")) {
			return;
		}
		//死亡
		if (isDead) {
			if (dead_time > 0) {
				dead_time--;		
			} else {
				if(animation.color.a>0){
					animation.color=	new Color (1,1,1,animation.color.a-0.1f);
				}else{
					RoleManager.getRoleList ().Remove (gameObject);
					if(RoleManager.getRoleList().Count==0){
						StageManager.getInstance().lose();
					}
					Destroy (gameObject);
				}					
			} 
			return;		
		}
		
		// The value bar scales with health, e.g. 30 of 100 gives an x scale of 0.3. The bar is a
		// child of the fighter, so flipping it while the fighter faces left cancels the parent's
		// mirror.
		if (showHp) {
			hpFrameSprite.color = new Color (1, 1, 1, 1);
			hpValueSprite.color = new Color (1, 1, 1, 1);
			hp_value.localScale = new Vector3 ((hp * 1.0f) / (hp_max * 1.0f), 1, 1);
			if (transform.localScale.x < 0) {
				hp_frame.localScale = new Vector3 (-1, 1, 1);
			} else {
				hp_frame.localScale = new Vector3 (1, 1, 1);
			}
		} else {
			hpFrameSprite.color = new Color (1, 1, 1, 0);
			hpValueSprite.color = new Color (1, 1, 1, 0);

		}
		
		//		被选中
		if (isSelect) {
			if (UIManager.SkillRole != gameObject) {
				UIManager.SkillRole = gameObject;
				UIManager.ResetSkillBtn (skilltype, gameObject);
				foreach (GameObject o in RoleManager.getRoleList()) {
					if (o != gameObject) {
						o.GetComponent<RoleUpdate> ().ring.color = new Color (1, 1, 1, 0);
					} else {
						o.GetComponent<RoleUpdate> ().ring.color = new Color (1, 1, 1, 1);
					}
				}
			}
			showHp = true;
			show_hp_time = 20;
		} else {
			if (show_hp_time > 0) {
				show_hp_time--;	
			} else {
				showHp = false;
			}
		}
		
		if (attackCDTime < attackCDTimeMax) {
			attackCDTime++;
		}
		//		 有T 攻击对象
		if (TObj != null) {
			
			
			// Healers target allies, which have no EnemyUpdate, so only other roles drop a dead
			// target here; the return skips the rest of this frame.
			if (roleType != 0) {
				if (TObj.GetComponent<EnemyUpdate> ().isDead) {
					TObj = null;
					return;
				}
			}
			
			// Faces the target; roles 0 and 2 keep whatever TObj_Point already holds.
			if (transform.position.x < TObj.transform.position.x) {
				if (roleType != 0) {
					if (roleType != 2) {
						TObj_Point = TObj.transform.position;
					}
				}
				transform.localScale = new Vector3 (1, 1, 1);
			} else {
				if (roleType != 0) {
					if (roleType != 2) {
						TObj_Point = TObj.transform.position;
					}
				}
				transform.localScale = new Vector3 (-1, 1, 1);
			}
			
			// Roles other than 0 and 2 chase the target until within attackDistance, unless an
			// attack clip is already playing.
			if (!animation.IsPlaying (name [anima_id] + AttackAnima [nextAttackAnimaId]) && Vector3.Distance (transform.position, TObj_Point) > (attackDistance) && roleType != 0 && roleType != 2) {
				moveTo (TObj_Point);
			} else if (!animation.IsPlaying (name [anima_id] + "_hurt")) {
				// Melee: an attack clip starts when the cooldown is full, and damage lands on each
				// frame the clip shows the sprite named over.
				if (roleType == 1) {
					if (animation.IsPlaying (name [anima_id] + AttackAnima [nextAttackAnimaId]) || attackCDTime >= attackCDTimeMax) {
						if (!animation.IsPlaying (name [anima_id] + AttackAnima [nextAttackAnimaId])) {
							animation.Play (name [anima_id] + AttackAnima [nextAttackAnimaId]);	
							attackCDTime = 0;
							return;
						}
						if (animation.CurrentSprite.name != "over") {
							return;
						}
						// BuffGong quadruples the hit, e.g. an attackValue of 5 deals 20.
						if (BuffGong)
							TObj.GetComponent<EnemyUpdate> ().getHurt (attackValue * 4, gameObject);
						else
							TObj.GetComponent<EnemyUpdate> ().getHurt (attackValue, gameObject);		
						if (knockPro > Random.Range (0.0f, 100.0f)) {
							TObj.GetComponent<EnemyUpdate> ().getKnock (40);
						}

						// Combo extras: the second attack pushes the target 0.02 units away, and
						// the third moves this fighter 0.1 units toward it and knocks it down for
						// 30 frames.
						bool tmp = true;
						if (TObj.transform.position.x < transform.position.x) {
							tmp = false;
						}
						if (nextAttackAnimaId == 1) {
							if (tmp) {
								TObj.transform.Translate (0.02f, 0, 0);
							} else {
								TObj.transform.Translate (-0.02f, 0, 0);
							}
						} else if (nextAttackAnimaId == 2) {
							if (tmp) {
								transform.Translate (0.1f, 0, 0);
							} else {
								transform.Translate (-0.1f, 0, 0);
							}
							TObj.GetComponent<EnemyUpdate> ().getKnock (30);
						}
						
					} else {
						// While waiting on the cooldown, the next combo step is rolled every
						// frame. There is a 30% chance to advance, up to index 2; otherwise it
						// goes back to 0 with the stand clip. The value held when the cooldown
						// ends picks the next attack.
						if (!animation.IsPlaying (name [anima_id] + AttackAnima [nextAttackAnimaId])) {
							int NextAttackPro = 30;
							if (NextAttackPro > Random.Range (0, 100) && nextAttackAnimaId < 2) {
								nextAttackAnimaId++;
							} else {
								nextAttackAnimaId = 0;
								if (!animation.IsPlaying (name [anima_id] + "_stand")) {
									animation.Play (name [anima_id] + "_stand");	
								}
							}
						}
					}
				} else if (roleType == 0) {
					// Healer: the heal lands as the clip starts, not at a marked frame.
					if (animation.IsPlaying (name [anima_id] + "_attack") || attackCDTime >= attackCDTimeMax) {
						if (!animation.IsPlaying (name [anima_id] + "_attack")) {
							TObj.GetComponent<RoleUpdate> ().getCure (attackValue, gameObject);	
							animation.Play (name [anima_id] + "_attack");	
							attackCDTime = 0;
						}
					} else {
						if (!animation.IsPlaying (name [anima_id] + "_stand")) {
							animation.Play (name [anima_id] + "_stand");	
						}
					}
				} else if (roleType == 2) {
					// Archer: after each arrow, arrowCDTime counts down while the fighter stands.
					// Below 1, the attack clip plays and the arrow leaves on the over frame.
					if (arrowCDTime < 1) {
						if (animation.IsPlaying (name [anima_id] + "_attack") || attackCDTime >= attackCDTimeMax) {
							if (!animation.IsPlaying (name [anima_id] + "_attack")) {
								animation.Play (name [anima_id] + "_attack");	
								attackCDTime = 0;
							} else {
								if (animation.CurrentSprite.name == "over") {
									shoot ();
									arrowCDTime = arrowCDTimeMax;
								}
							}
							
						} else {
							if (!animation.IsPlaying (name [anima_id] + "_stand")) {
								animation.Play (name [anima_id] + "_stand");	
							}
						}
					} else {
						arrowCDTime--;
						if (!animation.IsPlaying (name [anima_id] + "_stand")) {
							animation.Play (name [anima_id] + "_stand");	
						}
					}
				}
			}
			
			
			
			
			// Keeping the walk goal on the fighter means it stays where it fought once the target
			// is gone.
			TPoint = transform.position;
		} else {
			
			// With no target, the fighter walks until within 0.01 units of TPoint, then stands
			// unless a hurt clip is playing.
			if (Vector3.Distance (transform.position, TPoint) > 0.01f) {
				moveTo (TPoint);
			} else {
				if (!animation.IsPlaying (name [anima_id] + "_stand") && !animation.IsPlaying (name [anima_id] + "_hurt")) {
					animation.Play (name [anima_id] + "_stand");				
				}
			}	
		}
	}
	
	
	/// <summary>
	/// Steps toward the given point, whose parameter shadows the field, by speed times the frame
	/// time; e.g. speed 1 at 60 frames per second moves about 0.017 units a frame. It also turns
	/// the fighter that way and restarts the melee combo.
	/// </summary>
	void moveTo (Vector3 TPoint)
	{
		
		nextAttackAnimaId = 0;
		if (TPoint.x < transform.position.x) {
			transform.localScale = new Vector3 (-1, 1, 1);
		} else {
			transform.localScale = new Vector3 (1, 1, 1);
		}
	
		Vector3 tmp;
		if (!isShun) {
			tmp = Vector3.MoveTowards (transform.position, TPoint, Time.deltaTime * speed);
		} else {
			tmp = Vector3.MoveTowards (transform.position, TPoint, Time.deltaTime * 99);
		}
		
		transform.position = tmp;
		if (!animation.IsPlaying (name [anima_id] + "_walk") && !animation.IsPlaying (name [anima_id] + "_hurt")) {
			animation.Play (name [anima_id] + "_walk");			
		}
	
	}
	
	
	/// <summary>
	/// Applies a hit from tobj. Health drops by (hurt/2 - defense/4) * 0.03, and only when that is
	/// positive. For example, hurt 10 and defense 8 take 0.09, or 0.03 under skill 2's guard. A
	/// parry first divides hurt by 3.
	/// </summary>
	public void getHurt (float hurt, GameObject tobj)
	{
		// The sound plays even when the hit is then ignored.
		SoundManager.getInstange ().PlayHurt ();
		if (hurtTime > 0) {
			return;
		}
		showHp = true;
		show_hp_time = 200;
		if (iceDefense) {
			// Integer Random.Range(0, 100) returns 0 to 99, so this passes only on 0: one hit in a
			// hundred.
			if (1f > Random.Range (0, 100)) {
				freezeTobj (tobj);
			}
		}
		
		if (Wudi)
			return;
		hurt_color_time = 3;
		animation.color = hurt_color;
		bool isParry = false;
		// A fighter already knocked down or flying cannot parry.
		if (!isKnock && !isKnockFly && Random.Range (0f, 100f) < parryPro) {
			isParry = true;
			animation.Play (name [anima_id] + "_hurt");
			hurt = hurt / 3.0f;
		}
		if (hurt / 2f - defense / 4 > 0) {
			if(DefenseTime>0){
				hp = hp - (hurt / 2 - defense / 4) * 0.03f/3;
			}else{
				hp = hp - (hurt / 2 - defense / 4) * 0.03f;
			}			
			// Immunity frames and the hit spark only follow a hit that took health.
			hurtTime = 30;
			
			if (tobj != null) {
				if (tobj.transform.position.x < transform.position.x) {
					Instantiate(Resources.Load("AttackLightL"), transform.position+ new Vector3(Random.Range (0, 0.1f),Random.Range (0, 0.1f),0), Quaternion.identity);
				} else {
					Instantiate(Resources.Load("AttackLightR"), transform.position+new Vector3(Random.Range (0, 0.1f),Random.Range (0, 0.1f),0), Quaternion.identity);
				}
			}
		}	
		// A non-healer standing still with no target turns on whoever hit it.
		if (roleType != 0 && !isMoving && TObj == null) {
			TObj = tobj;
		}
		// Death clears the skill buttons if they belong to this fighter, keeps the fly pose if
		// flying, and disables the collider; Update then runs the fade-out.
		if (hp <= 0) {
			if(UIManager.SkillRole == gameObject){
				UIManager.ClearSkillBtn();
			}
			if (!isKnockFly) {
				animation.Play (name [anima_id] + "_dead");
			}
			
			showHp = false;
			hp_value.localScale = new Vector3 (0, 1, 1);
			isDead = true;
			hp = 0;
			collider.enabled = false;
		} else {
			return;
		}
	}
	
	/// <summary>
	/// Heals by cure/2 * 0.03, capped at hp_max; e.g. the group heal with attackValue 1 restores
	/// 0.15. Dead fighters are ignored.
	/// </summary>
	public void getCure (float cure, GameObject tobj)
	{
		if (isDead) {
			return;		
		}
		showHp = true;
		show_hp_time = 200;
		Instantiate (Resources.Load ("Cure"), transform.position-Vector3.forward, Quaternion.identity);
		hp = hp + cure/2 * 0.03f;
		if (hp > hp_max) {
			hp = hp_max;
		}
	}
	
	/// <summary>
	/// Knockdown uses the dead clip as its lying pose. A second knock while down is ignored rather
	/// than extending it, and Update counts KnockTime down and stands the fighter up.
	/// </summary>
	public void getKnock (int KnockTime)
	{
		if (isKnock) {
			return;
		}
		animation.Play (name [anima_id] + "_dead");
		this.KnockTime = KnockTime;
		isKnock = true;
	}
	
	/// <summary>
	/// Like getKnock, but Update also slides the fighter toward the isFlyRight side while the
	/// counter runs.
	/// </summary>
	public void getKnockFly (int KnockFlyTime, bool isFlyRight)
	{
		if (isKnockFly) {
			return;
		}
		this.isFlyRight = isFlyRight;
		animation.Play (name [anima_id] + "_dead");
		this.KnockFlyTime = KnockFlyTime;
		isKnockFly = true;
	}
	
	/// <summary>
	/// Fires one skill by id. Ids 12 to 17, 19, 20 and 27 only arm ActionSkill, and the rest act at
	/// once. Id 0, or any id on a dead fighter, does nothing.
	/// </summary>
	public void skill (int skillId)
	{
		if (skillId == 0 ||isDead) {
			return;
		}
		
		if (skillId == 1) {
			SoundManager.getInstange().PlaySkill(1);
			skillobj = Resources.Load("Bong");
			GameObject go = (GameObject)Instantiate (skillobj, transform.position +new Vector3(0,0.1f,0), Quaternion.identity);
			go.transform.parent =transform;
			animation.Play (name [anima_id] + "_skill");
			foreach (GameObject E in EnemyManager.EnemyList) {
				Transform tt = E.transform;
				// The push shrinks with distance as 0.2 divided by it, so an enemy 0.5 away moves
				// 0.4 and one 2 away moves 0.1.
				float dis = (0.2f/Vector3.Distance(transform.position,tt.position));
				if (tt.position.x < transform.position.x) {
					tt.Translate (new Vector3 (-dis , 0, 0));				
				}else{
					tt.Translate (new Vector3 (dis , 0, 0));		
				}
			}
		} else if (skillId == 2) {//防御
			SoundManager.getInstange().PlaySkill(2);
			GameObject go = (GameObject)Instantiate (Resources.Load ("DefenseEffect"), transform.position, Quaternion.identity);
			go.transform.parent =transform;
			animation.Play (name [anima_id] + "_skill");
			// 500 frames of reduced damage, read in getHurt.
			DefenseTime = 500;
			
		} else if (skillId == 3) {//蝙蝠侠技能
			SoundManager.getInstange().PlaySkill(3);
			animation.Play (name [anima_id] + "_skill");			
			Instantiate (Resources.Load ("DeathBong"));
			foreach (GameObject E in EnemyManager.EnemyList) {
				// Hits every enemy for triple attackValue and knocks each down for 300 frames.
				E.GetComponent<EnemyUpdate> ().getHurt (attackValue * 3, gameObject);
				E.GetComponent<EnemyUpdate> ().getKnock (300);
			}
		} else if (skillId == 4) {//治疗技能
			SoundManager.getInstange().PlaySkill(4);
			animation.Play (name [anima_id] + "_skill");
			// Heals every fighter, this one included, through getCure with attackValue * 10.
			foreach (GameObject R in RoleManager.getRoleList()) {	
				GameObject go = Instantiate (Resources.Load ("HPplusBig")) as GameObject;
				go.transform.position = R.transform.position + Vector3.up * 0.1f;
				R.GetComponent<RoleUpdate> ().getCure (attackValue * 10, gameObject);
			}
		} else if (skillId == 5) {//BUFF攻击技能
			// The sound plays before the target check; the buff needs an ally target carrying a
			// RoleUpdate.
			SoundManager.getInstange().PlayBuff();
			if (TObj == null)
				return;
			animation.Play (name [anima_id] + "_skill");
			GameObject bg = Instantiate (Resources.Load ("GongUp")) as GameObject;
			bg.transform.position = TObj.transform.position;
			bg.transform.parent = TObj.transform;
			
			bg = Instantiate (Resources.Load ("BuffGong")) as GameObject;
			bg.transform.position = TObj.transform.position;
			bg.transform.parent = TObj.transform;
			TObj.GetComponent<RoleUpdate> ().BuffGong = true;
		} else if (skillId == 6) {//Wudi绿巨人技能
			SoundManager.getInstange().PlaySkill(6);
			animation.Play (name [anima_id] + "_skill");
			GameObject goo = Instantiate (Resources.Load ("WuDiEffect")) as GameObject;
			goo.transform.position = transform.position + Vector3.up * 0.2f;
			goo.transform.parent = transform.transform;
			Wudi = true;
		} else if (skillId == 7) {
			SoundManager.getInstange().PlaySkill(6);
			animation.Play (name [anima_id] + "_skill");
			foreach (GameObject R in RoleManager.getRoleList()) {
				GameObject goo = Instantiate (Resources.Load ("WuDiEffect")) as GameObject;
				goo.transform.position = R.transform.position + Vector3.up * 0.2f;
				goo.transform.parent = R.transform.transform;
				R.GetComponent<RoleUpdate> ().Wudi = true;
			}
		} else if (skillId == 8) {
			if (TObj == null)
				return;
			animation.Play (name [anima_id] + "_skill");
			// Freezes the current target and hits it for attackValue.
			freezeTobj (TObj);
		} else if (skillId == 9) {
			SoundManager.getInstange().PlayBuff();
			animation.Play (name [anima_id] + "_skill");
			GameObject ID = (GameObject)Instantiate (Resources.Load ("IceDefense"), transform.position, Quaternion.identity);
			ID.transform.parent = transform;
			// Arms the 1 in 100 freeze in getHurt.
			iceDefense = true;
		} else if (skillId == 10) {
			if (TObj == null)
				return;
			animation.Play (name [anima_id] + "_skill");
			GameObject ID = (GameObject)Instantiate (Resources.Load ("Lightning"));
			ID.transform.position = TObj.transform.position;	
			ID.transform.parent = TObj.transform;
			// Twenty times attackValue plus a 100-frame knockdown on the target.
			TObj.GetComponent<EnemyUpdate> ().getHurt(attackValue*20,gameObject);
			TObj.GetComponent<EnemyUpdate> ().getKnock(100);
		} else if (skillId == 11) {
			SoundManager.getInstange().PlayBuff();
			animation.Play (name [anima_id] + "_skill");
			GameObject ID = (GameObject)Instantiate (Resources.Load ("JinkBuff"));
			ID.transform.position = transform.position;				
			ID.transform.parent = transform;
			Wudi = true;
			
		} else if (skillId == 12) {
			// Action skill: the id is stored, and Update then calls ActionSkill every frame until
			// it clears isActionSkill.
			isActionSkill = true;
			ActionSkillId = skillId;
		} else if (skillId == 13) {
			isActionSkill = true;
			ActionSkillId = skillId;
		} else if (skillId == 14) {
			isActionSkill = true;
			ActionSkillId = skillId;
		} else if (skillId == 15) {
			isActionSkill = true;
			ActionSkillId = skillId;
		} else if (skillId == 16) {
			isActionSkill = true;
			ActionSkillId = skillId;
		} else if (skillId == 17) {
			SoundManager.getInstange().PlaySkill(17);
			isActionSkill = true;
			ActionSkillId = skillId;
		} else if (skillId == 18) {
			SoundManager.getInstange().PlaySkill(18);
			animation.Play (name [anima_id] + "_skill");
			GameObject ID = (GameObject)Instantiate (Resources.Load ("CrowEffect"), transform.position, Quaternion.identity);
			ID.transform.parent = transform;		
		} else if (skillId == 19) {
			isActionSkill = true;
			ActionSkillId = skillId;
		} else if (skillId == 20) {
			isActionSkill = true;
			ActionSkillId = skillId;
		} else if (skillId == 21) {
			SoundManager.getInstange().PlayBoom();
			animation.Play (name [anima_id] + "_skill");
			GameObject ID = (GameObject)Instantiate (Resources.Load ("EarthBoom"),transform.position, Quaternion.identity);
			// Enemies within 0.8 units take ten times attackValue and fly for 50 frames away from
			// the fighter.
			BoomFly (attackValue, 50, 0.8f);
		} else if (skillId == 22) {
			SoundManager.getInstange().PlaySkill(22);
			animation.Play (name [anima_id] + "_skill");
			GameObject ID = (GameObject)Instantiate (Resources.Load ("LightningBoom"),transform.position, Quaternion.identity);
			BoomFly (attackValue, 50, 0.8f);
		} else if (skillId == 23) {
			SoundManager.getInstange().PlayBoom();
			animation.Play (name [anima_id] + "_skill");
			GameObject ID = (GameObject)Instantiate (Resources.Load ("FlashBoom"),transform.position, Quaternion.identity);
			BoomFly (attackValue, 50, 0.8f);
		} else if (skillId == 24) {
			SoundManager.getInstange().PlayBoom();
			animation.Play (name [anima_id] + "_skill");
			GameObject ID = (GameObject)Instantiate (Resources.Load ("FireBoom"),transform.position, Quaternion.identity);
			BoomFly (attackValue, 50, 0.8f);
		} else if (skillId == 25) {
			SoundManager.getInstange().PlayBuff();
			animation.Play (name [anima_id] + "_skill");
			GameObject ID = (GameObject)Instantiate (Resources.Load ("JZZEffect"));
			ID.transform.position = transform.position;
			ID.transform.parent = transform;
			Wudi = true;
		} else if (skillId == 26) {
			SoundManager.getInstange().PlayBuff();
			animation.Play (name [anima_id] + "_skill");
			GameObject ID = (GameObject)Instantiate (Resources.Load ("ShunUp"));
			ID.transform.position = transform.position;
			ID.transform.parent = transform;
			
			if (TObj != null) {
				ID = (GameObject)Instantiate (Resources.Load ("ShunBuff"));
				ID.transform.position = TObj.transform.position;
				ID.transform.parent = TObj.transform;
			}
			
			// This fighter's isShun is the only flag set here; the target only receives an effect
			// object.
			isShun = true;
		} else if (skillId == 27) {
			isActionSkill = true;
			ActionSkillId = skillId;
		}
		// Resetting here ends the delay set up by setSkill; the early returns above skip it.
		showSkillTime = 0;
		this.skillId = 0;
	}
	
	/// <summary>
	/// Freezes the given enemy and hits it for attackValue; used by skill 8 and by the ice guard in
	/// getHurt.
	/// </summary>
	void freezeTobj (GameObject tobj)
	{
		if (tobj.transform.position.x < transform.position.x) {
			tobj.GetComponent<EnemyUpdate> ().getFreeze (true);
			tobj.GetComponent<EnemyUpdate> ().getHurt (attackValue, gameObject);
		} else {
			tobj.GetComponent<EnemyUpdate> ().getFreeze (true);
			tobj.GetComponent<EnemyUpdate> ().getHurt (attackValue, gameObject);
		} 
	}
	
	/// <summary>
	/// Called only from the targeted branch of Update, so TObj is set. It spawns an arrow beside
	/// the fighter under the same parent and hands it the damage, the shooter and the target. Only
	/// anima_id 2 plays the arrow sound.
	/// </summary>
	void shoot ()
	{
		if (anima_id == 2) {
			SoundManager.getInstange ().PlayArrow ();
		}
		GameObject go = Instantiate (Resources.Load ("Arrow"), transform.position + new Vector3 (0.15f, 0.15f, -1), Quaternion.identity) as GameObject;
		go.transform.parent = transform.parent;
		arrowUpdate IA=go.GetComponent<arrowUpdate> (); 
		IA.init(attackValue,gameObject,TObj.transform);
	}
	/// <summary>
	/// Stops the sprite and sets stop; startAnima reverses both.
	/// </summary>
	public void stopAnima(){
		stop = true;
		animation.Stop ();
	}
	public void startAnima(){
		stop = false;
		animation.Play ();
	}
	/// <summary>
	/// Copies a hero's stats, adding each F-prefixed field to its base value. hp_max is that health
	/// sum truncated to an int.
	/// </summary>
	public void init(Hero hero){
		this.hero=hero;
		anima_id = hero.id;
		roleType = hero.type;
		sort = hero.sort;
		attackValue = hero.attackValue+hero.FattackValue;
		defense = hero.defense+hero.Fdefense;
		parryPro = hero.parryPro;
		knockPro = hero.knockPro;
		hp  =hero.hp+hero.FHp;
		hp_max = (int)hp;
		level = hero.level;
		speed = speed+hero.FSpeed;
		// Slot i unlocks when level+1 > i*5: slot 0 always, slot 1 from level 5, slot 2 from 10
		// and slot 3 from 15. Locked slots keep their defaults.
		for(int i=0;i<4;i++){
			if(level+1>i*5){
				skilltype[i] = hero.skillType[i];
			}
		}
	}
	/// <summary>
	/// Queues a skill to fire about 30 frames later in Update. A second call before then replaces
	/// the queued id and restarts the wait.
	/// </summary>
	public void setSkill (int skillId)
	{
	   SoundManager.getInstange().PlaySkill(0);
		this.skillId = skillId;
		showSkillTime = 1;
		
	}
	
	/// <summary>
	/// Advances the armed action skill by one stage per call. Stages wait on hard-coded clip names,
	/// and each finished skill clears isActionSkill and both counters. If no target is held, TPoint
	/// becomes the end position so the fighter does not walk back.
	/// </summary>
	void ActionSkill ()
	{
		// Dying mid-skill cancels it and resets the stages.
		if (isDead) {
			isActionSkill = false;
			actionSkillStage = 0;
			actionSkillTime = 0;
			return;
		}
		bool isRight = false;

		// Direction comes from the current facing, set last by moveTo or targeting.
		if (transform.localScale.x > 0) {
			isRight = true;
		} else {
			isRight = false;
		}
		// Skill 12 plays a start clip, then dashes at 4 units per second for ten frames with
		// AoeBlood and camera shake on each, then plays a stop clip.
		if (ActionSkillId == 12) {
			if (actionSkillStage == 0 && !animation.IsPlaying("davis_skill12start")) {
				SoundManager.getInstange().PlaySkill(12);
				animation.Play ("davis_skill12start");
				actionSkillStage++;
			} else if (actionSkillStage == 1 ) {
				if(actionSkillTime<10){
					animation.Play ("davis_skill12ing");
					
					if (isRight) {
						transform.Translate(new Vector3(1,0,0)*Time.deltaTime*4);
					} else {
						transform.Translate(new Vector3(-1,0,0)*Time.deltaTime*4);
					}
					
					AoeBlood(isRight,30);
					actionSkillTime++;
					Shock();
				}else{
					actionSkillStage++;
				}
			} else if (actionSkillStage == 2 && !animation.IsPlaying("davis_skill12stop")) {
					animation.Play ("davis_skill12stop");
					  actionSkillStage++;
			} else if (actionSkillStage == 3 && !animation.IsPlaying("davis_skill12stop")) {
				isActionSkill = false;
				actionSkillStage = 0;
				actionSkillTime = 0;
				if(TObj == null ){
					TPoint = transform.position;
				}
			}
			showSkillTime = 31;
		} else if (ActionSkillId == 13) {
			if (actionSkillStage == 0) {
				animation.Play ("freeze_skill13");
				actionSkillStage++;
			} else if (actionSkillStage == 1 && !animation.IsPlaying("freeze_skill13")) {
				GameObject go;
				if (isRight) {
					// The ice effect spawns ahead on the facing side and is told the direction.
					go = Instantiate (Resources.Load ("TriIceEffect"), transform.position + new Vector3 (0.3919243f,-0.0347333f,0), Quaternion.identity) as GameObject;
				} else {
					go = Instantiate (Resources.Load ("TriIceEffect"), transform.position + new Vector3 ( -0.3919243f,-0.0347333f,0), Quaternion.identity) as GameObject;
				}
				go.transform.GetComponent<TriIceUpdate> ().isRight=isRight;
				actionSkillStage++;
			} else if (actionSkillStage == 2) {
				isActionSkill = false;
				actionSkillStage = 0;
				actionSkillTime = 0;
				if(TObj == null ){
					TPoint = transform.position;
				}
			}
			showSkillTime = 31;
		} else if (ActionSkillId == 14) {
			if (actionSkillStage == 0) {
				
				SoundManager.getInstange().PlaySkill(14);
				animation.Play ("arrower_attack");
				
				actionSkillStage++;
			} else if (actionSkillStage == 1 && !animation.IsPlaying("arrower_attack")) {
				
				GameObject go  = Instantiate (Resources.Load ("IceArrow"), transform.position, Quaternion.identity) as GameObject;
				go.GetComponent<MoveThis> ().isRight = isRight;
				
				actionSkillStage++;
			} else if (actionSkillStage == 2) {
				isActionSkill = false;
				
				actionSkillStage = 0;
				actionSkillTime = 0;
				if(TObj == null ){
					TPoint = transform.position;
				}
			}
			showSkillTime = 31;
		} else if (ActionSkillId == 15) {
			if (actionSkillStage == 0) {
				SoundManager.getInstange().PlaySkill(15);
				animation.Play ("davis_skill15");
				
				actionSkillStage++;
			} else if (actionSkillStage == 1 && !animation.IsPlaying("davis_skill15")) {
				
				GameObject go  = Instantiate (Resources.Load ("BlackHole"),transform.position, Quaternion.identity) as GameObject;
			
				if(isRight){
					go.transform.localScale = new Vector3(1,1,1);
				}else{
					go.transform.localScale = new Vector3(-1,1,1);
				}
				actionSkillStage++;
			} else if (actionSkillStage == 2) {
				isActionSkill = false;
				
				actionSkillStage = 0;
				actionSkillTime = 0;
				if(TObj == null ){
					TPoint = transform.position;
				}
			}
			showSkillTime = 31;
		} else if (ActionSkillId == 16) {
			if (actionSkillStage == 0) {
				SoundManager.getInstange().PlaySkill(16);
				animation.Play ("deep_skill16");
				
				actionSkillStage++;
			} else if (actionSkillStage == 1 && animation.IsPlaying("deep_skill16")) {
				if(isRight){
					transform.Translate(new Vector3(1,0,0)*Time.deltaTime*1);
				}else{
					transform.Translate(new Vector3(-1,0,0)*Time.deltaTime*1);
				}
				foreach(GameObject E in EnemyManager.EnemyList){
					if(Vector3.Distance(E.transform.localPosition,transform.localPosition)<attackDistance){
						if(TObj==null){
							TObj = E;
						}
						E.GetComponent<EnemyUpdate>().getKnockFly(30,isRight);
						E.GetComponent<EnemyUpdate>().getHurt(attackValue*3,gameObject);
					}
				}
			} else if (actionSkillStage == 1 && !animation.IsPlaying("deep_skill16")) {
				isActionSkill = false;
				
				actionSkillStage = 0;
				actionSkillTime = 0;
				if(TObj == null ){
					TPoint = transform.position;
				}
			}
			showSkillTime = 31;
		} else if (ActionSkillId == 17) {
			if (actionSkillStage == 0) {
				animation.Play ("deep_skill17");
				
				actionSkillStage++;
			} else if (actionSkillStage < 80) {
				if(actionSkillStage==40){
					
					GameObject go;
					if(isRight){
						go = Instantiate (Resources.Load ("ExGalibang"), transform.position + new Vector3(0.2299802f,0,0), Quaternion.identity) as GameObject;
						go.transform.rotation = Quaternion.identity;
					}else{
						go = Instantiate (Resources.Load ("ExGalibang"), transform.position + new Vector3(-0.2299802f,0,0), Quaternion.identity) as GameObject;
						// Quaternion (0,1,0,0) is a 180-degree turn about the y axis, mirroring
						// the effect for a left-facing fighter.
						go.transform.rotation = new Quaternion (0, 1, 0, 0);
					}		
 
					foreach(GameObject E in EnemyManager.EnemyList){
						if(Vector3.Distance(E.transform.localPosition,transform.localPosition)<attackDistance*2){
							E.GetComponent<EnemyUpdate>().getKnockFly(30,isRight);
							if(TObj==null){
								TObj = E;
							}
							E.GetComponent<EnemyUpdate>().getHurt(attackValue*30,gameObject);
						}
					}
					Shock();
				}
				
				actionSkillStage++;
			} else if (actionSkillStage == 80) {
				isActionSkill = false;
				
				actionSkillStage = 0;
				actionSkillTime = 0;
				if(TObj == null ){
					TPoint = transform.position;
				}
			}
			showSkillTime = 31;
		} else if (ActionSkillId == 19) {
			if (actionSkillStage == 0 && !animation.IsPlaying("dennis_skill19start")) {
				SoundManager.getInstange().PlaySkill(19);
				animation.Play ("dennis_skill19start");
				actionSkillStage++;
			} else if (actionSkillStage == 1 ) {
				// Skill 19 loops 60 frames and strikes on every 5th, giving 12 hits with AoeBlood
				// type 2, which adds no knock-fly.
				if(actionSkillTime<60){
					if(!animation.IsPlaying("dennis_skill19ing")){
						animation.Play ("dennis_skill19ing");
					}
					
					if (actionSkillTime % 5 == 0) {
						AoeBlood(isRight,30,2);
					}
					actionSkillTime++;
				}else{
					actionSkillStage++;
				}
			} else if (actionSkillStage == 2 && !animation.IsPlaying("dennis_skill19stop")) {
				animation.Play ("dennis_skill19stop");
				  actionSkillStage++;
			} else if (actionSkillStage == 3 && !animation.IsPlaying("dennis_skill19stop")) {
				isActionSkill = false;
				actionSkillStage = 0;
				actionSkillTime = 0;
				if(TObj == null ){
					TPoint = transform.position;
				}
			}
			showSkillTime = 31;
		} else if (ActionSkillId == 20) {
			if (actionSkillStage == 0) {
				SoundManager.getInstange().PlaySkill(20);
				animation.Play ("dennis_skill20start");
				
				actionSkillStage++;
			} else if (actionSkillStage == 1 && !animation.IsPlaying("dennis_skill20start")) {
				animation.Play ("dennis_skill20stop");
				
				GameObject go  = Instantiate (Resources.Load ("LightningBall"), transform.position, Quaternion.identity) as GameObject;
				
				go.GetComponent<MoveThis> ().isRight = isRight;



				actionSkillStage++;
			} else if (actionSkillStage == 2 && !animation.IsPlaying("dennis_skill20stop")) {
				isActionSkill = false;
				actionSkillStage = 0;
				actionSkillTime = 0;
				if(TObj == null ){
					TPoint = transform.position;
				}
			}
			showSkillTime = 31;
			
		} else if (ActionSkillId == 27) {
			// Skill 27 follows skill 12's dash with its own clips, but ends once the looping clip
			// stops, with no separate stop stage.
			if (actionSkillStage == 0 && !animation.IsPlaying("woody_skill17start")) {
				SoundManager.getInstange().PlaySkill(27);
				animation.Play ("woody_skill17start");
				actionSkillStage++;
			} else if (actionSkillStage == 1 ) {
				if(actionSkillTime<10){
					animation.Play ("woody_skill17ing");
					
					if (isRight) {
						transform.Translate(new Vector3(1,0,0)*Time.deltaTime*4);
					} else {
						transform.Translate(new Vector3(-1,0,0)*Time.deltaTime*4);
					}
					
					AoeBlood(isRight,30);
					actionSkillTime++;
					Shock();
				}else{
					actionSkillStage++;
				}
			} else if (actionSkillStage == 2 && !animation.IsPlaying("woody_skill17ing")) {
				isActionSkill = false;
				actionSkillStage = 0;
				actionSkillTime = 0;
				if(TObj == null ){
					TPoint = transform.position;
				}
			}
			showSkillTime = 31;
		}
	}
	
	
	/// <summary>
	/// Hits every enemy within attackDistance for five times attackValue. Type 0 adds a blood
	/// effect and knock-fly, type 2 a combo effect without knock-fly, and any other type knock-fly
	/// alone. An enemy hit becomes the target if none is set.
	/// </summary>
	void AoeBlood (bool isRight, int FlyTime, int type = 0)
	{
		foreach (GameObject E in EnemyManager.EnemyList) {
			if (Vector3.Distance (E.transform.position, transform.position) < attackDistance) {
				if (type == 0) {
					Instantiate (Resources.Load ("BloodEffect"), E.transform.position, Quaternion.identity);
				} else if (type == 2) {
					Instantiate (Resources.Load ("ComboEffect"), E.transform.position, Quaternion.identity);
				}
				if (type != 2) {
					E.GetComponent<EnemyUpdate> ().getKnockFly (FlyTime, isRight);
				}
				if(TObj==null){
					TObj = E;
				}
				E.GetComponent<EnemyUpdate> ().getHurt (attackValue * 5, gameObject);
			}
		}
	}
	
	/// <summary>
	/// Enemies within distance fly away from the fighter for FlyTime frames and take ten times the
	/// given value, which shadows the field.
	/// </summary>
	void BoomFly (float attackValue, int FlyTime, float distance)
	{
		foreach (GameObject E in EnemyManager.EnemyList) {
			if (Vector3.Distance (E.transform.position, transform.position) < distance) {
				bool isRight  = true;
				if (E.transform.position.x < transform.position.x) {
					isRight = false;
				}
				E.GetComponent<EnemyUpdate> ().getKnockFly (FlyTime, isRight);
				E.GetComponent<EnemyUpdate> ().getHurt (attackValue * 10, gameObject);
			}
		}
	}
	/// <summary>
	/// Raises CameraUpdate's shared shake flag.
	/// </summary>
	void Shock ()
	{
		CameraUpdate.isShock = true;
	}
	/// <summary>
	/// True when pos is strictly closer than dis to the fighter.
	/// </summary>
	public bool isNear (float dis, Vector3 pos)
	{
		if (Vector3.Distance (pos, transform.position) < dis) {
			return true;
		}
		return false;
	}
}
