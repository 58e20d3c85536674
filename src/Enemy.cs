//怪物数据
public class Enemy {
	
	public int animaId;//EnemyUpdate's clip names: sorcerer, redhat, hunter, mark, nino, buu, buuMini, miao
	public float hp;
	public int attackType;//0 heals other enemies, 1 melee, 2 ranged
	public int[] skillId;
	public float parryPro;//0 to 1
	public float attackValue;
	
	private static int[] attackTypes = {0,1,2,1,2,1,1,1};
	private static int[][] skills = {
		new int[]{0,0,0,0},
		new int[]{0,0,0,0},
		new int[]{0,0,0,0},
		new int[]{1,2,0,0},//mark
		new int[]{3,0,0,0},//nino
		new int[]{4,5,6,7},//buu
		new int[]{0,0,0,0},
		new int[]{0,0,0,0}};
	
	/// <summary>
	/// strength is the stage id; hp and attack grow with it.
	/// </summary>
	public Enemy(int type, int strength){
		// type indexes both tables, so it runs from 0 to 7. skillId is the shared table row, not a
		// copy.
		animaId = type;
		attackType = attackTypes[type];
		skillId = skills[type];
		// Stage 3 gives hp 25 and attack 110.
		hp = 10 + 5*strength;
		attackValue = 50 + 20*strength;
		parryPro = 0.1f;
	}
}
