/*
 * Inside this trigger, E opens the pouring screen and Escape closes it, also zeroing the head and
 * beer values.
 */
using UnityEngine;

public class PourTrigger : MonoBehaviour
{
    public GameObject screen;
    private bool inRange;
    public Head head;
    public Beer beer;

    // Update is called once per frame
    void Update()
    {
        if (inRange)
        {
            if (Input.GetKeyDown(KeyCode.E))
            {
                screen.SetActive(true);
            }

            // Escape counts only while in range, and leaving the trigger does not close the
            // screen.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                head.ResetValues();
                beer.ResetValues();
                screen.SetActive(false);
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            // Only objects tagged Player change the range flag, so other colliders passing through
            // are ignored.
            inRange = true;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            inRange = false;
        }
    }
 
}
