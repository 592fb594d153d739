/*
 * Builds every scene of the game in code: Register gives Host one builder per scene name, and
 * Host.LoadScene runs that builder. Each builder starts with Build, which makes a GameManager, a
 * Player and the scene's main component, and fills that component's empty object fields. The
 * builder then adds what Build cannot infer: click listeners, tags, colliders, and prefabs stored
 * through Host.Asset, such as the minigame levels that Level and Child assemble.
 */
using System.Collections.Generic;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

// What the Unity scene files would do: each scene's objects and components, their assigned fields and the buttons
// that the scene wires, and the prefabs that carry the game's own scripts.
public static class Scenes
{
    public static void Register()
    {
        // The four buttons are found by name under the cnv object that Blank has already set, and
        // each click calls the Menu method passed beside it.
        Host.Register("Menu", () =>
        {
            Menu menu = Build<Menu>("Menu");
            Wire(menu.cnv, "btnStart", menu.menuStart);
            Wire(menu.cnv, "btnSettings", menu.menuSettings);
            Wire(menu.cnv, "btnData", menu.menuData);
            Wire(menu.cnv, "btnExit", menu.menuExit);
        });
        Host.Register("Map", () => Build<Map>("Map"));
        Host.Register("Cutscene", () => Build<Cutscenes>("Cutscene"));
        Host.Register("MainVn", () =>
        {
            MainVn vn = Build<MainVn>("MainVn");
            Wire(vn.cnvVn, "btnMap", vn.showMap);
            // The PnlPresentation is added while Host.LoadScene still holds back Awake calls, and
            // the panel is made inactive before the builder ends, so its Awake waits until the
            // panel is first shown in a frame.
            PnlPresentation presentation = vn.pnlPresentation.AddComponent<PnlPresentation>();
            presentation.pnlPresentation = vn.pnlPresentation;
            vn.pnlPresentation.SetActive(false);
            Wire(vn.pnlPresentation, "btnExitPresentation", presentation.exitPresentation);
        });
        Host.Register("CardGame", () =>
        {
            CardGame game = Build<CardGame>("CardGame");
            // The two arrays pair by index, so each cube gets the matching tag; the 3D Collider
            // matters because the host's Physics.Raycast reports no hit on an object without one.
            GameObject[] cubes = { game.cubeCardPlayer1, game.cubeCardPlayer2, game.cubeCardPlayer3, game.cubeCardEnemy1, game.cubeCardEnemy2, game.cubeCardEnemy3 };
            string[] tags = { "Player1", "Player2", "Player3", "Enemy1", "Enemy2", "Enemy3" };
            for (int i = 0; i < cubes.Length; i++)
            {
                cubes[i].tag = tags[i];
                cubes[i].AddComponent<Collider>();
            }
        });
        Host.Register("Shop", () =>
        {
            Shop shop = Build<Shop>("Shop");
            Wire(shop.cnvShop, "btnBuy", shop.shopBuy);
            // Every edit of txtInput calls changeInputField, and the text that the event passes is
            // discarded.
            shop.cnvShop.transform.Find("txtInput").GetComponent<InputField>().onValueChanged.AddListener(text => shop.changeInputField());
        });
        Host.Register("MiniJuego3", () =>
        {
            MiniJuego3_controlador game = Build<MiniJuego3_controlador>("MiniJuego3");
            game.personaje.tag = "Player1";
            game.personaje.AddComponent<MiniJuego3_personaje>();
            game.personaje.AddComponent<Rigidbody2D>();
            game.personaje.AddComponent<Animator>();
            game.personaje.AddComponent<Collider2D>();
            game.niveles = new List<GameObject>();
            // Indices 0 to 4 make five level prefabs, niveles/nivel0 to niveles/nivel4, and only
            // index 4 counts as last; the list holds the same objects that were stored as assets.
            for (int i = 0; i <= 4; i++) game.niveles.Add(Level(i, i == 4));
            game.nivelesGenerados = new List<GameObject>();
        });
        Host.Register("Mechanic", () =>
        {
            Host.Asset("Prefabs/Mechanic/mechanic_001_shoot", () =>
            {
                GameObject shoot = new GameObject("mechanic_001_shoot");
                shoot.AddComponent<Mechanic_001_shoot>();
                shoot.AddComponent<Collider2D>();
                return shoot;
            });
            Mechanic mechanic = Build<Mechanic>("Mechanic");
            // Blank leaves enum fields alone, so the mechanic type has to be set here.
            mechanic.tipo_mecanica = mechanic_types.mechanic_001;
            mechanic.cnvMechanic.AddComponent<Canvas>();
            ((RectTransform)mechanic.cnvMechanic.transform).sizeDelta = new Vector2(Screen.width, Screen.height);
        });
    }

