/*
 * Builds the scenes in code: Boot registers a builder for each scene name, creates the object kept
 * across scenes with the shared managers and sound, then loads the first scene. Each builder
 * creates a camera, a canvas and the scene's managers, and assigns every reference and number the
 * scripts read from their fields, so a field left unset here stays null or zero when the scripts
 * run. BuildGame sizes its grounds and BuildGotcha its gem textures from GLManager's tables, which
 * must already be loaded when a builder runs. Child, Point and Assets keep the object creation
 * short.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the editor's part: builds the object kept across scenes and the "Game" and "Gotcha" scenes
/// in code, with every inspector field that the scripts use.
/// </summary>
public static class Scenes
{
    //  Creates the kept object, then loads the scene at the end of one frame; its Start runs next frame.
    public static void Boot(string scene)
    {
        // Builders are registered under the names Application.LoadLevel takes, as when GameManager
        // reloads Game after a round.
        Engine.AddScene("Game", BuildGame);
        Engine.AddScene("Gotcha", BuildGotcha);

        // Managers meant to outlive a scene all sit on this one object, whose DontDestroyManager
        // keeps it across loads and loads the tables.
        GameObject keep = new GameObject("DontDestroyManager");
        DontDestroyManager dontDestroy = keep.AddComponent<DontDestroyManager>();
        dontDestroy._imageContainerManager = keep.AddComponent<ImageContainerManager>();
        // The costume count is the line count of CostumeData less its header, after Trim drops a
        // trailing newline: a header and 12 rows give 12 thumbnails, Thumb_0 to Thumb_11.
        int costumes = ((TextAsset)Resources.Load("Data/CostumeData")).text.Trim().Split('\n').Length - 1;
        dontDestroy._imageContainerManager._costumeTumbSprites = Assets<Sprite>("Thumb_", costumes);
        dontDestroy._probabilityGotchaManager = keep.AddComponent<ProbabilityGotchaManager>();
        keep.AddComponent<StoreManager>();

        SoundManager sound = keep.AddComponent<SoundManager>();
        // One named clip per SFXTYPE value, in Enum.GetNames order, which follows the values.
        sound._sfxClips = Enum.GetNames(typeof(E.SFXTYPE)).Select(n => new AudioClip { name = n }).ToArray();
        // The waterfall gets its own source and clip, set once here, apart from the effects
        // source.
        sound._sfxSource = keep.AddComponent<AudioSource>();
        sound._waterfallSource = keep.AddComponent<AudioSource>();
        sound._waterfallSource.clip = new AudioClip { name = "WATERFALL" };

        Application.LoadLevel(scene);
        Engine.Run(0f);
    }

    static void BuildGame()
    {
        GameObject cam = MainCamera();
        cam.AddComponent<CameraSize>();

        RectTransform canvas = new GameObject("Canvas", typeof(RectTransform), typeof(Canvas)).GetComponent<RectTransform>();
        canvas.sizeDelta = new Vector2(Screen.width, Screen.height);
        RectSize bar = Child("BackBar", canvas, true, typeof(RectTransform)).AddComponent<RectSize>();
        bar._canvasRect = canvas;

        GameManager game = new GameObject("GameManager").AddComponent<GameManager>();
        StageManager stage = new GameObject("StageManager").AddComponent<StageManager>();
        game._stageManager = stage;
        // One spare life: on a miss, CoGameOverCheck drops _life from 1 to 0 and retries, and the
        // next miss ends the round.
        game._life = 1;

        UIManager ui = new GameObject("UIManager").AddComponent<UIManager>();
        // One inactive UI object per UITYPE name, in enum value order.
        ui._uiObjects = Enum.GetNames(typeof(E.UITYPE)).Select(n => Child(n, canvas, false)).ToArray();
        ui._scoreText = Child("ScoreText", canvas).AddComponent<Text>();
        ui._openBoxInFreeGiftObj = Child("OpenBoxInFreeGift", canvas, false);
        ui._freeGiftStartButton = Child("FreeGiftStartButton", canvas, false);
        ui._practiceTextObj = Child("PracticeText", canvas, false);
        ui._practiceCountText = Child("PracticeCount", canvas, false).AddComponent<Text>();
        ui._coinAnimator = Child("Coin", canvas).AddComponent<Animator>();
        ui._labelAnimator1 = Child("Label1", canvas).AddComponent<Animator>();
        ui._labelAnimator2 = Child("Label2", canvas).AddComponent<Animator>();
        ui._uiAnimator = canvas.gameObject.AddComponent<Animator>();
        ui._practiceCountingAnimator = ui._practiceCountText.gameObject.AddComponent<Animator>();
        ui._uiBackgroundImage = Child("Background", canvas).AddComponent<Image>();
        new GameObject("EventChecker").AddComponent<EventChecker>()._uiManager = ui;

        GameObject ballRoot = new GameObject("BallRoot");
        GameObject ball = Child("Ball", ballRoot.transform);
        ball.tag = "Ball";
        BallManager ballManager = ball.AddComponent<BallManager>();
        ballManager._ballCollider = ball.AddComponent<Collider2D>();
        ballManager._ballRigidbody = ball.AddComponent<Rigidbody2D>();
        ballManager._ballSpriteRenderer = ball.AddComponent<SpriteRenderer>();
        // PracticeJudge restarts practice through this reference, so it must be set.
        ballManager._stageManager = stage;

        GameObject player = new GameObject("Player");
        PlayerManager playerManager = player.AddComponent<PlayerManager>();
        playerManager._playerAnimator = player.AddComponent<Animator>();

        GameObject cloudGroup = new GameObject("CloudGroup");
        CloudManager cloudManager = cloudGroup.AddComponent<CloudManager>();
        cloudManager._cloudAnimator = cloudGroup.AddComponent<Animator>();
        // Example: wind power 2 to the left moves each cloud by -1 × 2 × 0.5 = -1 unit per second
        // in CloudManager.Update.
        cloudManager._cloudSpeed = 0.5f;
        cloudManager._clouds = new[] { Child("Cloud1", cloudGroup.transform).transform, Child("Cloud2", cloudGroup.transform).transform };
        // These are set before CloudManager's Start, which records them as the positions InitCloud
        // restores.
        cloudManager._clouds[0].localPosition = new Vector3(-3f, 6f, 0f);
        cloudManager._clouds[1].localPosition = new Vector3(3f, 7f, 0f);
        CloudInfo cloudInfo = cloudManager._clouds[0].gameObject.AddComponent<CloudInfo>();
        cloudInfo._cloudTr = cloudManager._clouds[0];
        // A null parent leaves the cloud particle at the scene root, inactive.
        cloudInfo._cloudParticle = Child("CloudParticle", null, false).AddComponent<ParticleSystem>();

        GameObject fish = new GameObject("Fish");
        fish.tag = "Fish";
        fish.AddComponent<FishInfo>()._fishAnimator = fish.AddComponent<Animator>();

        ParticleManager particles = new GameObject("ParticleManager").AddComponent<ParticleManager>();
        // PlayParticle indexes this array by (int)E.PARTICLE_TYPE, so its order follows
        // Enum.GetNames.
        particles._particles = Enum.GetNames(typeof(E.PARTICLE_TYPE)).Select(n => Child(n, particles.transform).AddComponent<ParticleSystem>()).ToArray();
        // All wind objects start hidden, and CoSetWind shows one: power 2 to the left shows index
        // LEFT_WEAK + 1.
        particles._windParticles = Enum.GetNames(typeof(E.PARTICLE_WIND_INDEX)).Select(n => Child("Wind_" + n, particles.transform, false)).ToArray();

        WindTutorialManager windTutorial = new GameObject("WindTutorialManager").AddComponent<WindTutorialManager>();
        windTutorial._tutorialObj = Child("WindTutorial", canvas, false);

        //  One ground for every field row, with its tee on the left and its hole on the right.
        GroundInfoManager grounds = new GameObject("GroundInfoManager").AddComponent<GroundInfoManager>();
        // Needs fieldDataTableList loaded; an empty table gives no grounds.
        grounds._groundInfos = new GroundInfo[GLManager.fieldDataTableList.Count];
        for (int i = 0; i < grounds._groundInfos.Length; i++)
        {
            GroundInfo ground = grounds._groundInfos[i] = Child("Ground_" + i, grounds.transform).AddComponent<GroundInfo>();
            // GetGroundInfo matches on this number, so field index i finds Ground_i.
            ground._groundNum = i;
            ground._startPos = Child("StartPos", ground.transform).transform;
            // Grounds differ slightly per field: field 3 starts at (-6, -2.3, 0) and its hole is
            // at (6, -2.7, 0).
            ground._startPos.position = new Vector3(-6f, -2f - 0.1f * i, 0f);
            ground._holePos = Child("HolePos", ground.transform).transform;
            ground._holePos.position = new Vector3(6f, -3f + 0.1f * i, 0f);
        }

        TrajectoryManager trajectory = new GameObject("TrajectoryManager").AddComponent<TrajectoryManager>();
        // Two groups of five hidden aim dots, built by Point.
        trajectory._pointGroup1 = Enumerable.Range(0, 5).Select(i => Point("Point1_" + i, trajectory.transform)).ToArray();
        trajectory._pointGroup2 = Enumerable.Range(0, 5).Select(i => Point("Point2_" + i, trajectory.transform)).ToArray();

        // GameManager reads ConditionCostumeManager._instance when a round ends, so this object
        // must exist in the scene.
        new GameObject("ConditionCostumeManager").AddComponent<ConditionCostumeManager>();
        new GameObject("PracticeButtonDwarfManager").AddComponent<PracticeButtonDwarfManager>()._dwarfObj = Child("PracticeDwarf", canvas);
        new GameObject("StageModeManager").AddComponent<StageModeManager>();
        CostumeManager costume = new GameObject("CostumeManager").AddComponent<CostumeManager>();

        stage._gameManager = game;
        stage._uiManager = ui;
        stage._ballManager = ballManager;
        stage._playerManager = playerManager;
        stage._cloudManager = cloudManager;
        stage._particleManager = particles;
        stage._cameraMovementManager = new GameObject("CameraMovementManager").AddComponent<CameraMovementManager>();
        stage._windTutorialManager = windTutorial;
        stage._allFieldObj = new GameObject("AllField");
        stage._fieldObj = Child("Field", stage._allFieldObj.transform);
        stage._playerObj = player;
        stage._windCollider = new GameObject("WindZone").AddComponent<BoxCollider2D>();
        stage._windCollider.enabled = false;
        stage._playerMaterial = new Material { name = "Player" };
        stage._cloudGroupTr = cloudGroup.transform;
        // One Material object is shared, so changes made through CostumeManager show on the
        // stage's first cloud.
        stage._cloudMaterial1 = costume._cloudMaterial1 = new Material { name = "Cloud1" };
        stage._cloudMaterial2 = new Material { name = "Cloud2" };

        FailCheckMachine failCheck = new GameObject("FailCheckMachine").AddComponent<FailCheckMachine>();
        failCheck._gameManager = game;
        failCheck._stageManager = stage;
        failCheck._ballManager = ballManager;
        // The transform and body are the same ball's that BallManager holds.
        failCheck._ballTr = ball.transform;
        failCheck._ballRigid = ballManager._ballRigidbody;
    }

    static void BuildGotcha()
    {
        MainCamera().GetComponent<Camera>().orthographicSize = 15.8f;

        GameObject canvas = new GameObject("Canvas", typeof(RectTransform), typeof(Canvas));
        GotchaManager gotcha = new GameObject("GotchaManager").AddComponent<GotchaManager>();
        gotcha._mainCanvas = canvas.GetComponent<Canvas>();
        gotcha._mainAnimator = canvas.AddComponent<Animator>();
        gotcha._defaultPanel = Child("DefaultPanel", canvas.transform);
        gotcha._gotchaPanel = Child("GotchaPanel", canvas.transform);
        // The result panel starts hidden, and with it the retry button, costume image, name and
        // new-item effect placed under it.
        gotcha._resultPanel = Child("ResultPanel", canvas.transform, false);
        gotcha._gotchaButton = Child("GotchaButton", gotcha._defaultPanel.transform, true, typeof(Button));
        gotcha._gotchaButtonAnimator = gotcha._gotchaButton.AddComponent<Animator>();
        gotcha._regotchaButton = Child("ReGotchaButton", gotcha._resultPanel.transform, true, typeof(Button));
        gotcha._costumeImage = Child("CostumeImage", gotcha._resultPanel.transform).AddComponent<Image>();
        gotcha._costumeNameText = Child("CostumeName", gotcha._resultPanel.transform).AddComponent<Text>();
        gotcha._coinText = Child("Coin", gotcha._defaultPanel.transform).AddComponent<Text>();
        gotcha._newEffect = Child("NewEffect", gotcha._resultPanel.transform, false);

        //  One gem texture for every costume grade.
        int grades = GLManager.costumeDataTableList.Max(row => int.Parse(row["Cos_Grade"].ToString()));
        // Cos_Grade values are strings in the rows, hence the parse; grades up to 3 give Gem_0 to
        // Gem_2, and an empty costume table makes Max throw.
        gotcha._resultPotGems = Assets<Texture2D>("Gem_", grades);
        gotcha._resultPotGemMaterial = new Material { name = "ResultPotGem" };

        // Pollen is a plain parent holding two particle systems.
        gotcha._pollenParticleSystem = new GameObject("Pollen");
        Child("Pollen1", gotcha._pollenParticleSystem.transform).AddComponent<ParticleSystem>();
        Child("Pollen2", gotcha._pollenParticleSystem.transform).AddComponent<ParticleSystem>();

        gotcha._dwarfObject = new GameObject("Dwarf");
        gotcha._gotchaAnimator = gotcha._dwarfObject.AddComponent<Animator>();
        // The dwarf links back to GotchaManager through its own script.
        gotcha._dwarfObject.AddComponent<GotchaDwarf>()._gotchaManager = gotcha;
        // The celebration group starts hidden at the root, hiding its left and right children with
        // it.
        gotcha._dwarfCelebrationObject = Child("DwarfCelebration", null, false);
        gotcha._dwarfCelebrationLeft = Child("DwarfCelebrationLeft", gotcha._dwarfCelebrationObject.transform);
        gotcha._dwarfCelebrationRight = Child("DwarfCelebrationRight", gotcha._dwarfCelebrationObject.transform);

        gotcha._cameraZoomInDelayTime = 0.05f;
        gotcha._cameraZoomInStepValue = 0.5f;
        gotcha._targetValueDefault = 12f;
        gotcha._targetValue16_9 = 10f;
        gotcha._targetValue4_3 = 11f;
    }

    static GameObject MainCamera()
    {
        // Tagged MainCamera so Camera.main finds it.
        GameObject cam = new GameObject("Main Camera", typeof(Camera));
        cam.tag = "MainCamera";
        return cam;
    }

    /// <summary>
    /// Components come as params after active, so callers adding any must spell out active, as
    /// BackBar and the Gotcha buttons do; a null parent leaves the object at the root.
    /// </summary>
    static GameObject Child(string name, Transform parent, bool active = true, params Type[] components)
    {
        GameObject go = new GameObject(name, components);
        go.transform.parent = parent;
        go.SetActive(active);
        return go;
    }

    static PointInfo Point(string name, Transform parent)
    {
        // Dots start inactive, each with its SpriteRenderer wired to its PointInfo.
        GameObject go = Child(name, parent, false);
        PointInfo point = go.AddComponent<PointInfo>();
        point._pointSprite = go.AddComponent<SpriteRenderer>();
        return point;
    }

    static T[] Assets<T>(string prefix, int count) where T : UnityEngine.Object, new()
    {
        // Makes count blank assets named prefix plus index: ("Gem_", 3) gives Gem_0, Gem_1 and
        // Gem_2, and zero gives an empty array.
        return Enumerable.Range(0, count).Select(i => new T { name = prefix + i }).ToArray();
    }
}
