/*
 * Shows an interact prompt while the player is inside this NPC's trigger and, on E, hands the
 * NPC's request to the OrderManager.
 */
using UnityEngine;

public class RequestTrigger : MonoBehaviour
{
    public bool playerInRange;
    public NPC npc;
    private OrderManager orderManager;
    public GameObject interact;

    // Start is called before the first frame update
    void Start()
    {
        playerInRange = false;
        // Needs an object named "Order Manager" that carries an OrderManager component.
        orderManager = GameObject.Find("Order Manager").GetComponent<OrderManager>();
    }

    // Update is called once per frame
    void Update()
    {
        if (playerInRange)
        {
            // Taking an order needs a free slot, an unfinished request and a fresh E press, so
            // each NPC gives at most one order.
            if (orderManager.orderIndex < orderManager.orders.Length && !npc.requestComplete &&
                Input.GetKeyDown(KeyCode.E))
            {
                // Marking the request complete first also makes the NPC hide its request bubble on
                // its next update.
                npc.requestComplete = true;
                orderManager.AddOrder(npc);
            }

            interact.SetActive(true);
        }
        else
        {
            interact.SetActive(false);
        }
    }


    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            playerInRange = true;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            playerInRange = false;
        }
    }
}
