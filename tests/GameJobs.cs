/*
 * Plays the game scene end to end under xUnit, one test for each thing a player can do. Each test
 * uses Play to launch, start a run, crash or reach the goal, then feeds it commands such as wait,
 * click, drag, slide, focus and show, and reads back the text they log. Assertions mix that log
 * (sounds, ad and analytics lines, shown labels and button states) with direct reads of objects:
 * the dog's position, speed and sensitivity, animation clip names, the fade's cutoutRange and
 * static GameManager fields. Waits are in seconds of game time, so timings such as the continue
 * countdown are checked to a fraction of a second.
 */
using System;
using System.Linq;
using UnityEngine;
using VacuumShaders.CurvedWorld;
using Xunit;

/// <summary>One test for each job of the game scene, played as a player plays it.</summary>
public class GameJobs
{
    /// <summary>
    /// xUnit builds a new GameJobs for each [Fact], so this reset of saved data runs before every
    /// test and no progress, mute or sensitivity carries from one test to the next.
    /// </summary>
    public GameJobs()
    {
        Play.NewData();
    }

    [Fact]
    public void LaunchBuildsTheSavedStageBehindTheTitle()
    {
        // With 31 saved as cleared, the title built behind the opening fade shows Stage 30, with
        // MeatType4 shown and MeatType3 hidden, and Baby10 shown.
        UserData.SetClearStageIndex(31);
        string log = Play.Launch() + Play.Do("wait 0.25");
        // A quarter second in, the fade's cutoutRange is between 0.7 and 0.8, so it is part way
        // through; after 1.1 seconds in all the Fade object is inactive.
        Assert.InRange(Play.Get<Fade>("Fade").cutoutRange, 0.7f, 0.8f);
        log += Play.Do("wait 0.85", "show");
        Assert.Contains("firebase: dependencies Available", log);
        Assert.Contains("admob: banner ad banner-unit shown", log);
        Assert.Contains("unity ads: initialised", log);
        Assert.Contains("\"Stage 30\"", log);
        Assert.Contains("TouchToStart", log);
        Assert.False(Play.Active("Fade"));
        Assert.True(Play.Active("MeatType4") && !Play.Active("MeatType3") && Play.Active("Baby10"));
        // Behind the title the dog already moves by itself: half a second later its z has changed
        // and lies between -50 and -30.
        float z = Play.Dog.transform.position.z;
        Play.Do("wait 0.5");
        Assert.InRange(Play.Dog.transform.position.z, -50, -30);
        Assert.NotEqual(z, Play.Dog.transform.position.z);
    }

    [Fact]
    public void TappingStartsTheRun()
    {
        string log = Play.Run() + Play.Do("wait 0.1", "show");
        Assert.DoesNotContain("TouchToStart", log);
        Assert.Contains("PauseButton", log);
        Assert.Contains("DogIcon", log);
        Assert.Contains("HandImage", log);
        // Stage 1 runs at speed 7.5; stage 2 at 8 and stage 10 at 12 are checked in later tests.
        Assert.Equal(7.5f, Play.Dog.speed);
        Play.Do("wait 1.5");
        Assert.False(Play.Active("Hand"));
        Assert.True(Play.Active("DogUI"));
    }

    [Fact]
    public void DragSteersWithinTheTrack()
    {
        Play.Run();
        float x = Play.Dog.transform.position.x;
        string log = Play.Do("drag -180");
        // This matches Camera.ScreenToWorldPoint at depth 10 with a 60 degree field of view on a
        // screen 960 pixels high: 2 × 10 × tan(30°) / 960 ≈ 0.01203 world units per pixel, so a
        // 180 pixel drag to the left moves the dog about 2.165 to the left, checked to three
        // decimals.
        double unit = 2 * 10 * Math.Tan(Math.PI / 6) / 960;
        Assert.Equal(-180 * unit, Play.Dog.transform.position.x - x, 3);
        Assert.Contains("sound: speedupsfx", log);
        // A 1000 pixel drag would carry the dog about 12 units, far past the track, yet it stops
        // at x = 2.2.
        Play.Do("drag 1000");
        Assert.Equal(2.2f, Play.Dog.transform.position.x);
    }

