/*
 * Keeps up to four NPC requests: AddOrder stores each request index in order and adds a matching
 * icon under the layout group.
 */
using UnityEngine;
using UnityEngine.UI;

public class OrderManager : MonoBehaviour
{
    
    public NPC_Manager NPC;

    public int[] orders;
    public int orderIndex;

    public Sprite[] orderIconSprites;
    public GameObject orderIcon;
    private Image orderImage;
    public Transform layoutGrp;



    // Start is called before the first frame update
    void Start()
    {
        orders = new int[4];
        orderIndex = 0;
        orderImage = orderIcon.GetComponent<Image>();
    }

    public void AddOrder(NPC npc)
    {
        if (orderIndex < orders.Length)
        {
            orders[orderIndex] = npc.requestIconIndex;
            // The template's own Image sprite is changed before cloning, so the new copy shows
            // this request's sprite.
            orderImage.sprite = orderIconSprites[npc.requestIconIndex];
            Instantiate(orderIcon, layoutGrp);
             
        }
        // The index grows even when the array is full, so callers compare it with orders.Length
        // first.
        orderIndex++;
    }

    
}
