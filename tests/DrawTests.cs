/*
 * Drives the costume draw on the Gotcha scene through GotchaManager's button handlers. It checks
 * coins, the saved SaveData rows, the result UI, the camera zoom and leaving the scene. Weights
 * makes a draw certain by giving one costume row a weight and zeroing all the others. Slot picks a
 * data row out of a raw save file. Timed steps are advanced with Engine.Run, and each scene change
 * appears as a "[Scene]" line on the captured console.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Jobs 6 and 7: a costume draw and leaving the draw scene.
/// </summary>
public class DrawTests : GameTest
{
    //  Sets every costume row's draw weight, so the draw is certain.
    static void Weights(params int[] weights)
    {
        // Rows past the given weights get 0, so with a single nonzero entry only that row can be
        // drawn. The table is edited in memory after boot, just before the draw reads it.
        for (int i = 0; i < GLManager.costumeDataTableList.Count; i++)
            GLManager.costumeDataTableList[i]["Cos_Weight"] = (i < weights.Length ? weights[i] : 0).ToString();
    }

    static string Slot(string table, int slot)
    {
        return table.Split('\n')[slot + 1];
    }

    [Fact]
    public void DrawSpendsCoinsAndShowsANewCostume()
    {
        Boot("Gotcha");
        GotchaManager gotcha = Find<GotchaManager>();
        Assert.Equal(1500, gotcha.coin);
        // Only costume 4 has any weight.
        Weights(0, 0, 0, 0, 1);

        // One draw costs 500: the 1500 starting coins drop to 1000, and that value is saved as
        // slot 1.
        gotcha.onClickGotchaButton();
        Assert.Equal(1000, gotcha.coin);
        Assert.Equal("1000", Slot(Saved("SaveData"), 1));
        Assert.Equal(4, gotcha.gotchaCostumeId);
        Assert.Same(gotcha._resultPotGems[2], gotcha._resultPotGemMaterial.mainTexture);
        Assert.True(gotcha._newEffect.activeSelf);
        // The owned list grows from costume 0 to costumes 0 and 4. It is written as a single
        // quoted field because the value holds a comma.
        Assert.Equal("\"0,4\"", Slot(Saved("SaveData"), 6));
        Assert.Contains("4", StoreManager._instance.ownedCostumesId);
        Assert.Equal("Panda", gotcha._costumeNameText.text);
        Assert.Same(DontDestroyManager.instance._imageContainerManager._costumeTumbSprites[4], gotcha._costumeImage.sprite);

        // The zoom runs over time. After 2 seconds it has triggered ShowResult on the main
        // animator.
        gotcha.onZoomInCamera();
        Engine.Run(2f);
        Assert.Contains("ShowResult", gotcha._mainAnimator.triggers);

        gotcha.onShowResult();
        Assert.True(gotcha._resultPanel.activeSelf);
        Assert.Contains("[Sound] TRUMPET", Output);
        Assert.All(gotcha._pollenParticleSystem.GetComponentsInChildren<ParticleSystem>(true), p => Assert.True(p.isPlaying));
        Assert.Contains("[Sound] GNOME_JUMP", Output);
        // After the result is shown, the dwarf celebration is still hidden at 0.6 s and visible by
        // 0.7 s.
        Engine.Run(0.6f);
        Assert.False(gotcha._dwarfCelebrationObject.activeSelf);
        Engine.Run(0.1f);
        Assert.True(gotcha._dwarfCelebrationObject.activeSelf);

        //  The zoom must end on the target of a portrait screen.
        Assert.Equal(gotcha._targetValueDefault, Camera.main.orthographicSize);
    }

    //  The scene's targets: 10 for 16:9, 11 for 4:3.
    [Theory]
    [InlineData(1920, 1080, 10f)]
    [InlineData(1024, 768, 11f)]
    public void ZoomEndsOnTheTargetOfTheAspect(int width, int height, float target)
    {
        // The screen size is set before boot, so the scene picks its zoom target from this aspect.
        Screen.width = width;
        Screen.height = height;
        Boot("Gotcha");
        Find<GotchaManager>().onZoomInCamera();
        Engine.Run(2f);
        Assert.Equal(target, Camera.main.orthographicSize);
    }

    [Fact]
    public void WeightZeroIsNeverDrawnAndAnOwnedCostumeIsNotNew()
    {
        Boot("Gotcha");
        GotchaManager gotcha = Find<GotchaManager>();
        // Costume 1 is the only one that can be drawn. The first draw makes it new; the second
        // finds it already owned, so the new effect stays off and slot 6 is left unchanged.
        Weights(0, 1);

        gotcha.onClickGotchaButton();
        Assert.Equal(1, gotcha.gotchaCostumeId);
        Assert.True(gotcha._newEffect.activeSelf);
        string saved = Slot(Saved("SaveData"), 6);

        gotcha.onClickGotchaButton();
        Assert.Equal(1, gotcha.gotchaCostumeId);
        Assert.False(gotcha._newEffect.activeSelf);
        Assert.Equal(saved, Slot(Saved("SaveData"), 6));
        // Single checks that the repeat draw did not add a second "1" to the owned list.
        Assert.Single(StoreManager._instance.ownedCostumesId, "1");

        //  An id past the thumbnails keeps the previous one.
        Sprite[] sprites = DontDestroyManager.instance._imageContainerManager._costumeTumbSprites;
        // With only two thumbnails, setting id 5 still updates the name, but the image keeps
        // sprite 1 from the earlier draw.
        DontDestroyManager.instance._imageContainerManager._costumeTumbSprites = sprites.Take(2).ToArray();
        gotcha.gotchaCostumeId = 5;
        Assert.Equal("Astronaut", gotcha._costumeNameText.text);
        Assert.Same(sprites[1], gotcha._costumeImage.sprite);
    }

    [Fact]
    public void RedrawNeeds500CoinsAndEscapeWaitsForTheResult()
    {
        // The scene is built without Start so the saved coins can be set to 999 first; the first
        // frame then reads that value.
        Boot("Gotcha", start: false);
        GLManager.saveDataTableList[1]["saveValue"] = "999";
        Engine.Run(0f);
        GotchaManager gotcha = Find<GotchaManager>();

        // The draw spends 500 of the 999 coins. The redraw button stays hidden until coin is set
        // to 500.
        gotcha.onClickGotchaButton();
        Assert.False(gotcha._regotchaButton.activeSelf);
        gotcha.coin = 500;
        Assert.True(gotcha._regotchaButton.activeSelf);

        // Pressing Escape before the result is shown changes no scene. After onShowResult, the
        // same key loads Game.
        Engine.PressKey(KeyCode.Escape);
        Engine.Run(0.1f);
        Assert.DoesNotContain("[Scene] Game", Output);

        gotcha.onShowResult();
        Engine.PressKey(KeyCode.Escape);
        Engine.Run(0.1f);
        Assert.Contains("[Scene] Game", Output);
    }

    [Fact]
    public void BackAfterANewDrawOpensTheResultView()
    {
        Boot("Gotcha");
        // Costume 5 is drawn as new. Back then loads Game with NEW_COSTUME set to TRUE and SETVIEW
        // empty, and the Game scene's coin animator receives Down.
        Weights(0, 0, 0, 0, 0, 1);
        Find<GotchaManager>().onClickGotchaButton();

        Find<GotchaManager>().onClickBackButton();
        Engine.Run(0.1f);
        Assert.Contains("[Scene] Game", Output);
        Assert.Equal("TRUE", PlayerPrefs.GetString("NEW_COSTUME"));
        Assert.Equal("", PlayerPrefs.GetString("SETVIEW"));
        Assert.Contains("Down", Find<StageManager>()._uiManager._coinAnimator.triggers);
    }

    [Fact]
    public void ShareRedrawAndPlay()
    {
        Boot("Gotcha");
        Weights(0, 0, 0, 1);
        GotchaManager gotcha = Find<GotchaManager>();
        gotcha.onClickGotchaButton();

        // Sharing names the drawn costume, Snowman for costume 3, and logs the Gacha share zone.
        gotcha.onClickShareButton();
        Assert.Contains("[Share] Lonely One: I got Snowman", Output);
        Assert.Contains("[Analytics] Share ShareZone=Gacha", Output);

        // Redraw disables its button at once and reloads Gotcha. The new manager starts from the
        // 1000 coins left after the first draw.
        gotcha.onClickReGotchaButton();
        Assert.False(gotcha._regotchaButton.GetComponent<Button>().interactable);
        Engine.Run(0.1f);
        Assert.Contains("[Scene] Gotcha", Output);
        gotcha = Find<GotchaManager>();
        Assert.Equal(1000, gotcha.coin);

        gotcha.onClickGotchaButton();
        // Play saves the drawn costume 3 into slot 5, the selected costume, before the Game scene
        // loads.
        gotcha.onClickPlayButton();
        Assert.Equal("3", Slot(Saved("SaveData"), 5));
        Engine.Run(0.1f);
        Assert.Contains("[Scene] Game", Output);
    }
}
