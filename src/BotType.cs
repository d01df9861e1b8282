/*
 * Integer codes compared against botcontroller.type to select creature behaviour.
 */
using UnityEngine;

 public static class BotType
{
    public const int knight = 1;
    public const int ghost = 2;
    public const int corpse = 0;
    public const int bear = 3;
    public const int facture = 4;
}
