/*
 * Checks the welcome, loading and menu scenes and the small shared parts: fades, map paging, stage
 * points, save buttons, floating messages and screen-scaled text. Each test loads a scene over the
 * fresh save from GameTest, optionally after setting progress, then drives it with host commands
 * and frame counts. Several tests depend on how many frames a transition takes, so their frame
 * counts and RunUntil limits are part of what is checked.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Welcome, loading, map and stage points, save tools and the small parts.
public class MenuTests : GameTest
{
	[Fact]
	public void WelcomeMusicThenMenuFadesToLoadingAndOnToMenu()
	{
		Load("WelcomeScene");
		Assert.NotNull(Find("Main Camera/Player").GetComponent<AudioSource>());
		tk2dSprite shadow = Find("Shadow").GetComponent<tk2dSprite>();
		// "Menu" starts the shadow fading in: after 4 frames it is part-way, and the scene changes
		// only once it is fully opaque.
		Run("send BtnStart Menu");
		Frames(4);
		Assert.InRange(shadow.color.a, 0.1f, 0.9f);
		Assert.Equal("WelcomeScene", Engine.scene);
		RunUntil(() => Engine.scene == "LoadingScene", 60);
		Assert.True(shadow.color.a >= 1);
		// loadTo is 0 from the GameTest constructor, so the loading scene goes on to MenuScene
		// after one frame.
		Engine.Frame();
		Assert.Equal("MenuScene", Engine.scene);
	}

	[Fact]
	public void LoadingToFightClearsRolesAndBringsOnePlaneForward()
	{
		RoleManager.add(new GameObject("stale"));
		LoadingUpdate.loadTo = 1;
		// No frame is run yet, so the four planes can be found while LoadingScene is still
		// current; the next frame moves on to FightScene.
		Engine.LoadScene("LoadingScene");
		GameObject[] planes = Enumerable.Range(1, 4).Select(i => Find("Plane" + i)).ToArray();
		Engine.Frame();
		Assert.Equal("FightScene", Engine.scene);
		Assert.Single(planes, p => p.transform.localPosition.z == 10);
		Assert.DoesNotContain(RoleManager.getRoleList(), g => g.name == "stale");
	}

	[Fact]
	public void MapOpensOnProgressPageAndPagesWithinSix()
	{
		// Progress 23 opens the map on page 2.
		PlayerManager.SaveProcess(23);
		Load("MenuScene");
		Assert.Equal(2, MapUpdate.mapSort);
		Transform ui = Find("UI").transform;
		// At page 2 the left button is hidden and the right one shown; at page 0 it is the other
		// way round.
		Assert.False(ui.FindChild("UI_BtnL").gameObject.activeSelf);
		Assert.True(ui.FindChild("UI_BtnR").gameObject.activeSelf);
		// Five steps forward from page 2 stop at 5 and seven steps back stop at 0, so paging stays
		// within pages 0 to 5.
		for (int i = 0; i < 5; i++) Run("send UI/Map mapNext");
		Assert.Equal(5, MapUpdate.mapSort);
		for (int i = 0; i < 7; i++) Run("send UI/Map mapBack");
		Assert.Equal(0, MapUpdate.mapSort);
		Assert.True(ui.FindChild("UI_BtnL").gameObject.activeSelf);
		Assert.False(ui.FindChild("UI_BtnR").gameObject.activeSelf);
		Run("key Escape");
		Assert.Equal("WelcomeScene", Engine.scene);
		// Progress 60 opens page 5, with the Select marker placed over Point60.
		PlayerManager.SaveProcess(60);
		Load("MenuScene");
		Assert.Equal(5, MapUpdate.mapSort);
		Assert.Equal(Find("UI/Map/Point60").transform.position.x, Find("UI/Map/Select").transform.position.x);
	}

	[Fact]
	public void StagePointsFollowProgressAndSecondTapStartsTheFight()
	{
		PlayerManager.SaveProcess(2);
		Load("MenuScene");
		// With progress 2, points up to 2 show as complete, point 3 as the next fight, and later
		// points as locked, with their colliders turned off.
		Assert.Equal("point_complete", Sprite("UI/Map/Point2"));
		Assert.Equal("point_fight", Sprite("UI/Map/Point3"));
		Assert.Equal("point_lock", Sprite("UI/Map/Point4"));
		Assert.False(Find("UI/Map/Point4").GetComponent<Collider>().enabled);
		// The first tap only selects the point; after 30 frames the menu is still showing.
		Run("tap UI/Map/Point2");
		Frames(30);
		Assert.Equal("MenuScene", Engine.scene);
		// A second tap on the selected point grows the marker and loads that stage's fight.
		Run("tap UI/Map/Point2");
		Frames(5);
		Assert.True(Find("UI/Map/Select").transform.localScale.x > 1);
		RunUntil(() => Engine.scene == "FightScene", 60);
		Assert.Equal(2, StageManager.getInstance().getStageId());
	}

	[Fact]
	public void LoadingButtonStartsItsStage()
	{
		Load("MenuScene");
		Run("tap UI/BtnStage1");
		// The stage button loads the fight at once, without waiting on frames.
		Assert.Equal("FightScene", Engine.scene);
		Assert.Equal(1, StageManager.getInstance().getStageId());
	}

	[Fact]
	public void GetHeroAddsLevelFiftyHeroAndDeleteSaveClears()
	{
		Load("WelcomeScene");
		// This button adds a hero with id 6 at level 50, with 5000 experience stored under its
		// sort.
		Run("tap UI/BtnGetHero");
		Hero hero = PlayerManager.getHeroList().Last();
		Assert.Equal(6, hero.id);
		Assert.Equal(50, hero.level);
		Assert.Equal(5000, PlayerPrefs.GetInt("heroExp" + hero.sort));
		// Delete clears the save and doesn't rebuild it, so gold reads 0, not the fresh save's
		// 1000.
		Run("tap UI/BtnDelete");
		Assert.Equal(0, PlayerPrefs.GetInt("heroCount"));
		Assert.Equal(0, PlayerManager.getGold());
	}

	[Fact]
	public void MessageFloatsUpAndGoesTurnTableTurnsTextScales()
	{
		// The title font is sized from the screen width at load time; resetting the width
		// afterwards leaves the loaded size of 50.
		Screen.width = 1708;
		Load("MenuScene");
		Screen.width = 854;
		Assert.Equal(50, Find("UI/Title").GetComponent<GUIText>().fontSize);
		float turned = Find("UI/TurnTable").transform.eulerAngles.z;
		ShowInfoManager.getInstance().ShowMsg("hi");
		Frames(60);
		// The turntable turns about 5 degrees over these 60 frames.
		Assert.InRange(Find("UI/TurnTable").transform.eulerAngles.z - turned, 4.9f, 5.1f);
		GameObject msg = Find("Msg(Clone)");
		Assert.Equal("hi", msg.GetComponent<tk2dTextMesh>().text);
		// After 60 frames the message has risen and started to fade; 45 frames later it is gone.
		Assert.True(msg.transform.position.y > 0.94f && msg.GetComponent<tk2dTextMesh>().color.a < 1);
		Frames(45);
		Assert.Equal(0, Count("Msg(Clone)"));
	}
}
