using UnityEngine;

public class NPC : MonoBehaviour
{
    public GameObject requestObject;
    public SpriteRenderer requestIcon;
    public Sprite[] requestIcons;
    public int requestIconIndex;

    private SpriteRenderer npcSkin;
    public Sprite[] npcSkins;
    public int npcSkinIndex;

    //the x cordinate that the npc is spawned at
    public int spawnX;

    public bool requestActive;

    public bool requestComplete;


    void Awake()
    {
        requestActive = true;
        requestComplete = false;
        npcSkin = GetComponent<SpriteRenderer>();

        //randomly sets the x coordinate to spawn
        spawnX = Random.Range(0, 14);

        //randomly sets which request the npc has
        requestIconIndex = Random.Range(0, 11);
        
        //gets position and assigns a sprite to the npc depending on the request
        transform.position = new Vector2(spawnX * 4, -4);
        requestIcon.sprite = requestIcons[requestIconIndex];


        //sets a random sprite from the pool to the npc
        npcSkinIndex = Random.Range(0, 3);
        npcSkin.sprite = npcSkins[npcSkinIndex];
    }

    // Update is called once per frame
    void Update()
    {

        // Once complete, the request stays inactive and its bubble is hidden every frame after.
        if (requestComplete){  requestActive = false; }

        if (requestActive) { requestObject.SetActive(true); }  
        else{ requestObject.SetActive(false); }
    }
}