    [Fact]
    public void TrackShowsPiecesAheadHidesPassedOnesAndBends()
    {
        Play.Run();
        GameObject[] pieces = Play.Get<CreateMap>("CreateMap").tempMap;
        // Ten pieces lie at z = 20, 40, … 200, and at the start only the first four are active.
        Assert.Equal(10, pieces.Length);
        Assert.Equal(Enumerable.Range(0, 10).Select(i => 20f + 20 * i), pieces.Select(p => p.transform.position.z));
        Assert.Equal(new[] { true, true, true, true, false }, pieces.Take(5).Select(p => p.activeSelf));
        Play.Do("drag 200");
        // Once the dog passes z 21, the fifth piece (z 100) shows and the sixth stays hidden; past
        // z 91 the first piece, at z 20, is hidden again.
        Play.Until(() => Play.Dog.transform.position.z > 21);
        Assert.True(pieces[4].activeSelf && !pieces[5].activeSelf);
        Play.Until(() => Play.Dog.transform.position.z > 91);
        Assert.False(pieces[0].activeSelf);
        Play.Until(() => Play.Game.IsInvoking("ResetCurved"), 10);
    }

    [Fact]
    public void JumpPadPlaysTheJumpThenTheRun()
    {
        Play.Run();
        Play.Do("drag 200");
        Animation ani = Play.Model(Play.Dog.gameObject);
        // After the 200 pixel drag the model's clip turns to jump with its sound, and 0.4 seconds
        // later it is back to Run_00_cycle.
        string log = Play.Until(() => ani.clip.name == "jump");
        Assert.Contains("sound: effectjump", log);
        Play.Do("wait 0.4");
        Assert.Equal("Run_00_cycle", ani.clip.name);
    }

    [Fact]
    public void CrashOffersTheContinueThenTheRetry()
    {
        string log = Play.Crash() + Play.Do("wait 0.1");
        Assert.Contains("sound: effecthit", log);
        Assert.Equal("Die_00", Play.Model(Play.Dog.gameObject).clip.name);
        Assert.False(Play.Get<AudioSource>("bgm").isPlaying);
        Assert.False(Play.Active("ContinuePanel"));
        // No panel shows 0.1 seconds after the crash. The countdown reads 3 at 1.1 seconds and 1
        // at 3.1 seconds, and by 4.1 seconds the retry panel has taken the continue panel's place.
        Assert.Contains("ContinueCount: \"3\"", Play.Do("wait 1", "show"));
        Assert.Contains("ContinueCount: \"1\"", Play.Do("wait 2", "show"));
        Play.Do("wait 1");
        Assert.True(Play.Active("RetryPanel") && !Play.Active("ContinuePanel"));
    }

    [Fact]
    public void ContinueAfterTheAdPutsTheDogBack()
    {
        // The scene is launched twice before the run, so the continue below runs on the second
        // build.
        Play.Launch();
        Play.Do("wait 1");
        // A scene reload: the rewarded video's handlers of the first scene must go with it.
        Boot.Launch();
        Play.Do("wait 1", "click TouchArea");
        Play.Die();
        // Accepting the continue shows the rewarded video, puts the dog back at z 0 in its idle
        // clip, and one more tap sets it running.
        string log = Play.Do("wait 1.1", "click ContinueButton");
        Assert.Contains("admob: rewarded video reward-unit shown", log);
        Assert.Equal(0, Play.Dog.transform.position.z);
        Assert.Equal("Idle_00", Play.Model(Play.Dog.gameObject).clip.name);
        Play.Do("click TouchArea", "wait 0.5");
        Assert.True(Play.Dog.transform.position.z > 3);
    }

