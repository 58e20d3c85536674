/*
 * Drives the menu scene through the shared GameTest helpers and checks four views: the hero view
 * (team membership), the hire view, the rune view and the shop. Each test seeds saved state first,
 * with Hire, AddFuwen, PlayerPrefs or AddGold. It then loads MenuScene and drives the UI with Run
 * commands ("tap", "send", "drag"). Finally it asserts on sprites, texts, saved prefs and
 * PlayerManager state. Frames(n) lets queued frames run before checks that depend on them.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The menu's views: heroes, hiring, runes and the shop.
public class ViewTests : GameTest
{
	[Fact]
	public void HeroViewShowsHeroesAndKeepsTeamWithinOneToFour()
	{
		Hero dennis = Hire(6, false);
		// The experience is written straight to prefs, so LoadPlayerSave must run before the scene
		// loads, or the view would show the old level. The 5000 set here is expected to show as
		// Level:50.
		PlayerPrefs.SetInt("heroExp" + dennis.sort, 5000);
		PlayerManager.LoadPlayerSave();
		Load("MenuScene");
		Run("tap UI/BtnHero");
		Frames(1);
		// The hero with id 4 is already owned before any hire, so it fills the first frame and the
		// hired hero 6 fills the second.
		Assert.Equal("4", Sprite("Frames/HeroFrameBtn1/Portrait1"));
		Assert.Equal("6", Sprite("Frames/HeroFrameBtn2/Portrait2"));
		Assert.Equal("skill_lock", Sprite("HeroView(Clone)/Skill1"));
		Run("tap Frames/HeroFrameBtn2/Portrait2");
		Assert.Equal("Level:50", Text("HeroView(Clone)/Level"));
		Assert.Equal(Hero.getMsg(6), Text("HeroView(Clone)/Msg"));
		Assert.Equal(new[] { "19", "20", "11", "25" }, Enumerable.Range(0, 4).Select(i => Sprite("HeroView(Clone)/Skill" + i)));
		// Team membership shows as the teamflag's alpha: 0 when out of the team, 1 when in it.
		Assert.Equal(0, Find("Frames/HeroFrameBtn2/teamflag").GetComponent<tk2dSprite>().color.a);
		Run("send HeroView(Clone) join");
		Assert.Equal(2, PlayerManager.getTeamCount());
		Assert.Equal(1, Find("Frames/HeroFrameBtn2/teamflag").GetComponent<tk2dSprite>().color.a);
		Assert.Equal("cn_exit", Sprite("UI_BtnJoin/Sprite"));
		// A second join on the same hero takes it out again, leaving hero 0 as the only member, so
		// the next join on hero 0 is refused.
		Run("send HeroView(Clone) join");
		Run("tap Frames/HeroFrameBtn1/Portrait1");
		Run("send HeroView(Clone) join");
		Assert.Equal("TEAM MUST HAVE ONE HERO!", LastMsg());
		Assert.True(PlayerManager.inTeam(0));
	}

	[Fact]
	public void HeroViewRefusesAFifthTeamMember()
	{
		for (int id = 0; id < 4; id++) Hire(id, id < 3);
		Load("MenuScene");
		Run("tap UI/BtnHero");
		// The starting hero plus the four hired here make five heroes, so frame 5 is the fifth.
		// The team is expected to be full already.
		Run("tap Frames/HeroFrameBtn5/Portrait5");
		Run("send HeroView(Clone) join");
		Assert.Equal("TEAM IS FULL!", LastMsg());
		Assert.False(PlayerManager.inTeam(4));
	}

	[Fact]
	public void OlderHeroButtonsShowToggleAndDismiss()
	{
		Hero dennis = Hire(6, false);
		Load("MenuScene");
		Run("tap UI/BtnHero");
		Frames(1);
		Assert.Equal("hero4 Lv0 InTeam", InfoText(1));
		Run("tap HeroInfoBtn(Clone)#1");
		// Hero 0 is the only member here, so TeamBtn leaves it in the team.
		Run("tap HeroView(Clone)/TeamBtn");
		Assert.True(PlayerManager.inTeam(0));
		Run("tap HeroInfoBtn(Clone)#2");
		Assert.Equal("JoinTeam", Text("HeroView(Clone)/TeamBtn/TextMesh"));
		Run("tap HeroView(Clone)/TeamBtn");
		Assert.True(PlayerManager.inTeam(dennis.sort));
		Assert.Equal("ExitTeam", Text("HeroView(Clone)/TeamBtn/TextMesh"));
		Assert.Equal("hero6 Lv0 InTeam", InfoText(2));
		Run("tap HeroInfoBtn(Clone)#1");
		// Dismissing removes the hero outright: it is gone from the list, its saved experience
		// reads -1, and only one info button remains.
		Run("tap HeroView(Clone)/ExitTeamBtn");
		Assert.Null(PlayerManager.getHero(0));
		Assert.False(PlayerManager.inTeam(0));
		Assert.Equal(-1, PlayerPrefs.GetInt("heroExp0"));
		Assert.Equal(1, Count("HeroInfoBtn(Clone)"));
		Assert.Equal("hero6 Lv0 InTeam", InfoText(1));
		Run("tap HeroView(Clone)/TeamBtn");
		Assert.False(PlayerManager.inTeam(0));
	}

	/// <summary>
	/// Reads the label of the n-th hero info button. The index is 1-based, as the calls in this
	/// class use it.
	/// </summary>
	static string InfoText(int n)
	{
		return Find("HeroInfoBtn(Clone)#" + n).transform.FindChild("TextMesh").GetComponent<tk2dTextMesh>().text;
	}

	[Fact]
	public void HireViewBuysWithGoldAndAdHeroesNeedAnAd()
	{
		Load("MenuScene");
		Run("send UI/BtnFunc openZMView");
		Assert.Equal("0", Sprite("Frames/HeroFrameBtn1/Portrait1"));
		Assert.Equal("Price:200", Text("ZMView_new(Clone)/Price"));
		Assert.Equal(Hero.getMsg(0), Text("ZMView_new(Clone)/Msg"));
		Run("send ZMView_new(Clone) join");
		// Gold starts at 1000, so the 200 price leaves 800. The shop test relies on the same
		// starting amount.
		Assert.Equal(800, PlayerManager.getGold());
		Assert.Contains(PlayerManager.getHeroList(), h => h.id == 0);
		// Owned heroes drop out of the hire list, so frame 1 moves on from hero 0 to hero 1.
		Assert.Equal("1", Sprite("Frames/HeroFrameBtn1/Portrait1"));
		PlayerManager.AddGold(-700);
		Run("tap Frames/HeroFrameBtn1/Portrait1");
		Run("send ZMView_new(Clone) join");
		Assert.Equal("YOU NEED MORE MONEY!", LastMsg());
		Assert.DoesNotContain(PlayerManager.getHeroList(), h => h.id == 1);
		// With 0 and 4 owned, the list runs 1,2,3,5,6,7,8,9,10, so frame 9 holds hero 10. It costs
		// 0 but needs ADManager.isAD before join succeeds.
		Run("tap Frames/HeroFrameBtn9/Portrait9");
		Assert.Equal("Price:0", Text("ZMView_new(Clone)/Price"));
		Run("send ZMView_new(Clone) join");
		Assert.DoesNotContain(PlayerManager.getHeroList(), h => h.id == 10);
		ADManager.isAD = true;
		Run("send ZMView_new(Clone) join");
		Assert.Contains(PlayerManager.getHeroList(), h => h.id == 10);
	}

	[Fact]
	public void HireViewWithEveryoneOwnedSaysSo()
	{
		// Hero 4 is skipped because it is already owned, which leaves every id from 0 to 11 owned.
		for (int id = 0; id < 12; id++) if (id != 4) Hire(id, false);
		Load("MenuScene");
		Run("send UI/BtnFunc openZMView");
		Assert.Equal("No One In Here", Text("ZMView_new(Clone)/Msg"));
		Assert.False(Find("ZMView_new(Clone)/UI_BtnJoin").GetComponent<Collider>().enabled);
		Run("tap ZMView_new(Clone)/BtnClose");
		// Closing does not remove the view at once, so three frames pass before the count is
		// checked.
		Frames(3);
		Assert.Equal(0, Count("ZMView_new(Clone)"));
	}

	[Fact]
	public void OlderHireViewListsAndHiresAtLevelZero()
	{
		Load("MenuScene");
		Run("tap UI/BtnZM");
		Frames(1);
		Assert.Equal(9, Count("ZMInfoBtn(Clone)"));
		Assert.Equal("hero1", Text("ZMInfoBtn(Clone)/TextMesh#2"));
		Assert.Equal(Hero.getMsg(0), Text("ZMView(Clone)/Msg"));
		Run("tap ZMInfoBtn(Clone)#2");
		Assert.Equal("Hire hero1", Text("ZMView(Clone)/ZMBtn/TextMesh"));
		Assert.Equal("Name:hero1", Text("ZMView(Clone)/Name"));
		Run("tap ZMView(Clone)/ZMBtn");
		Hero hired = PlayerManager.getHeroList().Last();
		Assert.Equal(1, hired.id);
		Assert.Equal(0, hired.level);
		Assert.Equal(8, Count("ZMInfoBtn(Clone)"));
		Assert.Equal("Hire hero0", Text("ZMView(Clone)/ZMBtn/TextMesh"));
		Run("tap ZMView(Clone)/ZMBtn");
		// Hired heroes are appended after the starting hero, in hire order.
		Assert.Equal(new[] { 4, 1, 0 }, PlayerManager.getHeroList().Select(h => h.id));
	}

	[Fact]
	public void RunesMoveSwapAndReturnBetweenSlots()
	{
		Hero second = Hire(1, true);
		FuwenManager.getInstance().AddFuwen(1);
		FuwenManager.getInstance().AddFuwen(1);
		// These are the values the test expects the runes in Bag1 and Bag2 to hold.
		int first = 1, other = 2;
		Load("MenuScene");
		Run("tap UI/BtnFuwen");
		Assert.Equal(2, Count("FuwenHeroBtn(Clone)"));
		string equip = "FuwenView(Clone)/Equip/Equip1/Fuwen";
		Run("drag FuwenView(Clone)/Bag1 -> " + equip);
		Assert.Equal(first, PlayerPrefs.GetInt("hero0fuwen1"));
		Assert.Equal(0, PlayerPrefs.GetInt("bag1"));
		Assert.Equal("Null", Sprite("FuwenView(Clone)/Bag1"));
		// Dropping onto an occupied equip slot swaps: the equipped rune goes back into the
		// dragged-from bag slot.
		Run("drag FuwenView(Clone)/Bag2 -> " + equip);
		Assert.Equal(other, PlayerPrefs.GetInt("hero0fuwen1"));
		Assert.Equal(first, PlayerPrefs.GetInt("bag2"));
		// A drag onto itself and a drop on the background must both leave every slot unchanged.
		Run("drag " + equip + " -> " + equip);
		Run("drag FuwenView(Clone)/Bag2 -> FuwenView(Clone)/Bg");
		Assert.Equal(other, PlayerPrefs.GetInt("hero0fuwen1"));
		Assert.Equal(first, PlayerPrefs.GetInt("bag2"));
		Assert.NotEqual("Null", Sprite(equip));
		Assert.NotEqual("Null", Sprite("FuwenView(Clone)/Bag2"));
		// A drag released off any slot keeps the rune in place and leaves no floating TouchIcon
		// behind.
		DragOff("FuwenView(Clone)/Bag2");
		Assert.NotEqual("Null", Sprite("FuwenView(Clone)/Bag2"));
		Assert.Equal(0, Count("TouchIcon(Clone)"));
		Run("tap FuwenHeroBtn(Clone)#2");
		Assert.Equal(second.sort, FuwenManager.getInstance().getCurrHeroSort());
		Assert.Equal("Null", Sprite(equip));
	}

	[Fact]
	public void ShopKeepsItsStockBuysAndSells()
	{
		Load("MenuScene");
		Run("tap UI/BtnShop");
		int[] stock = ShopViewUpdate.ShopItemIdList.ToArray();
		Assert.InRange(stock.Length, 3, 4);
		Run("tap ShopView(Clone)/BtnClose");
		Frames(3);
		Run("tap UI/BtnShop");
		// The stock is kept across close and reopen rather than rolled again.
		Assert.Equal(stock, ShopViewUpdate.ShopItemIdList);
		int price = new Fuwen(stock[0]).Price;
		Run("drag ShopView(Clone)/Shop1 -> ShopView(Clone)/Bag1");
		Assert.Equal(1000 - price, PlayerManager.getGold());
		Assert.Equal(stock[0], PlayerPrefs.GetInt("bag1"));
		Assert.Equal("GOLD:" + (1000 - price), Text("ShopView(Clone)/Gold"));
		Run("drag ShopView(Clone)/Shop2 -> ShopView(Clone)/Bag2");
		Assert.Equal(stock[1], PlayerPrefs.GetInt("bag2"));
		Run("tap ShopView(Clone)/BtnClose");
		Frames(3);
		Run("tap UI/BtnShop");
		// Bought items leave a 0 in their shop slot, while the rest of the stock keeps its order.
		Assert.Equal(new[] { 0, 0 }.Concat(stock.Skip(2)), ShopViewUpdate.ShopItemIdList);
		Assert.Equal("Null", Sprite("ShopView(Clone)/Shop2"));
		int gold = PlayerManager.getGold();
		Run("drag ShopView(Clone)/Bag1 -> ShopView(Clone)/Shop2");
		// Selling pays half the price with integer division; a price of 75 would pay 37.
		Assert.Equal(gold + price / 2, PlayerManager.getGold());
		Assert.Equal(0, PlayerPrefs.GetInt("bag1"));
		PlayerManager.AddGold(-PlayerManager.getGold());
		// With gold at zero the purchase is refused and bag3 stays empty.
		Run("drag ShopView(Clone)/Shop3 -> ShopView(Clone)/Bag3");
		Assert.Equal("YOU NEED MORE MONEY!", LastMsg());
		Assert.Equal(0, PlayerPrefs.GetInt("bag3"));
		DragOff("ShopView(Clone)/Shop3");
		Assert.NotEqual("Null", Sprite("ShopView(Clone)/Shop3"));
		Assert.Equal(0, Count("TouchIcon(Clone)"));
	}
}
