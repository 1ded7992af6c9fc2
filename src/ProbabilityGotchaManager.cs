using UnityEngine;
using System.Collections;

/// <summary>
/// Draws a costume id at random, weighted by the costume table's "Cos_Weight".
/// </summary>
public class ProbabilityGotchaManager : MonoBehaviour
{
    //  Subtracts weights from the roll until it drops below 0; a weight of 0 never does.
    public int GetElementByProbability()
    {
        int total = 0;
        foreach (Hashtable row in GLManager.costumeDataTableList)
        {
            total += int.Parse(row["Cos_Weight"].ToString());
        }

        int roll = Random.Range(0, total);
        int index = -1;
        while (roll >= 0)
        {
            index++;
            roll -= int.Parse(GLManager.costumeDataTableList[index]["Cos_Weight"].ToString());
        }

        return index;
    }
}
