// The host's part: builds the scene in code, with blank placeholder sprites.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the whole scene in code. It adds a ground strip on layer 3 and a player with a body,
/// ground check and layer mask. It adds a beer tap whose hidden pour screen holds the two sliders.
/// Under an inactive Prefabs object it places the NPC and order-icon templates, which the NPC
/// manager and order manager receive. The icon sprites are shared between NPC requests and the
/// order manager, so the same index picks the same sprite in both.
/// </summary>
public static class Scene
{
    public static void Build()
    {
        var drinks = Sprites("drink", 11);
        var ground = Make("Ground", null, 25, -5.5f, 200, 1);
        // The mask 1 << 3 is 8, so the player's ground check matches only colliders on this layer.
        ground.layer = 3;

        var player = Make("Player", null, -2, -4, 1, 2);
        player.tag = "Player";
        player.AddComponent<Rigidbody2D>();
        var controller = player.AddComponent<PlayerController>();
        // At local (0, -1) the check sits at world y -5: the player is 2 tall at y -4, and the
        // ground's top is -5.5 + 0.5 = -5, a gap of 0.
        controller.groundCheck = Make("Ground Check", player, 0, -1).transform;
        controller.groundLayer.value = 1 << ground.layer;

        var pour = Make("Beer Tap", null, -6, -4, 2, 2, true).AddComponent<PourTrigger>();
        pour.screen = Make("Pour Screen", null);
        pour.screen.SetActive(false);
        pour.beer = pour.screen.AddComponent<Beer>();
        pour.beer.slider = pour.screen.AddComponent<Slider>();
        pour.head = pour.screen.AddComponent<Head>();
        pour.head.slider = pour.screen.AddComponent<Slider>();

        var prefabs = Make("Prefabs", null);
        // While Prefabs is inactive, its templates are skipped by FindObjectsOfType and
        // Engine.Frame, so they never run themselves.
        prefabs.SetActive(false);
        var npcObject = Make("NPC", prefabs, 0, 0, 2, 2, true);
        npcObject.AddComponent<SpriteRenderer>();
        var npc = npcObject.AddComponent<NPC>();
        npc.npcSkins = Sprites("skin", 3);
        npc.requestIcons = drinks;
        npc.requestObject = Make("Request", npcObject, 0, 2);
        npc.requestIcon = npc.requestObject.AddComponent<SpriteRenderer>();
        var trigger = npcObject.AddComponent<RequestTrigger>();
        trigger.npc = npc;
        trigger.interact = Make("E", npcObject, 0, 3);
        trigger.interact.SetActive(false);
        var manager = Make("NPC Manager", null).AddComponent<NPC_Manager>();
        manager.NPC = npcObject;
        (manager.minSpawnTime, manager.maxSpawnTime) = (1, 3);

        var orders = Make("Order Manager", null).AddComponent<OrderManager>();
        orders.orderIconSprites = drinks;
        orders.orderIcon = Make("Order Icon", prefabs);
        orders.orderIcon.AddComponent<Image>();
        orders.layoutGrp = orders.transform;
    }

    /// <summary>
    /// x and y are local to the parent, or world positions when parent is null. A collider is added
    /// only when width is positive, so a call without a size makes an object with just a Transform.
    /// </summary>
    static GameObject Make(string name, GameObject parent, float x = 0, float y = 0, float width = 0, float height = 0, bool trigger = false)
    {
        var obj = new GameObject(name);
        obj.transform.parent = parent?.transform;
        obj.transform.localPosition = new Vector2(x, y);
        if (width > 0)
        {
            var box = obj.AddComponent<Collider2D>();
            (box.size, box.isTrigger) = (new Vector2(width, height), trigger);
        }
        return obj;
    }

    /// <summary>
    /// Gives count sprites named name plus index, such as "drink 0" to "drink 10" for 11.
    /// </summary>
    static Sprite[] Sprites(string name, int count) => Enumerable.Range(0, count).Select(i => new Sprite { name = name + " " + i }).ToArray();
}
