/*
 * Checks lookups in the game's configuration tables: VIP tiers, outfits found by chip or by hero
 * and slot, star upgrade levels, outfit accessories, rank road pools and level stories, along with
 * the exceptions thrown for entries the tables lack. Most tests read the tables through Singleton
 * instances. One test points Engine.ResourcesRoot at a temporary folder holding a single CSV, then
 * restores the root and deletes the folder in a finally block, so later tests read the normal
 * resources again even if its assertion fails.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GameLogicNew.RoleLogicNew;
using UnityEngine;
using Xunit;

public class ConfigTableTests : GameTest
{
    [Fact]
    public void VipTiersTheirTopLevelAndAwards()
    {
        VipManager vip = Singleton<VipManager>.Instance;
        Vip tier = vip.GetVipByLevel(2);
        Assert.Equal(0.2f, tier.UPCoinRate4Show);
        Assert.Equal(2, tier.ReviveFreeCount);
        Assert.Equal(3, vip.GetMaxVipLevel());
        Assert.Equal(new Dictionary<ChipType, int> { { ChipType.IBPlane, 2 }, { ChipType.IBMoreHP, 2 }, { ChipType.IBDash, 2 } }, vip.GetVipAward(tier));
        // Level 9 is above the top level of 3 checked just before it, yet it must give an empty
        // award collection and not an exception, because Assert.Empty would fail on a throw.
        Assert.Empty(vip.GetVipAward(vip.GetVipByLevel(9)));
    }

    [Fact]
    public void OutfitsByChipOrHeroAndSlotWithGradeLevelAndAccessories()
    {
        ClothInfo cloth = Singleton<ClothInfo>.Instance;
        Assert.Equal(HeroType.BHSon, HeroType.GetTypeByName(cloth.GetClothInfo(ChipType.SonCloth_A).RoleTypeName));
        Assert.Equal(ChipType.IronFaceManCloth_SS, cloth.GetClothInfo(HeroType.IronFaceMan, CLOTH_INDEX_TYPE.FIFTH).ClothType);
        Assert.Equal(CURRENCY_TYPE.GEM, cloth.GetClothInfo(HeroType.Panada, CLOTH_INDEX_TYPE.THIRD).PriceType);

        ClothStarLevelInfo star = new ClothStarLevelInfo();
        Assert.Equal(20, star.getUpdateLevel(CLOTH_INDEX_TYPE.THIRD));
        // The fourth and fifth slots share one upgrade level, while the first slot has no entry at
        // all, as UnknownOutfitEntriesThrow shows.
        Assert.Equal(star.getUpdateLevel(CLOTH_INDEX_TYPE.FOURTH), star.getUpdateLevel(CLOTH_INDEX_TYPE.FIFTH));

        Assert.Equal(new[] { "Pendent_Helmet", "Pendent_Wing_L", "Pendent_Wing_R", "Pendent_Cape" },
            Singleton<ClothPendentInfoManager>.Instance.GetClothPendentSprList(HeroType.BHSon, CLOTH_INDEX_TYPE.FOURTH));
    }

    [Fact]
    public void UnknownOutfitEntriesThrow()
    {
        // The two GetClothInfo overloads fail with a plain Exception, and each is told apart by
        // its message prefix, while the star-level lookup fails with KeyNotFoundException instead.
        Assert.StartsWith("No Item Type", Assert.Throws<Exception>(() => Singleton<ClothInfo>.Instance.GetClothInfo(ChipType.Coin)).Message);
        Assert.StartsWith("No HeroType", Assert.Throws<Exception>(() => Singleton<ClothInfo>.Instance.GetClothInfo(HeroType.BHSon, CLOTH_INDEX_TYPE.FIRST)).Message);
        Assert.Throws<KeyNotFoundException>(() => new ClothStarLevelInfo().getUpdateLevel(CLOTH_INDEX_TYPE.FIRST));
        Assert.Throws<Exception>(() => Singleton<ClothPendentInfoManager>.Instance.GetClothPendentSprList(ChipType.Coin));
    }

    [Fact]
    public void CrlfRowsKeepNoTrailingReturnAsAnAccessory()
    {
        string root = Engine.ResourcesRoot, dir = Path.Combine(Path.GetTempPath(), "res-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(dir, "CSV"));
        // The CSV has a header, one row keyed 62 whose accessory cells are " Hat " and an empty
        // cell, then a blank CRLF line; the test expects ChipType.Au to select that row.
        File.WriteAllText(Path.Combine(dir, "CSV", "ClothPendentInfo.csv"),
            "ClothType,Unused,PendentInfo1,PendentInfo2\r\n62,x, Hat ,\r\n\r\n");
        try
        {
            Engine.ResourcesRoot = dir;
            // The expected result of exactly " Hat " means spaces inside a cell are kept, the
            // empty last cell is dropped, the \r ending the row does not turn that cell into an
            // accessory, and the blank line adds nothing.
            Assert.Equal(new[] { " Hat " }, new ClothPendentInfoManager().GetClothPendentSprList(ChipType.Au));
        }
        finally
        {
            Engine.ResourcesRoot = root;
            Directory.Delete(dir, true);
        }
    }

    [Fact]
    public void RankPoolsByRoundDifficultyAndShape()
    {
        RankConfigManager rank = Singleton<RankConfigManager>.Instance;
        Assert.Equal(3, rank.RoadNumberToChange);
        Assert.Equal(2, rank.LimitReviveCount);
        // Round 4 is simple, round 5 normal and round 20 very hard.
        Assert.Equal(RoadHardLevel.ROAD_SIMPLE, rank.GetRoadHardLevel(4));
        Assert.Equal(RoadHardLevel.ROAD_NORMAL, rank.GetRoadHardLevel(5));
        Assert.Equal(RoadHardLevel.ROAD_VERYHARD, rank.GetRoadHardLevel(20));
        // RndRoadID picks at random, so the test only checks that the road is in the pool {203,
        // 204} for round 7.
        Assert.Contains((int)rank.RndRoadID(7, RoadShapeType.ROAD_HIGH), new[] { 203, 204 });
        Assert.Equal((RoadID)401, rank.HardLevelRoadMap[RoadHardLevel.ROAD_HARD][RoadShapeType.ROAD_SNOW][0]);
        // Round 0 has no pool, and RndRoadID throws KeyNotFoundException instead of returning a
        // default road.
        Assert.Throws<KeyNotFoundException>(() => rank.RndRoadID(0, RoadShapeType.ROAD_SNOW));
    }

    [Fact]
    public void LevelStoriesFromTheirFilesReusedAndRecorded()
    {
        LevelStoryManager stories = Singleton<LevelStoryManager>.Instance;
        Assert.True(stories.ContainStory(1));
        Assert.False(stories.ContainStory(0));
        Assert.False(stories.ContainStory(99));

        LevelStory story = stories.GetCurLeveStory(1);
        Assert.Equal(3, story.ContentLst.Count);
        Content first = story.ContentLst[0];
        Assert.Equal(Role.BHMother, first.RoleType);
        Assert.False(first.Direction);
        Assert.Equal(300f, first.PosY);
        Assert.True(story.ContentLst[1].Direction);
        // Asking for the same level again returns the same instance, so a story is parsed once and
        // then reused.
        Assert.Same(story, stories.GetCurLeveStory(1));

        Assert.False(stories.IsLevelPlayed(1));
        stories.RecordPlay(1);
        // RecordPlay must be stored: after Restart, a fresh singleton instance still reports level
        // 1 as played.
        Restart();
        Assert.True(Singleton<LevelStoryManager>.Instance.IsLevelPlayed(1));
    }
}
