using UnityEngine;

//英雄数据
public class Hero {
	
	public int id;//0 to 11, the index into RoleUpdate's clip names
	public int sort;//the player's own key for this hero
	public int level;
	public int exp;
	public int type;//RoleUpdate.roleType: 0 healer, 1 attacker, 2 archer, 3 bat
	public float attackValue;
	public float defense;
	public float parryPro;
	public float knockPro;
	public float hp;
	/// <summary>
	/// Four of RoleUpdate.skill's ids; slot i opens at level 5i.
	/// </summary>
	public int[] skillType;
	
	//符文加成，战斗时由CameraUpdate加上
	public float FattackValue;
	public float Fdefense;
	public float FHp;
	public float FSpeed;
	public float FGold;
	public float FExp;
	
	private static int[] types = {0,1,2,3,1,1,1,1,1,1,1,1};
	private static int[][] skills = {
		new int[]{4,5,2,7},//mushi
		new int[]{13,8,9,11},//freeze
		new int[]{14,10,1,23},//arrower
		new int[]{3,18,6,21},//bat
		new int[]{12,15,1,24},//davis
		new int[]{16,17,2,22},//deep
		new int[]{19,20,11,25},//dennis
		new int[]{10,21,6,23},//devilj
		new int[]{1,22,9,26},//jack
		new int[]{8,24,2,25},//john
		new int[]{2,11,7,26},//monk
		new int[]{27,18,26,24}};//woody
	private static string[] msgs = {"我可是唯一的妹子~","好冷.","百步穿杨！中！！","我不是蝙蝠侠。","A Da Da !!","我感觉我很厉害。",
		"i love my foot","Bong~~","很久以前，我只是个NPC。","sorry,i dont want to say anything","男巫我米托付.","Im so coooooool~","HeHe.."};
	
	public Hero(int id, int level){
		this.id = id;
		this.level = level;
		// level*100 is the exp that RoleManager.getLv turns back into this level.
		exp = level*100;
		// id indexes types and skills, so it runs from 0 to 11. skillType is the shared row, so
		// changing it changes every hero of that id.
		type = types[id];
		skillType = skills[id];
		// Stats grow with the level.
		attackValue = 100 + 10*level;
		// Level 5 gives attack 150, defense 20 and hp 150.
		defense = 10 + 2*level;
		parryPro = 5;
		knockPro = 2;
		hp = 100 + 10*level;
	}
	
	//问候语
	public static string getMsg(int id){
		// msgs has thirteen entries, and any other id gets an empty string.
		if(id >= 0 && id < msgs.Length){
			return msgs[id];
		}
		return string.Empty;
	}
}
