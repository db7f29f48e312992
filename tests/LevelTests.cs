/*
 * Checks the level-select and tutorial scripts by saving PlayerPrefs keys, loading scenes and
 * stepping frames, then reading which renderers, materials and objects end up enabled or active.
 * Saved keys are a level name plus a suffix, such as Level3T for a time.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using K = NotifyTutorial.TutorialKey;

public class LevelTests : Play
{
    /// <summary>
    /// Builds the indicator inactive, wires a LevelButton, five renderers on fresh objects, a
    /// disabled animator and two bonus materials, then activates it last.
    /// </summary>
    static LevelIndicator Indicator(int num)
    {
        var li = Add<LevelIndicator>(false);
        var b = li.levelData = li.gameObject.AddComponent<LevelButton>();
        // The assignment's value is reused, so num 3 gives levelNameNumber 3 and levelName Level3.
        b.levelName = "Level" + (b.levelNameNumber = num);
        Renderer R() => Obj().AddComponent<Renderer>();
        li.time = R();
        li.death = R();
        li.item = R();
        li.currentLevel = R();
        li.currentLevelNumber = R();
        li.time.enabled = li.death.enabled = li.item.enabled = false;
        li.time.sharedMaterial = new Material();
        (li.currentLevelAnim = li.gameObject.AddComponent<Animator>()).enabled = false;
        li.indicator = new Material();
        li.bonusMat = new[] { new Material(), new Material() };
        li.gameObject.SetActive(true);
        return li;
    }

    [Fact]
    public void LevelIndicatorShowsEarnedPrizesInTheBonusMaterialAndMarksTheNextLevel()
    {
        // Level 3 gets a saved time, zero deaths and items, and a bonus of 2, which the test
        // expects to select bonusMat[1]; level 4, with no keys, is the one marked next.
        PlayerPrefs.SetFloat("Level3T", 45.9f);
        foreach (var key in new[] { "Level3D", "Level3I0", "Level3I1" })
            PlayerPrefs.SetInt(key, 0);
        PlayerPrefs.SetInt("Level3B", 2);
        LevelIndicator done = Indicator(3), next = Indicator(4);
        Assert.All(new[] { done.time, done.death, done.item, done.currentLevel }, r => Assert.True(r.enabled && r.sharedMaterial == done.bonusMat[1]));
        Assert.True(next.currentLevel.sharedMaterial == next.indicator && next.currentLevelAnim.enabled);
        next.colorIndicator = Color.red;
        Host.Frame(0.02f);
        Assert.Equal(Color.red, next.indicator.color);
    }

    [Fact]
    public void LevelIndicatorWithholdsPrizesOverTimeWithoutSavedZeroDeathOrAllItems()
    {
        // Level 2's time of 41 exceeds the 40 that the Resources LevelConfigs holds at
        // levelsTime[1], and it also has a saved death.
        PlayerPrefs.SetFloat("Level2T", 41);
        PlayerPrefs.SetInt("Level2D", 1);
        PlayerPrefs.SetInt("Level2I0", 1);
        LevelIndicator two = Indicator(2), five = Indicator(5);
        Assert.False(two.time.enabled || two.death.enabled || two.item.enabled || five.death.enabled || five.currentLevel.sharedMaterial || five.currentLevelAnim.enabled);
        Assert.Same(two.time.sharedMaterial, two.currentLevel.sharedMaterial);
    }

    [Fact]
    public void LevelConfigsPrefersTheSceneInstanceElseLoadsAKeptOneFromResources()
    {
        var scene = Add<LevelConfigs>();
        Assert.Same(scene, LevelConfigs.instance);
        // LoadScene destroys each root object that is neither a prefab nor kept, so instance then
        // returns a different copy read from Resources.
        SceneManager.LoadScene("Level2");
        var loaded = LevelConfigs.instance;
        Assert.True(loaded != scene && loaded.levelsTime[1] == 40);
        SceneManager.LoadScene("Level3");
        Assert.Same(loaded, LevelConfigs.instance);
    }

    [Fact]
    public void ObjectSwitchOnWinHidesItsObjectUnlessTheLevelHasATime()
    {
        bool Kept(string level)
        {
            var go = Obj("b", false);
            go.AddComponent<LevelButton>().levelName = level;
            var s = go.AddComponent<ObjectSwitchOnWin>();
            s.objectSwitched = Obj();
            go.SetActive(true);
            return s.objectSwitched.activeSelf;
        }
        // Only Level2 gets a saved time in this test, so only its switched object stays active.
        PlayerPrefs.SetFloat("Level2T", 50);
        Assert.True(Kept("Level2"));
        Assert.False(Kept("Level3"));
    }

    [Fact]
    public void TutorialSelectorKeepsTheObjectOnlyWhenTutorialModeAndPlatformMatch()
    {
        bool Kept(bool tutorial, bool pc, bool newTutorial = false, bool onTutorial = false)
        {
            var s = Add<TutorialSelector>(false);
            s.tutorial = tutorial;
            s.isPc = pc;
            s.newTutorial = newTutorial;
            s.enableOnTutorial = onTutorial;
            s.gameObject.SetActive(true);
            return s.gameObject.activeSelf;
        }
        // With no Tutorial key and a non-mobile platform, a tutorial selector is kept only when
        // isPc is set.
        Assert.True(Kept(true, true));
        Assert.False(Kept(true, false));
        // Once Tutorial is saved as 0, a tutorial selector is hidden, and a newTutorial one is
        // kept only while enableOnTutorial is false.
        PlayerPrefs.SetInt("Tutorial", 0);
        Assert.True(Kept(false, true, true, false));
        Assert.False(Kept(true, true) || Kept(false, true, true, true));
        // On a mobile platform a selector keeps its object with isPc false and loses it with isPc
        // true.
        Application.isMobilePlatform = true;
        Assert.True(Kept(false, false));
        Assert.False(Kept(false, true));
    }

    [Fact]
    public void NotifyTutorialHidesAfterShowTimeOrStopsTimeUntilMouseReleaseAndStoresItsKey()
    {
        NotifyTutorial Show(K key, bool stopTime)
        {
            var t = Add<NotifyTutorial>(false);
            t.tutorial = key;
            t.stopTime = stopTime;
            t.showTime = 2;
            t.canvas = Add<AnimableObject>();
            t.gameObject.SetActive(true);
            t.OnActivatorEnter();
            return t;
        }
        bool Shown(NotifyTutorial t) => t.canvas.GetComponent<Animator>().GetBool(Animator.StringToHash("Active"));
        var timed = Show(K.wall5, false);
        Run(1.9f);
        Assert.True(Shown(timed));
        // At 2.1 s, past the 2 s showTime, the tip is hidden, a second activator call does not
        // show it again, and 5_Wall is stored.
        Run(0.2f);
        timed.OnActivatorEnter();
        Assert.True(!Shown(timed) && PlayerPrefs.HasKey("5_Wall"));
        var stop = Show(K.fall4, true);
        Run(1.5f);
        Assert.True(Time.timeScale == 0 && Shown(stop));
        Input.mouseButtonUp = 0;
        // Input.mouseButtonUp stays 0 from here on; time is still stopped 0.9 s after the release
        // although 2.4 s have passed since showing, and it is restored by 2.1 s after the release,
        // when 4_Fall is stored.
        Run(0.9f);
        Assert.True(Time.timeScale == 0 && NotifyTutorial.CanShow(K.fall4));
        Run(1.2f);
        Assert.True(Time.timeScale == 1 && Time.fixedDeltaTime == 0.02f && !Shown(stop) && PlayerPrefs.HasKey("4_Fall"));
        NotifyTutorial.ResetTutorialKeys();
        Assert.True(NotifyTutorial.CanShow(K.fall4) && NotifyTutorial.CanShow(K.wall5));
    }

    [Fact]
    public void FontManagerLoadsItsGroupsAndGivesNullOutOfRange()
    {
        // Index 0 of each list is a loaded group; -1 and 1 give null rather than an exception.
        Assert.True(FontManager.GetFont(0).regular.name == "Regular" && FontManager.GetUIFont(0).bold.name == "UI Bold");
        Assert.True(FontManager.GetFont(-1) == null && FontManager.GetUIFont(1) == null);
    }

    [Fact]
    public void DeactivateOnAwakeSetsTheActiveStateFromThePlatformsFlag()
    {
        Application.platform = RuntimePlatform.IPhonePlayer;
        var ios = Add<DeactivateOnAwake>(false);
        ios.activeInIos = true;
        ios.gameObject.SetActive(true);
        Application.platform = RuntimePlatform.LinuxPlayer;
        var on = Add<DeactivateOnAwake>(false);
        on.activeInAndroid = true;
        on.gameObject.SetActive(true);
        // LinuxPlayer takes the Android flag here, and an object with neither flag set ends up
        // inactive.
        Assert.True(ios.gameObject.activeSelf && on.gameObject.activeSelf && !Add<DeactivateOnAwake>().gameObject.activeSelf);
    }
}
