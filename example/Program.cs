// The host's text player: after each line of input it prints what the screen shows.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

// Reads commands from standard input until it ends. Each command either names a key to hold for a
// number of frames (one if none is given) or is "wait" with a frame count. The engine is stepped
// that many frames, then the program prints the player's position and whether it is grounded, the
// request and prompt of each active NPC, the order icons, and the pour screen's slider values when
// that screen is open. The scene must be built before the first frame runs.
Scene.Build();
for (string line; (line = Console.ReadLine()) != null;)
{
    // Appending "1" supplies the default frame count: "Space" becomes [Space, 1], while "Space 5"
    // keeps 5 in words[1].
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).Append("1").ToArray();
    bool wait = words[0] == "wait";
    if (!wait && !Enum.IsDefined(typeof(KeyCode), words[0]) || !int.TryParse(words[1], out int frames) || frames < 1)
    {
        Console.WriteLine($"can't read \"{line}\": write KEY [FRAMES] or wait FRAMES");
        continue;
    }
    // A wait uses the default KeyCode, LeftArrow, and releasing it removes nothing, since each
    // command releases its own key.
    var key = wait ? default : Enum.Parse<KeyCode>(words[0]);
    if (!wait)
        Input.Press(key);
    for (int i = 0; i < frames; i++)
        Engine.Frame();
    Input.Release(key);

    var player = Object.FindObjectsOfType<PlayerController>()[0];
    var p = player.transform.position;
    Console.WriteLine($"{Time.time:0.00} s: player at ({p.x:0.0}, {p.y:0.0}) {(player.isGrounded ? "on the ground" : "in the air")}");
    foreach (var npc in Object.FindObjectsOfType<NPC>())
        Console.WriteLine($"  NPC at x {npc.transform.position.x}" + (npc.requestObject.activeSelf ? " wants " + npc.requestIcon.sprite.name : "")
            + (npc.GetComponent<RequestTrigger>().interact.activeSelf ? " [E]" : ""));
    Console.WriteLine("  orders: " + string.Join(", ", Object.FindObjectsOfType<Image>().Select(i => i.sprite.name)));
    var pour = Object.FindObjectsOfType<PourTrigger>()[0];
    if (pour.screen.activeSelf)
        Console.WriteLine($"  pour screen: beer {pour.beer.slider.value:0.0}, head {pour.head.slider.value:0.0}");
}
