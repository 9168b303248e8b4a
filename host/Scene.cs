// Stand-in for the Unity player's part: builds the main scene as Unity would load it (the God
// object, the UI with its views, the prefabs the code loads from Resources) and runs its frames.
// Every object is named after the field that holds it, so a tap names it as the code does.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using EnhancedUI.EnhancedScroller;
using TMPro;

public static class Scene
{
    /// <summary>
    /// Game time advances in fixed steps of 1/60 second.
    /// </summary>
    public const float FRAME = 1f / 60f;

    /// <summary>Clears the world and loads the scene; saves and settings go to p_dataFolder.</summary>
    public static void Load(string p_dataFolder)
    {
        // Both registries are emptied first, so a second Load starts from nothing.
        World.Clear();
        Resources.Clear();
        Application.persistentDataPath = p_dataFolder;
        System.IO.Directory.CreateDirectory(p_dataFolder);
        // Prefabs are registered before any object is built, because BuildUI loads "jinbi" from
        // Resources for the gold animation.
        RegisterPrefabs();

        GameObject cam = new GameObject("Main Camera");
        cam.transform.position = new Vector3(0, 0, -10);
        Camera.main = cam.AddComponent<Camera>();
        Camera.main.orthographicSize = 9.6f;

        GameObject god = Inactive("God");
        god.AddComponent<God>();
        god.SetActive(true);

        BuildBackground();
        GameObject canvas = BuildUI();
        new GameObject("ironSourceMgr").AddComponent<ironSourceMgr>();
        GameObject sdks = new GameObject("Sdks");
        foreach (Type t in new[] { typeof(GameSdksManager), typeof(UmengManager), typeof(UmengAndroidLifeCycleCallBack), typeof(ShareManager), typeof(IOSPluginManager) })
            sdks.AddComponent(t);
        // The canvas is activated only after every view and field beneath it has been built and
        // filled.
        canvas.SetActive(true);
    }

    /// <summary>Runs the frames of p_seconds of game time.</summary>
    public static void Wait(float p_seconds)
    {
        // Seconds are rounded to whole frames: wait 0.5 runs 30 frames, and a wait shorter than
        // half a frame runs none.
        for (int i = 0; i < Math.Round(p_seconds / FRAME); i++) World.Frame(FRAME);
    }

    /// <summary>The active objects, in the order they are drawn (the last is on top).</summary>
    public static List<GameObject> Drawn()
    {
        List<GameObject> list = new List<GameObject>();
        // Roots come in World.ActiveObjects order and each subtree is walked depth first, parent
        // before children, so later objects are drawn over earlier ones.
        foreach (GameObject root in World.ActiveObjects.Where(o => o.transform.parent == null)) Walk(root.transform, list);
        return list;
    }
    static void Walk(Transform t, List<GameObject> list)
    {
        // An object that is inactive in itself is skipped together with its whole subtree.
        if (!t.gameObject.activeSelf) return;
        list.Add(t.gameObject);
        foreach (Transform child in t) Walk(child, list);
    }

    /// <summary>The topmost active object named p_path, or whose path ends with it.</summary>
    public static GameObject Find(string p_path)
    {
        // A "/" is prepended to both strings so that only whole names match: "text_box" matches
        // "view_main/bt_box/text_box" but not ".../mytext_box". LastOrDefault picks the match
        // drawn last, which is the topmost one.
        return Drawn().LastOrDefault(o => ("/" + Path(o.transform)).EndsWith("/" + p_path));
    }
    public static string Path(Transform t) { return t.parent == null ? t.name : Path(t.parent) + "/" + t.name; }

    /// <summary>A pointer click, as the EventSystem sends it; false when nothing active has that name.</summary>
    public static bool Tap(string p_path)
    {
        GameObject target = Find(p_path);
        if (target == null) return false;
        EventSystem.Click(target);
        // One frame runs after the click, so the game's response is visible before the screen is
        // printed.
        World.Frame(FRAME);
        return true;
    }

    static GameObject Inactive(string p_name, Transform p_parent = null)
    {
        GameObject go = UI(p_name, p_parent);
        go.SetActive(false);
        return go;
    }

