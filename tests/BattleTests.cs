/*
 * Checks the fight scene end to end from a prepared save. Each test sets progress and rune prefs,
 * loads a stage through Fight, then plays it with host command lines (drag, tap, send) and frame
 * steps. Role and KillEnemies read the live RoleManager and EnemyManager lists, so they only work
 * after Fight has loaded the scene. Expected numbers start from the fresh save the base class
 * builds: 1000 gold and one level-0 hero at sort 0.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The fight: team, waves, orders, skills, pause, help, win and lose.
public class BattleTests : GameTest
{
	static RoleUpdate Role() { return RoleManager.getRoleList()[0].GetComponent<RoleUpdate>(); }

	/// <summary>
	/// Stage id and loadTo are set before the scene loads. The extra frame lets the fight scene
	/// place its team and first wave before callers read the role and enemy lists.
	/// </summary>
	static void Fight(int stageId)
	{
		StageManager.getInstance().setStageId(stageId);
		LoadingUpdate.loadTo = 1;
		Load("FightScene");
		Frames(1);
	}

	static void KillEnemies()
	{
		// Works on a snapshot, so enemies leaving or joining the list while others die can't break
		// the loop; the huge damage gets through any defense, and already-dead enemies are
		// skipped.
		foreach (GameObject e in EnemyManager.EnemyList.ToArray())
			if (!e.GetComponent<EnemyUpdate>().isDead) e.GetComponent<EnemyUpdate>().getHurt(1e6f, Role().gameObject);
	}

	[Fact]
	public void TeamComesInWithRuneBonusesAndWavesFollowTheStageRow()
	{
		// Progress 1 avoids the first-play help view, which pauses the fight when progress is 0
		// (see FirstPlayPausesUnderTheHelpViewUntilClosed).
		PlayerManager.SaveProcess(1);
		// Rune 9 (type 0, value 5) fills hero 0's first slot and rune 8 (type 2, value 7) its
		// second. The expected 105 attack and 107 hp are a base of 100 plus these two values.
		PlayerPrefs.SetInt("Fuwen9type", 0);
		PlayerPrefs.SetFloat("Fuwen9value", 5);
		PlayerPrefs.SetInt("hero0fuwen1", 9);
		PlayerPrefs.SetInt("Fuwen8type", 2);
		PlayerPrefs.SetFloat("Fuwen8value", 7);
		PlayerPrefs.SetInt("hero0fuwen2", 8);
		// Hire adds a level-0 hero with id 1 to the team, so two roles enter the fight.
		Hire(1, true);
		Fight(3);
		Assert.Equal(2, RoleManager.getRoleList().Count);
		Assert.Equal(105, Role().attackValue);
		Assert.Equal(107, Field<float>(Role(), "hp"));
		Assert.Equal(107, Field<int>(Role(), "hp_max"));
		// anima_id of each enemy in spawn order: stage 3's first wave, then, once it is wiped out,
		// a second wave of five within 200 frames.
		Assert.Equal(new[] { 1, 2, 2, 1 }, EnemyManager.EnemyList.Select(e => e.GetComponent<EnemyUpdate>().anima_id));
		KillEnemies();
		RunUntil(() => EnemyManager.EnemyList.Count == 5, 200);
		Assert.Equal(new[] { 0, 1, 1, 2, 2 }, EnemyManager.EnemyList.Select(e => e.GetComponent<EnemyUpdate>().anima_id));
	}

	[Fact]
	public void DragSendsHeroToAPointOrOntoAnEnemyAndEnemiesAttack()
	{
		PlayerManager.SaveProcess(1);
		Fight(1);
		// A drag onto the background sets only a target point; a drag onto an enemy sets that
		// enemy as TObj instead.
		Run("drag Main Camera/Panel/hero -> Main Camera/Panel/Bg");
		Assert.Equal(new Vector3(0, 0.5f, 0.5f), Role().TPoint);
		Assert.Null(Role().TObj);
		Run("drag Main Camera/Panel/hero -> Main Camera/Panel/Enemy(Clone)");
		Assert.Same(Find("Main Camera/Panel/Enemy(Clone)"), Role().TObj);
		RunUntil(() => Field<float>(Role(), "hp") < 100, 2000);
	}

	[Fact]
	public void SkillButtonCastsOncePerCooldown()
	{
		PlayerManager.SaveProcess(1);
		Fight(1);
		Frames(100);
		Run("tap Main Camera/Panel/hero");
		// The icon shows skill 12, the first skill of hero id 4, as
		// InitOpensASkillSlotEveryFiveLevelsAndAddsRuneBonuses shows.
		Assert.Equal("12", Sprite("SkillBtn(Clone)/icon"));
		Run("tap SkillBtn(Clone)");
		Assert.Equal(12, Role().skillId);
		int cooling = Role().SkillCDTime[0];
		Assert.InRange(cooling, 90, 100);
		// A second tap while cooling neither recasts nor restarts the cooldown: the counter has
		// just kept falling, 2 lower than before.
		Run("tap SkillBtn(Clone)");
		Assert.Equal(cooling - 2, Role().SkillCDTime[0]);
	}

	[Fact]
	public void PauseAndResume()
	{
		PlayerManager.SaveProcess(1);
		Fight(1);
		// "send" calls PauseGame on BtnPause directly, without a touch.
		Run("send BtnPause PauseGame");
		Assert.True(CameraUpdate.pause);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal("fightgoon", Sprite("BtnPause"));
		Assert.False(SoundManager.getInstange().FightBgm.isPlaying);
		Run("tap PauseView(Clone)/BtnResume");
		Assert.False(CameraUpdate.pause);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(0, Count("PauseView(Clone)"));
		Run("send BtnPause PauseGame");
		Run("tap PauseView(Clone)/BtnRetry");
		// Retry reloads FightScene within 5 frames. One more frame runs before the pause flag and
		// time scale are checked as reset.
		RunUntil(() => Engine.scene == "FightScene", 5);
		Frames(1);
		Assert.False(CameraUpdate.pause);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void FirstPlayPausesUnderTheHelpViewUntilClosed()
	{
		// No SaveProcess, so progress is 0: the help view opens paused and no wave spawns until it
		// is closed.
		Fight(1);
		Frames(10);
		Assert.True(CameraUpdate.pause);
		Assert.Empty(EnemyManager.EnemyList);
		// Pause is switched on and off again under the help view; closing help must still leave
		// the fight running.
		Run("send BtnPause PauseGame");
		Run("send BtnPause PauseGame");
		Run("tap HelpView(Clone)/BtnClose");
		Frames(5);
		Assert.False(CameraUpdate.pause);
		Assert.Equal(0, Count("HelpView(Clone)"));
		Assert.NotEmpty(EnemyManager.EnemyList);
	}

	[Fact]
	public void BeatingEveryWaveWinsGoldExperienceProgressAndARune()
	{
		PlayerManager.SaveProcess(1);
		Fight(2);
		// Enemies are killed every frame because waves keep coming until the win view appears.
		// RunUntil calls the predicate once more in its final assert, so KillEnemies runs one
		// extra time.
		RunUntil(() => { KillEnemies(); return Count("WinView(Clone)") == 1; }, 3000);
		Frames(1);
		// The fresh save's 1000 gold plus the 300 that stage 2 pays, matching the win view text.
		Assert.Equal(1300, PlayerManager.getGold());
		Assert.Equal(2, PlayerManager.getProcess());
		Assert.Equal(40, PlayerPrefs.GetInt("heroExp0"));
		Assert.NotEqual(0, PlayerPrefs.GetInt("bag1"));
		Assert.Equal("Get 300 Gold &", Text("WinView(Clone)/Gold"));
		RunUntil(() => Count("WinViewHeroBtn(Clone)") == 1, 30);
		Transform bar = Find("WinViewHeroBtn(Clone)").GetComponent<WinViewHeroBtnUpdate>().exp;
		RunUntil(() => bar.localScale.x > 0.4f, 200);
		RunUntil(() => WinViewUpdate.step >= 2, 400);
		// Second run: a type-5 rune worth 0.5 on hero 0 and a second hero in the team; hero 0's
		// experience goes from 40 to 70.
		PlayerPrefs.SetInt("Fuwen9type", 5);
		PlayerPrefs.SetFloat("Fuwen9value", 0.5f);
		PlayerPrefs.SetInt("hero0fuwen1", 9);
		Hire(1, true);
		Fight(2);
		RunUntil(() => { KillEnemies(); return Count("WinView(Clone)") == 1; }, 3000);
		Assert.Equal(70, PlayerPrefs.GetInt("heroExp0"));
		Frames(1);
		RunUntil(() => WinViewUpdate.step >= 1, 400);
		// Once the win view reaches step 1, no hero button may still be running its experience
		// bar.
		Assert.All(Engine.FindAll("WinViewHeroBtn(Clone)"), b => Assert.False(Field<bool>(b.GetComponent<WinViewHeroBtnUpdate>(), "isRun")));
	}

	[Fact]
	public void LosingShowsLoseViewStopsMusicThenRetryAndMenuLeave()
	{
		PlayerManager.SaveProcess(1);
		Fight(1);
		// Damage with a null source is enough to kill the hero and end the fight.
		Role().getHurt(1e6f, null);
		RunUntil(() => Count("LoseView(Clone)") == 1, 500);
		Frames(1);
		Assert.False(SoundManager.getInstange().FightBgm.isPlaying);
		// The pause button is gone once the fight is lost.
		Assert.Equal(0, Count("BtnPause"));
		Run("tap LoseView(Clone)/BtnRetry");
		RunUntil(() => Count("LoseView(Clone)") == 0, 60);
		Frames(2);
		Assert.Equal("FightScene", Engine.scene);
		Assert.False(CameraUpdate.isOver);
		Role().getHurt(1e6f, null);
		RunUntil(() => Count("LoseView(Clone)") == 1, 500);
		// Menu from the lose view switches scene at once, with no frames run.
		Run("tap LoseView(Clone)/BtnMenu");
		Assert.Equal("MenuScene", Engine.scene);
	}
}
