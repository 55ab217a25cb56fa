/*
 * Maps game enums to sprite resource names and display names, using hard-coded equality chains.
 * GetItemSpriteName takes an item category and a boxed subtype and sends it to the boost, utility
 * or money lookup. Each lookup has its own fallback when a value is not matched.
 */
using UnityEngine;

public class Mapping
{
    public static string GetGunSprite(Constants.ZCGun gun)
    {
        if (gun == Constants.ZCGun.Glock)
            return "glock";
        else if (gun == Constants.ZCGun.M4A1) return "m4a1";
        else if (gun == Constants.ZCGun.M4A1VIP) return "m4a1_VIP";
        else if (gun == Constants.ZCGun.KSG) return "ksg";
        else if (gun == Constants.ZCGun.P90) return "p90";
        else if (gun == Constants.ZCGun.AK47) return "ak47";
        else if (gun == Constants.ZCGun.P90VIP) return "p90_vip";
        else if (gun == Constants.ZCGun.AK47VIP) return "ak47_VIP";
        // Guns not listed above get an empty sprite name.
        return string.Empty;
    }

    internal static string GetGunName(Constants.ZCGun gun)
    {
        if (gun == Constants.ZCGun.Glock)
            return "Glock";
        else if (gun == Constants.ZCGun.M4A1) return "M4A1";
        else if (gun == Constants.ZCGun.M4A1VIP) return "M4A1 VIP";
        else if (gun == Constants.ZCGun.KSG) return "KSG";
        else if (gun == Constants.ZCGun.P90) return "P90";
        else if (gun == Constants.ZCGun.P90VIP) return "P90 VIP";
        else if (gun == Constants.ZCGun.AK47VIP) return "AK47 VIP";
        else if (gun == Constants.ZCGun.AK47) return "AK47";

        // Guns not listed above get this placeholder name instead of an empty string.
        return "Unkown";
    }

    /// <summary>
    /// subType is unboxed to the enum that matches itemType. A null or incompatible boxed value
    /// throws at the cast, and any other category logs an error and returns empty.
    /// </summary>
    internal static string GetItemSpriteName(Constants.ItemType itemType, object subType)
    {
        if (itemType == Constants.ItemType.Boost)
            return GetBoostSpriteName((Constants.BoostItem)subType);
        else if (itemType == Constants.ItemType.Utility)
            return GetItemSpriteName((Constants.Item)subType);
        else if (itemType == Constants.ItemType.Money)
            return GetMoneySpriteName((Constants.MoneyType)subType);

        Debug.LogError("Can not get GetItemSpriteName : " + itemType.ToString());
        return string.Empty;
    }

    internal static string GetBoostSpriteName(Constants.BoostItem boost)
    {
        if (boost == Constants.BoostItem.Damage)
            return "iconGlock";
        if (boost == Constants.BoostItem.FireRate)
            return "toc-do-ban";
        if (boost == Constants.BoostItem.X2Dollar)
            return "MONEY_icon";
        if (boost == Constants.BoostItem.X2Exp)
            return "iconSkull";
        if (boost == Constants.BoostItem.X3Ammo)
            return "thung_dan";
        if (boost == Constants.BoostItem.NoReload)
            return "bang-dan";
        Debug.LogError("Can not get sprite : " + boost.ToString());
        // Unmatched boosts log an error but still return a usable icon name.
        return "iconGlock";
    }

    internal static string GetItemSpriteName(Constants.Item itemName)
    {
        if (itemName == Constants.Item.Ammo)
            return "luu-dan";
        if (itemName == Constants.Item.Medkit)
            return "hoi-mau";
        Debug.LogError("Can not get sprite : " + itemName.ToString());
        // Unmatched utility items log an error and return empty. A caller that adds a path prefix
        // then gets just the folder path.
        return string.Empty;
    }

    internal static string GetMoneySpriteName(Constants.MoneyType money)
    {
        if (money == Constants.MoneyType.Cash)
            return "tien-1";
        if (money == Constants.MoneyType.Gold)
            return "gold_1";
        Debug.LogError("Can not get MoneyType : " + money.ToString());
        // Unmatched money types log an error and fall back to "dollar".
        return "dollar";
    }
}