    static GameObject UI(string p_name, Transform p_parent)
    {
        // Objects made here get a RectTransform. Child, below, makes plain Transform objects for
        // world-space parts.
        GameObject go = new GameObject(p_name, typeof(RectTransform));
        if (p_parent != null) go.transform.SetParent(p_parent, false);
        return go;
    }

    static GameObject Child(Transform p_parent, string p_name, Vector3 p_localPosition = default(Vector3))
    {
        GameObject go = new GameObject(p_name);
        go.transform.SetParent(p_parent, false);
        go.transform.localPosition = p_localPosition;
        return go;
    }

    static T Label<T>(string p_name, Transform p_parent) where T : Component
    {
        return UI(p_name, p_parent).AddComponent<T>();
    }

    static T[] Many<T>(string p_name, Transform p_parent, int p_count) where T : UnityEngine.Object
    {
        // Each object's name gets its index appended, so a count of 3 for "star" gives star0,
        // star1 and star2.
        return Enumerable.Range(0, p_count).Select(i => Make(typeof(T), p_name + i, p_parent)).Cast<T>().ToArray();
    }

    static object Make(Type p_type, string p_name, Transform p_parent)
    {
        GameObject go = UI(p_name, p_parent);
        // Field types decide what is built. GameObject and Transform fields get a bare object. A
        // WuQiIcon gets an Image added before it. A Button_upgrade first gets Button_free,
        // Button_price and Button_max children, each with a Text_count label. Every other type is
        // added as a component and then filled in its own right.
        if (p_type == typeof(GameObject)) return go;
        if (p_type == typeof(Transform) || p_type == typeof(RectTransform)) return go.transform;
        if (p_type == typeof(WuQiIcon)) go.AddComponent<Image>();
        if (p_type == typeof(Button_upgrade))
            foreach (string bt in new[] { "Button_free", "Button_price", "Button_max" })
                Label<Text>("Text_count", UI(bt, go.transform).AddComponent<Button>().transform);
        Component c = go.AddComponent(p_type);
        Fill(c);
        return c;
    }

