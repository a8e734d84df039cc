/*
 * Sets up and runs a dropped item pickup in the game scene. setDropCollectableGameItem styles the
 * label, frame sprite and particle effect by the item's rarity. Start launches the drop with a
 * random impulse. FixedUpdate pulls it down harder each physics step until it settles 0.25 above
 * the scene's ground height. Update keeps the label anchored above it, and
 * activateCollectablePickupVFX adds a loot notification and a sound chosen by item type.
 */
using UnityEngine;

public class GameItemDropCollectable : InGameDropCollectable
{
    public SpriteRenderer gameItemRarityBG;
    public SpriteRenderer gameItemArtwork;

    /// <summary>
    /// Extra downward pull applied while airborne, raised by 3 after each physics step.
    /// </summary>
    private float acceleration = 1;

    private GameStageScene gameScene;

    public GameObject greenVFX;
    public GameObject blueVFX;
    public GameObject purpleVFX;
    public GameObject orangeVFX;

    private GameItem targetGameItem;

    private Rigidbody rigidBody;

    private bool onGround;

    Transform wrapperTransform;

    void Awake()
    {
        // Cached here because setDropCollectableGameItem parents each rarity effect under this
        // child.
        wrapperTransform = transform.Find("Wrapper");
    }

    // Use this for initialization
    void Start()
    {
        rigidBody = GetComponent<Rigidbody>();

        // Direction is up plus backward scaled by 1 over a random 3 to 5.5, normalized, times a
        // random 8 to 12. With a divisor of 4 it is about 0.97 up and 0.24 back, so the drop arcs
        // mostly upward.
        rigidBody.AddForce((transform.up + (-transform.forward / ExtensionMethods.Extensions.GetRandomFloatBetween(3.0f, 5.5f))).normalized * ExtensionMethods.Extensions.GetRandomFloatBetween(8, 12), ForceMode.Impulse);
    }

    public void setDropCollectableGameItem(GameItem item, GameStageScene scene)
    {
        gameScene = scene;

        this.targetGameItem = item;
        // Sets the plain label first. Each rarity branch below then rewrites the same name on
        // activeTextBox in that rarity's style.
        setDropCollectableText(item.itemName, gameScene);

        GameItemRarity r = item.getItemRarityFromStarRating();

        if (r == GameItemRarity.kGameItemRarityPurple)
        {
            activeTextBox.GetComponent<GameSceneGUITextBox>().setGUITextBoxText(item.itemName, GameSceneTextBoxTextType.kGameSceneTextBoxTypePurpleGameItem);

            GameObject purpleVFXInstance = GameObject.Instantiate(purpleVFX) as GameObject;
            purpleVFXInstance.transform.SetParent(wrapperTransform, false);
        }

        if (r == GameItemRarity.kGameItemRarityBlue)
        {
            activeTextBox.GetComponent<GameSceneGUITextBox>().setGUITextBoxText(item.itemName, GameSceneTextBoxTextType.kGameSceneTextBoxTypeBlueGameItem);

            GameObject blueVFXInstance = GameObject.Instantiate(blueVFX) as GameObject;
            blueVFXInstance.transform.SetParent(wrapperTransform, false);
        }

        if (r == GameItemRarity.kGameItemRarityGreen)
        {
            activeTextBox.GetComponent<GameSceneGUITextBox>().setGUITextBoxText(item.itemName, GameSceneTextBoxTextType.kGameSceneTextBoxTypeGreenGameItem);

            GameObject greenVFXInstance = GameObject.Instantiate(greenVFX) as GameObject;
            greenVFXInstance.transform.SetParent(wrapperTransform, false);
        }

        if (r == GameItemRarity.kGameItemRarityOrange)
        {
            activeTextBox.GetComponent<GameSceneGUITextBox>().setGUITextBoxText(item.itemName, GameSceneTextBoxTextType.kGameSceneTextBoxTypeOrangeGameItem);

            GameObject orangeVFXInstance = GameObject.Instantiate(orangeVFX) as GameObject;
            orangeVFXInstance.transform.SetParent(wrapperTransform, false);
        }

        // This sprite is the fallback. A GUI sprite matching the name built below replaces it, and
        // if several match, the last one wins.
        Sprite holderSprite = gameScene.spriteAssetsPrefabRefs.getGameItemRaritySpriteForGameItem(item);
        // Purple is the default, so any rarity other than blue, green or orange looks for
        // "PurpleItemHolder".
        string spriteName = "Purple";

        if (r == GameItemRarity.kGameItemRarityBlue)
            spriteName = "Blue";

        if (r == GameItemRarity.kGameItemRarityGreen)
            spriteName = "Green";

        if (r == GameItemRarity.kGameItemRarityOrange)
            spriteName = "Gold";

        spriteName += "ItemHolder";

        foreach (Sprite s in gameScene.spriteAssetsPrefabRefs.allGUISprites)
        {
            if (s.name.Equals(spriteName))
            {
                holderSprite = s;
            }
        }

        gameItemRarityBG.sprite = holderSprite;

        Sprite artSprite = gameScene.spriteAssetsPrefabRefs.getGameItemSpriteNamed(item.artworkFileName);

        gameItemArtwork.sprite = artSprite;
    }

