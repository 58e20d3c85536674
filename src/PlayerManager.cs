/*
 * Keeps the player's heroes and team in two static lists that mirror PlayerPrefs, while gold and
 * progress are read from PlayerPrefs on each call. The static constructor fills the lists on first
 * use of the class, and LoadPlayerSave may run again to reload them. Heroes are keyed by sort, and
 * the team slots hold sorts.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The player's save, kept in PlayerPrefs: heroes under "heroCount", "hero{sort}id" and
/// "heroExp{sort}" (-1 once dismissed), the team's four slots "team{0..3}" (-1 empty), "gold" and
/// "process" (stages cleared). Every change is saved.
/// </summary>
public class PlayerManager {
	
	private static List<Hero> heroList = new List<Hero>();
	private static List<int> teamList = new List<int>();
	
	static PlayerManager(){
		LoadPlayerSave();
	}
	
	/// <summary>
	/// Rebuilds the heroes as new objects, so rune bonuses added for a battle never carry over.
	/// </summary>
	public static void LoadPlayerSave(){
		heroList.Clear();
		teamList.Clear();
		for(int i=0;i<4;i++){
			teamList.Add(PlayerPrefs.GetInt("team"+i,-1));
		}
		//第一次游戏：一个近战英雄和一些金币
		if(PlayerPrefs.GetInt("heroCount",0) == 0){
			// A save with heroCount 0 counts as a first game: it gives 1000 gold, hero id 4 at
			// level 0 as sort 0, and that sort in the first empty team slot.
			AddGold(1000);
			HeroListAdd(new Hero(4,0));
			TeamListAdd(0);
			return;
		}
		// Dismissed sorts are skipped and leave gaps: with heroCount 3 and heroExp1 set to -1, the
		// list holds sorts 0 and 2. The level is exp truncated, so 340 exp gives level 3.
		for(int sort=0;sort<PlayerPrefs.GetInt("heroCount",0);sort++){
			int exp = PlayerPrefs.GetInt("heroExp"+sort,0);
			if(exp == -1){
				continue;
			}
			Hero hero = new Hero(PlayerPrefs.GetInt("hero"+sort+"id",0),(int)RoleManager.getLv(exp));
			hero.sort = sort;
			hero.exp = exp;
			heroList.Add(hero);
		}
	}
	
	public static List<Hero> getHeroList(){
		return heroList;
	}
	public static int getHeroListCount(){
		return heroList.Count;
	}
	/// <summary>
	/// Gives null when no listed hero has that sort, as after a dismissal.
	/// </summary>
	public static Hero getHero(int sort){
		foreach(Hero h in heroList){
			if(h.sort == sort){
				return h;
			}
		}
		return null;
	}
	
	//新英雄取下一个sort并保存
	public static void HeroListAdd(Hero hero){
		// The new sort is the count so far, so sorts never repeat, even after dismissals.
		hero.sort = PlayerPrefs.GetInt("heroCount",0);
		PlayerPrefs.SetInt("heroCount",hero.sort+1);
		PlayerPrefs.SetInt("hero"+hero.sort+"id",hero.id);
		PlayerPrefs.SetInt("heroExp"+hero.sort,hero.exp);
		PlayerPrefs.Save();
		heroList.Add(hero);
	}
	
	//解雇英雄：离开列表和队伍
	public static void HeroListDel(Hero hero){
		heroList.Remove(getHero(hero.sort));
		TeamListDel(hero.sort);
		hero.exp = -1;
		PlayerPrefs.SetInt("heroExp"+hero.sort,-1);
		PlayerPrefs.Save();
	}
	
	public static List<int> getTeamList(){
		return teamList;
	}
	public static int getTeamCount(){
		int count = 0;
		foreach(int sort in teamList){
			if(sort != -1){
				count++;
			}
		}
		return count;
	}
	public static bool inTeam(int sort){
		return teamList.Contains(sort);
	}
	//放进第一个空位
	public static void TeamListAdd(int sort){
		// With all four slots full, nothing happens; TeamListDel likewise ignores a sort that is
		// not in the team.
		int i = teamList.IndexOf(-1);
		if(i != -1){
			SaveTeamSlot(i,sort);
		}
	}
	public static void TeamListDel(int sort){
		int i = teamList.IndexOf(sort);
		if(i != -1){
			SaveTeamSlot(i,-1);
		}
	}
	private static void SaveTeamSlot(int i, int sort){
		teamList[i] = sort;
		PlayerPrefs.SetInt("team"+i,sort);
		PlayerPrefs.Save();
	}
	
	public static int getGold(){
		return PlayerPrefs.GetInt("gold",0);
	}
	//负数为花费
	public static void AddGold(int gold){
		PlayerPrefs.SetInt("gold",getGold()+gold);
		PlayerPrefs.Save();
	}
	
	public static int getProcess(){
		return PlayerPrefs.GetInt("process",0);
	}
	//再次通过旧关卡时进度不会减少
	public static void SaveProcess(int stageId){
		if(stageId > getProcess()){
			PlayerPrefs.SetInt("process",stageId);
			PlayerPrefs.Save();
		}
	}
}