    /// <summary>Fills each empty public field of p_view with a new object named after it.</summary>
    static void Fill(Component p_view, Transform p_parent = null, params string[] p_fields)
    {
        // Only fields declared on the view's own class are considered, and only those typed as a
        // Component or GameObject that are still null. Fields assigned earlier are therefore kept,
        // and array fields have to be built by hand with Many.
        foreach (FieldInfo f in p_view.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
            if ((typeof(Component).IsAssignableFrom(f.FieldType) || f.FieldType == typeof(GameObject)) && f.GetValue(p_view) == null
                && (p_fields.Length == 0 || p_fields.Contains(f.Name)))
                f.SetValue(p_view, Make(f.FieldType, f.Name, p_parent ?? p_view.transform));
    }

    static T View<T>(string p_name, Transform p_canvas, bool p_active = false) where T : Component
    {
        GameObject go = Inactive(p_name, p_canvas);
        T view = go.AddComponent<T>();
        // p_name must match a public field of UIMananger. That field receives the view's
        // GameObject, not the component.
        typeof(UIMananger).GetField(p_name).SetValue(p_canvas.GetComponent<UIMananger>(), go);
        go.SetActive(p_active);
        return view;
    }

    static Transform GoldPool(Transform p_view, GoldPoolView p_type)
    {
        GameObject pool = UI("goldPool", p_view);
        // Both pools sit at the same world point near the top left of the screen. Their collider
        // has radius 0.6.
        pool.transform.position = new Vector3(-4, 8.8f, 0);
        GoldPool gold = pool.AddComponent<GoldPool>();
        gold.type = p_type;
        gold.goldIcon = UI("goldIcon", pool.transform).transform;
        pool.AddComponent<CircleCollider2D>().radius = 0.6f;
        return pool.transform;
    }

    static GameObject BuildUI()
    {
        GameObject canvas = Inactive("Canvas");
        Transform c = canvas.transform;
        canvas.AddComponent<UIMananger>();

        // 主界面
        View_main main = View<View_main>("view_main", c, true);
        Transform m = main.transform;
        Transform levels = UI("levels", m).transform;
        main.text_level_current = Label<Text>("text_level_current", levels);
        main.text_level_last = Label<Text>("text_level_last", UI("level_last", levels).transform);
        main.text_level_next = Label<Text>("text_level_next", UI("level_next", levels).transform);
        main.view_MeiRiShouYi = Inactive("view_MeiRiShouYi", m);
        // The sub-panel fills must run before the plain Fill(main) at the end. Otherwise these
        // fields would already be filled directly under view_main.
        Fill(main, main.view_MeiRiShouYi.transform, "bt_shouYi_get", "bt_shouYi_get_double", "text_shoyi_gold");
        main.riChangShouYi = UI("riChangShouYi", m);
        Fill(main, main.riChangShouYi.transform, "riChangShouYi_time", "riChangShouYi_gold", "riChangShouYi_bar01", "riChangShouYi_bar02");
        main.viewPlane = UI("viewPlane", m);
        Fill(main, main.viewPlane.transform, "bt_shot_up", "bt_atk_up", "text_shot_lv", "text_atk_lv", "text_shot_count", "text_atk_count");
        main.viewFuWuQi = UI("viewFuWuQi", m);
        Transform w = main.viewFuWuQi.transform;
        main.text_property_lv = Many<Text>("text_property_lv", w, 3);
        main.text_property_count = Many<Text>("text_property_count", w, 3);
        main.bt_property_up = Many<Button_upgrade>("bt_property_up", w, 3);
        main.bg_tiao_wuqi = Many<GameObject>("bg_tiao_wuqi", w, 3);
        main.sellObj = UI("sellObj", w);
        main.text_wuqi_price = Label<Text>("text_wuqi_price", main.sellObj.transform);
        main.bt_sell = UI("bt_sell", main.sellObj.transform);
        main.box_level_abount = UI("box_level_abount", w);
        main.text_box_levelAbount = Label<Text>("text_box_levelAbount", main.box_level_abount.transform);
        main.bt_box = UI("bt_box", w);
        main.text_box = Label<Text>("text_box", main.bt_box.transform);
        main.bt_box_level = UI("bt_box_level", w);
        main.text_box_level = Label<Text>("text_box_level", main.bt_box_level.transform);
        main.text_box_level_lock = UI("text_box_level_lock", main.bt_box_level.transform);
        main.scroller = Label<EnhancedScroller>("scroller", w);
        main.group = main.scroller.gameObject.AddComponent<ToggleGroup>();
        main.cellViewPrefab = CellPrefab();
        Fill(main, w, "arrow", "view_bg_wuqi");
        Transform mainPool = GoldPool(m, GoldPoolView.MainView);
        // The last fill catches every main field still empty and places it directly under
        // view_main.
        Fill(main);

        // 游戏界面
        View_game game = View<View_game>("view_game", c);
        game.text_level_last = Label<Text>("text_level_last", UI("level_last", game.transform).transform);
        game.text_level_next = Label<Text>("text_level_next", UI("level_next", game.transform).transform);
        game.text_prompt_boss = Label<Text>("text_prompt_boss", UI("prompt_boss", game.transform).transform);
        game.text_prompt_wave = Label<Text>("text_prompt_wave", UI("prompt_wave", game.transform).transform);
        Fill(game);
        Transform gamePool = GoldPool(game.transform, GoldPoolView.GameView);
        View_buffTimer buffs = Label<View_buffTimer>("buffTimer", game.transform);
        buffs.pos = Many<Transform>("pos", buffs.transform, 4);
        // There are eight bars, named after PropType values 0 to 7, so bar i belongs to PropType
        // i. Box, value 8, has no bar.
        buffs.buffBar = Enumerable.Range(0, 8).Select(i => Label<Image>(((PropType)i).ToString(), buffs.transform).gameObject.AddComponent<BuffTimer>()).ToArray();

        View<View_gameblack>("view_gameBlack", c);

        View_getWuQi getWuQi = View<View_getWuQi>("view_geWuQi", c);
        getWuQi.obj_goods = UI("obj_goods", getWuQi.transform);
        getWuQi.icon_goods = Label<Image>("icon_goods", getWuQi.obj_goods.transform);
        getWuQi.count_goods = Label<Text>("count_goods", getWuQi.obj_goods.transform);
        getWuQi.obj_wuQi = UI("obj_wuQi", getWuQi.transform);
        getWuQi.stars = Many<GameObject>("star", getWuQi.obj_wuQi.transform, 3);
        Fill(getWuQi, getWuQi.obj_wuQi.transform, "icon");
        getWuQi.obj_box = UI("obj_box", getWuQi.transform);
        getWuQi.boxAnimator = getWuQi.obj_box.AddComponent<Animator>();
        Fill(getWuQi);

        View_loginReward login = View<View_loginReward>("view_loginReward", c);
        login.days = Many<Toggle>("day", login.transform, 7);
        // Each login day toggle gets a Text_count label as its child.
        foreach (Toggle day in login.days) Label<Text>("Text_count", day.transform);
        login.tag_get = Many<GameObject>("tag_get", login.transform, 7);
        Fill(login);

        View_lottery lottery = View<View_lottery>("view_lottery", c);
        lottery.counts = Many<Text>("count", lottery.transform, 4);
        Fill(lottery);
        // This can only run after Fill(lottery), because Fill creates image_lottery.
        lottery.image_lottery.material = new Material { name = "gray" };

        View_teach teach = View<View_teach>("view_teach", c);
        teach.steps = Many<GameObject>("step", teach.transform, 6);
        View_teach teachBt = View<View_teach_bt>("view_teach_bt", c);
        teachBt.steps = Many<GameObject>("step", teachBt.transform, 6);
        Fill(View<View_set>("view_set", c));
        foreach (string panel in new[] { "view_over", "view_revive", "view_timeLevel", "view_prompt" })
            typeof(UIMananger).GetField(panel).SetValue(canvas.GetComponent<UIMananger>(), Inactive(panel, c));

        // 配置文字
        foreach (var label in new[] { (main.riChangShouYi.transform, 13), (game.transform, 21) })
            Label<Text>("title", label.Item1).gameObject.AddComponent<StringEnable>().id = label.Item2;

        // 金币飞行
        GameObject gold = new GameObject("GoldAnimation");
        GoldAnimation goldAnimation = gold.AddComponent<GoldAnimation>();
        // Coins are fired once, without looping, as homing "jinbi" bullets at speed 14. The two
        // gold pools are their targets in the game view and the main view.
        goldAnimation.shot = gold.AddComponent<UbhNwayHomingShot>();
        goldAnimation.shot.m_bulletPrefab = Resources.Load("jinbi") as GameObject;
        goldAnimation.shot.m_bulletSpeed = 14;
        goldAnimation.shotCtrl = gold.AddComponent<UbhShotCtrl>();
        goldAnimation.shotCtrl.m_loop = false;
        goldAnimation.shotCtrl.m_shotList.Add(new UbhShotCtrl.ShotInfo { m_shotObj = goldAnimation.shot });
        goldAnimation.target_game = gamePool;
        goldAnimation.target_view = mainPool;
        goldAnimation.view_center = m;
        return canvas;
    }

    static EnhancedScrollerCellView CellPrefab()
    {
        // The cell is made into a prefab template for the scroller rather than left as a scene
        // object.
        GameObject cell = World.MakePrefab(UI("WuQiCell", null));
        WuQiCellView view = cell.AddComponent<WuQiCellView>();
        view.toggle = Label<Toggle_Self>("toggle", cell.transform);
        view.stars = Many<GameObject>("star", cell.transform, 3);
        Fill(view);
        return view;
    }

    static void BuildBackground()
    {
        GameObject bg = new GameObject("BgManager");
        // There are two background tiles 15.5 units apart vertically at z 1, behind the front
        // layers at z 0.5.
        for (int i = 0; i < 2; i++) Child(bg.transform, "bg" + i, new Vector3(0, 15.5f * i, 1)).AddComponent<SpriteRenderer>();
        bg.AddComponent<BgManager>();
        GameObject front = new GameObject("BgFront");
        Bg[] layers = new Bg[2];
        for (int i = 0; i < 2; i++)
        {
            GameObject layer = Child(front.transform, "bgLayer" + i, new Vector3(0, 24.25f * i, 0.5f));
            layer.AddComponent<SpriteRenderer>();
            layers[i] = layer.AddComponent<Bg>();
            // Each front layer has a nextPos child 24.25 units above it, the same spacing as
            // between the layers.
            layers[i].nextPos = Child(layer.transform, "nextPos", new Vector3(0, 24.25f, 0)).transform;
        }
        // Each layer points at the other as lastBg, so the two form a cycle.
        layers[0].lastBg = layers[1];
        layers[1].lastBg = layers[0];
    }

    // 预制体 (Resources)
    static GameObject Prefab(string p_path, params Type[] p_components)
    {
        // The object is named after the last path segment ("Player/PlayerWithShot" becomes
        // "PlayerWithShot") but is registered under the full path.
        GameObject go = World.MakePrefab(new GameObject(p_path.Substring(p_path.LastIndexOf('/') + 1)));
        foreach (Type t in p_components) go.AddComponent(t);
        Resources.Register(p_path, go);
        return go;
    }

    static GameObject Bullet(string p_name, string p_colliderName, float p_radius)
    {
        GameObject go = World.MakePrefab(new GameObject(p_name));
        go.AddComponent<UbhBullet>();
        go.AddComponent<Rigidbody2D>();
        // With no collider name the collider goes on the bullet itself, as for jinbi. Otherwise it
        // goes on a child of that name.
        GameObject col = p_colliderName == null ? go : Child(go.transform, p_colliderName);
        col.AddComponent<CircleCollider2D>().radius = p_radius;
        return go;
    }

    /// <summary>A shot routine on p_owner firing the child shot p_shotName.</summary>
    static UbhShotCtrl Shooter(GameObject p_owner, string p_shotName, GameObject p_bullet, float p_delay, bool p_loop, float p_speed)
    {
        // The shot lives on a child named p_shotName, and the controller on the owner lists it
        // with p_delay as its after-delay.
        UbhNwayShot shot = Child(p_owner.transform, p_shotName).AddComponent<UbhNwayShot>();
        shot.m_bulletPrefab = p_bullet;
        shot.m_bulletSpeed = p_speed;
        UbhShotCtrl ctrl = p_owner.AddComponent<UbhShotCtrl>();
        ctrl.m_loop = p_loop;
        ctrl.m_shotList.Add(new UbhShotCtrl.ShotInfo { m_shotObj = shot, m_afterDelay = p_delay });
        return ctrl;
    }

    static void RegisterPrefabs()
    {
        // Paths that were never registered are answered on demand. "Audio/" and "Image/" are 6
        // characters long and "Effect/" is 7, so the substring is the rest of the path. Any other
        // unregistered path yields null.
        Resources.placeholder = path =>
            path.StartsWith("Audio/") ? new AudioClip { name = path.Substring(6) } :
            path.StartsWith("Image/") ? new Sprite { name = path.Substring(6) } :
            path.StartsWith("Effect/") ? World.MakePrefab(new GameObject(path.Substring(7), typeof(ParticleSystem), typeof(PEDestoryTimed))) : (UnityEngine.Object)null;

        Resources.Register("jinbi", Bullet("jinbi", null, 0.2f));
        foreach (PlayerType type in new[] { PlayerType.Player1, PlayerType.Player2 })
        {
            GameObject go = Prefab(type == PlayerType.Player1 ? "Player/PlayerWithShot" : "Player/PlayerWithShot_player2", typeof(Rigidbody2D));
            Player player = go.AddComponent<Player>();
            player.type = type;
            player.uiAnimation = go.AddComponent<PlayerUIAnimation>();
            // Only Player1's prefab gets a collider of its own.
            if (type == PlayerType.Player1) go.AddComponent<CircleCollider2D>().radius = 0.3f;
            foreach (string name in new[] { "sanJiao_death", "sanJiao_alive", "wuAnimation", "hpBody" })
                typeof(Player).GetField(name).SetValue(player, Child(go.transform, name));
            player.wuAnimation.AddComponent<SpriteRenderer>();
            player.wuAnimation.SetActive(false);
            player.bulletType_normal = Bullet("PlayerBullet_normal", "PlayerBullet", 0.2f);
            player.bulletType_qiangHua = Bullet("PlayerBullet_qiangHua", "PlayerBullet", 0.3f);
            player.bulletType_gold = Bullet("PlayerBullet_gold", "PlayerBullet", 0.2f);
            player.bulletType_double = Bullet("PlayerBullet_double", "PlayerBullet", 0.3f);
            ((UbhNwayShot)Shooter(go, "5WayShot", player.bulletType_normal, 0.25f, true, 20).m_shotList[0].m_shotObj).m_betweenAngle = 6;
        }

        for (int i = 1; i <= 10; i++)
        {
            // The "000" format pads to three digits, so 1 becomes "001" and 10 becomes "010".
            string id = i.ToString("000");
            GameObject bullet = Bullet("WuQiBullet" + id, "PlayerBullet_WuQiBullet" + id, 0.25f);
            if (i == 5) bullet.AddComponent<WuQi005_audio>();
            // WuQi009 differs from the rest: two non-looping shooters placed 0.5 to either side
            // share one bullet, and its prefab has no WuQi component. continue skips the general
            // path.
            if (i == 9)
            {
                GameObject go9 = Prefab("WuQi/WuQi009");
                WuQi009 wuQi009 = go9.AddComponent<WuQi009>();
                wuQi009.shotCtrl01 = Shooter(Child(go9.transform, "shotCtrl01", new Vector3(-0.5f, 0, 0)), "shot", bullet, 0, false, 15);
                wuQi009.shotCtrl02 = Shooter(Child(go9.transform, "shotCtrl02", new Vector3(0.5f, 0, 0)), "shot", bullet, 0, false, 15);
                continue;
            }
            GameObject go = Prefab("WuQi/WuQi" + id, typeof(WuQi));
            Shooter(go, "shot", bullet, 0.6f, true, 15);
        }

        for (int i = 1; i <= 12; i++)
        {
            GameObject go = Prefab("Enemy/Enemy" + i.ToString("000"), typeof(Rigidbody2D));
            Transform p = Child(go.transform, "p").transform;
            p.gameObject.AddComponent<Animator>();
            Transform body = Child(p, "body").transform;
            body.gameObject.AddComponent<Animator>();
            for (int k = 1; k <= 5; k++) Child(body, "color" + k).AddComponent<SpriteRenderer>();
            GameObject text = Child(p, "text");
            text.AddComponent<Canvas>();
            Label<Text>("hp", text.transform);
            GameObject ornament = Child(p, "ornament");
            ornament.AddComponent<SpriteRenderer>();
            if (i == 9)
                for (int k = 1; k <= 5; k++)
                {
                    GameObject point = Child(ornament.transform, "startPoint0" + k);
                    // The five points are rotated by 72, 144, 216, 288 and 360 degrees and each is
                    // moved 1.2 along its own rotated up, which places them on a ring of radius
                    // 1.2.
                    point.transform.localEulerAngles = new Vector3(0, 0, 72 * k);
                    point.transform.localPosition = point.transform.up * 1.2f;
                    point.AddComponent<CircleCollider2D>().radius = 0.3f;
                }
            // The warning collider, radius 3, is much wider than the body collider, radius 1.2.
            Child(go.transform, "warning").AddComponent<CircleCollider2D>().radius = 3;
            Child(go.transform, "Enemy").AddComponent<CircleCollider2D>().radius = 1.2f;
            // Only Enemy008 gets this child, and it starts inactive.
            if (i == 8) Child(go.transform, "enemy08_bomb_effect").AddComponent<Enemy08Bomb>().gameObject.SetActive(false);
        }
        Prefab("Enemy/HpLineRender", typeof(LineRenderer));
        Prefab("Enemy/BuffLineRender", typeof(LineRenderer));

        foreach (string name in new[] { "Prop001", "Prop002", "Prop003", "Prop004", "Prop005", "Prop006", "Prop007", "Prop008", "PropBox" })
        {
            GameObject go = Prefab("Prop/" + name, typeof(Rigidbody2D));
            go.AddComponent<CircleCollider2D>().radius = 0.4f;
            Child(go.transform, "sprite").AddComponent<SpriteRenderer>();
        }
        Prefab("TextPrompt", typeof(TextMeshPro));
        Prefab("Prefabs/bgChip", typeof(SpriteRenderer));
    }
}
