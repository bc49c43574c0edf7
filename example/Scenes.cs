// The host's part, in place of Unity's scenes and prefabs: builds the menu scene (0) and the game
// scene (1) in code, with the names the scripts look up, and registers the prefabs they load by name.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Makes Register return at once after its first call, so scenes and prefabs are registered
    /// only once.
    /// </summary>
    static bool registered;

    public static void Register()
    {
        if (registered)
            return;
        registered = true;
        // Indexes 0 and 1 are the ones Menu.PlayGame and UIDO.BackToMenu load.
        SceneManager.Register(0, BuildMenu);
        SceneManager.Register(1, BuildGame);
        AddPrefabs();
    }

    // A child of parent (a scene root when parent is null) with the given components.
    public static GameObject Node(string name, Transform parent, params Type[] components)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
            go.transform.SetParent(parent, false);
        foreach (Type t in components)
            go.AddComponent(t);
        return go;
    }

    public static Text Label(string name, Transform parent, string text)
    {
        Text t = Node(name, parent, typeof(Text)).GetComponent<Text>();
        t.text = text;
        return t;
    }

    public static Button Btn(string name, Transform parent, UnityAction onClick)
    {
        Button b = Node(name, parent, typeof(Image), typeof(Button)).GetComponent<Button>();
        if (onClick != null)
            b.onClick.AddListener(onClick);
        return b;
    }

    // A prefab: kept by Resources, its scripts wait until it is instantiated.
    public static GameObject Prefab(string path, params Type[] components)
    {
        // The object is named after the last path segment: "Y1/Y1Lock" has its last '/' at index
        // 2, giving "Y1Lock"; "Dialogue" has none, LastIndexOf gives -1 and the whole path is
        // kept.
        GameObject go = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
        Resources.Add(path, go);
        foreach (Type t in components)
            go.AddComponent(t);
        return go;
    }

    static Transform Canvas()
    {
        // Builds a Canvas root with a Panel child carrying an Image; both scenes hang their UI
        // from the returned Panel, which gives paths such as /Canvas/Panel/Gold/Count.
        return Node("Panel", Node("Canvas", null).transform, typeof(Image)).transform;
    }

    /// <summary>
    /// Menu scene: hidden ad and restore buttons, six level buttons, and the managers as scene
    /// roots, with their serialized fields filled in by hand.
    /// </summary>
    static void BuildMenu()
    {
        Transform panel = Canvas();
        Transform some = Node("SomeThings", panel).transform;
        Btn("ADS", some, () => { DoRotate.ShowRotate(); PurchaseProcess.BuyAD(); }).gameObject.SetActive(false);
        Btn("ReBuy", some, () => PurchaseProcess.RestoreProducts()).gameObject.SetActive(false);
        Transform levels = Node("Levels", panel).transform;
        for (int i = 1; i <= 6; i++)
        {
            // Copies the loop counter: the lambda would otherwise capture the one shared i, which
            // is 7 once the loop ends, so every button would start level 7.
            int level = i;
            Btn("L" + i, levels, () => Menu.PlayGame(level));
        }
        GameObject sound = Node("SoundsManager", null, typeof(AudioSource));
        SoundsManager s = sound.AddComponent<SoundsManager>();
        // The AudioSource and clips are wired by hand; each clip is an empty AudioClip that only
        // carries its name.
        s.audiosource = sound.GetComponent<AudioSource>();
        s.Pick = Clip("Pick"); s.LoadPanel = Clip("LoadPanel"); s.Put = Clip("Put"); s.KeySound = Clip("Key");
        s.InvokeTool = Clip("InvokeTool"); s.OpenTool = Clip("OpenTool"); s.Back = Clip("Back");
        s.OpenDoor = Clip("OpenDoor"); s.Congratulations = Clip("Congratulations"); s.Bubble = Clip("Bubble");
        Node("PurchaseManager", null, typeof(PurchaseManager));
        Node("SaveBuy", null, typeof(SaveBuy));
        Node("ADS", null, typeof(ADS));
        PJSwitch pj = Node("PJSwitch", null, typeof(PJSwitch)).GetComponent<PJSwitch>();
        pj.switchID = "finddog";
        pj.pjAddress = "market://details?id=finddog";
        pj.moreGameAddress = "market://search?q=escape";
    }

    static AudioClip Clip(string name)
    {
        return new AudioClip { name = name };
    }

    /// <summary>
    /// Game scene: the panel holds the main area, the hidden close-up, tool and tip roots, the back
    /// button, the bag, the gold counter and the level list; the managers follow as scene roots.
    /// </summary>
    static void BuildGame()
    {
        Transform panel = Canvas();
        Node("Mains", panel);
        // VagueMain is the blur image ClickToLoad finds and fades in behind a close-up; it starts
        // hidden.
        Node("VagueMain", Node("Secondary", panel).transform, typeof(Image)).SetActive(false);
        GameObject usingRoot = Node("Using", panel);
        Node("OpeningTool", Node("BG", usingRoot.transform, typeof(Image)).transform, typeof(Image));
        usingRoot.SetActive(false);
        Node("TipsRoot", panel).SetActive(false);
        Node("ShopRoot", panel).SetActive(false);
        BackButton(Node("BackToMain", panel)).SetActive(false);
        // Bag/Tools is the pair Tools.bag and Tools.ToolRoot look up by name.
        Node("Tools", Node("Bag", panel, typeof(Image)).transform);
        // Gold/Count under the Panel forms the /Canvas/Panel/Gold/Count path UIDO.UpdateGoldText
        // searches; it starts at "0".
        Label("Count", Node("Gold", panel, typeof(Image)).transform, "0");
        Transform things = Node("Things", Node("Mask2", Node("Options", panel).transform).transform).transform;
        for (int i = 1; i <= 6; i++)
        {
            int level = i;
            Button l = Btn("L" + i, things, () => Menu.PlayGame(level));
            // Level 5's button is the only one built non-interactable, since i != 5 is false just
            // for i = 5.
            l.interactable = i != 5;
            Node("F" + i, l.transform, typeof(Image)).SetActive(false);
        }
        Btn("Tips", panel, null).gameObject.AddComponent<Tips>();
        GetCreateGold gold = Node("GetCreateGold", null, typeof(GetCreateGold)).GetComponent<GetCreateGold>();
        Btn("Coins", panel, gold.ShowCreateGoldPanel);
        Node("GameSave", null, typeof(GameSave));
        GameStart start = Node("GameStart", null, typeof(GameStart)).GetComponent<GameStart>();
        // Fills vagueMains with sprites named Y1Vague to Y6Vague, in level order at indexes 0 to
        // 5.
        for (int i = 1; i <= 6; i++)
            start.vagueMains.Add(new Sprite { name = "Y" + i + "Vague" });
        Node("SaveBuy", null, typeof(SaveBuy));
        Node("ReadXml", null, typeof(ReadXml));
        Node("UnityAD", null, typeof(UnityAD));
    }

    static GameObject BackButton(GameObject go)
    {
        go.AddComponent<Image>();
        // A UIDO is added to the same object and its BackToMain becomes the button's click action.
        go.AddComponent<Button>().onClick.AddListener(go.AddComponent<UIDO>().BackToMain);
        return go;
    }

    /// <summary>
    /// Registers the prefabs scripts load by path: the rooms Y1 to Y6, shared panels, the dialogue,
    /// the waiting spinner and the tip, shop and gold panels, with the children their scripts look
    /// up by name.
    /// </summary>
    static void AddPrefabs()
    {
        Level1();
        for (int i = 2; i <= 6; i++)
            Prefab("Y" + i + "/Y" + i, typeof(Image));
        BackButton(Prefab("BackToMain"));
        Prefab("Em");
        Dialogue();
        GameObject rotating = Prefab("Rotating");
        Node("Circle", rotating.transform, typeof(Image));
        rotating.AddComponent<DoRotate>();
        Prefab("UsingThings/Papers", typeof(Image));
        Transform tips = Prefab("TipsPanel", typeof(Image)).transform;
        Btn("Last", tips, null); Btn("Next", tips, null); Btn("Close", tips, null);
        Node("TipsPic", tips, typeof(Image));
        Label("TipsText", tips, "");
        Label("PageText", tips, "");
        Transform shop = Node("Panel", Prefab("TipsShop", typeof(Image)).transform, typeof(Image)).transform;
        Btn("BuyLevelTips", shop, null); Btn("BuyAllTips", shop, null);
        Transform gold = Prefab("CreateGoldPanel", typeof(Image)).transform;
        Label("Count", Node("Getting", gold, typeof(Image)).transform, "");
        Btn("Video", gold, null); Btn("Video2", gold, null);
        Label("Text", Btn("PJ", gold, null).transform, "");
        Btn("Close", Node("Panel", gold, typeof(Image)).transform, null);
        Label("Text", Node("Explain", gold, typeof(Image)).transform, "");
        foreach (string name in new[] { "PJTips", "Finish1_4", "BackToMenuChoose", "Lose1", "Catch", "BegToPJ", "ChooseWrong" })
            Prefab(name, typeof(Image));
    }

    /// <summary>
    /// Dialogue prefab for DialogueControl: three character slots, a masked content label and two
    /// anchors set at x = -3 and x = 3.
    /// </summary>
    static void Dialogue()
    {
        GameObject d = Prefab("Dialogue", typeof(Image));
        DialogueControl c = d.AddComponent<DialogueControl>();
        c.characters = new List<Transform>();
        for (int i = 0; i < 3; i++)
            c.characters.Add(Node("Character" + i, d.transform, typeof(Image)).transform);
        c.contentMask = Node("ContentMask", d.transform, typeof(Image)).transform;
        c.dialogueContent = Label("Content", c.contentMask, "");
        c.posA = Node("PosA", d.transform).transform;
        c.posB = Node("PosB", d.transform).transform;
        c.posA.position = new Vector3(-3, 0, 0);
        c.posB.position = new Vector3(3, 0, 0);
    }

    // Level 1: a key to pick up, the door it opens, a close-up with a number lock (its code is on the
    // note), and the exit that the lock opens.
    static void Level1()
    {
        // Registered as "Y1/Y1", so the object is named "Y1", the same name the scripts below use
        // as their scene name.
        Transform room = Prefab("Y1/Y1", typeof(Image)).transform;
        Label("Y1Note", room, "1 2");
        PickUpTool key = Node("Y1Key", room, typeof(Image), typeof(PickUpTool)).GetComponent<PickUpTool>();
        key.SceneName = "Y1";
        Door door = Node("Y1Door", room, typeof(Image), typeof(Door)).GetComponent<Door>();
        door.toolName = "Y1Key";
        door.step_Add = "Y1DoorOpen";
        door.sceneName = "Y1";
        door.path_Open.Add("Y1Cabinet");
        door.path_Close.Add("Y1Door");
        GameObject cabinet = Node("Y1Cabinet", room, typeof(Image), typeof(ClickToLoad));
        cabinet.GetComponent<ClickToLoad>().folderName = "Y1";
        cabinet.GetComponent<ClickToLoad>().loadName = "Y1Lock";
        cabinet.SetActive(false);
        GameObject escape = Node("Escape", room, typeof(Image), typeof(EscapeEnable));
        escape.GetComponent<EscapeEnable>().sceneName = "Y1";
        Transform texts = Node("Texts", escape.transform, typeof(Image)).transform;
        texts.position = new Vector3(0, 10, 0);
        Btn("Back", texts, null);
        Btn("Next", texts, null);
        escape.SetActive(false);

        // The lock's two digit labels N1 and N2 start at "0"; the correct key "12" needs 1 on the
        // first and 2 on the second.
        NumKeyDoor lockDoor = Prefab("Y1/Y1Lock", typeof(Image), typeof(NumKeyDoor)).GetComponent<NumKeyDoor>();
        lockDoor.Keys.Add(Label("N1", lockDoor.transform, "0").gameObject);
        lockDoor.Keys.Add(Label("N2", lockDoor.transform, "0").gameObject);
        lockDoor.CorrectKey = "12";
        lockDoor.SceneName = "Y1";
        // Escape is named relative to the Y1 room, in the form sceneName + "/" + path.
        lockDoor.Paths_Open.Add("Escape");
    }
}
