/*
 * Plays clips through one shared static instance. Each request loads a clip from Resources by
 * name, adds a fresh AudioSource to a "Player" object under Main Camera, starts it, and then
 * deletes every stopped source on that object except FightBgm. FightBgm keeps the looping fight
 * music so that stopFightBgm can pause and resume it. isPlaying reports whether any source under
 * Player is still sounding.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

	private string[] HitSoundsName = new string[] {"hit1","hit2","hit3"};
	private string[] SwordSoundsName = new string[] {"soundsword1","soundsword2"};

	private GameObject Player;
	//定义一个变量存放音效组件
	private AudioSource pas ;
	private static SoundManager mSoundManager=new SoundManager();

	//播放战斗背景音乐
	public AudioSource FightBgm;

	public static SoundManager getInstange(){
		return mSoundManager;
	}
	//判断AudioSource是否存在播放状态
	public bool isPlaying () {
		//判断Player对象中是否有正在播放的音效
		if (Player == null) {
			return false;
		}
		foreach (AudioSource temp in Player.GetComponentsInChildren<AudioSource>()) {
			if(temp.isPlaying){
				return true;
			}
		}
		return false;
	}
	//Buff技能释放
	public void PlayBuff(){
		this.Play ("soundskillbuff");
	}
	//播放攻击时的挥剑声音
	public void PlaySword(){
		// Integer Random.Range excludes the max, so index 0 or 1 is picked.
		this.Play(SwordSoundsName[Random.Range(0,2)]);
	}
	//播放点击按钮的声音
	public void PlayBtn(){
		this.Play("m_ok");
	}
	//播放胜利的声音
	public void PlayStageWin(){
		this.Play("m_end");
	}
	//播放升级的声音
	public void PlayLevelup(){
		this.Play("m_levelup");
	}
	//弓箭射出的声音
	public void PlayArrow(){
		this.Play("soundarrow");
	}
	//冰箭射出的声音
	public void PlayFreeze(){
		this.Play("soundfreeze");
	}
	//受伤的声音
	public void PlayHurt(){
		this.Play(HitSoundsName[Random.Range(0,3)]);
	}
	//闪电的声音
	public void PlayLightning(){
		this.Play("soundlightning");
	}
	//爆炸的声音
	public void PlayBoom(){
		this.Play("soundboom");
	}
	//技能音效
	public void PlaySkill(int num=0){
		// 0 plays soundskill; 3 plays soundskill3.
		if(num==0)
		this.Play("soundskill");
		else
			this.Play("soundskill"+num);
	}
	//打开商店的声音
	public void PlayShopping(){
		this.Play("soundshopping");
	}
	//穿上装备的声音
	public void PlayTakeUp(){
		this.Play("soundtakeup");
	}
	//脱下装备
	public void PlayTakeDown(){
		this.Play("soundtakedown");
	}
	//播放战斗中的背景音乐
	public void PlayFightBGM(){
		//这个FightBgm是全局变量
		FightBgm= this.Play("soundfightbgm1",true);
	}
	//暂停战斗背景音乐
	public void stopFightBgm(){
		//判断背景音乐播放器存在的情况
		if(FightBgm != null){
			//判断背景音乐播放状态
			//如果播放中，就暂停
			if(FightBgm.isPlaying){
				FightBgm.Pause();
			}else {
				FightBgm.Play();
			}
		}else {
			// Before any fight music exists, the first call starts it instead of pausing it.
			PlayFightBGM();
		}
	}
	//播放欢迎界面的背景音乐
	public void PlayWelcomeBGM(){
		this.Play ("welcomebgm");
	}
	//播放失败的声音
	public void PlayLose(){
		this.Play ("soundlose");
	}
	//播放移动地图滚动的声音
	public void PlayMapMove(){
		this.Play ("soundmapmove");
	}
	private AudioSource Play (string SoundName,bool isLoop=false) {
		// Player is looked up on every call, so after a scene change a new one is found or
		// created.
		Player = GameObject.Find("Player");
		if(Player==null){
			Player = new GameObject("Player");
			if(GameObject.Find("Main Camera")!=null){
				Player.transform.parent = GameObject.Find("Main Camera").transform;
				Player.transform.localPosition = Vector3.zero;
			}
		}
		pas = Player.AddComponent<AudioSource> ();
		//加载音效文件
		pas.clip = Resources.Load(SoundName) as AudioClip;
		//音效重复播放属性
		pas.loop = isLoop;
		// 播放音效
		pas.Play ();
		foreach (AudioSource temp in Player.GetComponentsInChildren<AudioSource>()) {
			// A source whose clip failed to load is not playing, so it is removed right away along
			// with the finished ones.
			if(temp != FightBgm && !temp.isPlaying){
				Destroy(temp);
			}
		}
		return pas;
	}
}
