/*
 * Drives one enemy in a 2D tk2d battle by running a frame-counted state machine in Update. Each
 * unpaused frame it clamps the enemy to the map, then ticks its timers. It handles death fading,
 * freeze and knockback first; then it may start or continue a special skill. Otherwise it picks a
 * target by attack_type (a random living Hero for melee and ranged, the most injured living Enemy
 * for healers) and walks, attacks, shoots or heals, with animation frames named "over" deciding
 * when a hit lands. Other scripts call the public getHurt, getCure, getKnock, getKnockFly,
 * getFreeze and init to push state in; Update consumes it on later frames.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyUpdate : MonoBehaviour {
	
	/// <summary>
	/// Rest point the enemy walks back to when it has no target. It is reset to the current
	/// position on every frame that has a target and whenever the map clamp moves the enemy, so
	/// losing a target normally leaves the enemy standing where it is.
	/// </summary>
	public Vector3 TPoint;
	/// <summary>
	/// Melee stopping range. init adds 0.1 for anima_id 3 and 5, giving 0.4.
	/// </summary>
	private float DISTENCE=0.3f;
	private bool isMoving;
	//攻击、受击动画
	private tk2dAnimatedSprite animation;

	public bool isSelect;
	public GameObject TObj;//目标对象
	public Vector3 TObj_Point;//目标对象临时点
	
	private Transform hp_value;//hp
	private Transform hp_frame;
	public float hp;
	private float hp_max;//大号血量
	
	public float attack_hurt;//攻击力
	public int defense=0;//防御力
	public bool isDead;//是否死亡

	private tk2dSprite hpFrameSprite;
	private tk2dSprite hpValueSprite;
	private bool showHp=false;
	public bool stop;//付费项目中的停止
	
	/// <summary>
	/// Frame countdowns: about 100 frames lying dead before fading, 3 frames of hurt tint, 200
	/// frames of visible hp bar.
	/// </summary>
	private int dead_time=100;
	private int hurt_color_time=3;
	private int show_hp_time=200;
	private Color hurt_color=new Color(1, 0.6f, 0.6f ,1);
	public bool isFreeze;
	private bool isKnock;
	private bool isKnockFly;
	private int KnockTime;
	private int KnockFlyTime;
	/// <summary>
	/// Chance in 0..1 that an incoming hit is cut to a third, checked in getHurt only while not
	/// knocked down or flying.
	/// </summary>
	public float parryPro=0.1f;//被unity怪格挡的概率
	
	/// <summary>
	/// Frames left in which getHurt ignores hits entirely; set to 30 after damage is taken.
	/// </summary>
	private int hurtTime=0;
	private bool isWudi=false;//是否无敌
	
	/// <summary>
	/// attackCDTime counts up to 80 and an attack may start only once it reaches 80; starting the
	/// attack animation resets it to 0.
	/// </summary>
	private int attackCDTimeMax=80;//攻击CD间隔
	private int attackCDTime;

	public int attack_type;//攻击类型  0是治疗，1为近战、2为远程
	public int anima_id;//动画id
	
	//远程攻击专用的小技能
	private int shootCDTimeMax=30;//远程攻击间隔时间
	/// <summary>
	/// Update decrements this while it is &gt;= 0, so it rests at -1; shooting and healing are
	/// allowed only when it is below 0.
	/// </summary>
	private int shootCDTime;

	public float attack_speed=10f;

	//大招
	private int[] SkillCDTime=new int[4];
	/// <summary>
	/// Per-slot cooldown frames and per-frame trigger chances in percent, indexed the same as
	/// SkillId.
	/// </summary>
	private int[] SkillCDTimeMax={300,500,900,1000};
	private int[] SkillId=new int[4];
	private int[] probability={20,20,20,10};
	private int CurrSkillId;
	private bool isSkill=false;
	private int SkillStage;
	private int SkillTime;
	private bool isFlyRight;
	private GameObject bomb;

	//巫师初始朝向  false为左，true为右
	private bool isRight=true;

	public float moveSpeed=0.5f;

	// Use this for initialization
	void Start () {
		
		// anima_id 6 is never added to EnemyManager.EnemyList, and the removal on death skips it
		// the same way.
		if (anima_id!=6){
			EnemyManager.EnemyList.Add(gameObject);
		}
		isDead=false;
		// Copies y into z so that depth order follows vertical position.
		transform.position=new Vector3(this.transform.position.x,this.transform.position.y,this.transform.position.y);
		isMoving=false;
		TObj=null;
		animation=transform.GetComponent<tk2dAnimatedSprite>();
		// Expects a child "hp" with a grandchild "value", both carrying tk2dSprite components.
		hp_frame=transform.FindChild("hp");
		hpFrameSprite=hp_frame.GetComponent<tk2dSprite>();
		hp_value=hp_frame.FindChild("value");
		hpValueSprite=hp_value.GetComponent<tk2dSprite>();
	}
	
	// Update is called once per frame
	void Update () {
		
		// While paused nothing runs, not even the map clamp or the timers.
		if (CameraUpdate.pause){
			return;
		}
		//控制角色的移动区域
		animation.ClipFps=attack_speed;
		// The clamp runs before the stop check, so even stopped enemies are kept inside the map
		// bounds.
		if (transform.localPosition.x>UIManager.MapRight){
			transform.localPosition=new Vector3(UIManager.MapRight,this.transform.localPosition.y,transform.localPosition.z);
			TPoint=transform.position;
		}else if (transform.localPosition.x<UIManager.MapLeft){
			transform.localPosition=new Vector3(UIManager.MapLeft,this.transform.localPosition.y,transform.localPosition.z);
			TPoint=transform.position;

		}
		
		// The stop flag freezes all timers and behaviour below this point.
		if (stop){
			return;
		}
		if (hurtTime>0){
			hurtTime--;
		}

		// Dead enemies wait dead_time frames, then lose 0.1 alpha per frame, which takes about 10
		// frames from full opacity. They are then removed from the list and destroyed. Nothing
		// past this point runs once isDead is set.
		if (isDead){
			if (dead_time>0){
				dead_time--;;
			}else if (animation.color.a>0){
				animation.color=new Color(1, 1, 1 ,animation.color.a-0.1f);
			}else {
				if (anima_id!=6){
					EnemyManager.EnemyList.Remove(gameObject);
				}
				Destroy(gameObject);
			}
			return;
		}
		if (showHp){
				hpFrameSprite.color=new Color(1, 1, 1 ,1);
				hpValueSprite.color=new Color(1,1,1,1);
				// The bar fill is the hp fraction; for example 30 of 60 hp gives an x scale of
				// 0.5.
				hp_value.localScale=new Vector3(hp*1.0f/hp_max,1,1);
				// Mirrors the bar opposite to the body so the bar is not shown flipped when the
				// enemy faces left.
				if (transform.localScale.x<0){
					hp_frame.localScale=new Vector3(-1f,1,1);
				}else {
					hp_frame.localScale=new Vector3(1f,1,1);
				}
				if (show_hp_time>0){
					show_hp_time--;
				}else {
					showHp=false;
				}
		}else {
			hpFrameSprite.color=new Color(1, 1, 1 ,0f);
			hpValueSprite.color=new Color(1,1,1,0f);
		}
		
		if (hurt_color_time>0){
			hurt_color_time--;
		}else {
			animation.color=Color.white;
		}
		
		// Cooldowns tick before the freeze check, so they keep recovering while frozen.
		if (attackCDTime<attackCDTimeMax){
			attackCDTime++;
		}

		if (shootCDTime>=0){
			shootCDTime--;
		}
		
		// While frozen the enemy skips knockback, skills, targeting and movement.
		if (isFreeze){
			return;
		}
		
		
		
		// Knock-fly slides the enemy 3 units per second sideways. Because getKnockFly also sets
		// isKnock, the knock-down countdown usually runs after the flight ends, and only then is
		// _standup played.
		if(isKnockFly){
			if (KnockFlyTime>0){
				KnockFlyTime--;
				if (isFlyRight){
					transform.Translate(new Vector3(1,0,0)*Time.deltaTime*3);
				}else {
					transform.Translate(new Vector3(-1,0,0)*Time.deltaTime*3);
				}
				
			}else {
				if (!isKnock){
					animation.Play(name[anima_id]+"_standup");
				}
				isKnockFly=false;
			}
			return;
		}
		
		if (isKnock){
			if (KnockTime>0){
				KnockTime--;
			}else {
				animation.Play(name [anima_id]+"_standup");
				isKnock=false;		
			}
			return;
		}

		//判断技能释放逻辑
		if (!isSkill){
			// The skill roll happens only while no skill is active, so SkillCDTime counters also
			// advance only then.
			SkillLogic();
		}else if (CurrSkillId!=0){
			skill(CurrSkillId);
			return;
		}
		
		// Picks a random Hero. If it is alive the frame ends and acting starts next frame; if it
		// is dead TObj stays null and another pick is tried next frame.
		if (TObj==null){
			if (attack_type==1||attack_type==2){
				GameObject[] array=GameObject.FindGameObjectsWithTag("Hero");
				if (array.Length>0){
					GameObject temp = array[Random.Range(0, array.Length)];
					if (!temp.GetComponent<RoleUpdate>().isDead){
						TObj=temp;
						return;
					}else {
						TObj=null;
					}
				}else {
					TObj=null;
				}
			}
		}
		
		// A healer retargets every frame to the living tagged enemy with the lowest hp fraction,
		// which can be itself. It heals only when that target is below hp_max.
		if (attack_type==0){
			GameObject[] array=GameObject.FindGameObjectsWithTag("Enemy");
				if (array.Length>0){
					TObj = array[0];
					foreach (GameObject person in array){
						EnemyUpdate em=person.GetComponent<EnemyUpdate>();
						if (em==null||em.isDead){
							continue;
						}
						EnemyUpdate TObj_update=TObj.GetComponent<EnemyUpdate>();
						if (TObj_update.isDead||(TObj_update.hp/TObj_update.hp_max)>(em.hp/em.hp_max)){
							TObj=person;
						}
					}
				}
		}
		
		if (TObj!=null){
			//对面对象死亡则重新遍历
			if (attack_type!=0){
				// A dead hero target is dropped and reacquired on a later frame.
				if (TObj.GetComponent<RoleUpdate>().isDead){
					TObj=null;
					return;
				}
			}
			if (transform.position.x<TObj.transform.position.x){
			
				// Only melee enemies (type 1) chase; ranged and healer enemies turn to face the
				// target but keep their last TObj_Point.
				if (attack_type!=0&&attack_type!=2){
					TObj_Point=TObj.transform.position;
				}
			
				transform.localScale=new Vector3(1,1,1); 	
			}else {
			
				if (attack_type!=0&&attack_type!=2){
					TObj_Point=TObj.transform.position;
				}
				transform.localScale=new Vector3(-1,1,1);
			}
			// Walking wins while the melee attack animation is not playing and the enemy is
			// farther than DISTENCE; an attack already in progress is never cut short by the
			// target moving away.
			if (attack_type!=0&&attack_type!=2&&!animation.IsPlaying(name[anima_id]+"_attack1")&&Vector3.Distance(transform.position,TObj_Point)>DISTENCE){
				moveTo(TObj_Point);
			}else {
			if (attack_type==1){
				// A new attack starts when the cooldown is full and no hurt animation plays; while
				// the attack plays, every frame showing the "over" sprite deals damage.
				if (animation.IsPlaying(name[anima_id]+"_attack1")||attackCDTime>=attackCDTimeMax){
					if (!animation.IsPlaying(name[anima_id]+"_hurt")){
						
						if (!animation.IsPlaying(name[anima_id]+"_attack1")){
							animation.Play(name[anima_id]+"_attack1");
							attackCDTime=0;
						}else {
							if (animation.CurrentSprite.name=="over"){
								TObj.GetComponent<RoleUpdate>().getHurt(attack_hurt,gameObject);
							}
						}
					}
				}else {
					if (!animation.IsPlaying(name[anima_id]+"_stand")){
						animation.Play(name[anima_id]+"_stand");
					}
				}
			}else if (attack_type==2){
				//远程攻击时，需要锁死治疗目标的位置
				if (!animation.IsPlaying(name[anima_id]+"_hurt")){
					if (animation.IsPlaying(name[anima_id]+"_attack1")||attackCDTime>=attackCDTimeMax){
						if (!animation.IsPlaying(name[anima_id]+"_attack1")){
							animation.Play(name[anima_id]+"_attack1");
							attackCDTime=0;
						}else {
							if (animation.CurrentSprite.name=="over"){
								// The 30-frame shoot cooldown keeps the "over" frame from firing
								// more than one arrow per attack.
								if (shootCDTime<0){
									shoot();
									shootCDTime=shootCDTimeMax;
								}
							}
						}
					}else {
						if (!animation.IsPlaying(name[anima_id]+"_stand")){
							animation.Play(name[anima_id]+"_stand");
						}
					}
				}
			}else if (attack_type==0){
				if (!animation.IsPlaying(name[anima_id]+"_hurt")){
					// Heals only when the chosen target is below hp_max and the shoot cooldown has
					// elapsed. The heal reuses shootCDTime, so it too is limited to one per 30
					// frames.
					if (shootCDTime<0&&TObj.GetComponent<EnemyUpdate>().hp<TObj.GetComponent<EnemyUpdate>().hp_max){
					if (animation.IsPlaying(name[anima_id]+"_attack1")||attackCDTime>=attackCDTimeMax){
						if (!animation.IsPlaying(name[anima_id]+"_attack1")){
							animation.Play(name[anima_id]+"_attack1");
							attackCDTime=0;
						}else {
							if (animation.CurrentSprite.name=="over"){
								TObj.GetComponent<EnemyUpdate>().getCure(attack_hurt);
								shootCDTime=shootCDTimeMax;
							}
						}
					}else {
						if (!animation.IsPlaying(name[anima_id]+"_stand")){
							animation.Play(name[anima_id]+"_stand");
						}
					}
				}else {
						if (!animation.IsPlaying(name[anima_id]+"_stand")&&!animation.IsPlaying(name[anima_id]+"_hurt")){
							animation.Play(name[anima_id]+"_stand");
						}
					}
				}else {
					if (!animation.IsPlaying(name[anima_id]+"_stand")&&!animation.IsPlaying(name[anima_id]+"_hurt")){
						animation.Play(name[anima_id]+"_stand");
					}
				}
			}
			}
			TPoint=transform.position;
		}else {
			// With no target, the enemy walks back to TPoint and plays stand once within 0.01.
			if (Vector3.Distance(transform.position,TPoint)>0.01){
				moveTo(TPoint);
			}else {
				if (!animation.IsPlaying(name[anima_id]+"_stand")&&!animation.IsPlaying(name[anima_id]+"_hurt")){
						animation.Play(name[anima_id]+"_stand");
					}
			}
		}
	}
	
	/// <summary>
	/// Animation prefixes indexed by anima_id; clip names are built as prefix plus suffixes such as
	/// "_walk" or "_attack1".
	/// </summary>
	private static string[] name={"sorcerer","redhat","hunter","mark","nino","buu","buuMini","miao"};
	
	//对象移动
	private void moveTo(Vector3 TPoint){
		
		// MoveTowards never overshoots the point, so the enemy stops exactly on it. The walk clip
		// is not forced over a hurt clip.
		Vector3 targetPosition=Vector3.MoveTowards(transform.position,TPoint,Time.deltaTime*moveSpeed);
		
		transform.position=targetPosition;

		if (!animation.IsPlaying(name[anima_id]+"_walk")&&!animation.IsPlaying(name [anima_id]+"_hurt")){
			animation.Play(name[anima_id]+"_walk");
		}	
	}

	/// <summary>
	/// Same movement as moveTo but with a caller-supplied speed and no animation change; used by
	/// the dash skill.
	/// </summary>
	private void runTo(Vector3 TPoint,float moveSpeed){
		
		Vector3 targetPosition=Vector3.MoveTowards(transform.position,TPoint,Time.deltaTime*moveSpeed);
		
		transform.position=targetPosition;
		
	}

	//对象受击
	public void getHurt (float hurt,GameObject tobj){
		
		// During the 30-frame window after taking damage, the whole hit is dropped, including
		// sound and tint.
		if (hurtTime>0){
			
			return;
		}

		if (tobj!=null){
			if (tobj.GetComponent<RoleUpdate>().anima_id==5){
				SoundManager.getInstange().PlaySword();
			}else {
				SoundManager.getInstange().PlayHurt();
			}
		}else {
			SoundManager.getInstange().PlayHurt();
		}

		// Non-healers switch their target to whoever hit them, which may be null when no attacker
		// is passed.
		if (attack_type!=0){
			if (!isMoving)
			 	TObj=tobj;
		}
		
		showHp=true;
		show_hp_time=200;
	
		hurt_color_time=3;
		hurt_color=hurt_color;
		animation.color=hurt_color;

		// Invulnerable enemies still show the hit tint and hp bar but take no damage.
		if (isWudi){
			return;
		}
		if (!isKnock&&!isKnockFly){
			if (parryPro>Random.Range(0.0f,1.0f)){
				animation.Play(name[anima_id]+"_hurt");
				hurt/=3.0f;
			}	
		}
		
		// Damage needs hurt above defense, then uses half the hit minus a quarter of defense
		// (integer division), scaled by 0.03. Example: hurt 100, defense 6 gives (50 - 1) * 0.03 =
		// 1.47 hp lost.
		if ((hurt-defense)>0){
			hp-=((hurt/2-defense/4)*0.03f);
			hurtTime=30;
			
				if (TObj==null){
					// No side for the hit light, but the death check below still runs.
				}else if (TObj.transform.position.x<transform.position.x){
				
					Instantiate(Resources.Load("AttackLightL"),transform.position+new Vector3(Random.Range(0.0f,0.1f),Random.Range(0.0f,0.1f),0),Quaternion.identity);
				}else {
			
					Instantiate(Resources.Load("AttackLightR"),transform.position+new Vector3(Random.Range(0.0f,0.1f),Random.Range(0.0f,0.1f),0),Quaternion.identity);
				}
		}
		
		// The dead clip is skipped while knock-flying; Update plays no further clips once isDead
		// is set.
		if (hp<=0){
			
			if (!isKnockFly){
				animation.Play(name[anima_id]+"_dead");
			}

			showHp=false;
			hp_value.localScale=new Vector3(0,1,1);
			isDead=true;
			hp=0;
			return;
		}
	}
	/// <summary>
	/// Uses the _dead clip as the knocked-down pose; Update counts KnockTime frames and then plays
	/// _standup. Ignored while already knocked, frozen or invulnerable.
	/// </summary>
	public void getKnock(int KnockTime){
		
		if (isWudi||isKnock||isFreeze){
			return;
		}

		animation.Play(name[anima_id]+"_dead");
		this.KnockTime=KnockTime;
		isKnock=true;	
	}

	public void getKnockFly(int KnockFlyTime,bool isFlyRight){
		if (isWudi||isKnockFly||isFreeze){
			return;
		}
		
		this.isFlyRight=isFlyRight;
		animation.Play(name[anima_id]+"_dead");
		this.KnockFlyTime=KnockFlyTime;
		isKnockFly=true;
		// Adds a 20-frame knock-down after the flight. For example, getKnockFly(30, true) slides
		// right for 30 frames, lies down for 20, then stands up.
		getKnock(20);
	}

	/// <summary>
	/// Sets stop so Update halts after the map clamp; startAnima clears it and resumes the clip.
	/// </summary>
	public void stopAnima(){
		stop=true;
		animation.Stop();
	}

	public void startAnima(){
		stop=false;
		animation.Play();
	}
	/// <summary>
	/// Must run before the enemy acts. hp_max is taken from the starting hp at the end, so the
	/// enemy starts at full health.
	/// </summary>
	public void init (Enemy enemy){
		anima_id=enemy.animaId;
		hp=enemy.hp;
		attack_type=enemy.attackType;
		SkillId=enemy.skillId;
		parryPro=enemy.parryPro;
		attack_hurt=enemy.attackValue;
		// anima_id 3 and 5 get the hp bar raised 0.1 and a 0.1 longer melee reach.
		if (anima_id==3){
			transform.FindChild("hp").position+=new Vector3(0,0.1f,0);
			DISTENCE+=0.1f;
		}else if (anima_id==4){
			
		}else if (anima_id==5){
			transform.FindChild("hp").position+=new Vector3(0,0.1f,0);
			DISTENCE+=0.1f;
		}
		hp_max=hp;
	}


	private void shoot(){

		if (anima_id==2){
			SoundManager.getInstange().PlayArrow();
		}

		// The arrow spawns up and in front in z and shares this enemy's parent. It is given the
		// damage, the shooter and the target's transform.
		GameObject arrow=Instantiate(Resources.Load("Arrow"),transform.position+new Vector3(0.15f,0.15f,-1),Quaternion.identity) as GameObject;
		arrow.transform.parent=transform.parent;
		arrowUpdate arrow_update=arrow.GetComponent<arrowUpdate>();
		arrow_update.init(attack_hurt,gameObject,TObj.transform);
	}

	/// <summary>
	/// Dead enemies cannot be healed. Healing is scaled like damage: a cure of 100 adds 100 / 2 *
	/// 0.03 = 1.5 hp, capped at hp_max.
	/// </summary>
	public void getCure(float cure){
		if (isDead){
			return;
		}
		showHp=true;
		show_hp_time=200;
		Instantiate(Resources.Load("Cure"),transform.position-Vector3.forward,Quaternion.identity);
		hp+=cure/2.0f*0.03f;
		if (hp>hp_max){
			hp=hp_max;
		}
	}

	/// <summary>
	/// The ice effect is parented to the enemy so it follows it, and it is mirrored when isRight is
	/// true. isFreeze stays set until it is cleared from outside.
	/// </summary>
	public void getFreeze(bool isRight){
		SoundManager.getInstange().PlayFreeze();
		GameObject ice=Instantiate(Resources.Load("ice"))as GameObject;
		if (isRight){
			ice.transform.localScale=new Vector3(-1,1,1);
		}else {
			ice.transform.localScale=new Vector3(1,1,1);
		}
		ice.transform.position=transform.position;
		ice.transform.parent=transform;
		isFreeze=true;
	}

	public Vector3 getPosition(){
		return transform.position;
	}

	/// <summary>
	/// Pulls the enemy toward the point at 1 unit per second for each call.
	/// </summary>
	public void BlackHoleTo(Vector3 TPoint){
		Vector3 targetPosition=Vector3.MoveTowards(transform.position,TPoint,Time.deltaTime*1f);
		transform.position=targetPosition;
	}


	//技能关于敌人
	private void SkillLogic(){
		//判断随机释放的技能，因为这个游戏的技能由出现过的敌人给出，所以把每个敌人的技能都写在对应的怪物身上
		//每一帧遍历，释放技能优先级和数组中靠前的技能优先级一致
		for (int i=0;i<4;i++){
			//该怪物没有该技能
			if (SkillId[i]==0){
				continue;
			}
			// A slot becomes eligible once its counter exceeds its max, for example on the 302nd
			// call for slot 0 after 301 increments. From then on it rolls every frame.
			if (SkillCDTime[i]>SkillCDTimeMax[i]){
				// Both arguments are ints, so the roll is 0..99 and a chance of 20 succeeds 20% of
				// the time. The first slot to succeed wins, and later slots do not tick on that
				// frame.
				float tempPro=Random.Range(0,100);
				if (tempPro<probability[i]){
					CurrSkillId=SkillId[i];
					SkillCDTime[i]=0;
					isSkill=true;
					break;
				}
			}else {
				SkillCDTime[i]++;
			}
		}
	}
	
	/// <summary>
	/// Each skill is a small stage machine driven once per frame. Stage 0 starts an animation, a
	/// later stage fires the effect when that animation ends, and the last stage clears isSkill,
	/// SkillStage and SkillTime.
	/// </summary>
	private void skill(int CurrSkillId){
		if (isDead){
			CurrSkillId=0;
			SkillTime=0;
			isSkill=false;
			SkillStage=0;
			return;
		}
		bool isRight=false;
		// Facing comes from the sign of the x scale that Update sets toward the target.
		if (transform.localScale.x>0){
			isRight=true;
		}else {
			isRight=false;
		}
		//巫师
		if (CurrSkillId==1){
			// Skill 1 lasts 100 frames, rushing forward at 1 unit per second and applying a
			// 0.3-radius knock-fly around itself on every one of those frames.
			if (SkillTime<100){
				isSkill=true;
				if (!animation.IsPlaying("mark_skill1")){
					animation.Play("mark_skill1");
				}
				Rush(1,isRight);
				AOEKnockFly(isRight,transform.position);
				SkillTime++;
			}else {
				CurrSkillId=0;
				SkillTime=0;
				isSkill=false;
			}
		}
		//邦尼兔
		else if (CurrSkillId==2){
			// Skill 2 spawns a bomb above the enemy, throws it at the first role in RoleManager's
			// list when the start clip ends, and finishes when the throw clip ends.
			if (SkillStage==0){
				bomb=Instantiate(Resources.Load("Bomb"))as GameObject;
				if (transform.localScale.x>0){
					bomb.transform.position=transform.position+new Vector3(0.1f,0.5f,0);
				}else {
					bomb.transform.position=transform.position+new Vector3(-0.1f,0.5f,0);
				}
				animation.Play("mark_skill2start");
				SkillStage=1;
				isSkill=true;
			}else if (SkillStage==1&&!animation.IsPlaying("mark_skill2start")){
				animation.Play("mark_skill2ing");
				GameObject TObj=RoleManager.getRoleList()[0];
				BombUpdate bomb_script=bomb.GetComponent<BombUpdate>();
				bomb_script.ThrowBomb(TObj.transform.position);
				SkillStage=2;
			}else if (SkillStage==2&&!animation.IsPlaying("mark_skill2ing")){
				CurrSkillId=0;
				SkillTime=0;
				isSkill=false;
				SkillStage=0;
			}

		}
		//红帽妹
		else if (CurrSkillId==3){
			// Skill 3 spawns a lightning effect 0.2 in front once its clip ends and passes the
			// facing on to it.
			if (SkillStage==0){
				isSkill=true;
				animation.Play("nino_skill3");
				SkillStage=1;
			}else if (SkillStage==1&&!animation.IsPlaying("nino_skill3")){
				GameObject lightning=Instantiate(Resources.Load("TriLightning"))as GameObject;
				if (isRight){
					lightning.transform.position=transform.position+new Vector3(0.2f,0,0);
				}else {
					lightning.transform.position=transform.position+new Vector3(-0.2f,0,0);
				}
				lightning.GetComponent<LightningUpdate>().isRight=isRight;
				SkillStage=2;
			}else if (SkillStage==2){
				CurrSkillId=0;
				SkillTime=0;
				isSkill=false;
				SkillStage=0;
			}
		}
		//蓝帽哥
		else if (CurrSkillId==4){
			// Skill 4 picks a random role, becomes invulnerable and dashes at three times
			// moveSpeed until within 0.2 of it.
			if (SkillStage==0){
				// The integer Random.Range excludes its upper bound, so any role in the list can be
				// chosen.
				TObj=RoleManager.getRoleList()[Random.Range(0,RoleManager.getRoleList().Count)];
				if (TObj.transform.position.x<transform.position.x){
					transform.localScale=new Vector3(-1,1,1);
				}else {
					transform.localScale=new Vector3(1,1,1);
				}
				isWudi=true;
				animation.Play("buu_skill4");
				SkillStage=1;
			}else if (SkillStage==1){
				if (Vector3.Distance(transform.position,TObj.transform.position)<0.2f){
					SkillStage=2;
					isWudi=false;
				}else {
					runTo(TObj.transform.position,moveSpeed*3);
					if (!animation.IsPlaying("buu_skill4")){
						animation.Play("buu_skill4");
					}
				}
			}
			else if (SkillStage==2){
				CurrSkillId=0;
				SkillTime=0;
				isSkill=false;
				SkillStage=0;
			}
		}
		//历史黑仔
		else if (CurrSkillId==5){
			// Skill 5 places a blast 0.2 forward and 0.2 up and knocks roles within 0.5 of that
			// point into the air.
			if (SkillStage==0){
				animation.Play("buu_skill5");
				SkillStage=1;
				isSkill=true;
			}else if (SkillStage==1&&!animation.IsPlaying("buu_skill5")){
				GameObject boom=Instantiate(Resources.Load("Boom"))as GameObject;
				if (isRight){
					boom.transform.position=transform.position+new Vector3(0.2f,0.2f,0);
					AOEKnockFly(isRight,transform.position+new Vector3(0.2f,0.2f,0),0.5f);
				}else {
					boom.transform.position=transform.position+new Vector3(-0.2f,0.2f,0);
					AOEKnockFly(isRight,transform.position+new Vector3(-0.2f,0.2f,0),0.5f);
				}
				SkillStage=2;

			}else if (SkillStage==2){
				CurrSkillId=0;
				SkillTime=0;
				isSkill=false;
				SkillStage=0;
			}
		}
		//黑仔大宝
		else if (CurrSkillId==6){
			if (SkillStage==0){
				animation.Play("buu_skill6");
				SkillStage=1;
				isSkill=true;
			}else if (SkillStage==1&&!animation.IsPlaying("buu_skill6")){
				Instantiate(Resources.Load("EarthBoom"),transform.position,Quaternion.identity);
				// Double damage with a 20-frame flight for roles within 0.5 of this enemy.
				BoomFly(attack_hurt*2,20,0.5f);
				SkillStage=2;
			}else if (SkillStage==2){
				CurrSkillId=0;
				SkillTime=0;
				isSkill=false;
				SkillStage=0;
			}
		}
		//分身
		else if (CurrSkillId==7){
			// Skill 7 spawns four minis on the frame after the clip starts, without waiting for it
			// to end.
			if (SkillStage==0){
				animation.Play("buu_skill6");
				SkillStage=1;
				isSkill=true;
			}else if (SkillStage==1){
				Instantiate(Resources.Load("EarthBoom"),transform.position,Quaternion.identity);
				for (int i=0;i<4;i++){
					GameObject miao=Instantiate(Resources.Load("BuuMini"),transform.position,Quaternion.identity)as GameObject;
					EnemyUpdate em=miao.GetComponent<EnemyUpdate>();
					em.attack_hurt=attack_hurt;
					// Each mini gets a third of the caster's current hp and max hp and the same
					// attack power. These are set directly here, not through init.
					em.hp=hp/3;
					em.hp_max=hp_max/3;
					miao.transform.parent=transform.parent;
				}
				SkillStage=2;
			}else if (SkillStage==2){
				CurrSkillId=0;
				SkillTime=0;
				isSkill=false;
				SkillStage=0;
			}
		}
	}

	/// <summary>
	/// Each role closer than distance is launched away from this enemy along x, then hurt by
	/// attackValue.
	/// </summary>
	private void BoomFly(float attackValue,int FlyTime,float distance){
		foreach (GameObject GO in RoleManager.getRoleList()){
			if (Vector3.Distance(GO.transform.position,transform.position)<distance){
					bool isRight=true;
					if (GO.transform.position.x<transform.position.x){
						isRight=false;
					}
					GO.GetComponent<RoleUpdate>().getKnockFly(FlyTime,isRight);
					GO.GetComponent<RoleUpdate>().getHurt(attackValue,gameObject);
				}
		}
	}

	/// <summary>
	/// Moves Speed units per second along local x, right or left.
	/// </summary>
	private void Rush(int Speed,bool isRight){
		if (isRight){
				transform.Translate(new Vector3(1,0,0)*Time.deltaTime*Speed);
		}else {
			transform.Translate(new Vector3(-1,0,0)*Time.deltaTime*Speed);
		}
	}


	/// <summary>
	/// Checks the RoleUpdate components under this enemy's parent. Each role near Pos is launched
	/// for 30 frames and then takes half of attack_hurt.
	/// </summary>
	private void AOEKnockFly(bool isFlyRight,Vector3 Pos,float distance=0.3f){
		RoleUpdate[] RoleList=transform.parent.GetComponentsInChildren<RoleUpdate>();
		foreach (RoleUpdate ru in RoleList){
			if (ru.isNear(distance,Pos)){
				ru.getKnockFly(30,isFlyRight);
				ru.getHurt(attack_hurt*0.5f,gameObject);
			}
		}
	}

}
