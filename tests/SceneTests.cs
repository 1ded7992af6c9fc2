/*
 * Checks single components of the Game scene: the camera size, the bar's RectTransform, the cloud
 * pop and the fish reaction. It also checks EventChecker's relays to UIManager, and to a
 * TUIManager once one is assigned. The private trigger callback is invoked through reflection, and
 * sounds are checked on the captured console.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 1 to 5: the camera, the bar, the cloud, the fish and the interface relays.
/// </summary>
public class SceneTests : GameTest
{
    [Fact]
    public void CameraFitsTheScreenHeight()
    {
        Boot("Game", false);
        // The scene is built without Start, so the size comes from setup alone. The expected value
        // is a base size scaled by 1920/1080, compared to 4 decimal places.
        Assert.Equal(8.88905f / 1080 * 1920, Camera.main.orthographicSize, 4);
    }

    [Fact]
    public void BarTakesTheCanvasSize()
    {
        Boot("Game");
        RectSize bar = Find<RectSize>();
        // The bar takes the canvas size of 1080 by 1920.
        Assert.Equal(new Vector2(1080, 1920), bar.GetComponent<RectTransform>().sizeDelta);
    }

    [Fact]
    public void CloudPopsForOneAndAHalfSeconds()
    {
        Boot("Game");
        CloudInfo cloud = Find<CloudInfo>();
        cloud.PopCloud();

        // The pop moves the particle onto the cloud. It stays visible through 1.4 s and is hidden
        // by 1.6 s.
        Assert.Equal(cloud._cloudTr.position, cloud._cloudParticle.transform.position);
        Assert.Contains("[Sound] SUCCESS_GENERAL", Output);
        Engine.Run(1.4f);
        Assert.True(cloud._cloudParticle.gameObject.activeSelf);
        Engine.Run(0.2f);
        Assert.False(cloud._cloudParticle.gameObject.activeSelf);
    }

    [Fact]
    public void FishEscapesOnlyFromTheBall()
    {
        Boot("Game");
        FishInfo fish = Find<FishInfo>();
        // OnTriggerEnter2D is private, so it is fetched by reflection and called with each
        // collider in turn.
        MethodInfo trigger = typeof(FishInfo).GetMethod("OnTriggerEnter2D", BindingFlags.Instance | BindingFlags.NonPublic);
        Assert.Equal("Idle", fish._fishAnimator.state);

        // The wind collider leaves the fish alone. The ball collider triggers Escape, and
        // SetFishIdle then adds Idle.
        trigger.Invoke(fish, new object[] { Find<StageManager>()._windCollider });
        Assert.Empty(fish._fishAnimator.triggers);
        trigger.Invoke(fish, new object[] { Find<BallManager>()._ballCollider });
        fish.SetFishIdle();
        Assert.Equal(new[] { "Escape", "Idle" }, fish._fishAnimator.triggers);

        // Re-enabling the object returns the animator state from Escape to Idle.
        fish._fishAnimator.state = "Escape";
        fish.gameObject.SetActive(false);
        fish.gameObject.SetActive(true);
        Assert.Equal("Idle", fish._fishAnimator.state);
    }

    [Fact]
    public void EventsReachTheInterfaceAndTheTutorialInterfaceWins()
    {
        Boot("Game");
        EventChecker events = Find<EventChecker>();
        UIManager ui = events._uiManager;
        GameManager._instance._score = 7;

        events.SetScore();
        events.GetBoxKey();
        events.SetPopCoinAnim();
        events.SetStartButtonInFreeGift();
        events.StopFreeCoinGetEffect();
        // The counting animation starts before PracticeCounting, and the count text then reads
        // "2".
        ui.PlayPracticeCountingAnim();
        events.PracticeCounting();
        events.GiftBoxIdleSound();
        events.PointDwarfSound();
        events.TutorialTouchSound();
        events.TutorialDragSound();
        events.TutorialUpSound();

        Assert.Equal("7", ui._scoreText.text);
        Assert.True(ui._openBoxInFreeGiftObj.activeSelf && ui._freeGiftStartButton.activeSelf && ui._isStopFreeCoinGetEffect);
        Assert.Equal("2", ui._practiceCountText.text);
        foreach (string sound in new[] { "FREECOIN_IDLE", "GNOME_POINT", "TUTORIAL_TOUCH", "TUTORIAL_DRAG", "TUTORIAL_UP" })
            Assert.Contains("[Sound] " + sound, Output);

        // Once a TUIManager is assigned, a coin pop goes to it alone. The UIManager's coin
        // animator keeps only the one trigger from the earlier call.
        TUIManager tui = new GameObject("TUIManager").AddComponent<TUIManager>();
        tui._coinAnimator = tui.gameObject.AddComponent<Animator>();
        events._tUiManager = tui;
        events.SetPopCoinAnim();
        Assert.Single(tui._coinAnimator.triggers);
        Assert.Single(ui._coinAnimator.triggers);
    }
}