    [Fact]
    public void RetryRebuildsTheStageBehindAFadeWithAnInterstitialOnTheThirdDeath()
    {
        Play.Run();
        // With two deaths already counted this one is the third, so the retry shows the
        // interstitial and the count goes back to 0.
        GameManager.isDeathCount = 2;
        Play.Die();
        GameObject dead = Play.Dog.gameObject;
        Play.Do("wait 1.1", "click SkipButton", "click RetryButton", "wait 0.25");
        // A quarter second after Retry the fade is at 0.2 to 0.3. By 1.1 seconds the dead dog's
        // object is gone and a new dog waits on stage 1 with TouchArea up.
        Assert.InRange(Play.Get<Fade>("Fade").cutoutRange, 0.2f, 0.3f);
        string log = Play.Do("wait 0.85");
        Assert.Contains("admob: interstitial interstitial-unit shown", log);
        Assert.True(dead == null);
        Assert.True(Play.Dog.tempRun && Play.Active("TouchArea"));
        Assert.Equal(1, Play.Game.stage);
        Assert.Equal(0, GameManager.isDeathCount);
    }

    [Fact]
    public void GoalClearsTheStageSavesItAndTheBabiesEat()
    {
        Play.Run(4);
        Play.Do("drag 200");
        string log = Play.Until(() => Play.Active("BabyMeat"));
        // Reaching the goal logs Max Stage = 5 and saves 5 as the clear index.
        Assert.Contains("analytics: Stage Clear, Max Stage = 5", log);
        Assert.Equal(5, UserData.GetClearStageIndex());
        // Baby1 keeps its run clip while BabyMeat is up and switches to eating 1.7 seconds later,
        // when the clear panel also appears.
        Animation baby = Play.Model(GameObject.Find("Baby1"));
        Assert.Equal("Run_00_cycle", baby.clip.name);
        Assert.False(Play.Active("ClearPanel"));
        Play.Do("wait 1.7");
        Assert.Equal("Little_eat_00", baby.clip.name);
        Assert.True(Play.Active("ClearPanel"));
    }

    [Fact]
    public void NextStageBuildsItsOwnPiecesAndSpeed()
    {
        Play.Run(9);
        Play.Goal();
        string log = Play.Do("wait 3.1", "click NextStageButton", "wait 0.1", "click TouchArea", "show");
        Assert.Contains("\"Stage 10\"", log);
        Assert.Equal(12f, Play.Dog.speed);
        // Every piece of the new stage's track has a name starting with normal.
        Assert.All(Play.Get<CreateMap>("CreateMap").tempMap, p => Assert.StartsWith("normal", p.name));
    }

    [Fact]
    public void StageSelectLocksStagesPastTheProgress()
    {
        UserData.SetClearStageIndex(3);
        Play.Launch();
        // With three stages saved, Stage1 to Stage3 are open buttons and Stage4 to Stage30 are
        // locked and disabled. Clicking Stage4 only logs that it is disabled.
        string log = Play.Do("wait 1", "click StageMenuButton", "show", "click Stage4");
        Assert.Contains("Stage3: image stage_open (button)", log);
        Assert.Contains("Stage4: image stage_locked (button, disabled)", log);
        Assert.Contains("Stage30: image stage30_locked (button, disabled)", log);
        Assert.Contains("Stage4 is disabled", log);
        log = Play.Do("click Stage2", "wait 1.1", "show");
        Assert.Contains("\"Stage 2\"", log);
        Assert.False(Play.Active("StageMenu") || Play.Active("Title"));
        Play.Do("click TouchArea");
        Assert.Equal(8f, Play.Dog.speed);
    }

    [Fact]
    public void PauseStopsTimeAndLosingFocusPausesOnlyARun()
    {
        Play.Launch();
        // Losing focus on the title leaves the game unpaused. The same loss during a run pauses
        // it, with timeScale 0 and the pause menu up.
        Play.Do("wait 1", "focus off");
        Assert.False(GameManager.pause);
        Play.Do("click TouchArea", "wait 0.5", "click PauseButton");
        float z = Play.Dog.transform.position.z;
        // While paused, the dog's z stays fixed for a full second. After Resume it grows again.
        Play.Do("wait 1");
        Assert.Equal(z, Play.Dog.transform.position.z);
        Assert.True(Play.Active("PauseMenu"));
        Play.Do("click ResumeButton", "wait 0.5");
        Assert.True(Play.Dog.transform.position.z > z);
        Play.Do("focus off");
        Assert.True(GameManager.pause && Play.Active("PauseMenu") && Time.timeScale == 0);
    }

