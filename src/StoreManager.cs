using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps the ids of the owned costumes, read from save slot 6.
/// </summary>
public class StoreManager : MonoBehaviour
{
    public static StoreManager _instance = null;

    public List<string> ownedCostumesId = new List<string>();

    void Awake()
    {
        _instance = this;
    }

    void Start()
    {
        ownedCostumesId.AddRange(GLManager.saveDataTableList[(int)E.SAVEDATATYPE.OWNEDCOSTUMESID]["saveValue"].ToString().Split(','));
    }
}
