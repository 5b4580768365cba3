/*
 * Holds static, mutable ID lists on the partial ItemDB class, grouping equipment by how it is
 * obtained.
 */
using System.Collections.Generic;
using UnityEngine;


public partial class ItemDB
{
    /// <summary>
    /// Its last five IDs also appear in expedOnlyRecipe.
    /// </summary>
    public static List<int> craftOnlyEquips = new List<int> { 8005, 8100, 8101, 8102, 8103, 8104, 8105, 8106, 8107, 8200, 8210, 8220, 8230, 8240 };

    public static List<int> fuseOnlyEquips = new List<int> { 9000, 9010, 9011, 9012, 9013, 9020, 9030 };

    // exped only recipe IDs
    public static List<int> expedOnlyRecipe = new List<int> { 8200, 8210, 8220, 8230, 8240 };
}
