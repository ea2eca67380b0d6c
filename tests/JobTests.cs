/*
 * Engine state is static, so each test's constructor clears it with Engine.Unload and rebuilds the
 * scene before the test runs. The helpers step frames, hold a key for a number of frames and then
 * release it, or teleport the player onto a component and run one frame. Tests then read fields of
 * the game's components to check walking, jumping, landing, NPC spawning, taking orders and
 * pouring.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class JobTests
{
    public JobTests()
    {
        Engine.Unload();
        Scene.Build();
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
            Engine.Frame();
    }

    static void Hold(KeyCode key, int frames = 1)
    {
        Input.Press(key);
        Frames(frames);
        Input.Release(key);
    }

    static T Find<T>() where T : Component => Object.FindObjectsOfType<T>().FirstOrDefault();

    /// <summary>
    /// The extra frame lets Physics2D.Step see the new overlap and send OnTriggerEnter2D before the
    /// caller checks prompts.
    /// </summary>
    static void MoveTo(Component target)
    {
        Find<PlayerController>().transform.position = target.transform.position;
        Frames(1);
    }

    [Fact]
    public void WalkAndJump()
    {
        var player = Find<PlayerController>();
        var body = player.GetComponent<Rigidbody2D>();
        Hold(KeyCode.RightArrow, 10);
        Assert.Equal(player.speed, body.velocity.x);
        Hold(KeyCode.Space);
        float rising = body.velocity.y;
        Hold(KeyCode.Space);
        Assert.InRange(body.velocity.y, 1, rising);
        // Capped at 200 frames so a player that never lands reaches the final assert instead of
        // looping forever. Meanwhile the gravity scale must be 5 while falling and 3 while rising.
        for (int i = 0; i < 200 && !player.isGrounded; i++)
        {
            Frames(1);
            Assert.Equal(body.velocity.y < 0 ? 5 : 3, body.gravityScale);
        }
        // The ground's top is -5 and the player is 2 tall, so a landed player's centre is at -4.
        Assert.Equal(-4, player.transform.position.y, 3);
    }

    [Fact]
    public void CustomersArrive()
    {
        Frames(3000);
        var npcs = Object.FindObjectsOfType<NPC>();
        Assert.NotEmpty(npcs);
        // Slot x of spawnedPos must be true exactly when one NPC has spawnX x, for slots 0 to 14.
        // Each NPC stands at x spawnX * 4, such as slot 3 at x 12.
        Assert.Equal(Enumerable.Range(0, 15).Select(x => npcs.Count(n => n.spawnX == x) == 1), Find<NPC_Manager>().spawnedPos);
        Assert.All(npcs, npc =>
        {
            Assert.Equal(new Vector2(npc.spawnX * 4, -4), npc.transform.position);
            Assert.Same(npc.requestIcons[npc.requestIconIndex], npc.requestIcon.sprite);
        });
    }

    [Fact]
    public void TakeAnOrder()
    {
        var orders = Find<OrderManager>();
        Frames(3000);
        Hold(KeyCode.E);
        var npc = Find<NPC>();
        var prompt = npc.GetComponent<RequestTrigger>().interact;
        Assert.False(prompt.activeSelf || orders.orderIndex > 0);

        MoveTo(npc);
        Assert.True(prompt.activeSelf);
        Hold(KeyCode.E, 2);
        Assert.Equal(npc.requestIconIndex, orders.orders[0]);
        Assert.Same(orders.orderIconSprites[npc.requestIconIndex], Find<Image>().sprite);
        Assert.False(npc.requestObject.activeSelf);
        Hold(KeyCode.E);
        Assert.Equal(1, orders.orderIndex);
        foreach (var other in Object.FindObjectsOfType<NPC>())
        {
            MoveTo(other);
            Hold(KeyCode.E);
        }
        Assert.Equal(4, Object.FindObjectsOfType<Image>().Length);
    }

    [Fact]
    public void PourABeer()
    {
        var pour = Find<PourTrigger>();
        Hold(KeyCode.E);
        Assert.False(pour.screen.activeSelf);

        MoveTo(pour);
        Hold(KeyCode.E);
        Assert.True(pour.screen.activeSelf);
        // 150 frames of 0.02 s hold the mouse button for 3 seconds.
        Hold(KeyCode.Mouse0, 150);
        Assert.InRange(pour.beer.slider.value, 30, 30.3f);
        Assert.Equal(45, pour.head.slider.value, 1);
        Hold(KeyCode.Escape);
        Assert.False(pour.screen.activeSelf);
        Assert.Equal(0, pour.beer.sliderVal + pour.head.sliderVal);
    }
}
