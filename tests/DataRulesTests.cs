/*
 * Feeds hand-written text assets to the store, rewards and cannon parsers and checks what they
 * keep and how entries link, then checks what RandFuncs draws; test parallelism is switched off
 * for the assembly because these tests change a process environment variable and the current
 * culture.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The parsers the store, the rewards and the cannons rest on, on text given here.
public class DataRulesTests
{
	/// <summary>
	/// Points PLAYERPREFS_FILE at a new empty temporary file and reloads, so each parsed asset
	/// starts from empty prefs.
	/// </summary>
	static TextAsset Text(string name, string text)
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.GetTempFileName());
		PlayerPrefs.Reload();
		return new TextAsset(text) { name = name };
	}

	[Fact]
	public void StoreCatalogueLocksPricedItemsAndChainsOnlyWellEndedOnes()
	{
		// The broken entry ends on a line that is not ---, so it is expected to be dropped, while
		// last, after it, is kept and becomes big's nextItem.
		BuyableItemsInfo info = new BuyableItemsInfo(Text("cannon_store_info", "default 1 0\n---\nbig 2 300 100 4\n---\nbroken 3 50 0 2\nnot-a-separator\nlast 4 900 0 7\n---"));
		Assert.Equal(new[] { "default", "big", "last" }, info.items.Keys);
		Assert.Equal(BuyStatus.UNLOCKED, info.items["default"].status);
		Assert.Equal(BuyStatus.LOCKED, info.items["big"].status);
		Assert.Equal(4, info.items["big"].levelRequirement);
		Assert.Equal(100, info.items["big"].upgradePrice);
		Assert.Equal("CANNON_", info.items["big"].typePrefix);
		Assert.Same(info.items["last"], info.items["big"].nextItem);
		Assert.True(StoreInfo.ItemAcquired(info.items["default"]));
		Assert.False(StoreInfo.ItemAcquired(info.items["big"]));
	}

	[Fact]
	public void RewardsAreKeyedByLevelAndLinked()
	{
		// Slot is followed by bad rather than ---, so level 3 is expected to be missing and 2
		// links straight to 4.
		RewardsInfo rewards = new RewardsInfo(Text("rewards_info", "1 coins:500\n---\n2 cannon:big\n---\n3 slot\nbad\n4 coins:900\n---"));
		Assert.Equal(new[] { "1", "2", "4" }, rewards.items.Keys);
		Assert.Equal("cannon:big", rewards.items["2"].reward);
		Assert.Same(rewards.items["4"], rewards.items["2"].nextItem);
	}

	[Fact]
	public void CannonDbReadsEntriesDefaultsAndDropsAMalformedOne()
	{
		// on a device whose culture writes a comma as decimal separator
		CultureInfo culture = CultureInfo.CurrentCulture;
		// Under pt-BR the comma is the decimal separator, so 0.5 reads as one half only if the
		// parser ignores the current culture; the culture is set back before the asserts.
		CultureInfo.CurrentCulture = new CultureInfo("pt-BR");
		CannonInfoDb db = new CannonInfoDb(Text("cannon_info_db",
			"default\ncannon_default mat_default\nball_default\nshow_crosshair default_default upgradedTrail:trail_x\n5/10/20\n0.5\n---\n" +
			"odd\ncannon_odd\nball_odd\n\n1/2/3\n1.5\nextra\n"));
		CultureInfo.CurrentCulture = culture;
		Assert.Equal(new[] { "default" }, db.items.Keys);
		CannonInfo c = db.items["default"];
		Assert.Equal("mat_default", c.cannonMaterial);
		Assert.True(c.showHudCrosshair);
		Assert.Equal("trail_x", c.upgradedTrail);
		Assert.Equal(new[] { 5, 10, 20 }, c.specialChanceByLevel);
		Assert.Equal(0.5f, c.distanceCannon);
		Assert.Equal("default", db.defaultCannons["default"]);
	}

	[Fact]
	public void WeightedSamplingNeverPicksAZeroWeightAndFollowsTheWeights()
	{
		float[] weights = { 0f, 3f, 0f, 1f };
		int[] counts = new int[4];
		for (int i = 0; i < 4000; i++) counts[RandFuncs.Sample(weights)]++;
		Assert.Equal(0, counts[0]);
		Assert.Equal(0, counts[2]);
		// Weights 3 and 1 give an expected ratio of 3, allowed between 2.3 and 3.9; RndRange(2, 5)
		// is expected never to return 5.
		Assert.InRange(counts[1] / (float)counts[3], 2.3f, 3.9f);
		for (int i = 0; i < 200; i++) Assert.InRange(RandFuncs.RndRange(2, 5), 2, 4);
	}
}