    // The GameManager with its attribute assets and the Player come first, then the scene's own component.
    static T Build<T>(string name) where T : MonoBehaviour
    {
        // Each call makes a new GameManager and Player, so every scene load has its own pair.
        GameManager manager = new GameObject("GameManager").AddComponent<GameManager>();
        manager.attributeNormal = Attribute("normal");
        manager.attributeFire = Attribute("fire");
        manager.attributeThunder = Attribute("thunder");
        manager.attributeAqua = Attribute("aqua");
        manager.attributeRock = Attribute("rock");
        manager.attributeSkull = Attribute("skull");
        manager.attributeStar = Attribute("star");
        new GameObject("Player").AddComponent<Player>();
        // The main component comes last, after GameManager and Player exist, and only it goes
        // through Blank.
        T main = new GameObject(name).AddComponent<T>();
        Blank(main);
        return main;
    }

    static CardAttribute Attribute(string name)
    {
        return Resources.Load<CardAttribute>("ScriptableObject/CardAttribute/" + name);
    }

    // The data assets that the scenes assign to their fields.
    static readonly Dictionary<System.Type, string> assets = new Dictionary<System.Type, string>
    {
        { typeof(ListCards), "ScriptableObject/Card/lc_listGameCards" },
        { typeof(ListChapters), "ScriptableObject/Chapter/Lc_list_chapters" },
        { typeof(ListItems), "ScriptableObject/Item/Lc_list_items" },
    };

    // Every unassigned object field gets its data asset, or a blank object named after the field.
    static void Blank(Component component)
    {
        // Only public instance fields are visited; strings, numbers, enums, and objects that are
        // neither in the assets table nor a GameObject or Component keep their values.
        foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            // A field that holds a destroyed Object counts as empty, because != on Object treats a
            // destroyed object as null.
            if (field.GetValue(component) is Object assigned && assigned != null) continue;
            // The assets table is checked first: a ListCards field, for example, gets the asset at
            // ScriptableObject/Card/lc_listGameCards.
            if (assets.TryGetValue(field.FieldType, out string path)) field.SetValue(component, Resources.Load(path));
            else if (field.FieldType == typeof(GameObject)) field.SetValue(component, new GameObject(field.Name));
            else if (typeof(Component).IsAssignableFrom(field.FieldType))
            {
                // The field's type is known only at run time, so the generic AddComponent is bound
                // to it by reflection and called on a new GameObject named after the field.
                MethodInfo add = typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(field.FieldType);
                field.SetValue(component, add.Invoke(new GameObject(field.Name), null));
            }
        }
    }

    static void Wire(GameObject parent, string button, UnityEngine.Events.UnityAction action)
    {
        parent.transform.Find(button).GetComponent<Button>().onClick.AddListener(action);
    }

    // A level of the minigame: its enemies, the border triggers and, for the last, the final trigger.
    static GameObject Level(int index, bool last)
    {
        // level is set inside the builder, and Host.Asset runs that builder at once, so by the
        // final return level holds the prefab that was also stored as the asset.
        GameObject level = null;
        Host.Asset("niveles/nivel" + index, () =>
        {
            level = new GameObject("nivel" + index);
            // Three enemies, enemigo1 to enemigo3, each tagged npc_enemy, get tipo_enemigo "1" to
            // "3".
            for (int i = 1; i <= 3; i++)
            {
                GameObject enemy = new GameObject("enemigo" + i);
                enemy.tag = "npc_enemy";
                enemy.AddComponent<MiniJuego3_npc_enemy>().tipo_enemigo = i.ToString();
                enemy.AddComponent<Rigidbody2D>();
                enemy.AddComponent<Collider2D>();
                enemy.transform.SetParent(level.transform, false);
            }
            Child<Minijuego3_borde>(level, "borde");
            Child<Minijuego3_borde_inicial>(level, "bordeInicial");
            if (last) Child<MiniJuego3_borde_nivel_final_final>(level, "bordeFinalFinal");
            else Child<MiniJuego3_borde_nivel_final>(level, "bordeFinal");
            return level;
        });
        return level;
    }

    static void Child<T>(GameObject parent, string name) where T : MonoBehaviour
    {
        GameObject child = new GameObject(name);
        child.AddComponent<T>();
        child.AddComponent<Collider2D>().isTrigger = true;
        child.transform.SetParent(parent.transform, false);
    }
}
