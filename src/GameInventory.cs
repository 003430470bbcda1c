using UnityEngine;

public class InventoryGame
{
    public enum buyingType { Cash, Medal }
    public enum gunType { Primary, Secondary }
}

[System.Serializable]
public class InventoryInformation
{
    public string inventoryTitle;
    public string inventoryDescription;
    public int accuracy;
    public int fireRate;
    public float reloadTime;
    public int magazine;
    public InventoryGame.buyingType buyingType;
    public int inventoryPrice;
    public InventoryGame.gunType gunType;
}

/// <summary>
/// The scene's guns, in the order of the inventory screen and its 3D models.
/// </summary>
public class GameInventory : MonoBehaviour
{
    public static GameInventory instance;
    public InventoryInformation[] allInventoryInformation;

    void Awake()
    {
        instance = this;
    }

    public InventoryInformation getSelectedInventoryInformation(int index)
    {
        return allInventoryInformation[index];
    }

    /// <summary>
    /// The first primary gun, equipped before the player chooses one.
    /// </summary>
    public int PrimaryWeaponIndex()
    {
        return FirstWeaponIndex(InventoryGame.gunType.Primary);
    }

    /// <summary>
    /// The first secondary gun, equipped before the player chooses one.
    /// </summary>
    public int SecondaryWeaponIndex()
    {
        return FirstWeaponIndex(InventoryGame.gunType.Secondary);
    }

    int FirstWeaponIndex(InventoryGame.gunType type)
    {
        return System.Array.FindIndex(allInventoryInformation, gun => gun.gunType == type);
    }
}
