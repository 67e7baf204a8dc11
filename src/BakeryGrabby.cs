/*
 * A grabbable baked item that pairs a recipe string with the Consumable describing it. The
 * Consumable is parsed from the recipe, or built by hand for pancakes and candy. When the object
 * is destroyed while idle, its inventory data goes back into the Inventory singleton.
 */
using UnityEngine;

public class BakeryGrabby : Grabby {
    public string recepie;
    public Consumable consumable;

    /// <summary>
    /// Stores the string and replaces consumable with what RecepieParser returns for it, so both
    /// fields describe the same item.
    /// </summary>
    public void SetRecepie(string recepie) {
        this.recepie = recepie;
        consumable = RecepieParser.RetrieveValuesFromRecepie(recepie);
    }

    public void ProduceFakeRecepieForPancake() {
        recepie = "pancake";
        consumable = new Consumable();
        consumable.type = ConsumableType.pancake;
        exSprite exSprite = GetComponent<exSprite>();
        // Quality and cream come from the name of the atlas element the sprite currently shows.
        // Suffixes 1 to 4 map to undone, perfect, ok and burned, and the Cream names also set
        // hasCream. Any other name leaves the defaults of a new Consumable.
        switch (exSprite.atlas.elements[exSprite.index].name) {
            case "Pancake1":
                consumable.pancakeQuality = PancakeQuality.undone;
                break;
            case "Pancake2":
                consumable.pancakeQuality = PancakeQuality.perfect;
                break;
            case "Pancake3":
                consumable.pancakeQuality = PancakeQuality.ok;
                break;
            case "Pancake4":
                consumable.pancakeQuality = PancakeQuality.burned;
                break;
            case "PancakeCream1":
                consumable.pancakeQuality = PancakeQuality.undone;
                consumable.hasCream = true;
                break;
            case "PancakeCream2":
                consumable.pancakeQuality = PancakeQuality.perfect;
                consumable.hasCream = true;
                break;
            case "PancakeCream3":
                consumable.pancakeQuality = PancakeQuality.ok;
                consumable.hasCream = true;
                break;
            case "PancakeCream4":
                consumable.pancakeQuality = PancakeQuality.burned;
                consumable.hasCream = true;
                break;
        }
    }

	public void ProduceFakeRecepieForCandy() {
        recepie = "candy";
        consumable = new Consumable();
        consumable.type = ConsumableType.candy;
    }

	private void OnDestroy() {
		// TAKE INVENTORY ITEM
		if (state == GrabbyState.Idle) {
			if (consumable.type == ConsumableType.candy) {
				Inventory.Instance.AddCandy(((CandyData) _gameObject.GetComponent<InventoryItem>().data).candyType);
			} else if (consumable.type == ConsumableType.pancake) {
				Inventory.Instance.AddPancake((PancakeData) _gameObject.GetComponent<InventoryItem>().data);
			}
		}
	}
}
