/*
 * Checks that GoogleFu table components, added to a prefab and filled from string rows, still hold
 * their rows in an instantiated copy. The copies answer lookups by enum or string row id, and
 * DefaultGameModule.RemoveAllGoogleData strips every table from the object.
 */
using System.Collections.Generic;
using GoogleFu;
using UnityEngine;
using Xunit;

public class GoogleFuTests
{
    // The tables sit on the game module's prefab, filled row by row on import, and are read by row id in the scene.
    [Fact]
    public void TablesFilledOnThePrefabAreReadByRowIdInTheScene()
    {
        UnityHost.Reset();
        GameObject prefab = UnityHost.CreatePrefab("DefaultGameModule");
        NormalAttack normal = prefab.AddComponent<NormalAttack>();
        // Each row is a list of column strings in the table's column order. Values that fail to
        // parse, such as "far" and "yes" in the second row, are expected to read back as 0 and
        // false.
        normal.AddRowGeneric(new List<string> { "12.5", "bone", "30", "fx", "1", "hit", "1", "True", "0.5", "1", "s", "h", "SHIPS", "False", "True", "0.1", "0", "", "2" });
        normal.AddRowGeneric(new List<string> { "far", "bone", "8", "fx", "1", "hit", "1", "yes", "0", "0", "s", "h", "SHIPS", "False", "True", "0", "0", "", "0" });
        prefab.AddComponent<LauncherAttack>().AddRowGeneric(new List<string> {
            "20", "torpedo", "bone", "fx", "1", "0.2", "1", "True", "s", "SHIPS", "False", "True", "anim", "True", "open", "3", "False", "", "0", "" });

        // Row lookups are made on the instantiated copy, so the rows must survive Instantiate.
        GameObject module = Object.Instantiate(prefab);
        NormalAttack table = module.GetComponent<NormalAttack>();
        NormalAttackRow first = table.GetRow(NormalAttack.rowIds.P01_nomalATK_V2_PCC_1);
        Assert.Equal(12.5f, first._ATTACKRANGE);
        Assert.True(first._HITEFFECTROATETODIRECTION);
        NormalAttackRow second = table.GetRow("P01_nomalATK_V2_FF_1");
        Assert.Equal(0f, second._ATTACKRANGE);
        Assert.False(second._HITEFFECTROATETODIRECTION);
        // An enum id with no row added and an unknown string id both return null.
        Assert.Null(table.GetRow(NormalAttack.rowIds.P01_nomalATK_V2_FF_2));
        Assert.Null(table.GetRow("NoSuchRow"));
        LauncherAttackRow torpedo = module.GetComponent<LauncherAttack>().GetRow("P01_Torpedo_V2_ATKer_01");
        Assert.Equal("torpedo", torpedo._LAUNCHVEHICLE);
        Assert.Equal(3, torpedo._BEFORESHOTTIME);

        // Afterwards no GoogleFuComponentBase is left on the module, which covers both table
        // types.
        module.AddComponent<DefaultGameModule>().RemoveAllGoogleData();
        Assert.Empty(module.GetComponents<GoogleFuComponentBase>());
    }
}
