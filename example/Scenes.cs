// The scenes of the build list, written as code as the host's part: the objects, components and
// inspector values that the scripts read. Art is blank placeholders (named meshes, plain materials
// and sprites); prefabs are assets, out of the scene.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Each builder creates the objects of one scene and sets the fields the scripts read; all objects
/// are made through the small helpers below.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Scenes 1 and 3 share the Game builder and the name "Game", so loading either one builds the
    /// same objects.
    /// </summary>
    public static void Register(bool release)
    {
        // The list is set before any scene is registered or loaded, so it is already there when
        // scene 0 builds.
        VoodooSauce.abTests = new[] { "Default", "bb1Controls", "bb1ContrCamera" };
        // The lambda keeps the release flag, and Start uses it each time scene 0 is built.
        SceneManager.Register(0, "Start", () => Start(release));
        SceneManager.Register(1, "Game", Game);
        SceneManager.Register(2, "BB2", BB2Game);
        SceneManager.Register(3, "Game", Game);
        SceneManager.Register(4, "Maps", Maps);
    }

    /// <summary>
    /// One shader object shared by every material that Mat makes.
    /// </summary>
    static readonly Shader toon = new Shader { name = "Toon" };

    /// <summary>
    /// SetParent is called with false, so x, y and z are local to the parent; a null tag leaves the
    /// default tag, and the layer defaults to 0.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, string tag = null, int layer = 0, float x = 0, float y = 0, float z = 0)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        if (tag != null) go.tag = tag;
        go.layer = layer;
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    /// <summary>
    /// Returns the same object so it can be switched off inside an expression, as in admins.game =
    /// Off(Obj(...)).
    /// </summary>
    static GameObject Off(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    static T Add<T>(GameObject go) where T : Component, new() => go.AddComponent<T>();
    /// <summary>
    /// Each call makes a new material even for a name used before, so two Mat("Tube") results are
    /// separate objects.
    /// </summary>
    static Material Mat(string name) => new Material(toon) { name = name };
    static Sprite Sprite(string name) => new Sprite { name = name };
    /// <summary>
    /// Names get the index as a suffix: Objs("Buy", parent, 3) makes Buy0, Buy1 and Buy2 under
    /// parent.
    /// </summary>
    static GameObject[] Objs(string name, GameObject parent, int n) => Enumerable.Range(0, n).Select(i => Obj(name + i, parent)).ToArray();

    static Text Label(string name, GameObject parent, string text = "")
    {
        var label = Add<Text>(Obj(name, parent));
        label.text = text;
        return label;
    }

    static Image Img(string name, GameObject parent) => Add<Image>(Obj(name, parent));

    /// <summary>
    /// Gives the object a filter with a new named mesh, a renderer with the material and a
    /// collider, then returns the renderer for callers that keep it.
    /// </summary>
    static MeshRenderer Body(GameObject go, string mesh, Material material)
    {
        Add<MeshFilter>(go).mesh = new Mesh { name = mesh };
        var renderer = Add<MeshRenderer>(go);
        renderer.material = material;
        Add<Collider>(go);
        return renderer;
    }

    /// <summary>
    /// The renderer is added first and the system second, and only the system is returned.
    /// </summary>
    static ParticleSystem Particles(GameObject go)
    {
        Add<ParticleSystemRenderer>(go);
        return Add<ParticleSystem>(go);
    }

    /// <summary>
    /// The particle object is made without a parent and passed to Engine.Asset, as every prefab in
    /// this file is.
    /// </summary>
    static ParticleSystem ParticlePrefab(string name)
    {
        var particles = Particles(Obj(name));
        Engine.Asset(particles.gameObject);
        return particles;
    }

    // Scene 0: the variant picker and the level generator tool.
    static void Start(bool release)
    {
        // beta is true unless the host was started with "release".
        Add<ABTestManager>(Obj("ABTestManager")).beta = !release;
        var tools = Obj("Tools");
        var generator = Add<VH8_GenerationDefuldLevel>(Obj("Generator", tools));
        var source = Obj("Source", tools, z: 2);
        for (int i = 1; i <= 3; i++)
        {
            // Cube1 to Cube3 go to x = -1, 0 and 1 (i - 2) with tag Player on layer 8.
            var piece = Obj("Cube" + i, source, "Player", 8, i - 2);
            Body(piece, "Cube", Mat("Blocks"));
            Add<Rigidbody>(piece);
            Obj("Face", piece);
        }
        Body(Obj("Bomb", source, "Bomb", 8, 0, 0, 1), "Объект_Куб", Mat("Bomb"));
        var bomb = Obj("GeneratedBomb");
        Body(Obj("BombBody", bomb, "Bomb"), "Объект_Куб", Mat("Bomb"));
        generator.childrenGeneration = source.transform;
        generator.onEnableTransform = true;
        generator.onMaterial = true;
        generator.materialCubeDefault = Mat("Sphere");
        generator.meshCubeDefault = new Mesh { name = "Sphere" };
        generator.bomb = Engine.Asset(bomb);
        var sensor = Obj("Sensor", tools, "Player", 8, 0, 1, 0);
        Add<DetectCollision>(sensor).layerID = 10;
        Add<Collider>(sensor);
        Add<Collider>(Obj("Ground", tools, null, 10));
    }

    /// <summary>The objects that Admins reads, and the camera, shop and rooms every game scene has.</summary>
    static Admins Common(out GameObject camera, out GameObject canvas)
    {
        // The camera's parent sits at (0, 10, -10), and the camera tilts 45 degrees about x to
        // look down at the board.
        var cameraParent = Obj("CameraParent", null, null, 0, 0, 10, -10);
        camera = Obj("MainCamera", cameraParent, "MainCamera");
        camera.transform.localEulerAngles = new Vector3(45, 0, 0);
        Add<Camera>(camera);
        Add<Animator>(camera);
        Add<CameraShaker>(camera);

        var admins = Add<Admins>(Obj("Admins"));
        canvas = Obj("Canvas");
        Add<Animator>(canvas);
        admins.canvas = canvas;
        admins.asource = Add<AudioSource>(admins.gameObject);
        admins.rgpd = Obj("Consent", canvas);
        admins.startUI = Obj("StartUI", canvas);
        admins.bg = Obj("BG", canvas);
        admins.menu = Obj("Menu", canvas);
        // Of the canvas sections, GameUI starts off while the consent, start, background and menu
        // sections start on.
        admins.game = Off(Obj("GameUI", canvas));
        var pages = Obj("Pages", admins.menu);
        admins.pages = pages.transform;
        admins.firstPage = Obj("FirstPage", pages).transform;
        admins.secondPage = Obj("SecondPage", pages).transform;
        admins.thirdPage = Obj("ThirdPage", pages).transform;
        admins.rightArrow = Obj("RightArrow", admins.menu);
        // At the first page only the right arrow shows.
        admins.leftArrow = Off(Obj("LeftArrow", admins.menu));
        admins.loseUI = Off(Obj("LoseUI", canvas));
        admins.nextUI = Off(Obj("NextUI", canvas));
        // The load screen starts hidden, and its bar starts empty at fill 0.
        admins.loadScreen = Off(Obj("LoadScreen", canvas));
        admins.loadImg = Img("LoadBar", admins.loadScreen);
        admins.loadImg.fillAmount = 0;
        admins.crystalsTxt = Label("Crystals", admins.game, "0");
        Add<Animator>(admins.crystalsTxt.gameObject);
        admins.bombTransparent = Mat("BombTransparent");
        admins.detorMaterial = Mat("DetonatorTransparent");

        // PlusScore is a prefab that removes itself after one second; its text child says "+10".
        var plus = Obj("PlusScore");
        Add<Destroyer>(plus).timeToDestroy = 1;
        Add<SubAdmins>(Obj("PlusText", plus));
        Add<Text>(plus.transform.GetChild(0).gameObject).text = "+10";
        admins.plusScore = Engine.Asset(plus);

        var shop = Add<ShopSystem>(Obj("Shop"));
        admins.ss = shop;
        shop.scinsPage = Off(Obj("SkinsPage", canvas));
        shop.buy = Objs("Buy", shop.scinsPage, 3);
        // Per skin slot, Buy starts on and Select and Selected start off; all three arrays line up
        // with the three skins by index.
        shop.select = Objs("Select", shop.scinsPage, 3).Select(Off).ToArray();
        shop.selected = Objs("Selected", shop.scinsPage, 3).Select(Off).ToArray();
        shop.skins = Enumerable.Range(0, 3).Select(i => Engine.Asset(Obj("Skin" + i))).ToArray();
        shop.crystalsTxt = admins.crystalsTxt;
        shop.parent = Obj("SkinSpot").transform;
        shop.parent2 = Obj("SkinSpot2").transform;
        return admins;
    }

    /// <summary>Thirteen rooms, one for each value of the "scene2" key.</summary>
    static RoomS Rooms(bool map)
    {
        // Builds thirteen rooms with ids 0 to 12; map is true only for scene 4, which also needs
        // tiles and level markers.
        var rooms = Add<RoomS>(Obj("Rooms"));
        rooms.roomsIDs = Enumerable.Range(0, 13).ToArray();
        rooms.rooms = new RoomInfo[13];
        Material current = Mat("TileCurrent"), next = Mat("TileNext"), passed = Mat("TilePassed");
        for (int i = 0; i < 13; i++)
        {
            // Each room starts off.
            var room = Add<RoomInfo>(Off(Obj("Room" + i, rooms.gameObject)));
            // k runs from 0 to 1 across the rooms: room 0 has k = 0, room 6 has k = 0.5 (fog
            // colour 0.5, 0.5, 0.5), and room 12 has k = 1.
            float k = i / 12f;
            room.hole = Mat("Hole" + i);
            room.plane = Mat("Plane" + i);
            room.holeTube = Mat("Tube" + i);
            room.fogColor = new Color(k, 0.5f, 1 - k);
            room.finPart = new Color(1 - k, k, 0.5f);
            // The three diffuse, semishadow and specular colours are set to one value each, so the
            // numbered variants match.
            room.diffuseMaterialColor = room.diffuseMaterialColor2 = room.diffuseMaterialColor3 = new Color(k, 0.2f, 0.2f);
            room.semishadowMaterialColor = room.semishadowMaterialColor2 = room.semishadowMaterialColor3 = new Color(0.2f, k, 0.2f);
            room.specularMaterialColor = room.specularMaterialColor2 = room.specularMaterialColor3 = new Color(0.2f, 0.2f, k);
            rooms.rooms[i] = room;
            if (!map) continue;
            // Nine tiles per room at z = 0, 3, ..., 24 (3 * t); the three level-state materials
            // below are shared by all rooms.
            room.mrCollider = Enumerable.Range(0, 9).Select(t => Body(Obj("Tile" + t, room.gameObject, null, 0, 0, 0, 3 * t), "Tile", Mat("Tile"))).ToArray();
            room.currentLevel = current;
            room.nextLevel = next;
            room.passedLevel = passed;
            room.animation = Obj("Marker", room.gameObject);
        }
        // Three block materials, kept for the marketing editor in scene 1.
        rooms.blocksMaterial = new[] { Mat("Blocks0"), Mat("Blocks1"), Mat("Blocks2") };
        return rooms;
    }

    static GameObject Piece(string name, GameObject parent, Material material, float x, float z)
    {
        var piece = Obj(name, parent, "Player", 8, x, 0, z);
        Body(piece, "Cube", material);
        Add<Rigidbody>(piece);
        Add<CollisionLerp>(piece);
        // The child "Change" carries the tag "change" and its own collider.
        Add<Collider>(Obj("Change", piece, "change"));
        return piece;
    }

    static GameObject Bomb(GameObject parent, GameObject explosion, float x, float z)
    {
        // The bomb body is kinematic; its blast child is scaled to a tenth and holds BoomBomb with
        // the explosion prefab.
        var bomb = Obj("Bomb", parent, "Bomb", 8, x, 0, z);
        Body(bomb, "Объект_Куб", Mat("Bomb"));
        Add<Rigidbody>(bomb).isKinematic = true;
        var blast = Obj("Blast", bomb);
        blast.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        Add<BoomBomb>(blast).ps = explosion;
        Add<Collider>(blast);
        Obj("Letters", bomb);
        return bomb;
    }

    /// <summary>A level prefab of one kind: plain pieces and a coin, plus what the kind adds.</summary>
    static GameObject Level(string kind, GameObject explosion)
    {
        var root = Obj(kind);
        var info = Add<LevelInfo>(root);
        info.cubesColor = Mat(kind + "Blocks");
        info.ringColor = Mat(kind + "Ring");
        info.radiusOfBoom = 3;
        // The three pieces land at x = -1, 0 and 1 and z = 2, 3 and 2 (2 + i % 2).
        for (int i = 0; i < 3; i++) Piece("Cube" + (i + 1), root, info.cubesColor, i - 1, 2 + i % 2);
        var coin = Obj("Coin", root, "coin", 8, 2, 0, 1);
        Body(coin, "Coin", Mat("Coin"));
        Add<Rigidbody>(coin);
        // Only the Bomb and Detonator kinds get a bomb, at z 4.
        if (kind == "Bomb" || kind == "Detonator") Bomb(root, explosion, 0, 4);
        if (kind == "Bonus") info.bonus = true;
        if (kind == "Rotate")
        {
            info.rotation = Rotation.yes;
            info.speed = 1;
        }
        if (kind == "Move")
        {
            info.move = Move.horizontal;
            info.moveSpeed = 1;
            info.range = 2;
        }
        if (kind == "Detonator")
        {
            info.detonate = Detonator.yes;
            // The power pickup is on layer 18 with tag "power"; its rigidbody is kept in info.rb.
            var power = Obj("Power", root, "power", 18, -2, 0, 4);
            Add<Collider>(power);
            info.rb = Add<Rigidbody>(power);
            Body(Obj("Lightning", power), "Lightning", Mat("Lightning"));
            // The four points mark the corners (2, 4), (2, 6), (-2, 6) and (-2, 4).
            info.pointsParent = Obj("Points", root);
            Add<DetonatorControl>(info.pointsParent);
            Obj("P1", info.pointsParent, null, 0, 2, 0, 4);
            Obj("P2", info.pointsParent, null, 0, 2, 0, 6);
            Obj("P3", info.pointsParent, null, 0, -2, 0, 6);
            Obj("P4", info.pointsParent, null, 0, -2, 0, 4);
        }
        // The finished level is registered as an asset and not left in the scene.
        return Engine.Asset(root);
    }

    /// <summary>
    /// Tutorial level n uses kind tutorialKinds[n - 1]: Learn3 is Plain and Learn7 is Detonator.
    /// </summary>
    static readonly string[] tutorialKinds = { "Plain", "Bomb", "Plain", "Bonus", "Rotate", "Move", "Detonator", "Plain", "Bomb" };
    static readonly string[] regularKinds = { "Plain", "Bomb", "Bonus", "Rotate", "Move", "Detonator" };

    /// <summary>Registers the level prefabs at the Resources paths LevelBased loads and names them
    /// in AsyncArrays: nine tutorial levels, and regular levels past the H key's level 110.</summary>
    static void Levels(AsyncArrays arrays, GameObject explosion)
    {
        var prefabs = regularKinds.ToDictionary(k => k, k => Level(k, explosion));
        var learn = Enumerable.Range(1, 9).Select(i => "Learn" + i).ToArray();
        // Level1 to Level115.
        var regular = Enumerable.Range(1, 115).Select(i => "Level" + i).ToArray();
        // The same nine tutorial prefabs are registered under each of the three game folders.
        foreach (var folder in new[] { "LevelsBB1/learnLevel/", "LevelsLabirinth/", "LevelsBB2/learnLevel/" })
            for (int i = 0; i < 9; i++) Resources.Register("LevelPrefabs/" + folder + learn[i], prefabs[tutorialKinds[i]]);
        // Level n gets kind regularKinds[(n - 1) % 6]: Level7 is Plain again and Level12 is
        // Detonator.
        foreach (var folder in new[] { "LevelsBB1/", "LevelsLabirinth/", "LevelsBB2/" })
            for (int i = 0; i < regular.Length; i++) Resources.Register("LevelPrefabs/" + folder + regular[i], prefabs[regularKinds[i % 6]]);
        // Every variant shares the same name arrays, so each resolves to the same prefabs.
        arrays.learnLevelsBB1 = arrays.learnLevelsBB2 = arrays.learnLevelsBB3 = learn;
        arrays.levelsBB1 = arrays.levelsBB2 = arrays.levelsBB3 = arrays.BigLevels = regular;
    }

    /// <summary>The board with its floors and layouts, and the GameController that switches them.</summary>
    static GameObject Board(GameObject camera, RoomS rooms, out MeshRenderer floorRenderer, out MeshRenderer background)
    {
        var board = Obj("Board");
        var layout1 = Obj("BB1Layout", board);
        Off(Obj("BB2Layout", board));
        var floor = Obj("Floor", board);
        floorRenderer = Body(floor, "Plane", Mat("Plane"));
        Add<Rigidbody>(floor).isKinematic = true;
        // A second plane forty units forward, kept in the rooms as mrPlane1.
        var plane2 = Obj("Plane2", board, null, 0, 0, 0, 40);
        rooms.mrPlane1 = Body(plane2, "Plane", Mat("Plane"));
        background = Body(Obj("Background", board, null, 0, 0, -5, 0), "Background", Mat("Background"));
        // RingIn and Ring are two colliders at one position, told apart only by tag.
        Add<Collider>(Obj("RingIn", board, "ringIn", 0, 3, 0, 3));
        Add<Collider>(Obj("Ring", board, "ring", 0, 3, 0, 3));

        var controller = Add<GameController>(Obj("GameController"));
        controller.version = Vers.defaultGo;
        controller.camera = camera;
        controller.bb1Replace = floor.GetComponent<MeshFilter>();
        controller.meshSize = board;
        controller.bb1 = layout1;
        controller.bb2 = board.transform.GetChild(1).gameObject;
        controller.bb2MeshSize = 1.3f;
        controller.goMesh1 = Body(Obj("GoMesh1", layout1), "Go", Mat("Go")).gameObject;
        controller.goMesh2 = Body(Obj("GoMesh2", layout1), "Go", Mat("Go")).gameObject;
        controller.meshForGo = new Mesh { name = "GoCamera" };
        controller.bb2Plane = new Mesh { name = "PlaneBB2" };
        rooms.mrPlane = floorRenderer;
        return board;
    }

    /// <summary>
    /// Sets a public field by name through reflection; a name with no public field makes GetField
    /// return null, and the call then throws while the scene builds.
    /// </summary>
    static void Set(Component target, string field, object value) => target.GetType().GetField(field).SetValue(target, value);

    /// <summary>The hole's parts and the game UI. The main game's scripts and their BB2 twins read
    /// fields of the same names, so one builder serves both.</summary>
    static void Play(GameObject hole, Component lb, Component magnet, Component container, Component panel, Component settings,
        Admins admins, GameObject camera, GameObject canvas, RoomS rooms, GameObject partA, GameObject partB)
    {
        // partA and partB each get a rim and a tube; partB's name prefixes its parts so the two
        // sets stay apart.
        rooms.mrHole = Body(Obj("HoleRim", partA), "Hole", Mat("Hole"));
        rooms.mrHoleTube = Body(Obj("HoleTube", partA), "Tube", Mat("Tube"));
        rooms.mrHole1 = Body(Obj(partB.name + "Rim", partB), "Hole", Mat("Hole"));
        rooms.mrHoleTube1 = Body(Obj(partB.name + "Tube", partB), "Tube", Mat("Tube"));
        // polya holds both rings, partA's first.
        Set(lb, "polya", new[] { Body(Obj("Ring1", partA), "Ring", Mat("Ring")), Body(Obj("Ring2", partB), "Ring", Mat("Ring")) });
        Add<Collider>(hole);
        Add<Collider>(magnet.gameObject);
        var magnetParticles = Obj("MagnetParticles", magnet.gameObject);
        Particles(magnetParticles);
        Particles(Obj("MagnetSparks", magnetParticles));
        // The magnet's ps is the particle object itself, with the sparks as its child.
        Set(magnet, "ps", magnetParticles);
        Set(magnet, "fever", Off(Label("Fever", canvas, "FEVER!").gameObject));
        // Layer 9 is given on entering the container and layer 8 on leaving it.
        Set(container, "LayerOnEnter", 9);
        Set(container, "LayerOnExit", 8);
        Add<Collider>(container.gameObject);

        Set(lb, "ps", ParticlePrefab("SwallowParticles"));
        Set(lb, "stolbPs", Particles(Obj("CoinParticles", hole)));
        // One end-of-level particle system is stored both in the rooms and in the level script.
        Set(lb, "endPs", rooms.ps = Particles(Obj("EndParticles")));
        Set(lb, "sphere", Engine.Asset(Obj("BigSphere")));
        Set(lb, "boomwave", Engine.Asset(Obj("BoomWave")));
        Set(lb, "canvasAnimator", canvas.GetComponent<Animator>());
        Set(lb, "camAnimator", camera.GetComponent<Animator>());
        Set(lb, "camParPar", camera.transform.parent.gameObject);
        Set(lb, "pointForPar", Obj("PointForPar"));
        // These read the floor and plane renderers that Board stored in rooms, so Board has to run
        // before Play.
        Set(lb, "plane1", rooms.mrPlane.transform);
        Set(lb, "plane2", rooms.mrPlane1.transform);
        Set(lb, "invRot", Obj("FloorTarget").transform);
        Set(lb, "planeFloor", rooms.mrPlane.GetComponent<Rigidbody>());
        Set(lb, "particles", Mat("Particles"));
        Set(lb, "levelStart", Label("LevelStart", admins.startUI));
        Set(lb, "scoreStart", Label("ScoreStart", admins.startUI));
        Set(lb, "crystalsTxt", admins.crystalsTxt);
        Set(lb, "numlevel", Label("NumLevel", admins.nextUI));
        Set(lb, "scoreTxt", Label("ScoreTxt", admins.nextUI));
        Set(lb, "bestScore", Label("BestScore", admins.nextUI));
        // The field name is the object name with a lower-case first letter: "LoseScore" sets
        // loseScore.
        foreach (var name in new[] { "LoseScore", "LoseBest", "LoseCleared" }) Set(lb, char.ToLower(name[0]) + name.Substring(1), Label(name, admins.loseUI));
        Add<SubAdmins>(Obj("NextButton", admins.nextUI));

        // The header's third child is the score text.
        Set(panel, "levelCurrent", Label("LevelCurrent", panel.gameObject));
        Set(panel, "levelNext", Label("LevelNext", panel.gameObject));
        Set(lb, "currentScore", Label("Score", panel.gameObject, "0"));
        Set(panel, "one", Img("World1", panel.gameObject));
        Set(panel, "two", Img("World2", panel.gameObject));
        Set(panel, "three", Img("World3", panel.gameObject));
        // One progress bar, starting empty, serves both the panel and the level script.
        var bar = Img("ProgressBar", panel.gameObject);
        bar.fillAmount = 0;
        Set(panel, "sl", bar);
        Set(lb, "sl", bar);
        foreach (var name in new[] { "currentMirok", "closedMirok", "open" }) Set(panel, name, Sprite(name));
        Set(settings, "soundButton", Img("SoundButton", settings.gameObject));
        Set(settings, "vibroButton", Img("VibroButton", settings.gameObject));
        foreach (var name in new[] { "soundOn", "soundOff", "vibroOn", "vibroOff" }) Set(settings, name, Sprite(name));

        var ads = Add<AdsManager>(Obj("AdsManager"));
        // The first no-ads button also carries the offer component.
        ads.buttonNoADS = new System.Collections.Generic.List<GameObject> { Obj("BUYNOADS", admins.menu), Obj("NoAdsButton", admins.menu) };
        Add<NoadOffer>(ads.buttonNoADS[0]);
        // The "Perfect!" label starts off; PerfectManager shows it for a second at a time.
        Add<PerfectManager>(Obj("PerfectManager")).perfect = Off(Label("Perfect", canvas, "Perfect!").gameObject);
        Add<Animation>(Obj("BonusLevel", canvas, "bonusLevel"));
    }

    // Scenes 1 and 3: the main game.
    static void Game()
    {
        // Order matters: Board needs the rooms, and Play further down needs both.
        var admins = Common(out var camera, out var canvas);
        var rooms = Rooms(false);
        var explosion = ParticlePrefab("Explosion").gameObject;
        Board(camera, rooms, out var floorRenderer, out var background);
        Levels(Add<AsyncArrays>(Obj("AsyncArrays")), explosion);

        // The editor starts before LevelBased, so the crystals it sets are the ones the level shows.
        var editor = Add<EditorForMarketing>(Obj("MarketingEditor", canvas));
        var hole = Obj("Hole");
        var lb = Add<LevelBased>(hole);
        var control = Add<Control>(hole);
        // The hole moves on a kinematic rigidbody within the borders at x 4 and z 6.
        control.rb = Add<Rigidbody>(hole);
        control.rb.isKinematic = true;
        control.invGO = Obj("HoleTarget").transform;
        control.borderX = Obj("BorderX", null, null, 0, 4, 0, 0).transform;
        control.borderZ = Obj("BorderZ", null, null, 0, 0, 0, 6).transform;
        // The open part starts on and the closed part off; they are passed to Play as partA and
        // partB.
        var apart = admins.holeApart = Obj("HoleApart", hole);
        var closed = admins.holeClosed = Off(Obj("HoleClosed", hole));
        Play(hole, lb, Add<Magnite>(Obj("Magnet", hole)), Add<ObjectsCtrl>(Obj("Container", hole, null, 0, 0, -1, 0)),
            Add<PanelUI>(Obj("PanelUI", canvas)), Add<Parameters>(Obj("Settings", admins.menu)), admins, camera, canvas, rooms, apart, closed);
        Add<CollForBomb>(Obj("BombCatcher", closed));
        // The bottom point sits two units below the closed part.
        Add<DeathOnExit>(Obj("ClosedBounds", closed)).bottomPoint = Obj("BottomPoint", closed, null, 0, 0, -2, 0).transform;
        lb.pslittle = ParticlePrefab("SwallowParticlesLittle");
        lb.endKonfeti = Particles(Obj("Confetti"));

        var revive = Add<Rewive>(Obj("Revive"));
        Add<Animation>(revive.gameObject);
        revive.rewiveWindow = Off(Obj("ReviveWindow", canvas));
        revive.buyRevive = Obj("BuyRevive", revive.rewiveWindow);
        revive.useRevive = Obj("UseRevive", revive.rewiveWindow);
        revive.txt = Label("ReviveCount", revive.useRevive);
        Add<SkinsOffer>(Obj("SkinsOffer", admins.menu)).gameObject.AddComponent<Image>();
        Add<LocalizationManager>(Obj("LocalizationManager"));
        Add<FPSMeter>(Obj("FPSMeter"));

        editor.camera = camera.GetComponent<Camera>();
        editor.cam = camera.transform;
        // Seven camera sliders, each paired with a value label of the same index.
        editor.sliderCam = Enumerable.Range(0, 7).Select(i => Add<Slider>(Obj("CamSlider" + i, editor.gameObject))).ToArray();
        editor.cameraValues = Enumerable.Range(0, 7).Select(i => Label("CamValue" + i, editor.gameObject)).ToArray();
        editor.menu = Objs("EditorBar", editor.gameObject, 4).Select(Off).ToArray();
        editor.hole = hole;
        editor.holeSlider = Add<Slider>(Obj("HoleSlider", editor.gameObject));
        editor.holeText = Label("HoleValue", editor.gameObject);
        editor.picker = Off(Obj("Picker", editor.gameObject));
        editor.colorPicker = Add<ColorPicker>(editor.picker);
        // Thirteen swatches, one for each room.
        editor.blocks = Enumerable.Range(0, 13).Select(i => Img("Swatch" + i, editor.gameObject)).ToArray();
        editor.blocksMaterial = rooms.blocksMaterial;
        editor.plane = floorRenderer;
        editor.pipe = rooms.mrHoleTube;
        editor.bg = background;
    }

    // Scene 2: the BB2 namespace game, with levels as prefab references.
    static void BB2Game()
    {
        // Builds the same shared objects as Game; its levels are prefab arrays on the level
        // script, with no AsyncArrays.
        var admins = Common(out var camera, out var canvas);
        var rooms = Rooms(false);
        var explosion = ParticlePrefab("Explosion").gameObject;
        Board(camera, rooms, out _, out _);
        var hole = Obj("Hole");
        var lb = Add<BB2.LevelBased>(hole);
        lb.standardHole = Obj("StandardHole", hole);
        lb.unitaz = Obj("Unitaz", hole);
        Play(hole, lb, Add<BB2.Magnite>(Obj("Magnet", hole)), Add<BB2.ObjectsCtrl>(Obj("Container", hole, null, 0, 0, -1, 0)),
            Add<BB2.PanelUI>(Obj("PanelUI", canvas)), Add<BB2.Parameters>(Obj("Settings", admins.menu)), admins, camera, canvas, rooms, lb.standardHole, lb.unitaz);
        // Level is called anew for each list, so study and regular prefabs are separate objects
        // even where their kinds match.
        lb.studyLevels = new[] { "Plain", "Bomb", "Bonus" }.Select(kind => Level(kind, explosion)).ToArray();
        lb.levelPrefabs = new[] { "Plain", "Bomb", "Bonus", "Rotate", "Move", "Detonator" }.Select(kind => Level(kind, explosion)).ToArray();
        // Index 4 is the Move level, and it uses the unitaz hole.
        lb.levelPrefabs[4].GetComponent<LevelInfo>().hole = Hole.unitaz;

        // The BB2 shop puts its slots straight under the canvas and has only one skin spot.
        var shop = Add<BB2.ShopSystem>(Obj("BB2Shop"));
        shop.buy = Objs("BB2Buy", canvas, 3);
        shop.select = Objs("BB2Select", canvas, 3).Select(Off).ToArray();
        shop.selected = Objs("BB2Selected", canvas, 3).Select(Off).ToArray();
        shop.skins = Enumerable.Range(0, 3).Select(i => Engine.Asset(Obj("BB2Skin" + i))).ToArray();
        shop.crystalsTxt = admins.crystalsTxt;
        shop.parent = Obj("BB2SkinSpot").transform;
        Add<BB2.FPSMeter>(Obj("FPSMeter"));
    }

    // Scene 4: the map of the current room's nine levels.
    static void Maps()
    {
        // Only the shared objects and the rooms with their map tiles are built here, without board
        // or hole.
        Common(out var camera, out _);
        Rooms(true);
        var labels = Add<LevelsText>(Obj("LevelsText"));
        labels.tm = Enumerable.Range(0, 9).Select(i => Add<TMPro.TextMeshPro>(Obj("Label" + i, labels.gameObject))).ToArray();
        // This sets the camera's world position, which overrides the local placement under its
        // parent.
        camera.transform.position = new Vector3(0, 10, -20);
        Add<CameraMoover>(Obj("CameraMoover")).cam = camera.transform;
    }
}
