using System;
using UnityEngine;
using Xunit;

public class ProfileTests : GameTest
{
    [Fact]
    public void CloudRestoreKeepsUniqueKeyAboveRestoredWeapons()
    {
        Login();
        Weapon made = InventoryManager.Instance.AddWeapon(WeaponTable.GetData(2));
        SMUser.Instance.loadAllDatas(SMUser.Instance.getAllSaveDatas());
        SMUser.Instance.LoadDatas();
        Assert.True(InventoryManager.Instance.AddWeapon(WeaponTable.GetData(2)).Key > made.Key);
    }
}
