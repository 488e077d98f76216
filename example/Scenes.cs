// Does the engine's part: builds the scenes in code, as the scene files would hold them, with blank
// placeholder sprites, feeds the finger and runs the frames.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Ads;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The Home and GamePlay scenes and the commands a player gives them.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Scene name that Start registers Home's builder under; the GamePlay builder is registered
    /// under C_HomeScreenController.gameplay instead.
    /// </summary>
    public const string home = "Home";
    /// <summary>
    /// Set when Home builds its scene. Press checks it for null, and an Object also compares equal
    /// to null once it is destroyed.
    /// </summary>
    public static C_HomeScreenController homeScreen;
    /// <summary>
    /// Replaced each time Sound runs, and both builders call Sound, so it points at the button of
    /// the scene built last.
    /// </summary>
    public static MuteVolume soundButton;
    /// <summary>
    /// Set only by GamePlay. Status reads it only when Player.instance is not null.
    /// </summary>
    public static Image background;

    /// <summary>
    /// Pairs each scene name with the method that builds it, then opens Home.
    /// </summary>
    public static void Start()
    {
        SceneManager.Register(home, Home);
        SceneManager.Register(C_HomeScreenController.gameplay, GamePlay);
        SceneManager.LoadScene(home);
    }

    /// <summary>
    /// Sixty frames a second, matching Time's fixed frame of one sixtieth of a second. The count is
    /// rounded, so wait 0.1 gives 6 frames, wait 0.001 gives none, and a negative time gives none.
    /// </summary>
    public static void Run(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds * 60); i++)
        {
            Engine.Frame();
        }
    }

    /// <summary>
    /// play, store, mute, skill, video, recall: the buttons; press X Y, move X Y, release: the
    /// finger in screen pixels; wait S: S seconds of frames. Each runs a frame and returns the status.
    /// </summary>
    public static string Do(string command)
    {
        // Empty entries are dropped, so extra spaces are ignored. A blank line gives no words and
        // falls through to the not-a-command reply.
        string[] w = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string verb = w.Length > 0 ? w[0] : "";
        float x = 0, y = 0;
        // Press and move set the same state, the position and held. Input turns a change of held
        // into a down or an up on the next frame, so a press while already held reads as a move.
        if ((verb == "press" || verb == "move") && (w.Length == 3) && Number(w[1], out x) && Number(w[2], out y))
        {
            Input.mousePosition = new Vector3(x, y);
            Input.held = true;
        }
        else if ((verb == "release") && (w.Length == 1))
        {
            Input.held = false;
        }
        else if ((verb == "wait") && (w.Length == 2) && Number(w[1], out x))
        {
            // A wait returns without the extra frame that the other commands run.
            Run(x);
            return Status();
        }
        else if ((w.Length != 1) || !Press(verb))
        {
            return "'" + command + "' is not a command";
        }
        // One frame after the input lets each Update see the new finger state or the button's
        // effect before the status is read.
        Engine.Frame();
        return Status();
    }

    static bool Number(string s, out float value)
    {
        // The invariant culture makes 0.5 parse the same on every machine, and the Float style
        // also accepts a sign and an exponent such as 1e-1.
        return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
    }

    /// <summary>
    /// A button missing from the scene or not interactable does nothing.
    /// </summary>
    static bool Press(string button)
    {
        Player player = Player.instance;
        // Recall and skill act only when their Button is interactable, as a tap would. With no
        // Player in the scene, neither acts.
        bool canRecall = (player != null) && player.btn_callBallBack.GetComponent<Button>().interactable;
        bool canSkill = (player != null) && player.btn_Skill01.GetComponent<Button>().interactable;
        switch (button)
        {
            case "play":
                if (homeScreen != null) homeScreen.playButton();
                return true;
            case "store":
                if (homeScreen != null) homeScreen.toStoreScene();
                return true;
            case "mute":
                if (soundButton != null) soundButton.func_ModifyVolume();
                return true;
            case "recall":
                if (canRecall) player.callBallBack();
                return true;
            case "skill":
            case "video":
                if (canSkill)
                {
                    Skill.instance.ShowPopUpSkill();
                    if (button == "skill") Skill.instance.func_Skill01();
                    else Skill.instance.WatchVideo();
                }
                return true;
        }
        return false;
    }

    public static string Status()
    {
        // Coins read 0 when the key was never set, because GetInt returns 0 for a missing key.
        string s = SceneManager.GetActiveScene().name + " | volume " + AudioListener.volume
            + " | sound button " + (soundButton != null ? soundButton.btn_volume.sprite.name : "-")
            + " | interstitials " + AdNetwork.interstitials + " | banner " + (AdNetwork.bannerUp ? "up" : "down")
            + " | coins " + PlayerPrefs.GetInt(CoinController.Coin);
        Player player = Player.instance;
        // Home builds no Player, so on Home the status ends after the coins. All the fields that
        // follow hang off GamePlay's objects.
        if (player == null)
        {
            return s;
        }
        return s + " | balls " + player.ballNumberText.text + " | in play " + Children(player.cloneballgroup)
            + " | Run " + GamePlayController.instance.Run + " | player " + player.transform.position
            + " | dots " + DotsShown() + " | Plant " + PlantAngle().ToString("0.0")
            + " | beams " + Children(IBAC.instance.item_group) + " | skill " + Skill.instance.count
            + " | background " + background.sprite.name;
    }

    public static int DotsShown()
    {
        // A dot counts only if its object is active in the hierarchy and its Image is enabled.
        // Dot.SetStateImg hides a dot by turning off the image alone.
        return TrajectoryLine.instance.dots.Count(d => d.gameObject.activeInHierarchy && d.GetComponent<Image>().enabled);
    }

    public static double PlantAngle()
    {
        Quaternion q = TrajectoryLine.instance.Plant.transform.rotation;
        // Reads the turn back from the quaternion, taking it as a rotation about z only, so z =
        // sin(a/2) and w = cos(a/2). For a 30 degree turn, z ≈ 0.259 and w ≈ 0.966 give 30. The
        // result lies between -360 and 360, since q and -q give the same rotation.
        return 2 * Math.Atan2(q.z, q.w) * 180 / Math.PI;
    }

    public static int Children(Transform group)
    {
        // Counts only direct children. Engine.objects holds every live scene object, with prefabs
        // left out, and each object is tested for this exact parent.
        return Engine.objects.Count(o => o.transform.parent == group);
    }

    /// <summary>
    /// The parent is set before the position, so x and y stay world coordinates even under a scaled
    /// parent such as the canvas.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent);
        go.transform.position = new Vector3(x, y);
        return go;
    }

    static void Camera()
    {
        // The camera stays at the origin, and ScreenToWorldPoint is centred on it. Screen pixel
        // (540, 960) maps to world (0, 0), and (540, 160) maps to (0, -8), where GamePlay puts the
        // Player.
        Make("Main Camera").AddComponent<Camera>().tag = "MainCamera";
    }

    /// <summary>
    /// BGSound, UIData and the sound button, which both scenes hold.
    /// </summary>
    static void Sound()
    {
        // Each scene load makes a fresh BGSound and UIData. UIData keeps only the first instance
        // across loads and destroys the later ones.
        GameObject music = Make("BGSound");
        music.AddComponent<AudioSource>();
        music.AddComponent<BGSound>();
        Make("UIData").AddComponent<UIData>();
        GameObject button = Make("Sound Button");
        soundButton = button.AddComponent<MuteVolume>();
        soundButton.btn_volume = button.AddComponent<Image>();
        soundButton.VolumeOn = new Sprite { name = "VolumeOn" };
        soundButton.VolumeOff = new Sprite { name = "VolumeOff" };
        // Starts on the VolumeOn sprite. Status prints the name of whichever sprite the button
        // shows.
        soundButton.btn_volume.sprite = soundButton.VolumeOn;
    }

    static void Home()
    {
        Camera();
        Sound();
        // Like UIData, LeaderBoardController keeps its first instance across scene loads and
        // destroys any later copy, so loading Home again still leaves one.
        Make("LeaderBoardController").AddComponent<LeaderBoardController>();
        homeScreen = Make("HomeScreen").AddComponent<C_HomeScreenController>();
    }

    static void GamePlay()
    {
        Camera();
        GameObject canvas = Make("Canvas");
        // Children of the canvas get a lossyScale of 0.01, so their local positions are in
        // hundredths of a world unit, which are the camera's pixels. Make still places them by
        // world position.
        canvas.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
        Transform balls = Make("Ball Group", canvas.transform).transform;
        IBAC ibac = Make("IBAC", canvas.transform).AddComponent<IBAC>();
        ibac.item_group = Make("Item Group", ibac.transform).transform;
        GameObject bg = Make("Background", canvas.transform);
        background = bg.AddComponent<Image>();
        RandomBG random = bg.AddComponent<RandomBG>();
        random.BG = background;
        random.sprite_01 = new Sprite { name = "BG1" };
        random.sprite_02 = new Sprite { name = "BG2" };
        // The three sprites differ only in name, and the name is all that Status shows of the
        // background.
        random.sprite_03 = new Sprite { name = "BG3" };

        // Player's Update runs before TrajectoryLine's, as TrajectoryLine's comments expect.
        GameObject launcher = Make("Player", null, 0, -8);
        Player player = launcher.AddComponent<Player>();
        // Engine.Frame sends Update in the order the components were added, which is why Player is
        // added before TrajectoryLine.
        TrajectoryLine line = launcher.AddComponent<TrajectoryLine>();
        launcher.AddComponent<Image>();
        launcher.AddComponent<Rigidbody2D>();
        Collider(launcher, 0.3f, true);
        player.numberClone = 10;
        player.cloneballgroup = balls;
        // Plant sits at the Player's spot, (0, -8), but is not the Player's child.
        line.Plant = Make("Plant", null, 0, -8);
        line.dot_parent = Make("Dot Parent").transform;
        line.dots = new List<Dot>();

        GameObject shot = Make("Shot Area", null, 0, -8.6f);
        // A width of 10.8 is the full 1080-pixel screen width. The height of 2 spans y from -9.6
        // to -7.6, which covers the Player at -8.
        Box(shot, 10.8f, 2, true);
        player.shotarea = shot.AddComponent<ShotArea>();
        player.shotarea.player = launcher;
        // Each wall's inner face lies on a screen edge. The left wall spans -7.4 to -5.4, and the
        // screen spans -5.4 to 5.4. The top wall spans 9.6 to 11.6. The sizes 21.2 and 14.8 make
        // the walls overlap at the corners, and there is no bottom wall.
        Box(Make("Left Wall", null, -6.4f), 2, 21.2f, false);
        Box(Make("Right Wall", null, 6.4f), 2, 21.2f, false);
        Box(Make("Top Wall", null, 0, 10.6f), 14.8f, 2, false);
        player.btn_callBallBack = Make("Recall Button");
        player.btn_callBallBack.AddComponent<Button>();
        player.btn_Skill01 = Make("Skill Button");
        player.btn_Skill01.AddComponent<Button>();
        player.ballNumberText = Make("Ball Count").AddComponent<Text>();
        GameObject panel = Make("Skill Panel");
        panel.SetActive(false);

        Skill skill = Make("Skill").AddComponent<Skill>();
        skill.btn_Skill01 = player.btn_Skill01;
        skill.SkillPanel = panel;
        Make("GamePlayController").AddComponent<GamePlayController>();
        Make("CoinController").AddComponent<CoinController>();
        Sound();

        // No Awake or Start has run yet, because Engine.Frame sends them later, so everything set
        // below is in place first. A prefab is kept out of the scene and its scripts are not
        // registered, so only the copies that Instantiate makes ever run.
        player.clone = Engine.Prefab("Clone Ball");
        // Instantiate carries the Clone tag over to every copy.
        player.clone.tag = "Clone";
        player.clone.AddComponent<CloneBall>();
        Collider(player.clone, 15, false);
        player.clone.AddComponent<Rigidbody2D>();
        player.clone.AddComponent<Image>();
        line.dot_prefab = Engine.Prefab("Dot");
        line.dot_prefab.AddComponent<Dot>();
        line.dot_prefab.AddComponent<Image>();
        Collider(line.dot_prefab, 0.3f, true);
        line.dot_prefab.AddComponent<Rigidbody2D>();
        skill.prefabs_Laser = Engine.Prefab("Laser");
        // The speed set on the prefab reaches every laser, because Instantiate copies component
        // fields.
        skill.prefabs_Laser.AddComponent<LaserBeam_Skill01>().speed = 20;
        Box(skill.prefabs_Laser, 20, 200, true);
        skill.prefabs_Laser.AddComponent<Rigidbody2D>();
    }

    static void Collider(GameObject go, float radius, bool trigger)
    {
        CircleCollider2D c = go.AddComponent<CircleCollider2D>();
        c.radius = radius;
        c.isTrigger = trigger;
    }

    static void Box(GameObject go, float width, float height, bool trigger)
    {
        BoxCollider2D c = go.AddComponent<BoxCollider2D>();
        c.size = new Vector2(width, height);
        c.isTrigger = trigger;
    }
}