    [Fact]
    public void HomeCancelsThePendingDeathAndShowsTheTitle()
    {
        Play.Crash();
        // Going home from pause drops the crash's continue and retry panels. The title is still
        // hidden at 0.5 seconds and shown by 2.5, with timeScale back at 1 and the dog ready to
        // run.
        Play.Do("click PauseButton", "click PauseHomeButton", "wait 0.5");
        Assert.False(Play.Active("Title"));
        Play.Do("wait 2");
        Assert.True(Play.Active("Title") && !Play.Active("ContinuePanel") && !Play.Active("RetryPanel"));
        Assert.True(Play.Dog.tempRun);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void SoundToggleMutesEverySourceAndSavesIt()
    {
        Play.Launch();
        string log = Play.Do("wait 1", "click SoundButton", "show");
        // All seven sources under Sound are muted, the button shows sound_off and the saved state
        // reads True. A second click unmutes every source.
        AudioSource[] sources = GameObject.Find("Sound").GetComponentsInChildren<AudioSource>();
        Assert.Equal(7, sources.Length);
        Assert.All(sources, s => Assert.True(s.mute));
        Assert.Contains("SoundButton: image sound_off", log);
        Assert.Equal("True", UserData.GetSoundState());
        Play.Do("click SoundButton");
        Assert.All(sources, s => Assert.False(s.mute));
    }

    [Fact]
    public void SensitivityScalesTheDragAtOnce()
    {
        Play.Run();
        Play.Do("click PauseButton", "slide SensitivitySlider 0.5", "click ResumeButton");
        Assert.Equal(0.5f, UserData.GetSen());
        float x = Play.Dog.transform.position.x;
        Play.Do("drag 200");
        // Sensitivity 0.5 halves the scale per pixel: 200 × 0.5 × 0.01203 ≈ 1.203 world units.
        Assert.Equal(200 * 0.5 * 2 * 10 * Math.Tan(Math.PI / 6) / 960, Play.Dog.transform.position.x - x, 3);
    }

    [Fact]
    public void StoreOpensTheStorePage()
    {
        Play.Launch();
        Assert.Contains("open URL: https://play.google.com/store/apps/details?id=com.example.corgirun", Play.Do("wait 1", "click StoreButton"));
    }

    [Fact]
    public void NextLaunchBringsBackProgressMuteAndSensitivity()
    {
        Play.Run();
        // Sensitivity 1.5, mute and one cleared stage are set in a single run. The following
        // launch reads all three back: Stage 2 on the title, a muted bgm and sensitivity 1.5 on
        // the dog.
        Play.Do("click PauseButton", "slide SensitivitySlider 1.5", "click PauseSoundButton", "click ResumeButton");
        Play.Goal();
        Play.Launch();
        Assert.Contains("\"Stage 2\"", Play.Do("wait 1", "show"));
        Assert.True(Play.Get<AudioSource>("bgm").mute);
        Assert.Equal(1.5f, Play.Dog.sen);
    }

    [Fact]
    public void BabiesIdleTitleBlinksAndTheCameraFollows()
    {
        UserData.SetClearStageIndex(7);
        Play.Launch();
        Play.Do("wait 1");
        GameObject baby = GameObject.Find("Baby2");
        // With seven stages saved, Baby2 stands at local x -0.5 in a charms clip and Baby3 is
        // hidden.
        Assert.Equal(-0.5f, baby.transform.localPosition.x);
        Assert.StartsWith("Little_charms_0", Play.Model(baby).clip.name);
        Assert.False(Play.Active("Baby3"));
        UnityEngine.UI.Text blink = Play.Get<UnityEngine.UI.Text>("TouchToStart");
        float alpha = blink.color.a;
        // The alpha of the TouchToStart text changes within half a second, so the prompt blinks.
        Play.Do("wait 0.5");
        Assert.NotEqual(alpha, blink.color.a);
        Vector3 dog = Play.Dog.transform.position;
        Vector3 camera = GameObject.Find("Main Camera").transform.position;
        // The camera trails the dog by 10 on z, within 0.2, and sits 5 above it.
        Assert.InRange(camera.z, dog.z - 10.2f, dog.z - 9.8f);
        Assert.Equal(dog.y + 5, camera.y, 3);
    }
}
