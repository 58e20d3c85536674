/*
 * Checks the game rules directly on managers and components, outside normal play: rune creation
 * and slots, stage rows and gold, save and team lists, hurt arithmetic, skill slots and the
 * movement of effects. Some tests build a fight through FightingHero; others use Arena, an empty
 * scene holding one hero and one enemy, with Spawn adding prefabs on the same line. Expected
 * values follow from the fixed seed and fresh save set up by GameTest.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The rules that the jobs rest on.
public class RuleTests : GameTest
{
	[Fact]
	public void AddFuwenFillsTheBagIssuesNewIdsAndValuesByTypeAndLevel()
	{
		// bag1 is taken, so the new rune goes to bag2 and gets id 1. AddFuwen with one argument
		// returns the new rune's type.
		PlayerPrefs.SetInt("bag1", 50);
		int type = FuwenManager.getInstance().AddFuwen(2);
		Assert.Equal(1, PlayerPrefs.GetInt("bag2"));
		Assert.Equal(type, new Fuwen(1).Type);
		// With bag1 to bag16 all holding ids, AddFuwen returns -1 and issues no new id.
		for (int i = 3; i < 17; i++) PlayerPrefs.SetInt("bag" + i, 50);
		Assert.Equal(-1, FuwenManager.getInstance().AddFuwen(2));
		Assert.Equal(1, PlayerPrefs.GetInt("FuwenId"));
		// The two-argument overload returns the new id, 2 to 41 here, even though the bag is full.
		List<int> ids = Enumerable.Range(0, 40).Select(i => FuwenManager.getInstance().AddFuwen(3, 2)).ToList();
		Assert.Equal(Enumerable.Range(2, 40), ids);
		foreach (Fuwen f in ids.Select(id => new Fuwen(id)))
		{
			Assert.Equal(3, f.Level);
			Assert.InRange(f.Price, 300, 359);
			// Types 0 to 2 have level-3 values from 7 to 9; type 3 is worth 0.03 and the others
			// 0.15.
			if (f.Type < 3) Assert.InRange(f.Value, 7, 9);
			else Assert.Equal(f.Type == 3 ? 0.03f : 0.15f, f.Value, 5);
		}
		// With seed 7, forty draws cover six different types.
		Assert.Equal(6, ids.Select(id => new Fuwen(id).Type).Distinct().Count());
	}

	[Fact]
	public void FuwenItemSavesAndRefreshesEachSlotType()
	{
		// Builds a bare slot with the sprite that refresh draws on. type selects bag, equipment or
		// shop and num selects the position.
		FuwenItemUpdate Slot(int type, int num)
		{
			GameObject g = new GameObject("slot");
			g.AddComponent<tk2dSprite>();
			FuwenItemUpdate item = g.AddComponent<FuwenItemUpdate>();
			item.type = type;
			item.num = num;
			return item;
		}
		PlayerPrefs.SetInt("Fuwen7type", 4);
		FuwenItemUpdate bag = Slot(0, 3), equip = Slot(1, 2), shop = Slot(2, 2);
		bag.fuwenId = 7;
		bag.save();
		// A bag slot with num 3 saves to bag3.
		Assert.Equal(7, PlayerPrefs.GetInt("bag3"));
		FuwenManager.getInstance().setCurrHeroSort(5);
		equip.fuwenId = 7;
		equip.save();
		// An equipment slot saves under the current hero's sort and its num: hero 5, slot 2.
		Assert.Equal(7, PlayerPrefs.GetInt("hero5fuwen2"));
		equip.fuwenId = 0;
		equip.refresh();
		Assert.Equal(7, equip.fuwenId);
		// Refresh reads the id back and names the sprite after the rune's type, 4 for rune 7.
		Assert.Equal("4", equip.GetComponent<tk2dSprite>().CurrentSprite.name);
		FuwenManager.getInstance().setCurrHeroSort(6);
		equip.refresh();
		// Hero 6 has nothing in slot 2, so the sprite shows "Null".
		Assert.Equal("Null", equip.GetComponent<tk2dSprite>().CurrentSprite.name);
		ShopViewUpdate.ShopItemIdList.AddRange(new[] { 11, 12, 13 });
		shop.refresh();
		// A shop slot with num 2 reads index 1 of ShopItemIdList, giving 12, and saving writes
		// back to the same index.
		Assert.Equal(12, shop.fuwenId);
		shop.fuwenId = 0;
		shop.save();
		Assert.Equal(new[] { 11, 0, 13 }, ShopViewUpdate.ShopItemIdList);
	}

	[Fact]
	public void StageDataRowsAndGoldWithTheBestGoldBonus()
	{
		StageManager stage = StageManager.getInstance();
		stage.setStageId(1);
		// Stage 1 has the row {1, -1, 1, 1}; an unknown stage such as 88 gives an empty row.
		Assert.Equal(new[] { 1, -1, 1, 1 }, stage.getStageData());
		stage.setStageId(88);
		Assert.Empty(stage.getStageData());
		RoleManager.initRoleList();
		foreach (float bonus in new[] { 0.5f, 0.2f })
		{
			GameObject g = new GameObject("hero");
			g.AddComponent<RoleUpdate>().hero = new Hero(4, 0) { FGold = bonus };
			RoleManager.add(g);
		}
		stage.setStageId(2);
		// Only the best bonus counts: stage 2 pays 300, as the win view shows, and the 0.5 bonus
		// makes 300 × 1.5 = 450, while the 0.2 is ignored.
		Assert.Equal(450, stage.getGold());
		stage.setStageId(60);
		Assert.Equal(9150, stage.getGold());
	}

	[Fact]
	public void FirstSaveTeamSlotsDismissAndProgress()
	{
		Assert.Equal(1000, PlayerManager.getGold());
		Assert.Equal(new[] { 0, -1, -1, -1 }, PlayerManager.getTeamList());
		Assert.Equal(4, PlayerManager.getHero(0).id);
		for (int id = 0; id < 4; id++) Hire(id, true);
		Assert.Equal(new[] { 0, 1, 2, 3 }, PlayerManager.getTeamList());
		// Freeing slot 2 lets hero 4 take the first empty slot, index 2. Adding hero 1, already in
		// the team, changes nothing.
		PlayerManager.TeamListDel(2);
		PlayerManager.TeamListAdd(4);
		PlayerManager.TeamListAdd(1);
		Assert.Equal(new[] { 0, 1, 4, 3 }, PlayerManager.getTeamList());
		// Dismissing a hero also empties its team slot.
		PlayerManager.HeroListDel(PlayerManager.getHero(1));
		Assert.Equal(new[] { 0, -1, 4, 3 }, PlayerManager.getTeamList());
		PlayerPrefs.SetInt("heroExp3", 340);
		PlayerManager.getHero(0).FGold = 1;
		PlayerManager.LoadPlayerSave();
		// After a reload the hero and team lists come back as saved; heroExp3 of 340 makes hero 3
		// level 3, and the FGold bonus is not kept.
		Assert.Equal(new[] { 0, 2, 3, 4 }, PlayerManager.getHeroList().Select(h => h.sort));
		Assert.Equal(new[] { 0, -1, 4, 3 }, PlayerManager.getTeamList());
		Assert.Equal(3, PlayerManager.getHero(3).level);
		Assert.Equal(0, PlayerManager.getHero(0).FGold);
		PlayerManager.SaveProcess(5);
		// Progress only rises: saving 3 after 5 leaves 5.
		PlayerManager.SaveProcess(3);
		Assert.Equal(5, PlayerManager.getProcess());
	}

	static RoleUpdate FightingHero()
	{
		PlayerManager.SaveProcess(1);
		StageManager.getInstance().setStageId(1);
		Load("FightScene");
		Frames(1);
		return RoleManager.getRoleList()[0].GetComponent<RoleUpdate>();
	}

	[Fact]
	public void HeroHurtTakesDefenseParryAndHurtTime()
	{
		RoleUpdate role = FightingHero();
		role.parryPro = 0;
		role.defense = 20;
		role.getHurt(100, null);
		// Defense 20 turns a 100 hit into a loss of 1.35. A second hit while hurtTime is still
		// running does nothing.
		Assert.Equal(98.65f, Field<float>(role, "hp"), 3);
		role.getHurt(100, null);
		Assert.Equal(98.65f, Field<float>(role, "hp"), 3);
		SetField(role, "hurtTime", 0);
		role.defense = 400;
		role.getHurt(100, null);
		// With defense 400 the hit doesn't even start hurtTime.
		Assert.Equal(0, Field<int>(role, "hurtTime"));
		role.defense = 0;
		role.parryPro = 100;
		role.getHurt(90, null);
		// Full parry turns a 90 hit into a loss of 0.45.
		Assert.Equal(98.2f, Field<float>(role, "hp"), 3);
	}

	[Fact]
	public void EnemyHurtTakesDefenseParryAndHurtTime()
	{
		FightingHero();
		EnemyUpdate enemy = EnemyManager.EnemyList[0].GetComponent<EnemyUpdate>();
		// The first enemy of stage 1 starts with 15 hp; defense 22 turns a 100 hit into a loss of
		// 1.35, and defense 150 stops it entirely.
		Assert.Equal(15, enemy.hp);
		enemy.parryPro = 0;
		enemy.defense = 22;
		enemy.getHurt(100, null);
		Assert.Equal(13.65f, enemy.hp, 3);
		enemy.getHurt(100, null);
		Assert.Equal(13.65f, enemy.hp, 3);
		SetField(enemy, "hurtTime", 0);
		enemy.defense = 150;
		enemy.getHurt(100, null);
		Assert.Equal(13.65f, enemy.hp, 3);
		enemy.defense = 0;
		enemy.parryPro = 1.5f;
		// Parry 1.5 turns a 90 hit into a loss of 0.45.
		enemy.getHurt(90, null);
		Assert.Equal(13.2f, enemy.hp, 3);
		SetField(enemy, "hurtTime", 0);
		enemy.getHurt(1e6f, null);
		Assert.True(enemy.isDead);
	}

	[Fact]
	public void InitOpensASkillSlotEveryFiveLevelsAndAddsRuneBonuses()
	{
		int[] Skills(int level, float rune)
		{
			RoleUpdate role = new GameObject("hero").AddComponent<RoleUpdate>();
			role.init(new Hero(4, level) { FattackValue = rune });
			Assert.Equal(100 + 10 * level + rune, role.attackValue);
			return role.skilltype;
		}
		// One skill slot at level 4, two at 5 and four at 15. The helper also checks attack as 100
		// + 10 × level + rune.
		Assert.Equal(new[] { 12, 0, 0, 0 }, Skills(4, 0));
		Assert.Equal(new[] { 12, 15, 0, 0 }, Skills(5, 3));
		Assert.Equal(new[] { 12, 15, 1, 24 }, Skills(15, 0));
	}

	// An empty scene with one hero and one enemy, far apart.
	static RoleUpdate hero;
	static EnemyUpdate enemy;
	/// <summary>
	/// The empty scene's builder does nothing, and both lists are cleared, so only these two
	/// fighters exist. Parry is set to 0 so every hit lands in full.
	/// </summary>
	static void Arena()
	{
		Engine.AddScene("Arena", () => { });
		Load("Arena");
		RoleManager.initRoleList();
		EnemyManager.initEnemyList();
		hero = ((GameObject)Object.Instantiate(Resources.Load("Hero"), new Vector3(-1, 0.5f, 0), Quaternion.identity)).GetComponent<RoleUpdate>();
		hero.init(new Hero(4, 0));
		hero.parryPro = 0;
		enemy = ((GameObject)Object.Instantiate(Resources.Load("Enemy"), new Vector3(1, 0.5f, 0), Quaternion.identity)).GetComponent<EnemyUpdate>();
		enemy.init(new Enemy(1, 1));
		enemy.parryPro = 0;
		Frames(1);
	}
	static T Spawn<T>(string prefab, float x) where T : Component
	{
		return ((GameObject)Object.Instantiate(Resources.Load(prefab), new Vector3(x, 0.5f, 0), Quaternion.identity)).GetComponent<T>();
	}

	[Fact]
	public void ArrowHitsItsTargetOnceOrGoesWithIt()
	{
		Arena();
		Spawn<arrowUpdate>("Arrow", -1).init(100, hero.gameObject, enemy.transform);
		// The arrow hits the 15-hp enemy once, for a loss of 1.5, and then disappears.
		RunUntil(() => Count("Arrow(Clone)") == 0, 120);
		Assert.Equal(13.5f, enemy.hp, 3);
		Spawn<arrowUpdate>("Arrow", -1).init(100, hero.gameObject, enemy.transform);
		// If its target is destroyed in flight, the arrow goes within 2 frames.
		Object.Destroy(enemy.gameObject);
		Frames(2);
		Assert.Equal(0, Count("Arrow(Clone)"));
	}

	[Fact]
	public void MovingEffectsFreezeKnockAndBlowUpWhatTheyReach()
	{
		Arena();
		// The ice starts at 0.5 moving right and reaches the enemy at 1; the lightning starts at
		// -0.5 moving left and reaches the hero at -1.
		Spawn<TriIceUpdate>("TriIceEffect", 0.5f).isRight = true;
		RunUntil(() => Count("TriIceEffect(Clone)") == 0, 120);
		Assert.True(enemy.isFreeze);
		Spawn<LightningUpdate>("TriLightning", -0.5f).isRight = false;
		RunUntil(() => Count("TriLightning(Clone)") == 0, 120);
		// The lightning takes 2.925 from the hero and knocks it flying; the bomb's blast takes the
		// same 2.925 again, leaving 94.15.
		Assert.Equal(97.075f, Field<float>(hero, "hp"), 3);
		Assert.True(Field<bool>(hero, "isKnockFly"));
		Frames(60);
		Spawn<BombUpdate>("Bomb", 0).ThrowBomb(hero.transform.position);
		RunUntil(() => Count("Bomb(Clone)") == 0, 120);
		Assert.Equal(1, Count("Boom(Clone)"));
		Assert.Equal(94.15f, Field<float>(hero, "hp"), 3);
	}

	[Fact]
	public void HealerTargetsTheWeakestLivingEnemy()
	{
		Arena();
		EnemyUpdate healer = Spawn<EnemyUpdate>("Enemy", 1.5f);
		// A second enemy with id 0 stands at 1.5. Once the first enemy dies, it is the only living
		// enemy, so it targets itself.
		healer.init(new Enemy(0, 1));
		Frames(1);
		enemy.getHurt(1e6f, hero.gameObject);
		Frames(1);
		Assert.Same(healer.gameObject, healer.TObj);
	}

	[Fact]
	public void HeroEffectsHurtTheEnemiesTheyPassAndPullThoseNear()
	{
		Arena();
		Spawn<LightningBallUpdate>("LightningBall", 0.5f).isRight = true;
		RunUntil(() => Count("LightningBall(Clone)") == 0, 120);
		// The ball passes the enemy at 1 and takes 3 of its 15 hp.
		Assert.Equal(12, enemy.hp, 3);
		// The black hole at 1.5 pulls the enemy at 1 toward itself, past 1.2.
		Spawn<BlackHoleUpdate>("BlackHole", 1.5f);
		RunUntil(() => Count("BlackHole(Clone)") == 0, 200);
		Assert.True(enemy.transform.position.x > 1.2f);
	}
}
