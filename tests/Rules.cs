/*
 * Each test in this class starts the game on an empty data folder, drives it with console commands
 * through the Play helpers, and then checks which objects are active, what was logged and what
 * progress was saved. The assembly turns off parallel tests, so the shared statics and the
 * redirected console output never overlap between tests. Ad fill is switched off only through the
 * static noFill flags, so a test sets them after launch and before the crash they are meant to
 * affect.
 */
using System.Linq;
using System.Text.RegularExpressions;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class Rules
{
    /// <summary>
    /// xUnit builds a new instance for every test, so each test gets its own fresh folder from
    /// NewData, and the default values checked below depend on that.
    /// </summary>
    public Rules()
    {
        Play.NewData();
    }

    [Fact]
    public void CreateMapBuildsPairsOfSavedPiecesByStageAndNothingOutsideOneToThirty()
    {
        Play.Run();
        CreateMap createMap = Play.Get<CreateMap>("CreateMap");
        // Each tuple is a stage followed by the expected easy, normal and hard piece counts in
        // tempMap; for example, stage 5 expects 10 easy, 2 normal and 0 hard.
        foreach ((int stage, int easy, int normal, int hard) in new[] { (5, 10, 2, 0), (10, 0, 12, 0), (19, 0, 22, 6), (30, 0, 0, 28) })
        {
            Play.Game.stage = stage;
            createMap.InitMap();
            // Every piece must be a clone named easy1 to easy5, normal1 to normal12 or hard1 to
            // hard3.
            Assert.All(createMap.tempMap, p => Assert.Matches(new Regex(@"^(easy[1-5]|normal([1-9]|1[0-2])|hard[1-3])\(Clone\)$"), p.name));
            Assert.Equal(easy, createMap.tempMap.Count(p => p.name.StartsWith("easy")));
            Assert.Equal(normal, createMap.tempMap.Count(p => p.name.StartsWith("normal")));
            Assert.Equal(hard, createMap.tempMap.Count(p => p.name.StartsWith("hard")));
        }
        // Stages 31 and 0 are outside one to thirty, and Assert.Same checks that tempMap is still
        // the same array, so InitMap built nothing for them.
        GameObject[] before = createMap.tempMap;
        Play.Game.stage = 31;
        createMap.InitMap();
        Play.Game.stage = 0;
        createMap.InitMap();
        Assert.Same(before, createMap.tempMap);
    }

    [Fact]
    public void SpeedIsCappedAtFifteen()
    {
        Play.Run();
        // Stage 16 and stage 25 both give a speed of 15, so the cap is reached by stage 16 and
        // holds after it.
        Play.Game.stage = 16;
        Play.Dog.SetPlayerState();
        Assert.Equal(15f, Play.Dog.speed);
        Play.Game.stage = 25;
        Play.Dog.SetPlayerState();
        Assert.Equal(15f, Play.Dog.speed);
    }

    [Fact]
    public void UserDataDefaultsAndCapsProgressAfterTheFirstWrite()
    {
        // On a new folder, the clear stage reads 1, the sound state reads "False" and the sen
        // value reads 1.
        Assert.Equal(1, UserData.GetClearStageIndex());
        Assert.Equal("False", UserData.GetSoundState());
        Assert.Equal(1f, UserData.GetSen());
        Play.NewData();
        // The first write stores 40 as given, a second write of 40 reads back as 30, and 29 is
        // below the cap and is kept.
        UserData.SetClearStageIndex(40);
        Assert.Equal(40, UserData.GetClearStageIndex());
        UserData.SetClearStageIndex(40);
        Assert.Equal(30, UserData.GetClearStageIndex());
        UserData.SetClearStageIndex(29);
        Assert.Equal(29, UserData.GetClearStageIndex());
    }

    [Fact]
    public void StageSelectOpensStageThirtyOnlyAtFullProgress()
    {
        UserData.SetClearStageIndex(30);
        Play.Launch();
        // The show command prints the stage menu, where Stage30 has to be listed with its open
        // image and as a button.
        string log = Play.Do("wait 1", "click StageMenuButton", "show", "click CloseStageMenu");
        Assert.Contains("Stage30: image stage30_open (button)", log);
        Assert.False(Play.Active("StageMenu"));
    }

    [Fact]
    public void ASecondCrashAfterAContinueGoesStraightToTheRetry()
    {
        Play.Crash();
        // The first crash offers the continue, and after it is used the next death shows only the
        // retry panel.
        Play.Do("wait 1.1", "click ContinueButton", "click TouchArea");
        Play.Die();
        Play.Do("wait 1.1");
        Assert.True(Play.Active("RetryPanel") && !Play.Active("ContinuePanel"));
    }

    [Fact]
    public void WithNoAdReadyTheCrashGoesStraightToTheRetry()
    {
        Play.Launch();
        // With both ad networks set to report no fill, the continue panel is skipped.
        MobileAds.noFill = Advertisement.noFill = true;
        Play.Do("wait 1", "click TouchArea");
        Play.Die();
        Play.Do("wait 1.1");
        Assert.True(Play.Active("RetryPanel") && !Play.Active("ContinuePanel"));
    }

    [Fact]
    public void AnUnrewardedCloseSkipsAndUnityAdsContinuesWhenAdMobHasNoAd()
    {
        Play.Launch();
        MobileAds.noFill = true;
        Play.Do("wait 1", "click TouchArea");
        Play.Die();
        Play.Do("wait 1.1");
        // Calling Continue directly with isReward false stands for a closed ad that gave no
        // reward, and it ends on the retry panel.
        AdsManager.isReward = false;
        Play.Get<UIManager>("Canvas").Continue();
        Assert.True(Play.Active("RetryPanel") && !Play.Active("ContinuePanel"));
        Play.Do("click RetryButton", "wait 1.1", "click TouchArea");
        Play.Die();
        // AdMob still has no fill, so the continue has to come from Unity Ads, and the dog starts
        // again at z 0.
        Assert.Contains("unity ads: rewardedVideo shown", Play.Do("wait 1.1", "click ContinueButton"));
        Assert.Equal(0, Play.Dog.transform.position.z);
    }

    [Fact]
    public void ContinuePastTheSecondPieceGoesBackToTheEarlierPieceClearedAndReset()
    {
        Play.Run();
        // From z 61 the continue places the dog at z 50, the first child of piece 1 is inactive
        // afterwards and that of piece 2 is active.
        Play.Dog.transform.position = new Vector3(0, -1.5f, 61);
        Play.Die();
        GameObject[] pieces = Play.Get<CreateMap>("CreateMap").tempMap;
        Play.Do("wait 1.1", "click ContinueButton");
        Assert.Equal(50, Play.Dog.transform.position.z);
        Assert.False(pieces[1].transform.GetChild(0).gameObject.activeSelf);
        Assert.True(pieces[2].transform.GetChild(0).gameObject.activeSelf);
    }

    [Fact]
    public void ClearStageAddsABabyEveryThreeStagesWithALongerDelay()
    {
        // Saved progress of 6 gives no Baby2 before the goal; after the goal Baby2 appears with
        // the dogCreateSe sound, and the clear panel only follows after two more seconds.
        Play.Run(6);
        Assert.False(Play.Active("Baby2"));
        string log = Play.Goal() + Play.Do("wait 1.1");
        Assert.Contains("sound: dogCreateSe", log);
        Assert.True(Play.Active("Baby2") && !Play.Active("ClearPanel"));
        Play.Do("wait 2");
        Assert.True(Play.Active("ClearPanel"));
    }

    [Fact]
    public void ReplayingAnOlderStageKeepsTheProgress()
    {
        UserData.SetClearStageIndex(5);
        Play.Launch();
        // With progress at 5, stage 2 is picked from the menu and cleared, and the saved index has
        // to stay 5.
        Play.Do("wait 1", "click StageMenuButton", "click Stage2", "wait 1.1", "click TouchArea");
        Assert.Contains("Max Stage = 5", Play.Goal());
        Assert.Equal(5, UserData.GetClearStageIndex());
    }

    [Fact]
    public void ClearingStageThirtyShowsTheStarAndTheAllClearPanel()
    {
        Play.Run(30);
        // Stage 30 needs 3.1 seconds after the goal before the star, Baby10 and the all-clear
        // panel show, and the normal clear panel stays hidden.
        string log = Play.Goal() + Play.Do("wait 3.1");
        Assert.Contains("sound: clear_30", log);
        Assert.True(Play.Active("EndStar") && Play.Active("Baby10") && Play.Active("AllClearPanel") && !Play.Active("ClearPanel"));
        Assert.Equal(30, UserData.GetClearStageIndex());
    }

    [Fact]
    public void HomeCancelsThePendingClearPanel()
    {
        Play.Run();
        Play.Goal();
        // Going home during the clear delay leaves the title showing, and the clear panel does not
        // show up later.
        Play.Do("click PauseButton", "click PauseHomeButton", "wait 2");
        Assert.True(Play.Active("Title") && !Play.Active("ClearPanel"));
    }
}