    public override void setDropCollectableText(string str, GameStageScene gameScene)
    {
        base.setDropCollectableText(str, gameScene);
        // The label sits 0.25 above the drop. This is the same offset Update applies each frame.
        textBoxWorldLoc = new Vector3(transform.position.x, transform.position.y + 0.25f, transform.position.z);
    }

    public override void activateCollectablePickupVFX()
    {
        // The notification is shown before the base pickup effect runs.
        targetPlayer.gameScene.inGameLayer.showItemLootedNotification(targetGameItem);

        base.activateCollectablePickupVFX();

        if (targetGameItem.itemType == GameItemType.kGameItemTypeEnchantmentGem)
            AudioController.Play("Item_Gem", transform.position);

        if (targetGameItem.itemType == GameItemType.kGameItemTypeMaterial)
            AudioController.Play("Item_Material", transform.position);

        // Equipment sounds: necklaces and rings have their own clips, wings play nothing, and
        // every other equipment type plays the armour clip.
        if (targetGameItem.itemType == GameItemType.kGameItemTypeEquipment)
        {
            if (targetGameItem.itemEquipmentType == GameItemEquipmentType.kGameItemEquipmentTypeNecklace)
                AudioController.Play("Item_Necklace", transform.position);

            if (targetGameItem.itemEquipmentType == GameItemEquipmentType.kGameItemEquipmentTypeRing)
                AudioController.Play("Item_Ring", transform.position);

            if (targetGameItem.itemEquipmentType != GameItemEquipmentType.kGameItemEquipmentTypeNecklace && targetGameItem.itemEquipmentType != GameItemEquipmentType.kGameItemEquipmentTypeRing &&  targetGameItem.itemEquipmentType != GameItemEquipmentType.kGameItemEquipmentTypeWings)
                AudioController.Play("Item_Armour", transform.position);
        }
    }


    protected override void Update()
    {
        // Refreshed before base.Update so the label follows the drop while it bounces and falls.
        textBoxWorldLoc  = new Vector3(transform.position.x, transform.position.y  + 0.25f, transform.position.z);
        base.Update();
    }

    void FixedUpdate()
    {
        // Stays 0 until setDropCollectableGameItem has supplied a scene.
        float groundLevel = 0;

        if (gameScene != null)
        {
            groundLevel  = gameScene.getGroundHeightFromLocation(transform.position);
        }
        if (onGround)
        {
            // Once grounded, the drop is pinned to ground height plus 0.25 and its velocity is
            // cleared every step, so physics can no longer move it.
            transform.position = new Vector3(transform.position.x, groundLevel + 0.25f, transform.position.z);
            rigidBody.velocity = Vector3.zero;
        }
        else
        {
            // Coming within 0.25 of the ground, or going below it, marks the drop as landed. The
            // snap happens on the next step.
            if (transform.position.y - groundLevel < 0.25f)
            {
                onGround = true;
                return;
            }
            // Relative force pushes along the object's own down axis. The pull grows as 1, 4, 7
            // and so on.
            rigidBody.AddRelativeForce(Vector3.down * acceleration, ForceMode.Acceleration);
            acceleration += 3;
        }
    }

    void OnCollisionEnter(Collision col)
    {
        // Touching a collider on the COL_GROUND layer also lands the drop.
        if (col.collider.gameObject.layer == LayerMask.NameToLayer("COL_GROUND"))
        {
            onGround = true;
        }
    }
}
